using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace PosInstaladorNuvem.util
{
    /// <summary>
    /// Log, folders, config files and Windows commands shared by every step.
    /// </summary>
    public class Utilidade
    {
        /// <summary>
        /// The log file, in the program's working folder.
        /// </summary>
        public const String ARQUIVO_LOG = "PosInstaladorNuvem.log";

        /// <summary>
        /// Appends the message, with its date and time, to the log file.
        /// </summary>
        public static void gravaLog(String mensagem)
        {
            File.AppendAllText(ARQUIVO_LOG, DateTime.Now.ToString() + " - " + mensagem + Environment.NewLine);
        }

        /// <summary>
        /// The names of the folders directly under dirRaiz, sorted; empty when dirRaiz does not exist.
        /// </summary>
        public List<String> carregarPastas(String dirRaiz)
        {
            if (!Directory.Exists(dirRaiz))
            {
                return new List<String>();
            }
            return Directory.GetDirectories(dirRaiz).Select(pasta => new DirectoryInfo(pasta).Name)
                    .OrderBy(pasta => pasta, StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>
        /// The root element of the XML config file.
        /// </summary>
        public static XElement abrirArquivoXMLConfig(String caminho)
        {
            using (StreamReader leitor = new StreamReader(caminho))
            {
                return XElement.Load(leitor);
            }
        }

        /// <summary>
        /// In the file dirRaiz + pasta + "\\" + arquivo, turns each whole shared name into the client's:
        /// pronimtb, tbnet and TORRAVO_DW become pronimtb_cliente, tbnet_cliente and
        /// TORRAVO_DW_CLIENTE. The rest of the file is kept byte for byte.
        /// </summary>
        public static void alterarNomesCliente(String dirRaiz, String pasta, String arquivo, String nomeCliente)
        {
            String caminho = dirRaiz + pasta + "\\" + arquivo;
            // Latin-1 maps each byte to one character and back, so UTF-8 and ANSI files come back unchanged.
            Encoding latin1 = Encoding.GetEncoding(28591);
            String conteudo = latin1.GetString(File.ReadAllBytes(caminho));
            conteudo = Regex.Replace(conteudo, @"\bpronimtb\b", "pronimtb_" + nomeCliente.ToLower());
            conteudo = Regex.Replace(conteudo, @"\btbnet\b", "tbnet_" + nomeCliente.ToLower());
            conteudo = Regex.Replace(conteudo, @"\bTORRAVO_DW\b", "TORRAVO_DW_" + nomeCliente.ToUpper());
            File.WriteAllBytes(caminho, latin1.GetBytes(conteudo));
            gravaLog("Arquivo alterado para o cliente " + nomeCliente + ": " + caminho);
        }

        /// <summary>
        /// Runs each command through the Windows shell (cmd.exe /c), one after the other, and returns
        /// the lines they printed.
        /// </summary>
        public static List<String> executaProcessosCMD(List<String> comandos)
        {
            List<String> saida = new List<String>();
            foreach (String comando in comandos)
            {
                gravaLog("Início execução comando: " + comando);
                ProcessStartInfo info = new ProcessStartInfo("cmd.exe", "/c \"" + comando + "\"");
                info.UseShellExecute = false;
                info.RedirectStandardOutput = true;
                info.CreateNoWindow = true;
                using (Process processo = Process.Start(info))
                {
                    String linha;
                    while ((linha = processo.StandardOutput.ReadLine()) != null)
                    {
                        saida.Add(linha);
                        gravaLog("Saída: " + linha);
                    }
                    processo.WaitForExit();
                }
                gravaLog("Final execução comando: " + comando);
            }
            return saida;
        }
    }
}
