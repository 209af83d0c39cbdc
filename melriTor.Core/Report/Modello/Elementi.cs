namespace melriTor.Report.Modello;

/// <summary>
/// Values start at 1, so default(LivelloSezione), which is 0, is not a named level.
/// </summary>
public enum LivelloSezione { Capitolo = 1, SubCapitolo = 2, Paragrafo = 3, SubParagrafo = 4 }
/// <summary>
/// NonSpecificato is 0, so every Allineamento property that is never assigned ends up here.
/// </summary>
public enum Allineamento { NonSpecificato, Sinistra, Centro, Destra, Giustificato }

public abstract class Elemento
{
    /// <summary>Attributo testuale per nome; stringa vuota se assente.</summary>
    public string Attributo(string nome) => Attributi.TryGetValue(nome, out var v) ? v : "";

    /// <summary>Questo elemento e tutti i suoi discendenti secondo l'ordine di stampa.</summary>
    public virtual IEnumerable<Elemento> ConDiscendenti()
    {
        // Leaf elements yield only themselves. Types with children override this to add them
        // after.
        yield return this;
    }

    /// <summary>Nome elemento originario, utile per errori e diagnostica.</summary>
    public string TagXml { get; set; } = "";

    /// <summary>Attributo principale quando presente, ad esempio NOME.</summary>
    public string Nome { get; set; } = "";

    public bool Stampa { get; set; } = true;
    /// <summary>
    /// Uses the default case-sensitive comparer, so Attributo("nome") does not find a key stored as
    /// "NOME".
    /// </summary>
    public Dictionary<string, string> Attributi { get; } = new();
}

/// <summary>Sezione, capitolo o paragrafo con titolo e contenuti annidati.</summary>
public sealed class Sezione : Elemento
{
    public string Titolo { get; set; } = "";
    public LivelloSezione Livello { get; set; }
    public bool Numera { get; set; }
    public List<Elemento> Figli { get; } = [];

    /// <summary>
    /// Pre-order: the section comes before its children, and nested sections are expanded
    /// recursively. For example, a section holding a subsection that holds a text yields section,
    /// subsection, text.
    /// </summary>
    public override IEnumerable<Elemento> ConDiscendenti()
    {
        yield return this;
        foreach (var f in Figli)
            foreach (var d in f.ConDiscendenti()) yield return d;
    }
}

/// <summary>Paragrafo di testo; può contenere variabili %%nome%% da sostituire.</summary>
public sealed class Testo : Elemento
{
    public string Contenuto { get; set; } = "";
    public Allineamento Allineamento { get; set; }
    public int? Dimensione { get; set; }
    public string RifTesti { get; set; } = "";

    /// <summary>Richiesta interattiva.</summary>
    public string Richiesta { get; set; } = "";
    public string MessaggioControllo { get; set; } = "";
    public string ValoreControllo { get; set; } = "";

    /// <summary>Elenco font.</summary>
    public string Font { get; set; } = "";
}

/// <summary>Tabella con righe e celle che possono essere unite tra loro.</summary>
public sealed class Tabella : Elemento
{
    public string Titolo { get; set; } = "";
    /// <summary>
    /// Not checked here against the number of RigheTabella or their Celle.
    /// </summary>
    public int Righe { get; set; }
    public int Colonne { get; set; }
    public List<double> LarghezzeColonne { get; } = [];
    /// <summary>
    /// Both borders default to 1 unless the source sets them.
    /// </summary>
    public double BordoEsterno { get; set; } = 1;
    public double BordoInterno { get; set; } = 1;
    public Allineamento Allineamento { get; set; }

    /// <summary>Modalità di adattamento della tabella.</summary>
    public string Autofit { get; set; } = "";
    public List<RigaTabella> RigheTabella { get; } = [];
}

public sealed class RigaTabella
{
    public Allineamento Allineamento { get; set; }
    public int? Dimensione { get; set; }
    public string Font { get; set; } = "";
    public string ColoreSfondo { get; set; } = "";
    public Dictionary<string, string> Attributi { get; } = new();
    public List<CellaTabella> Celle { get; } = [];
}

public sealed class CellaTabella
{
    public string Testo { get; set; } = "";
    public Allineamento Allineamento { get; set; }
    public int? Dimensione { get; set; }
    public string Font { get; set; } = "";

    /// <summary>Colore di sfondo della cella.</summary>
    public string ColoreSfondo { get; set; } = "";

    /// <summary>Numero di celle della riga unite orizzontalmente.</summary>
    public int UnisciColonne { get; set; }

    /// <summary>Numero di righe della tabella unite verticalmente.</summary>
    public int UnisciRighe { get; set; }
    public Dictionary<string, string> Attributi { get; } = new();

    /// <summary>
    /// Substring match, so a Font of "semibold" or "Bold Italic" also counts as bold. The same
    /// applies to italic and underline.
    /// </summary>
    public bool Grassetto => Font.Contains("bold", StringComparison.OrdinalIgnoreCase);
    public bool Corsivo => Font.Contains("italic", StringComparison.OrdinalIgnoreCase);
    public bool Sottolineato => Font.Contains("underline", StringComparison.OrdinalIgnoreCase);
}

/// <summary>Immagine con percorso e titolo.</summary>
public sealed class Immagine : Elemento
{
    public string Percorso { get; set; } = "";
    public string Titolo { get; set; } = "";
    public Allineamento Allineamento { get; set; }
}

/// <summary>Elenco di file esterni da inserire nella relazione.</summary>
public sealed class FileEsterno : Elemento
{
    public List<string> File { get; } = [];
}

/// <summary>Elenco degli allegati collegati alla relazione.</summary>
public sealed class ElencoAllegati : Elemento
{
    public List<Dictionary<string, string>> Allegati { get; } = [];
}

/// <summary>Elemento non riconosciuto, conservato con il suo XML originale.</summary>
public sealed class ElementoNonGestito : Elemento
{
    /// <summary>
    /// Kept verbatim so the element can be reported or passed on without being interpreted.
    /// </summary>
    public string XmlOriginale { get; set; } = "";
}
