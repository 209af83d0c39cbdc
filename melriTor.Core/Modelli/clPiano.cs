/*
 * Floor record holding a number, a height h, and sismico as an int that starts at 1.
 */
namespace melriTor.Core.Modelli
{
    public class clPiano
    {
        public int numero;

        public double h;

        public int sismico = 1;
    }
}
