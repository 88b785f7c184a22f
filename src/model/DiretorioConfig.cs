using System;

namespace PosInstaladorNuvem.model
{
    /// <summary>
    /// The root folders of the TB, TBNET and DW installations.
    /// </summary>
    public class DiretorioConfig
    {
        public String DiretorioRaizTB { get; set; }

        public String DiretorioRaizTBNET { get; set; }

        public String DiretorioRaizDW { get; set; }
    }
}
