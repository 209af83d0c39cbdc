/*
 * Masonry material record made only of public fields, with no logic. Mechanical values such as E,
 * G, fm, fk, tau0 and the FRP data are kept as strings, often defaulting to "", so any calculation
 * must parse them first.
 */
namespace melriTor.Core.Modelli
{
    public class clMaterialeMuratura
    {
        public int numero;

        public string numero_archivio_CDS;

        public int numT11D;

        public string descrizione;

        public string descrizione_estesa = "";

        public string descr2;

        public TipoRiempimento fillmode;

        /// <summary>
        /// The default hatch name is "BRICK" and the default pen colour is the string "(153,0,0)".
        /// </summary>
        public string hatchBlock = "BRICK";

        public string nome;

        public string E;

        public string G;

        public string pencolor = "(153,0,0)";

        /// <summary>
        /// Units are free text, defaulting to kg/cmq for strengths and kg/mc for unit weight.
        /// </summary>
        public string UM_resist = "kg/cmq";

        public string UM_peso = "kg/mc";

        public string Ebase;

        public string Gbase;

        public bool carMecc_auto = true;

        public string gamma = "";

        public string fm = "";

        public string fk;

        public string fvk0;

        public string fd = "";

        public string tau0 = "";

        public string gm = "";

        public string duT = "";

        public string duf = "";

        public int LC = 2;

        public string LC3 = "a";

        public string FC = "";

        /// <summary>
        /// The seven T2_ coefficients are strings and all start as "1".
        /// </summary>
        public string T2_malta_buona = "1";

        public string T2_giunti_sottili = "1";

        public string T2_ricorsi_listature = "1";

        public string T2_connessione_trasversale = "1";

        public string T2_nucleo_scadente = "1";

        public string T2_iniezioni_leganti = "1";

        public string T2_intonaco_armato = "1";

        public string FRP_rete = "NO";

        public string FRP_descrizione = "";

        public string FRP_Gram = "";

        public string FRP_Magl = "";

        public int n_tab11D;

        /// <summary>
        /// These four arrays are never allocated here, so they stay null until assigned.
        /// </summary>
        public string[] fm_T8A21;

        public string[] t0_T8A21;

        public string[] E_T8A21;

        public string[] G_T8A21;
    }
}
