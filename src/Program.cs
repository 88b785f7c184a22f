/*
 * Entry point that checks the two fixed install roots. When neither exists it opens an interactive
 * window; when at least one exists, every step runs without a window inside the Principal
 * constructor. The static flags on Principal must be set before the form is constructed, because
 * its constructor reads them.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace PosInstaladorNuvem
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            util.Utilidade.gravaLog("Início execução do PosInstaladorNuvem");
            if (Directory.Exists(@"C:\inetpub\wwwroot\"))
            {
                Principal.existeDiretorioRaisTB_TBNET = true;
            }
            else
            {
                Principal.existeDiretorioRaisTB_TBNET = false;
            }

            if (Directory.Exists(@"C:\Torravo\"))
            {
                Principal.existeDiretorioRaisDW = true;
            }
            else
            {
                Principal.existeDiretorioRaisDW = false;
            }

            // The window is used only when both roots are missing, so the user can point the steps
            // at other roots.
            if (!Principal.existeDiretorioRaisTB_TBNET && !Principal.existeDiretorioRaisDW)
            {
                util.Utilidade.gravaLog("Início execução do PosInstaladorNuvem com tela gráfica.");
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new Principal());
                util.Utilidade.gravaLog("Final execução do PosInstaladorNuvem com tela gráfica.");
            }
            else
            {
                util.Utilidade.gravaLog("Início execução do PosInstaladorNuvem sem tela gráfica.");
                // No message loop is started. All the work happens in the constructor, and the
                // form is never shown.
                new Principal();
                util.Utilidade.gravaLog("Final execução do PosInstaladorNuvem sem tela gráfica.");
            }
            util.Utilidade.gravaLog("Final execução do PosInstaladorNuvem.");
        }
    }
}
