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

        public string[] Arr_durate_carico = new string[5] { "permanente", "lunga durata", "media durata", "brave durata", "istantaneo" };

        public int idurata_carico_min_imposta = -1;

        public string[] tipi_combinazione = new string[2] { "SLU/fondam.", "eccez./Sisma" };

        public string[] tipi_verifica = new string[2] { "EC5", "NTC 2008" };

        public void calcola_Kmod()
        {
            double[,] array = new double[3, 5]
            {
                { 0.6, 0.7, 0.8, 0.9, 1.0 },
                { 0.6, 0.7, 0.8, 0.9, 1.0 },
                { 0.5, 0.55, 0.65, 0.7, 0.9 }
            };
            calcola_idurata_carico_min();
            int num = 0;
            num = idurata_carico_min;
            if (idurata_carico_min_imposta > -1)
            {
                num = idurata_carico_min_imposta;
            }
            if (legno.classe_servizio < 4 && legno.classe_servizio > 0 && num < 5)
            {
                legno.kMod = array[legno.classe_servizio - 1, num];
            }
        }

        public void calcola_idurata_carico_min()
        {
            int num = 0;
            int num2 = 0;
            double num3 = 0.0;
            for (num = 0; num < AnalisiCarichi.Count; num++)
            {
                if (AnalisiCarichi[num].Length <= 2) continue;
                int result = 0;
                num3 = 0.0;
                try
                {
                    result = int.Parse(AnalisiCarichi[num][2]);
                    num3 = double.Parse(AnalisiCarichi[num][1]);
                }
                catch
                {
                }
                if (result > num2 && num3 != 0.0)
                {
                    num2 = result;
                }
            }
            idurata_carico_min = num2;
        }

        public void calcola_q_qd()
        {
            double num = 0.0;
            double num2 = 0.0;
            try
            {
                foreach (string[] analisiCarico in AnalisiCarichi)
                {
                    num += kf_str_to_db(analisiCarico[1]);
                    num2 += kf_str_to_db(analisiCarico[1]) * kf_str_to_db(analisiCarico[3]);
                }
            }
            catch
            {
                q = "";
                qd = "";
                return;
            }
            q = num.ToString();
            qd = num2.ToString();
        }

        public static double kf_str_to_db(string instr)
        {
            return double.Parse(instr.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
    }
}
