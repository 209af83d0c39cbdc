/*
 * Default STAMPAn numbers, as strings, for each CDS print. They match the keys in
 * TipiStampaCds.PerNumero, and CDF is "1" because the slab print is read from sol\STAMPA1.rtf.
 */
namespace melriTor.Core.Modelli
{
    public class clRelazioniCDS
    {
        public string CDS_input = "1";

        public string CDS_output = "2";

        public string CDS_setti_ma = "7";

        public string CDS_muratura = "6";

        public string CDS_CD_ca = "9";

        public string CDS_CD_acciaio = "10";

        public string CDS_pushover = "8";

        public string CDS_fuoco = "22";

        public string CDS_tamp_isolatori = "23";

        public string CDG = "19";

        public string CDP = "16";

        public string CDF = "1";
    }
}
