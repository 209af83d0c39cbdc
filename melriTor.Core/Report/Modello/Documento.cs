namespace melriTor.Report.Modello;

/// <summary>
/// Relazione tecnica letta da un file XML.
/// I due renderer (docx e pdf) consumano questo stesso modello.
/// </summary>
public sealed class DocumentoRelazione
{
    /// <summary>Radice del file di scambio.</summary>
    public string Radice { get; set; } = "";

    /// <summary>
    /// Only top-level elements. Children of a section live in Sezione.Figli, so use
    /// TuttiGliElementi to reach every element.
    /// </summary>
    public List<Elemento> Elementi { get; } = [];
    /// <summary>
    /// Never null by default, so renderers can read margins and headers without a null check.
    /// </summary>
    public ImpostazioniPagina Pagina { get; set; } = new();

    /// <summary>Titolo della relazione.</summary>
    public string Titolo { get; set; } = "";
    public bool StampaTitolo { get; set; } = true;

    public Testatina? Testatina { get; set; }

    /// <summary>File XML da cui è stato letto il documento.</summary>
    public string FileOrigine { get; set; } = "";

    /// <summary>Genera il sommario.</summary>
    public bool Sommario { get; set; }

    /// <summary>Tutti gli elementi, radici e discendenti, in ordine di stampa.</summary>
    public IEnumerable<Elemento> TuttiGliElementi()
    {
        // Depth-first pre-order: each root is followed by all its descendants before the next
        // root.
        foreach (var e in Elementi)
            foreach (var d in e.ConDiscendenti()) yield return d;
    }
}

public sealed class ImpostazioniPagina
{
    /// <summary>Margini (null = default).</summary>
    public double? MargineSup { get; set; }
    public double? MargineInf { get; set; }
    public double? MargineSx { get; set; }
    public double? MargineDx { get; set; }
    /// <summary>
    /// Both start as empty instances. UsateIn reads their Testo directly, so they must not be set
    /// to null.
    /// </summary>
    public TestoIntestazione Intestazione { get; set; } = new();
    public TestoIntestazione PiePagina { get; set; } = new();

    /// <summary>Prima pagina da numerare.</summary>
    public int PrimaPagina { get; set; } = 1;

    /// <summary>Altri attributi della pagina.</summary>
    public Dictionary<string, string> Attributi { get; } = new();
}

public sealed class TestoIntestazione
{
    public string Testo { get; set; } = "";

    /// <summary>Dimensione carattere (null = default).</summary>
    public int? Dimensione { get; set; }

    public Allineamento Allineamento { get; set; }
    public bool NumeraPagine { get; set; }
}

public sealed class Testatina
{
    public bool Stampa { get; set; }

    /// <summary>File XML esterno con l'intestazione dettagliata.</summary>
    public string FileEsterno { get; set; } = "";
    public Dictionary<string, string> Attributi { get; } = new();
}
