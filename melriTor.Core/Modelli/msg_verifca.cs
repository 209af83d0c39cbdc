/*
 * Verification message line with title, value, description and type. level starts as "item" and
 * tag as "NO".
 */
namespace melriTor.Core.Modelli
{
    public class msg_verifca
    {
        public string titolo = "";

        public string valore = "";

        public string descrizione = "";

        public string tipo = "";

        public string level = "item";

        public string tag = "NO";
    }
}
