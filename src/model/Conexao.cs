using System;

namespace PosInstaladorNuvem.model
{
    /// <summary>
    /// One DW connection read from a client's App.config.
    /// </summary>
    public class Conexao
    {
        public String DataSource { get; set; }

        public String Instancia { get; set; }

        public String nomeAplicacaoDWS { get; set; }
    }
}
