/*
 * Paragraph of a report, with number, title, description, images and texts. Both lists start
 * empty, not null.
 */
using System.Collections.Generic;

namespace melriTor.Core.Modelli {
    public class clParagrafo
    {
        public int numero;
        public string titolo = "";
        public string descrizione = "";
        public List<clImg> ImgList = new List<clImg>();

        public List<clTesto> Testi = new List<clTesto>();
        public int attiva = 1;
    }
}
