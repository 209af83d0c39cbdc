using System.Xml;

namespace melriTor.Core.Modelli;

// Classe per gestire un allegato per le relazioni del sw, e quindi output di testo o word o proprietà analoghe
public class clAllegato
{
    // attributi per gestire un file di allegato
    public string file = "";
    public string nome = "";
    public string relazione = ""; // ad esempio 'RGF'
    public string titolo = "";
    public int includi = 1; // includere tra i file esterni da stampare dopo?
    public string id = ""; // RunTime
    public string filecopy = ""; // usato in caso di stampa
    public string descrizione = "";

    // Funzioni
    private XmlNode xNodo()
    {
        // restituisce i parametri come un nodo xml
        var nuovo = new XmlDocument();
        // The node belongs to a new throwaway document, so it must be imported before it can be
        // appended elsewhere. Only four fields are written.
        var xVar = nuovo.CreateElement("allegato");
        xVar.SetAttribute("file", file);
        xVar.SetAttribute("nome", nome);
        xVar.SetAttribute("relazione", relazione);
        xVar.SetAttribute("titolo", titolo);
        return xVar;
    }

    // METODI PUBBLICI ///////////////////////////////////////////////////////////////////////////////////////////

    public void crea_unique_id()
    {
        // The id is a random non-negative int. Distinct allegati can get the same value.
        var r = new Random();
        id = r.Next().ToString();
    }
}
