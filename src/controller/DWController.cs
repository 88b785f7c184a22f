/*
 * Logs the folder name before and after Utilidade.alterarNomesCliente rewrites one DW copy. The
 * path is built as dirRaiz + pasta + "\\" + arquivo, so dirRaiz needs its trailing separator.
 */
using PosInstaladorNuvem.util;
using System;

namespace PosInstaladorNuvem.controller
{
    /// <summary>
    /// Rewrites a client's DW copy for that client.
    /// </summary>
    public class DWController
    {
        public void alterarArquivosDW(String dirRaiz, String pasta, String arquivo, String nomeCliente)
        {
            Utilidade.gravaLog("Início execução alterarArquivosDW ." + pasta);
            Utilidade.alterarNomesCliente(dirRaiz, pasta, arquivo, nomeCliente);
            Utilidade.gravaLog("Final execução alterarArquivosDW ." + pasta);
        }
    }
}
