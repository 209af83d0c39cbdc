/*
 * Numbered text block, held in clParagrafo.Testi. testo starts as "".
 */
namespace melriTor.Core.Modelli {
    public class clTesto {
        public int numero;
        public string testo = "";
    }
}
