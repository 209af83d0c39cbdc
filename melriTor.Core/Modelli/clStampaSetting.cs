/*
 * Print layout defaults: report "default", image width 580 inside a page width of 600, and four
 * margins of 20 each.
 */
namespace melriTor.Core.Modelli
{
    public class clStampaSetting
    {
        public string relazione = "default";

        public int Wimg = 580;

        public int page_W = 600;

        public int Margini_T = 20;

        public int Margini_B = 20;

        public int Margini_L = 20;

        public int Margini_R = 20;
    }
}
