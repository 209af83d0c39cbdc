/*
 * Reinforced-concrete beam record with geometry, end levels, actions, allowable stresses,
 * reinforcement, stirrups, load analysis and verification messages. It only holds data and has no
 * methods.
 */
using System.Collections.Generic;

namespace melriTor.Core.Modelli
{
    public class clTraveCA
    {
        public string numero = "";

        public string piano = "";

        public double quoatIn;

        public double quotaFin;

        public double L;

        public string FiloIn = "";

        public string FiloFin = "";

        public double Ma;

        public double Mm;

        public double V;

        public double sigma_c_amm;

        public double sigma_fe_amm;

        public double Ai;

        public double As;

        public int nfi;

        public int nfs;

        /// <summary>
        /// Fixed array of six values, all zero until set.
        /// </summary>
        public double[] disassamenti = new double[6];

        public double b;

        public double h;

        public double staffe_passo_a;

        public double staffe_passo_m;

        public double staffe_L_app;

        public List<string[]> AnalisiCarichi = new List<string[]>();

        public string UMcarichi = "kN/m";

        /// <summary>
        /// Defaults to "Tensioni Ammissibili", and loads are in "kN/m".
        /// </summary>
        public string tipo_verifica = "Tensioni Ammissibili";

        public string q = "";

        public string qd = "";

        public string classe_cls = "";

        public string classe_Fe = "";

        public string fcd = "";

        public string fyd = "";

        /// <summary>
        /// Default cover 2.0, stirrup diameter 8.0 and longitudinal bar diameter 12.0. Units are
        /// not stated here.
        /// </summary>
        public double copriferro = 2.0;

        public string tipologia = "";

        public double staffe_d = 8.0;

        public double long_d = 12.0;

        public string crit_geo = "";

        public string crit_prog = "";

        public string tipo_elemento = "";

        /// <summary>
        /// Starts empty and is filled with msg_verifca entries.
        /// </summary>
        public List<msg_verifca> Verifiche_msg = new List<msg_verifca>();
    }
}
