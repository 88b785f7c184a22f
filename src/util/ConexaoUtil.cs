/*
 * Opens and closes SQL Server connections to the MASTER_DW catalog, and builds the list of DW
 * instances from the App.config of each DW folder under a root. retornaListaDataSource reads the
 * config files and produces Conexao objects whose DataSource is the server abrirConecao connects
 * to. The caller owns each opened connection and passes it to fecharConecao.
 */
using PosInstaladorNuvem.model;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace PosInstaladorNuvem.util
{
    public class ConexaoUtil
    {
        public static SqlConnection abrirConecao(Conexao conexao)
        {
            // Only the server varies; the catalog and the login are fixed. Connect Timeout=0 tells
            // SqlClient to wait without limit, so an unreachable server can block the caller.
            String connectionString = "Data Source=" + conexao.DataSource +
                    ";Initial Catalog=MASTER_DW;User ID=sa;Password=<DB_PASSWORD>;Connect Timeout=0";

            Utilidade.gravaLog("Início execução abrirConecao ." + conexao.DataSource);
            SqlConnection sqlConn = new SqlConnection(connectionString);
            // Open throws on failure, so the end log line appears only for connections that were
            // opened.
            sqlConn.Open();
            Utilidade.gravaLog("Final execução abrirConecao ." + conexao.DataSource);
            return sqlConn;
        }

        public static void fecharConecao(SqlConnection sqlConn)
        {
            Utilidade.gravaLog("Início execução fecharConecao .");
            sqlConn.Close();
            Utilidade.gravaLog("Final execução fecharConecao .");
        }

        public static List<Conexao> retornaListaDataSource(String dirRaiz)
        {
            Utilidade.gravaLog("Início execução retornaListaDataSource .");
            List<Conexao> conexaoList = new List<Conexao>();
            Conexao conexao;
            Utilidade utilidade = new Utilidade();

            List<String> pastas = utilidade.carregarPastas(dirRaiz);
            foreach (String pasta in pastas)
            {
                String instancia = string.Empty;
                String nomeAplicacaoDWS = string.Empty;
                XElement xml = null;
                // Any folder name containing dw, in any case, matches, the same as in the DW step
                // in Principal.
                if (pasta.ToLower().Contains("dw"))
                {
                    try
                    {
                        // pasta is appended to dirRaiz with no separator, so dirRaiz must end in a
                        // backslash, as the roots in Principal do. A missing or unreadable file in
                        // any one matching folder makes the whole method return null, dropping the
                        // entries already collected.
                        xml = Utilidade.abrirArquivoXMLConfig(dirRaiz + pasta + "\\App.config");
                        if (xml == null)
                        {
                            return null;
                        }
                    }
                    catch
                    {
                        return null;
                    }

                    // For example, "dw_abc" gives the instance "TORRAVO_DW_ABC" and the
                    // application "pronimtb_abc". The bare "dw" folder gives "TORRAVO_DW" and
                    // "pronimtb".
                    String[] partes = pasta.Split('_');
                    if (partes.Length > 1)
                    {
                        instancia = "TORRAVO_DW_" + partes[1].ToUpper();
                        nomeAplicacaoDWS = "pronimtb_" + partes[1].ToLower();
                    }
                    else
                    {
                        instancia = "TORRAVO_DW";
                        nomeAplicacaoDWS = "pronimtb";
                    }
                    // Each direct child element whose text, descendants included, contains
                    // connectionString yields one Conexao. A folder can therefore add several
                    // entries with the same instance and application names.
                    foreach (XElement config in xml.Elements())
                    {
                        if (config.ToString().Contains("connectionString"))
                        {
                            conexao = new Conexao();
                            conexao.Instancia = instancia;
                            conexao.nomeAplicacaoDWS = nomeAplicacaoDWS;
                            // The server is the first "Data Source" (or "Server") value in the
                            // element, whatever the order of its attributes and keys. For example,
                            // connectionString="Initial Catalog=X;Data Source=SRV" gives "SRV".
                            conexao.DataSource = Regex.Match(config.ToString(), @"\b(?:Data Source|Server)\s*=\s*([^;""]*)", RegexOptions.IgnoreCase).Groups[1].Value;
                            conexaoList.Add(conexao);
                            Utilidade.gravaLog("Início Dados de Conexão...................................................................:");
                            Utilidade.gravaLog("conexao.Instancia: " + conexao.Instancia);
                            Utilidade.gravaLog("conexao.nomeAplicacaoDWS: " + conexao.nomeAplicacaoDWS);
                            Utilidade.gravaLog("conexao.DataSource: " + conexao.DataSource);
                            Utilidade.gravaLog("Final Dados de Conexão....................................................................:");
                        }
                    }
                }
            }

            Utilidade.gravaLog("Final execução retornaListaDataSource .");
            // Empty when no folder matches. It is null only when a config file failed as described
            // above.
            return conexaoList;
        }

    }
}
