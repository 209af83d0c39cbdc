using melriTor.Core.Cds;
using melriTor.Core.Diagnostica;

namespace melriTor.Core.Progetto;

/// <summary>Immagine del tab Immagini (omologo di
/// <c>clArchivioImmaginiArchivio.clArchivioImmagini</c>); <c>Tipo</c> e' il
/// tipo_immagine di srvImg (Codci / CodcdWin / 2024 / AllegatoA / disegno…).</summary>
public sealed class ImmagineProgetto
{
    /// <summary>
    /// Null when the image is not assigned to any report type.
    /// </summary>
    public TipoRelazione? Relazione { get; set; }
    public string Nome { get; set; } = "";
    public string Percorso { get; set; } = "";
    public string Titolo { get; set; } = "";
    public string Capitolo { get; set; } = "";
    public bool NumerazioneAutomatica { get; set; } = true;
    public string Tipo { get; set; } = "";
    public string Cartella { get; set; } = "";
}

/// <summary>Allegato del tab Immagini (omologo di
/// <c>clAllegatiArchivio.clArchivioAllegati</c>).</summary>
public sealed class AllegatoProgetto
{
    public TipoRelazione? Relazione { get; set; }
    public string Nome { get; set; } = "";
    public string Percorso { get; set; } = "";
    public string Titolo { get; set; } = "";
    public string Descrizione { get; set; } = "";
}

/// <summary>Progetto melriTor — sostituto di <c>Dati_progetto.evmeNex</c>:
/// un record unico con dati generali, relazioni, immagini, allegati,
/// cartella CDS e i dati CDS isolati (<see cref="DatiCds"/>); il
/// formato persistente e' il .krel (<see cref="ArchivioKrel"/>).</summary>
public sealed class ProgettoKip
{
    public DatiProgetto Dati { get; set; } = new();

    // Cartella dell'analisi CDS ("" = progetto non ancora collegato a una cartella).
    public string CartellaCds { get; set; } = "";

    public string NomeStampaCds { get; set; } = "STAMPA";
    public List<string> StampeEscluse { get; set; } = new();
    public string PiePaginaGenerale { get; set; } = "";
    /// <summary>
    /// Empty here; only Nuovo fills in the seven standard reports, so a project built with plain
    /// new has none and Impostazioni returns null for every type.
    /// </summary>
    public List<ImpostazioniRelazione> Relazioni { get; set; } = new();
    public List<ImmagineProgetto> Immagini { get; set; } = new();
    public List<string> CartelleImmagini { get; set; } = new();
    public List<AllegatoProgetto> Allegati { get; set; } = new();

    /// <summary>Dati del CDS isolati per tipo di stampa dell'analisi: ogni
    /// tipo ha un documento proprio, indipendente dagli altri.</summary>
    public Dictionary<TipoStampaCds, System.Xml.XmlDocument> DatiCds { get; } = new();

    public string Percorso { get; set; } = "";
    /// <summary>
    /// Null until an archive document is attached.
    /// </summary>
    public System.Xml.XmlDocument? Krel { get; set; }
    public bool Modificato { get; set; }

    /// <summary>
    /// Includes the leading dot, so it is appended directly: "prog" + Estensione gives "prog.krel".
    /// </summary>
    public const string Estensione = ".krel";

    /// <summary>Nuovo progetto con le 7 relazioni standard; <c>Genera</c>
    /// spento per R8 e per l'Allegato B.</summary>
    public static ProgettoKip Nuovo() => new()
    {
        Relazioni =
        {
            new ImpostazioniRelazione { Tipo = TipoRelazione.RTI, Titolo = "RELAZIONE TECNICA ILLUSTRATIVA E DICHIARAZIONE CONGIUNTA", IntestazioneCol2 = "RTI" },
            new ImpostazioniRelazione { Tipo = TipoRelazione.RM, Titolo = "RELAZIONE SUI MATERIALI", IntestazioneCol2 = "RM" },
            new ImpostazioniRelazione { Tipo = TipoRelazione.RGF, Titolo = "RELAZIONE GEOTECNICA E DELLE FONDAZIONI", IntestazioneCol2 = "RGF" },
            new ImpostazioniRelazione { Tipo = TipoRelazione.R102, Titolo = "RELAZIONE 10.2", IntestazioneCol2 = "R10.2" },
            new ImpostazioniRelazione { Tipo = TipoRelazione.RCDS, Titolo = "TABULATI DI CALCOLO", IntestazioneCol2 = "Tabulati di calcolo" },
            new ImpostazioniRelazione { Tipo = TipoRelazione.R8, Titolo = "RELAZIONE TECNICA ESISTENTE (cap. 8 NTC 2018)", IntestazioneCol2 = "R8", Genera = false },
            new ImpostazioniRelazione { Tipo = TipoRelazione.RBLazio, Titolo = "SCHEDA TECNICA - ALLEGATO B", Genera = false },
        },
    };

    /// <summary>
    /// Returns the first entry of that type, or null if there is none; a second entry with the same
    /// type is never reached.
    /// </summary>
    public ImpostazioniRelazione? Impostazioni(TipoRelazione tipo) =>
        Relazioni.FirstOrDefault(r => r.Tipo == tipo);

    /// <summary>Salva in formato .krel; <paramref name="cds"/> e' la cartella
    /// CDS da cui derivare il contenuto dell'archivio.</summary>
    public void Salva(string percorso, CartellaCds? cds = null)
    {
        // Percorso and Modificato change only after Scrivi returns, so if writing throws, the
        // project keeps its old path and stays marked modified.
        ArchivioKrel.Scrivi(this, percorso, cds);
        Percorso = percorso;
        Modificato = false;
    }

    /// <summary>Carica da .krel.</summary>
    public static ProgettoKip Apri(string percorso, ElencoMessaggi? messaggi = null)
    {
        // Percorso and Modificato are set after reading and override whatever Leggi left, so a
        // freshly opened project never counts as modified.
        var p = ArchivioKrel.Leggi(percorso, messaggi);
        p.Percorso = percorso;
        p.Modificato = false;
        return p;
    }
}
