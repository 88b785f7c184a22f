/*
 * Gives two entry points for the files of a pronimtb copy that differ only in the text they log.
 * Both hand dirRaiz, pasta, arquivo and nomeCliente unchanged to Utilidade.alterarNomesCliente,
 * which rewrites whole shared names in that one file. Because the caller passes the file name,
 * either method rewrites whatever file it is given.
 */
using PosInstaladorNuvem.util;
using System;

namespace PosInstaladorNuvem.controller
{
    /// <summary>
    /// Rewrites a client's TB (pronimtb) copy for that client.
    /// </summary>
    public class TorravoTBController
    {
        public void alterarArquivosTorravoTBConfig_inc(String dirRaiz, String pasta, String arquivo, String nomeCliente)
        {
            Utilidade.gravaLog("Início execução alterarArquivosTorravoTBConfig_inc ." + pasta);
            Utilidade.alterarNomesCliente(dirRaiz, pasta, arquivo, nomeCliente);
            Utilidade.gravaLog("Final execução alterarArquivosTorravoTBConfig_inc ." + pasta);
        }

        public void alterarArquivosTorravoTBConfig_asp(String dirRaiz, String pasta, String arquivo, String nomeCliente)
        {
            Utilidade.gravaLog("Início execução alterarArquivosTorravoTBConfig_asp ." + pasta);
            Utilidade.alterarNomesCliente(dirRaiz, pasta, arquivo, nomeCliente);
            Utilidade.gravaLog("Final execução alterarArquivosTorravoTBConfig_asp ." + pasta);
        }
    }
}
