/*
 * Rewrites the shared names in one TBNET file for the client, between two log lines. When the file
 * cannot be read, the exception passes through and the final log line is not written.
 */
using PosInstaladorNuvem.util;
using System;

namespace PosInstaladorNuvem.controller
{
    /// <summary>
    /// Rewrites a client's TBNET copy for that client.
    /// </summary>
    public class TBNETController
    {
        public void alterarArquivosTBNET(String dirRaiz, String pasta, String arquivo, String nomeCliente)
        {
            Utilidade.gravaLog("Início execução alterarArquivosTBNET ." + pasta);
            Utilidade.alterarNomesCliente(dirRaiz, pasta, arquivo, nomeCliente);
            Utilidade.gravaLog("Final execução alterarArquivosTBNET ." + pasta);
        }
    }
}
