using PosInstaladorNuvem.util;
using System;
using System.Collections.Generic;

namespace PosInstaladorNuvem.controller
{
    /// <summary>
    /// The TransparenciaBR registration script of a TB application, and the runs of Windows commands.
    /// </summary>
    public class TransparenciaBRController
    {
        /// <summary>
        /// Gives the IIS anonymous user IUSR rights on the application's folder under the default
        /// web root and on everything in it, and registers the application's TransparenciaBR.dll.
        /// </summary>
        public List<String> recuperaScriptTransparenciaBR(String nomeAplicacao)
        {
            String dirAplicacao = "c:\\inetpub\\wwwroot\\" + nomeAplicacao;
            List<String> comandos = new List<String>();
            comandos.Add("icacls " + dirAplicacao + " /grant IUSR:(OI)(CI)M /T");
            comandos.Add("REGSVR32 -s " + dirAplicacao + "\\dll\\TransparenciaBR.dll");
            return comandos;
        }

        /// <summary>
        /// Runs the commands one after the other and returns what they printed, line by line.
        /// </summary>
        public List<String> executaScriptTransparenciaBR(List<String> comandos)
        {
            Utilidade.gravaLog("Início execução executaScriptTransparenciaBR .");
            List<String> saida = Utilidade.executaProcessosCMD(comandos);
            Utilidade.gravaLog("Final execução executaScriptTransparenciaBR .");
            return saida;
        }
    }
}
