/*
 * Report record with identity, chapters, XML file path, print header, footer and margins, and
 * attachments. Every list and array starts allocated.
 */
using System.Collections.Generic;

namespace melriTor.Core.Modelli
{
    public class clRelazione
    {
        public int numero;

        public string tipo = "";

        public string nome = "";

        public string titolo = "";

        public string descrizione = "";

        public List<clCapitolo> Capitoli = new List<clCapitolo>();

        public string XmlFile = "";

        /// <summary>
        /// Report type codes in one string, separated by hyphens.
        /// </summary>
        public string tipi = "RTI-RM-RGF-R102-R8-RCDS";

        /// <summary>
        /// Header and footer each hold three strings. The margins are four ints, all 20 by default.
        /// </summary>
        public string[] stampa_header = new string[3] { "%%Progetto%%", "Relazione sui materiali", "1" };

        public string[] stampa_footer = new string[3] { "Studio XXX", "", "0" };

        public int[] stampa_margini = new int[4] { 20, 20, 20, 20 };

        public int stampa_num_pagin = 1;
        public bool attiva = true;
        public bool genera = true;

        public List<clAllegato> Allegati = new List<clAllegato>();
    }
}
