/*
 * Runs the program end to end, with each test in its own new temporary working folder, and checks
 * the files it rewrites and the log it writes there. Installations are laid out by escrever under
 * fixed web and DW roots. Each test starts the program through its entry point, or through its
 * window in one case, then reads results with ler, log and comandos; comandos recovers the cmd.exe
 * commands from lines logged by Utilidade.executaProcessosCMD. Two tests also start sqlserver.py
 * with python3 on a free loopback port and query its sqlite file to see the INSTANCIA_DW rows. The
 * tests share Principal's static fields and the process's current folder.
 */
using PosInstaladorNuvem;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Xunit;

// The program works in the current folder and keeps its state in static fields.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PosInstaladorNuvem.Tests
{
    public class PosInstaladorTestes
    {
        /// <summary>
        /// Fixed roots with trailing backslashes. Every path in these tests is joined onto them by
        /// plain concatenation.
        /// </summary>
        private const String WEB = "C:\\inetpub\\wwwroot\\";
        private const String DW = "C:\\Torravo\\";
        /// <summary>
        /// Each shared name appears once, next to two names already specific to client xyz. For
        /// client abc, pronimtb becomes pronimtb_abc and TORRAVO_DW becomes TORRAVO_DW_ABC.
        /// pronimtb_xyz stays as it is, because the underscore after pronimtb is a word character,
        /// so \b does not match there.
        /// </summary>
        private const String NOMES = "pronimtb tbnet TORRAVO_DW pronimtb_xyz TORRAVO_DW_XYZ";
        private const String NOMES_ABC = "pronimtb_abc tbnet_abc TORRAVO_DW_ABC pronimtb_xyz TORRAVO_DW_XYZ";

        /// <summary>
        /// A new empty working folder, with the program's static state as at its start.
        /// </summary>
        public PosInstaladorTestes()
        {
            // A unique folder per test, so PosInstaladorNuvem.log, which is appended to in the
            // current folder, starts empty. log() then reads only this test's lines.
            String pasta = Path.Combine(Path.GetTempPath(), "posinstalador-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            Environment.CurrentDirectory = pasta;
            // Static fields outlive each test instance, so this flag is put back to false before
            // every test.
            Principal.execultaBancoNuvem = false;
        }

        private static void escrever(String dirRaiz, String pasta, String arquivo, String texto)
        {
            Directory.CreateDirectory(Path.Combine(dirRaiz, pasta));
            // Built exactly as Utilidade.alterarNomesCliente builds its path, so the test reads
            // and writes the same file the program touches.
            File.WriteAllText(dirRaiz + pasta + "\\" + arquivo, texto);
        }

        private static String ler(String dirRaiz, String pasta, String arquivo)
        {
            return File.ReadAllText(dirRaiz + pasta + "\\" + arquivo);
        }

        private static String configDW(String texto)
        {
            // A well-formed App.config whose one value holds the given text, so a whole file can
            // be compared after the run.
            return "<configuration>\n  <appSettings>\n    <add key=\"a\" value=\"" + texto + "\" />\n  </appSettings>\n</configuration>\n";
        }

        /// <summary>
        /// The working folder of the windowless run: shared and "abc" copies of TBNET, TB and DW.
        /// </summary>
        private static void criarInstalacoes()
        {
            // The shared folders hold NOMES and are expected to stay unchanged. The _abc folders
            // are the client copies expected to be rewritten.
            foreach (String pasta in new[] { "tbnet", "tbnet_abc" })
            {
                escrever(WEB, pasta, "Web.config", NOMES);
            }
            foreach (String pasta in new[] { "pronimtb", "pronimtb_abc" })
            {
                escrever(WEB, pasta, "config.inc", NOMES);
                escrever(WEB, pasta, "config.asp", NOMES);
            }
            foreach (String pasta in new[] { "dw", "dw_abc" })
            {
                escrever(DW, pasta, "App.config", configDW(NOMES));
            }
        }

        private static void executarPrograma()
        {
            // Calls the assembly's entry point by reflection with an empty argument array, without
            // building the window first.
            typeof(Principal).Assembly.EntryPoint.Invoke(null, new object[] { new String[0] });
        }

        private static String log()
        {
            return File.ReadAllText("PosInstaladorNuvem.log");
        }

        /// <summary>
        /// The commands handed to cmd.exe, in the order of the log.
        /// </summary>
        private static String[] comandos()
        {
            // A matching line reads "<date> - Início execução comando: X". Text after "comando: "
            // (9 characters) is X, and TrimEnd drops the \r left when Environment.NewLine is split
            // on \n.
            return log().Split('\n').Where(linha => linha.Contains("Início execução comando: "))
                    .Select(linha => linha.Substring(linha.IndexOf("comando: ") + 9).TrimEnd('\r')).ToArray();
        }

        [Fact]
        public void janelaAbreComAsRaizesPadraoEExecutaNelas()
        {
            // Both flags are cleared before the window is built. The assertions below then expect
            // the default roots in the three text boxes.
            Principal.existeDiretorioRaisTB_TBNET = false;
            Principal.existeDiretorioRaisDW = false;
            using (Principal principal = new Principal())
            {
                Assert.Equal("GARMETIX - Pós Instalador TB, TBNET e DW Nuvem.", principal.Text);
                Assert.NotNull(principal.BackgroundImage);
                Assert.NotNull(principal.Icon);
                Assert.Equal(WEB, principal.Controls.Find("textBoxRaizTB", true)[0].Text);
                Assert.Equal(WEB, principal.Controls.Find("textBoxRaizTBNET", true)[0].Text);
                Assert.Equal(DW, principal.Controls.Find("textBoxRaizDW", true)[0].Text);

                // The roots shown exist by the time "Executar" is clicked.
                criarInstalacoes();
                // PerformClick on a Button only raises Click when the button can be selected,
                // which needs its form shown.
                principal.Show();
                ((Button)principal.Controls.Find("executar", true)[0]).PerformClick();
            }
            // Only client copies are checked here. IISRESET and the closing DW line show that the
            // click ran the whole sequence.
            Assert.Equal(NOMES_ABC, ler(WEB, "tbnet_abc", "Web.config"));
            Assert.Equal(configDW(NOMES_ABC), ler(DW, "dw_abc", "App.config"));
            Assert.Contains("IISRESET", comandos());
            Assert.Contains("Final execução atualizarInstanciaBaseDW .", log());
        }

        [Fact]
        public void execucaoSemTelaAlteraOsArquivosDoCliente()
        {
            criarInstalacoes();

            executarPrograma();

            Assert.Equal(NOMES_ABC, ler(WEB, "tbnet_abc", "Web.config"));
            Assert.Equal(NOMES_ABC, ler(WEB, "pronimtb_abc", "config.inc"));
            Assert.Equal(NOMES_ABC, ler(WEB, "pronimtb_abc", "config.asp"));
            Assert.Equal(configDW(NOMES_ABC), ler(DW, "dw_abc", "App.config"));
            // The shared copies are expected byte for byte as written, while the abc copies get
            // client names.
            Assert.Equal(NOMES, ler(WEB, "tbnet", "Web.config"));
            Assert.Equal(NOMES, ler(WEB, "pronimtb", "config.inc"));
            Assert.Equal(configDW(NOMES), ler(DW, "dw", "App.config"));
            // The DW step logs its folder after the dot, so this line shows that dw_abc itself
            // went through the DW rewrite.
            Assert.Contains("Final execução alterarArquivosDW .dw_abc", log());
            Assert.Contains("Final execução do PosInstaladorNuvem sem tela gráfica.", log());
        }

        [Fact]
        public void clienteVemDoSegundoTrechoDoNomeDaPastaEOsNomesSoTrocamInteiros()
        {
            // A folder named TBNET in capitals, which the test expects to be left untouched.
            escrever(WEB, "TBNET", "Web.config", "tbnet");
            // escrever creates the folder. Its file is then replaced by the raw bytes below.
            escrever(WEB, "tbnet_Xy_z", "Web.config", "x");
            // Written through code page 28591, one byte per character. The leading bytes and the
            // accented letters must come back identical. Traced for client segment Xy: mytbnet has
            // no word boundary before tbnet and stays; tbnet.dll becomes tbnet_xy.dll, since the
            // dot is not a word character; pronimtbws stays; TORRAVO_DW becomes TORRAVO_DW_XY. The
            // trailing _z of the folder name plays no part.
            byte[] original = Encoding.GetEncoding(28591).GetBytes("\u00ef\u00bb\u00bfmytbnet tbnet.dll pronimtbws ação \u00e9 TORRAVO_DW");
            File.WriteAllBytes(WEB + "tbnet_Xy_z\\Web.config", original);

            executarPrograma();

            Assert.Equal("tbnet", ler(WEB, "TBNET", "Web.config"));
            byte[] esperado = Encoding.GetEncoding(28591).GetBytes("\u00ef\u00bb\u00bfmytbnet tbnet_xy.dll pronimtbws ação \u00e9 TORRAVO_DW_XY");
            // Compared as bytes, so any change of encoding on write fails the test.
            Assert.Equal(esperado, File.ReadAllBytes(WEB + "tbnet_Xy_z\\Web.config"));
        }

        [Fact]
        public void scriptTransparenciaBRRodaParaCadaPronimtbEntreParadaEReinicioDoIIS()
        {
            criarInstalacoes();
            // Braces in the folder name check that the name reaches icacls and REGSVR32 as it is.
            escrever(WEB, "pronimtb_{xyz}", "config.inc", NOMES);
            escrever(WEB, "pronimtb_{xyz}", "config.asp", NOMES);

            executarPrograma();

            // Expected order: IIS is stopped, then for each pronimtb folder in alphabetical order
            // the icacls grant is followed by its REGSVR32. IIS is then started, the shared
            // pronimtb gets one more REGSVR32, and IISRESET comes last.
            Assert.Equal(new[] {
                "net stop w3svc",
                "icacls c:\\inetpub\\wwwroot\\pronimtb /grant IUSR:(OI)(CI)M /T",
                "REGSVR32 -s c:\\inetpub\\wwwroot\\pronimtb\\dll\\TransparenciaBR.dll",
                "icacls c:\\inetpub\\wwwroot\\pronimtb_abc /grant IUSR:(OI)(CI)M /T",
                "REGSVR32 -s c:\\inetpub\\wwwroot\\pronimtb_abc\\dll\\TransparenciaBR.dll",
                "icacls c:\\inetpub\\wwwroot\\pronimtb_{xyz} /grant IUSR:(OI)(CI)M /T",
                "REGSVR32 -s c:\\inetpub\\wwwroot\\pronimtb_{xyz}\\dll\\TransparenciaBR.dll",
                "net start w3svc",
                "REGSVR32 -s c:\\inetpub\\wwwroot\\pronimtb\\dll\\TransparenciaBR.dll",
                "IISRESET" }, comandos());
            // Besides the lines for each command, the log must hold this header and, for
            // pronimtb_abc, both commands on a single line joined by a space.
            Assert.Contains("LOGS DA BAT TRANSPARECIABR <-------------------------- \r\n", log());
            Assert.Contains("<--- \r\n icacls c:\\inetpub\\wwwroot\\pronimtb_abc /grant IUSR:(OI)(CI)M /T REGSVR32 -s c:\\inetpub\\wwwroot\\pronimtb_abc\\dll\\TransparenciaBR.dll\r\n", log());
        }

        [Fact]
        public void falhaNumaPastaReiniciaOIISEParaAntesDoBanco()
        {
            criarInstalacoes();
            // With one client file removed, rewriting that folder has nothing to read.
            File.Delete(WEB + "pronimtb_abc\\config.inc");

            executarPrograma();

            // Expected outcome: starting IIS is the last command, the missing path is logged, the
            // DW instance step never begins, and the run still logs its end.
            Assert.Equal("net start w3svc", comandos().Last());
            Assert.Contains("pronimtb_abc\\config.inc", log());
            Assert.DoesNotContain("atualizarInstanciaBaseDW", log());
            Assert.Contains("Final execução do PosInstaladorNuvem.", log());
        }

        /// <summary>
        /// Runs the SQL Server stand-in on a free local port with a new MASTER_DW holding
        /// pronimtb_abc at TORRAVO_DW, then the program with dw_abc pointing at it.
        /// </summary>
        private static String executarComBanco(String appConfigXyz)
        {
            // Port 0 makes the system pick a free port. It is read and released at once so that
            // the server script can bind it.
            TcpListener livre = new TcpListener(IPAddress.Loopback, 0);
            livre.Start();
            int porta = ((IPEndPoint)livre.LocalEndpoint).Port;
            livre.Stop();
            String raiz = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs from the test binaries' folder until a parent holds stubs, whatever the depth
            // of the build output.
            while (!Directory.Exists(Path.Combine(raiz, "stubs")))
            {
                raiz = Path.GetDirectoryName(raiz.TrimEnd('/'));
            }
            String banco = Path.Combine(Environment.CurrentDirectory, "master_dw.db");
            ProcessStartInfo info = new ProcessStartInfo("python3", Path.Combine(raiz, "stubs", "sqlserver.py") + " " + porta + " " + banco);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (Process servidor = Process.Start(info))
            {
                try
                {
                    // Blocks until the server prints its first line, so nothing tries to connect
                    // before that.
                    servidor.StandardOutput.ReadLine();
                    // Seeds one row at the shared instance TORRAVO_DW so that the test can see it
                    // change.
                    consultarBanco(banco, "INSERT INTO INSTANCIA_DW VALUES ('pronimtb_abc', 'TORRAVO_DW')");
                    criarInstalacoes();
                    // Replaces dw_abc's file with one whose connection string targets the chosen
                    // port. The expected row value TORRAVO_DW_ABC is this catalog rewritten for
                    // client abc.
                    escrever(DW, "dw_abc", "App.config", "<configuration>\n  <connectionStrings>\n    <add name=\"DW\" connectionString=\"Data Source=localhost,"
                            + porta + ";Initial Catalog=TORRAVO_DW\" />\n  </connectionStrings>\n</configuration>\n");
                    // With null, the run sees only dw and dw_abc. Any other text adds a dw_xyz
                    // copy holding it.
                    if (appConfigXyz != null)
                    {
                        escrever(DW, "dw_xyz", "App.config", appConfigXyz);
                    }
                    executarPrograma();
                    return consultarBanco(banco, "SELECT NOME_APLICACAO_DWS, INSTANCIA FROM INSTANCIA_DW");
                }
                finally
                {
                    // Kill sits in finally, so the server stops even when the run or the query
                    // throws.
                    servidor.Kill();
                }
            }
        }

        private static String consultarBanco(String banco, String sql)
        {
            // Runs one statement on the sqlite file through python3, prints fetchall's list of
            // tuples, and commits so that an insert persists. The statement goes inside double
            // quotes, so it cannot contain one.
            ProcessStartInfo info = new ProcessStartInfo("python3", "-c \"import sqlite3,sys; c=sqlite3.connect(sys.argv[1]); "
                    + "print(c.execute(sys.argv[2]).fetchall()); c.commit()\" " + banco + " \"" + sql + "\"");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (Process processo = Process.Start(info))
            {
                String saida = processo.StandardOutput.ReadToEnd().Trim();
                processo.WaitForExit();
                return saida;
            }
        }

        [Fact]
        public void instanciaDoDWEAtualizadaNoMasterDW()
        {
            // The single row now names the client's instance. The log shows that the data source
            // was read and that exactly one row changed.
            Assert.Equal("[('pronimtb_abc', 'TORRAVO_DW_ABC')]", executarComBanco(null));
            Assert.Contains("conexao.DataSource: localhost,", log());
            Assert.Contains("Linhas alteradas para pronimtb_abc: 1", log());
        }

        [Fact]
        public void appConfigIlegivelNaoAtualizaNenhumaInstancia()
        {
            // "<configuration>" alone is not well-formed XML. The row is expected unchanged even
            // though dw_abc's own file is valid, and the run still logs its end.
            Assert.Equal("[('pronimtb_abc', 'TORRAVO_DW')]", executarComBanco("<configuration>"));
            Assert.Contains("nenhuma instância atualizada", log());
            Assert.Contains("Final execução do PosInstaladorNuvem.", log());
        }
    }
}
