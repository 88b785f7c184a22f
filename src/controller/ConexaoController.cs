/*
 * Points rows of table INSTANCIA_DW at new instances, one connection per entry.
 * ConexaoUtil.retornaListaDataSource supplies the list of DW connections found under dirRaiz. For
 * each entry, INSTANCIA is set to the entry's Instancia on the row whose NOME_APLICACAO_DWS is the
 * entry's nomeAplicacaoDWS. The connection is opened just before that update and closed right
 * after it, and the number of rows changed is logged.
 */
using PosInstaladorNuvem.model;
using PosInstaladorNuvem.util;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace PosInstaladorNuvem.controller
{
    /// <summary>
    /// Points each DW application in MASTER_DW at its client's DW instance.
    /// </summary>
    public class ConexaoController
    {
        /// <summary>
        /// Nothing is updated when any DW App.config cannot be read.
        /// </summary>
        public void atualizarInstanciaBaseDW(String dirRaiz)
        {
            Utilidade.gravaLog("Início execução atualizarInstanciaBaseDW .");
            List<Conexao> conexaoList = ConexaoUtil.retornaListaDataSource(dirRaiz);
            // A null list returns here before any connection opens, so no row changes. An empty
            // list runs the loop zero times and still logs the final line.
            if (conexaoList == null)
            {
                Utilidade.gravaLog("App.config do DW não pôde ser lido; nenhuma instância atualizada.");
                return;
            }
            foreach (Conexao conexao in conexaoList)
            {
                SqlConnection sqlConn = ConexaoUtil.abrirConecao(conexao);
                // Both values go in as parameters, so a quote inside an application name cannot
                // change the statement text.
                SqlCommand comando = new SqlCommand(
                        "UPDATE INSTANCIA_DW SET INSTANCIA = @instancia WHERE NOME_APLICACAO_DWS = @nomeAplicacaoDWS", sqlConn);
                comando.Parameters.AddWithValue("@instancia", conexao.Instancia);
                comando.Parameters.AddWithValue("@nomeAplicacaoDWS", conexao.nomeAplicacaoDWS);
                // ExecuteNonQuery returns the count of rows changed. A result of 0 means no row
                // had that application name, and it is only logged, not treated as an error.
                int linhas = comando.ExecuteNonQuery();
                Utilidade.gravaLog("Linhas alteradas para " + conexao.nomeAplicacaoDWS + ": " + linhas);
                ConexaoUtil.fecharConecao(sqlConn);
            }
            Utilidade.gravaLog("Final execução atualizarInstanciaBaseDW .");
        }
    }
}
