/*
 * Rewrites the configuration of client-specific installation folders found under a web root and a
 * Torravo root, and then updates the DW instance settings. The constructor either shows the
 * window, where the roots are confirmed and executar_Click starts the work, or runs the work at
 * once with fixed roots. executaAcoes calls the TBNET, DW and TorravoTB steps in that order. Each
 * step lists the folders of its root, takes the client name from the text after the first
 * underscore and hands matching folders to its controller. The steps share the static
 * execultaBancoNuvem flag, the utilidade helper and the logs list.
 */
using PosInstaladorNuvem.controller;
using PosInstaladorNuvem.model;
using PosInstaladorNuvem.util;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace PosInstaladorNuvem
{
    public partial class Principal : Form
    {
        /// <summary>
        /// Created in abrirPastasTBNET or abrirPastasDW and reused by abrirPastasTorravoTB, which
        /// does not create its own. That is why executaAcoes must run the TBNET step before the
        /// TorravoTB step.
        /// </summary>
        private Utilidade utilidade;

        /// <summary>
        /// Holds the three roots the steps use. The constructor's windowless branch fills it with
        /// fixed paths, and populaCamposDirRaiz fills it from the text boxes. executar_Click uses
        /// it as it stands and does not read the boxes again.
        /// </summary>
        private DiretorioConfig diretorioConfig;

        private TBNETController tbnetController;

        private DWController dwController;

        private TorravoTBController torravoTBController;

        private ConexaoController conexaoController;

        private TransparenciaBRController transparenciaBRController;

        /// <summary>
        /// False until btnAlterar_Click runs. It selects which branch of populaCamposDirRaiz fills
        /// diretorioConfig.
        /// </summary>
        private bool populaDiretorioRaisDW = false;

        /// <summary>
        /// Set to true by any folder that is rewritten for a specific client, and back to false when
        /// a step fails. When true, the DW instance settings are updated after the steps.
        /// </summary>
        public static bool execultaBancoNuvem;
        /// <summary>
        /// True when the web root used by the TBNET and TorravoTB steps exists. Program sets it
        /// from the fixed path before the form is built, and executar_Click sets it again from the
        /// confirmed roots.
        /// </summary>
        public static bool existeDiretorioRaisTB_TBNET;

        /// <summary>
        /// True when the Torravo root used by the DW step exists. It is set by Program and again by
        /// executar_Click, in the same way.
        /// </summary>
        public static bool existeDiretorioRaisDW;

        /// <summary>
        /// Collects the script lines for the current pronimtb folder. abrirPastasTorravoTB writes
        /// them to the log and then resets the list, once per folder.
        /// </summary>
        private List<string> logs;

        public Principal()
        {
            // The window is built only when neither fixed root was found. Otherwise no control is
            // created and the steps run here, inside the constructor, so Program can call new
            // Principal() without showing anything.
            if (!existeDiretorioRaisTB_TBNET && !existeDiretorioRaisDW)
            {
                InitializeComponent();
                populaCamposDirRaiz();
            }
            else
            {
                // These are the same fixed roots that Program tested, so the existence flags match
                // what diretorioConfig points to.
                diretorioConfig = new DiretorioConfig();
                diretorioConfig.DiretorioRaizTB = "C:\\inetpub\\wwwroot\\";
                diretorioConfig.DiretorioRaizTBNET = "C:\\inetpub\\wwwroot\\";
                diretorioConfig.DiretorioRaizDW = "C:\\Torravo\\";
                executarSemTela();
            }
            // In the windowless branch the steps have just run. In the window branch they have not
            // run yet at this point, and executar_Click repeats this update after them.
            if (execultaBancoNuvem)
            {
                conexaoController = new ConexaoController();
                conexaoController.atualizarInstanciaBaseDW(diretorioConfig.DiretorioRaizDW);
            }
        }

        /// <summary>
        /// The steps are tied to the roots confirmed in the window, as Program ties them to the
        /// fixed roots, and the DW instances are updated after them.
        /// </summary>
        private void executar_Click(object sender, EventArgs e)
        {
            // The flags are recomputed from the roots in diretorioConfig, because Program found
            // neither fixed root when the window is shown. A missing TB root still counts as
            // present when the TBNET root exists, and then both the TBNET and the TorravoTB steps
            // run.
            existeDiretorioRaisTB_TBNET = Directory.Exists(diretorioConfig.DiretorioRaizTB) || Directory.Exists(diretorioConfig.DiretorioRaizTBNET);
            existeDiretorioRaisDW = Directory.Exists(diretorioConfig.DiretorioRaizDW);
            executaAcoes(this.diretorioConfig);
            if (execultaBancoNuvem)
            {
                conexaoController = new ConexaoController();
                conexaoController.atualizarInstanciaBaseDW(diretorioConfig.DiretorioRaizDW);
            }
            // Ends the message loop started by Application.Run in Program once the steps and the
            // update are done.
            Application.Exit();
        }

        private void executarSemTela()
        {
            executaAcoes(this.diretorioConfig);
        }

        private void populaCamposDirRaiz()
        {
            // On the first call, from the constructor, the boxes are filled with the default roots
            // and copied into diretorioConfig. After Alterar, the boxes' current text is copied
            // instead.
            if (!populaDiretorioRaisDW)
            {
                textBoxRaizTB.Text = "C:\\inetpub\\wwwroot\\";
                textBoxRaizTBNET.Text = "C:\\inetpub\\wwwroot\\";
                textBoxRaizDW.Text = "C:\\Torravo\\";

                diretorioConfig = new DiretorioConfig();
                diretorioConfig.DiretorioRaizTB = textBoxRaizTB.Text;
                diretorioConfig.DiretorioRaizTBNET = textBoxRaizTBNET.Text;
                diretorioConfig.DiretorioRaizDW = textBoxRaizDW.Text;
            }
            else
            {
                diretorioConfig = new DiretorioConfig();
                diretorioConfig.DiretorioRaizTB = textBoxRaizTB.Text;
                diretorioConfig.DiretorioRaizTBNET = textBoxRaizTBNET.Text;
                diretorioConfig.DiretorioRaizDW = textBoxRaizDW.Text;
            }
        }

        private void btnAlterar_Click(object sender, EventArgs e)
        {
            // The panel is enabled and populaCamposDirRaiz copies the boxes into diretorioConfig
            // before the boxes are disabled. So diretorioConfig keeps the roots shown at the
            // moment Alterar was clicked.
            panelPrincipal.Enabled = true;
            textBoxRaizTB.Focus();
            populaDiretorioRaisDW = true;
            populaCamposDirRaiz();
            textBoxRaizTB.Enabled = false;
            textBoxRaizTBNET.Enabled = false;
            textBoxRaizDW.Enabled = false;
            executar.Focus();
        }

        /// <summary>
        /// The steps are tied to root folders found on disk: TBNET and TorravoTB only when the web
        /// root exists, DW only when the Torravo root exists. The first exception is logged and
        /// stops every later step, the DW instance update included, and closes the application.
        /// </summary>
        private void executaAcoes(DiretorioConfig diretorioConfig)
        {
            // Starts an empty list that execultaScriptRegistrotransparenciaBR appends to and that
            // abrirPastasTorravoTB writes out and resets for each folder.
            logs = new List<string>();
            try
            {
                if (existeDiretorioRaisTB_TBNET)
                {
                    abrirPastasTBNET(diretorioConfig.DiretorioRaizTBNET);
                }

                if (existeDiretorioRaisDW)
                {
                    abrirPastasDW(diretorioConfig.DiretorioRaizDW);
                }

                if (existeDiretorioRaisTB_TBNET)
                {
                    abrirPastasTorravoTB(diretorioConfig.DiretorioRaizTB);
                }
            }
            catch (Exception ex)
            {
                // Only the message and the inner exception's text are logged, not the stack trace.
                Utilidade.gravaLog(ex.Message + " ------- " + ex.InnerException);
                execultaBancoNuvem = false;
                Application.Exit();
            }
        }

        private void abrirPastasTBNET(String dirRaiz)
        {
            String nomeCliente = String.Empty;

            tbnetController = new TBNETController();
            utilidade = new Utilidade();
            Utilidade.gravaLog("Início execução: Listando pastas do diretório do TBNET.");
            List<String> pastas = utilidade.carregarPastas(dirRaiz);
            Utilidade.gravaLog("Final execução: Listando pastas do diretório do TBNET.");
            foreach (String pasta in pastas)
            {
                // Any folder whose name contains tbnet, in any case, matches. For example,
                // tbnet_abc gives the client abc and tbnet_abc_2 also gives abc. The bare tbnet
                // folder gives tbnet and is left unchanged.
                if (pasta.ToLower().Contains("tbnet"))
                {
                    String[] partes = pasta.Split('_');
                    if (partes.Length > 1)
                    {
                        nomeCliente = partes[1];
                    }
                    else
                    {
                        nomeCliente = pasta;
                    }

                    if (!nomeCliente.ToLower().Equals("tbnet"))
                    {
                        execultaBancoNuvem = true;
                        Utilidade.gravaLog("Início execução: Alterando arquivo web.config.");
                        tbnetController.alterarArquivosTBNET(dirRaiz, pasta, "Web.config", nomeCliente);
                        Utilidade.gravaLog("Final execução: Alterando arquivo web.config.");
                    }
                }
            }
        }

        private void abrirPastasDW(String dirRaiz)
        {
            String nomeCliente = String.Empty;
            dwController = new DWController();
            // Reuses the helper that abrirPastasTBNET created when that step ran, and creates one
            // when only the Torravo root exists.
            if (utilidade == null)
            {
                utilidade = new Utilidade();
            }
            Utilidade.gravaLog("Início execução: Listando pastas do diretório do DW.");
            List<String> pastas = utilidade.carregarPastas(dirRaiz);
            Utilidade.gravaLog("Final execução: Listando pastas do diretório do DW.");
            foreach (String pasta in pastas)
            {
                // Uses the same naming rule as the TBNET step, with dw: dw_abc gives abc, and the
                // bare dw folder is skipped. Any name containing dw in any case matches, not only
                // names that start with it.
                if (pasta.ToLower().Contains("dw"))
                {
                    String[] partes = pasta.Split('_');
                    if (partes.Length > 1)
                    {
                        nomeCliente = partes[1];
                    }
                    else
                    {
                        nomeCliente = pasta;
                    }

                    if (!nomeCliente.ToLower().Equals("dw"))
                    {
                        execultaBancoNuvem = true;
                        Utilidade.gravaLog("Início execução: dwController.alterarArquivosDW(dirRaiz, pasta, Arquivo.APP_CONFIG, nomeCliente);");
                        dwController.alterarArquivosDW(dirRaiz, pasta, "App.config", nomeCliente);
                        Utilidade.gravaLog("Final execução: dwController.alterarArquivosDW(dirRaiz, pasta, Arquivo.APP_CONFIG, nomeCliente);");
                    }
                }
            }
        }

        private void abrirPastasTorravoTB(String dirRaiz)
        {
            // Sets pt-BR on the current thread. This also sets the format of the
            // DateTime.Now.ToString() stamps written to the log below.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR", false);
            String nomeCliente = String.Empty;
            torravoTBController = new TorravoTBController();
            transparenciaBRController = new TransparenciaBRController();

            // The same web-root flag gates abrirPastasTBNET, which runs first and creates
            // utilidade before it can throw out of the step, so the helper is always set when this
            // line is reached.
            List<String> pastas = utilidade.carregarPastas(dirRaiz);
            List<String> comandos = new List<String>();
            // The web server is stopped before the config files are rewritten and is started again
            // after every folder has been handled, or as soon as one fails.
            comandos.Add("net stop w3svc");
            transparenciaBRController.executaScriptTransparenciaBR(comandos);

            try
            {
                foreach (String pasta in pastas)
                {
                    String logsMsg = String.Empty;
                    if (pasta.ToLower().Contains("pronimtb"))
                    {
                        String[] partes = pasta.Split('_');
                        if (partes.Length > 1)
                        {
                            nomeCliente = partes[1];
                        }
                        else
                        {
                            nomeCliente = pasta;
                        }
                        // Only client folders get config.inc and config.asp rewritten. The
                        // TransparenciaBR script below runs for every pronimtb folder, the bare
                        // one included.
                        if (!nomeCliente.ToLower().Equals("pronimtb"))
                        {
                            execultaBancoNuvem = true;
                            Utilidade.gravaLog("Início execução: torravoTBController.alterarArquivosTorravoTBConfig_inc(dirRaiz, pasta, Arquivo.CONFIG_INC, nomeCliente);");
                            torravoTBController.alterarArquivosTorravoTBConfig_inc(dirRaiz, pasta, "config.inc", nomeCliente);
                            Utilidade.gravaLog("Final execução: torravoTBController.alterarArquivosTorravoTBConfig_inc(dirRaiz, pasta, Arquivo.CONFIG_INC, nomeCliente);");

                            Utilidade.gravaLog("Início execução: torravoTBController.alterarArquivosTorravoTBConfig_asp(dirRaiz, pasta, Arquivo.CONFIG_ASP, nomeCliente);");
                            torravoTBController.alterarArquivosTorravoTBConfig_asp(dirRaiz, pasta, "config.asp", nomeCliente);
                            Utilidade.gravaLog("Final execução: torravoTBController.alterarArquivosTorravoTBConfig_asp(dirRaiz, pasta, Arquivo.CONFIG_ASP, nomeCliente);");
                        }
                        // The returned lines are the script's output and are joined after the two
                        // header lines. The script's own lines were added to logs by this call and
                        // follow them, one per row as timestamp --> line. For example, two script
                        // lines end the message with two such rows.
                        List<String> logsTransparenciaBR = execultaScriptRegistrotransparenciaBR(nomeCliente);
                        logsMsg = DateTime.Now.ToString() + "--------------------------> LOGS DA BAT TRANSPARECIABR <-------------------------- \r\n";
                        logsMsg += DateTime.Now.ToString() + "---> PERMISSÃO PARA \"IUSR\" NOS ARQUIVOS LISTADOS ABAIXO E DIRETÓRIOS <--- \r\n";
                        foreach (String log in logsTransparenciaBR)
                        {
                            logsMsg += " " + log;
                        }

                        foreach (String log in logs)
                        {
                            logsMsg = String.Format("{0}\r\n{1} --> {2}", logsMsg, DateTime.Now.ToString(), log);
                        }

                        Utilidade.gravaLog(logsMsg);
                        logs = new List<String>();
                    }
                }
            }
            finally
            {
                // A new list holds only the start command, so the stop command is not sent again.
                // If the loop threw, the exception goes on to executaAcoes after this block, and
                // the DLL registration and IISRESET below are skipped.
                comandos = new List<String>();
                comandos.Add("net start w3svc");
                transparenciaBRController.executaScriptTransparenciaBR(comandos);
            }


            // The DLL path is fixed to the bare pronimtb folder under the default web root, not
            // built from dirRaiz.
            List<String> comandosRegistroDLL = new List<String>();
            // Both of these log lines are written before executaProcessosCMD actually runs the
            // command.
            Utilidade.gravaLog("Início execução: REGSVR32 -s c:\\inetpub\\wwwroot\\pronimtb\\dll\\TransparenciaBR.dll");
            comandosRegistroDLL.Add("REGSVR32 -s c:\\inetpub\\wwwroot\\pronimtb\\dll\\TransparenciaBR.dll");
            Utilidade.gravaLog("Final execução: REGSVR32 -s c:\\inetpub\\wwwroot\\pronimtb\\dll\\TransparenciaBR.dll");
            Utilidade.executaProcessosCMD(comandosRegistroDLL);


            // IISRESET runs through the TransparenciaBR controller rather than through
            // executaProcessosCMD. Its start and end lines are logged before it runs, and only the
            // last line follows the call.
            comandos = new List<String>();
            Utilidade.gravaLog("Início execução: IISRESET");
            comandos.Add("IISRESET");
            Utilidade.gravaLog("Final execução: IISRESET");
            transparenciaBRController.executaScriptTransparenciaBR(comandos);
            Utilidade.gravaLog("Final execução: transparenciaBRController.executaScriptTransparenciaBR(comandos);");
        }

        private List<String> execultaScriptRegistrotransparenciaBR(String nomeAplicacaoTorravoTB)
        {
            // Replaces the field with a new controller on every call, so the later commands in
            // abrirPastasTorravoTB use the instance created for the last folder.
            transparenciaBRController = new TransparenciaBRController();
            // The bare folder keeps its name, and a client name gets the prefix back. For example,
            // abc becomes pronimtb_abc, and a folder named pronimtb_abc_2 also ends up as
            // pronimtb_abc.
            if (!nomeAplicacaoTorravoTB.ToLower().Equals("pronimtb"))
            {
                nomeAplicacaoTorravoTB = "pronimtb_" + nomeAplicacaoTorravoTB;
            }
            // The script lines are copied into logs before the script runs, so
            // abrirPastasTorravoTB can log them next to the output this method returns.
            List<String> comandos = transparenciaBRController.recuperaScriptTransparenciaBR(nomeAplicacaoTorravoTB);
            foreach (String log in comandos)
            {
                logs.Add(log);
            }
            return transparenciaBRController.executaScriptTransparenciaBR(comandos);
        }
    }
}
