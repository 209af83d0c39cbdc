/*
 * Timber beam record that also derives its kMod and its loads from the AnalisiCarichi rows. These
 * rows are string arrays read by column: [1] load, [2] duration index, [3] factor applied to the
 * load for qd. calcola_Kmod calls calcola_idurata_carico_min first, then uses either that result
 * or the manual override, and writes into legno.kMod. calcola_q_qd works on its own and fills q
 * and qd with text.
 */
using System.Collections.Generic;
using System.Globalization;

namespace melriTor.Core.Modelli
{
    public class clTraveLegno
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

        public double[] disassamenti = new double[6];

        public double b;

        public double h;

        public List<string[]> AnalisiCarichi = new List<string[]>();

        public string UMcarichi = "kN/m";

        public string tipo_verifica = "EC5";

        public string q = "";

        public string qd = "";

        public int idurata_carico_min;

        public int tipo_combinazione;

        public clMaterialeLegno legno = new clMaterialeLegno();

        public string tipo_elemento = "";

        public List<msg_verifca> Verifiche_msg = new List<msg_verifca>();

        /// <summary>
        /// The five durations, at indices 0 to 4, match the five columns of the kMod table.
        /// </summary>
        public string[] Arr_durate_carico = new string[5] { "permanente", "lunga durata", "media durata", "brave durata", "istantaneo" };

        /// <summary>
        /// -1 means no override. Any value of 0 or more replaces the computed duration in
        /// calcola_Kmod.
        /// </summary>
        public int idurata_carico_min_imposta = -1;

        public string[] tipi_combinazione = new string[2] { "SLU/fondam.", "eccez./Sisma" };

        public string[] tipi_verifica = new string[2] { "EC5", "NTC 2008" };

        public void calcola_Kmod()
        {
            // Rows are service classes 1 to 3 and columns are duration indices 0 to 4. For
            // example, class 3 with duration 2 gives 0.65.
            double[,] tabellaKmod = new double[3, 5]
            {
                { 0.6, 0.7, 0.8, 0.9, 1.0 },
                { 0.6, 0.7, 0.8, 0.9, 1.0 },
                { 0.5, 0.55, 0.65, 0.7, 0.9 }
            };
            calcola_idurata_carico_min();
            int idurata = idurata_carico_min;
            if (idurata_carico_min_imposta > -1)
            {
                idurata = idurata_carico_min_imposta;
            }
            // For a service class outside 1 to 3, or a duration index of 5 or more, kMod is left
            // as it was.
            if (legno.classe_servizio < 4 && legno.classe_servizio > 0 && idurata < 5)
            {
                legno.kMod = tabellaKmod[legno.classe_servizio - 1, idurata];
            }
        }

        /// <summary>
        /// Keeps the highest duration index among rows with a non-zero load. Rows with two or fewer
        /// columns are skipped. A parse failure leaves the load at 0, so that row is ignored. For
        /// example, rows (load 2.5, duration 1), (0, 3) and (1, 2) give 2. With no usable rows the
        /// result is 0.
        /// </summary>
        public void calcola_idurata_carico_min()
        {
            int idurata = 0;
            for (int i = 0; i < AnalisiCarichi.Count; i++)
            {
                if (AnalisiCarichi[i].Length <= 2) continue;
                int durata = 0;
                double carico = 0.0;
                try
                {
                    durata = int.Parse(AnalisiCarichi[i][2]);
                    // Parsed with double.Parse in the current culture, without the comma
                    // replacement done by kf_str_to_db.
                    carico = double.Parse(AnalisiCarichi[i][1]);
                }
                catch
                {
                }
                if (durata > idurata && carico != 0.0)
                {
                    idurata = durata;
                }
            }
            idurata_carico_min = idurata;
        }

        /// <summary>
        /// q is the sum of column 1, and qd is the sum of column 1 times column 3. For example,
        /// rows ("2", factor "1.3") and ("1,5", factor "1.5") give q = 3.5 and qd = 2.6 + 2.25 =
        /// 4.85. Each row needs at least four columns.
        /// </summary>
        public void calcola_q_qd()
        {
            double sommaQ = 0.0;
            double sommaQd = 0.0;
            try
            {
                foreach (string[] analisiCarico in AnalisiCarichi)
                {
                    sommaQ += kf_str_to_db(analisiCarico[1]);
                    sommaQd += kf_str_to_db(analisiCarico[1]) * kf_str_to_db(analisiCarico[3]);
                }
            }
            catch
            {
                q = "";
                qd = "";
                return;
            }
            q = sommaQ.ToString();
            qd = sommaQd.ToString();
        }

        /// <summary>
        /// Turns commas into dots and then parses with the invariant culture, so "1,5" and "1.5"
        /// both give 1.5. A string such as "1.234,5" becomes "1.234.5" and throws.
        /// </summary>
        public static double kf_str_to_db(string instr)
        {
            return double.Parse(instr.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
    }
}
