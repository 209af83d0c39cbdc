namespace melriTor.Core.Modelli;

// Classe per gestire i capitoli delle relazioni
public class clCapitolo
{
    public int numero; // parametro di sistema
    public string titolo = "";
    public string descrizione = "";
    /// <summary>
    /// Created empty, so callers can append paragraphs without a null check first.
    /// </summary>
    public List<clParagrafo> Paragrafi = new();
    /// <summary>
    /// Starts at 1 and is held as an int, not a bool.
    /// </summary>
    public int attiva = 1;
}
