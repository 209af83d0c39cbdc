namespace melriTor.Core.Modelli;

// Classe per gestire le immagini
public class clImg
{
    public int numero;
    public string nome = "";
    public string fullfilename = "";
    public string filename = "";
    public string titolo = "";
    public string relazione = ""; // ad esempio 'RGF'
    /// <summary>
    /// Kept as text so dotted numbers such as '25.3' stay intact; an int would lose them.
    /// </summary>
    public string capitolo = ""; // numero capitolo ad esempio 1.'1','2','10','25.3'
    public bool autoNum = true; // numerazione automatica
    public string dir = ""; // subfolder in Immagini di srvImg
    public string tipo = ""; // srvImg tipo_immagine: Codci / CodcdWin / 2024 / AllegatoA / disegni
}
