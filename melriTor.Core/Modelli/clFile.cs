namespace melriTor.Core.Modelli;

// Classe per gestire i file del sw
public class clFile
{
    // attributi pubblici
    public string nome = ""; // nome del file
    public string filename = ""; // nome file senza percorso e senza estensione
    public string path = ""; // percorso senza nome file
    public string @extension = ""; // estensione
    public string xmlfilename = ""; // nome file senza percorso e senza estensione
    public string xmlpath = ""; // percorso senza nome file
    public string xmlextension = "xml"; // estensione

    // Funzioni
    public string fullname // percorso completo
    {
        // Always rebuilt from path, filename and extension with a backslash between them, e.g.
        // path "C:\a", filename "b", extension "rtf" gives "C:\a\b.rtf".
        get => path + "\\" + filename + "." + @extension;
        // Assignments are discarded; set path, filename or extension instead.
        set { }
    }

    public string xmlfullname // percorso completo xml
    {
        // Same rule as fullname; with no xmlextension set, the result ends in ".xml".
        get => xmlpath + "\\" + xmlfilename + "." + xmlextension;
        set { }
    }
}
