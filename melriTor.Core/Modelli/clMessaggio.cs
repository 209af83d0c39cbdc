/*
 * Message record whose full_msg joins the text with the suggestion and the software reference.
 */
namespace melriTor.Core.Modelli {
    public class clMessaggio {
        public int numero;
        /// <summary>
        /// The setter discards its value. The getter appends suggest and then Rif_sw, each after "
        /// \n ", only when both that part and testo are non-empty, so an empty testo always gives
        /// "".
        /// </summary>
        public string full_msg {
            set {
            }
            get {
                var msg = testo;
                if (suggest.Length > 0 && msg.Length > 0) msg += " \n " + suggest;
                if (Rif_sw.Length > 0 && msg.Length > 0) msg += " \n " + Rif_sw;
                return msg;
            }
        }
        public string testo = "";
        public string suggest = "";
        public string Rif_sw = "";
        public string value = "";


    }
}
