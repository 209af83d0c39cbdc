using System.Xml;
using melriTor.Core.Cds;
using melriTor.Core.Cds.Parser;
using melriTor.Core.Diagnostica;
using melriTor.Core.Progetto;
using melriTor.Report;

namespace melriTor.App.Servizi;

/// <summary>
/// Stato dell'applicazione condiviso da finestra principale e viste: progetto aperto, cartella CDS letta,
/// dati letti dalle stampe e console dei messaggi.
/// </summary>
public sealed class StatoApp
{
    /// <summary>Estensioni delle immagini rilevate nella cartella CDS.</summary>
    private static readonly string[] EstensioniImmagini = { ".png", ".jpg", ".jpeg", ".bmp", ".gif", ".emf", ".wmf" };

    /// <summary>
    /// The project starts as a new project, so Progetto is never null.
    /// </summary>
    public ProgettoKip Progetto { get; private set; } = ProgettoKip.Nuovo();
    public CartellaCds? Cds { get; private set; }
    public ElencoMessaggi Messaggi { get; } = new();

    /// <summary>Dati letti dalle stampe CDS: quelli del progetto, salvati nel .krel.</summary>
    public Dictionary<TipoStampaCds, XmlDocument> DatiCds => Progetto.DatiCds;

    public IConvertitoreRtfTesto ConvertitoreRtf { get; } = new ConvertitoreRtfSemplice();
    public PercorsiRisorse Risorse { get; } = PercorsiRisorse.Da(Path.Combine(AppContext.BaseDirectory, "Risorse"));

    public event EventHandler? ProgettoCambiato;

    public void NuovoProgetto()
    {
        Progetto = ProgettoKip.Nuovo();
        // The previous project's folder is dropped so it is not shown with the new project.
        Cds = null;
        ProgettoCambiato?.Invoke(this, EventArgs.Empty);
    }

    public void ApriProgetto(string percorso)
    {
        Progetto = ProgettoKip.Apri(percorso, Messaggi);
        Cds = null;
        Messaggi.Info("Progetto aperto: " + percorso);
        // ImpostaCartellaCds raises ProgettoCambiato itself, so either branch raises it exactly
        // once.
        if (Directory.Exists(Progetto.CartellaCds))
            ImpostaCartellaCds(Progetto.CartellaCds);
        else
            ProgettoCambiato?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>Legge la cartella CDS e la collega al progetto; le stampe escluse nel progetto restano non usate.</summary>
    public void ImpostaCartellaCds(string percorso, bool leggiDati = false, bool rilevaImmagini = false)
    {
        var cds = CartellaCds.Leggi(percorso);
        // Exclusions are matched on the full path, ignoring case.
        foreach (var s in cds.Stampe)
            if (Progetto.StampeEscluse.Contains(s.Percorso, StringComparer.OrdinalIgnoreCase))
                s.Usa = false;
        // The project is marked modified only when the folder really changes. Rereading the same
        // folder, or changing only letter case, leaves it unmodified.
        if (!string.Equals(Progetto.CartellaCds, percorso, StringComparison.OrdinalIgnoreCase))
        {
            Progetto.CartellaCds = percorso;
            SegnaModificato();
        }
        Cds = cds;
        Messaggi.Info($"Cartella CDS: {cds.Stampe.Count} stampe, {cds.Impalcati.Count} impalcati DXF", percorso);

        if (leggiDati)
            LeggiDati();
        if (rilevaImmagini)
            RilevaImmagini();
        // The event is raised last, so listeners see the data and images already in place.
        ProgettoCambiato?.Invoke(this, EventArgs.Empty);
    }

    public void SegnaModificato() => Progetto.Modificato = true;

    /// <summary>Legge le stampe usate con il parser registrato per ciascun tipo.</summary>
    private void LeggiDati()
    {
        foreach (var s in Cds!.Stampe.Where(x => x.Usa))
        {
            if (RegistroParser.Per(s.Tipo) is not { } p)
                continue;
            // The input parser is given the XMLDati.xml path from the resources before each read.
            if (p is ParserInput pi)
                pi.fileXML_Dati = Path.Combine(Risorse.CartellaXml, "XMLDati.xml");
            try
            {
                // A failed read leaves any earlier data for that type untouched.
                DatiCds[s.Tipo] = p.Leggi(ConvertitoreRtf.Converti(s.Percorso), Messaggi);
                SegnaModificato();
            }
            catch (Exception ex)
            {
                Messaggi.Errore($"Errore nella lettura di {s.NomeFile}: {ex.Message}", "", s.NomeFile);
            }
        }
    }

    /// <summary>Aggiunge alle immagini del progetto quelle della cartella CDS non ancora presenti.</summary>
    private void RilevaImmagini()
    {
        foreach (var f in Directory.EnumerateFiles(Cds!.Percorso)
                     .Where(f => EstensioniImmagini.Contains(Path.GetExtension(f), StringComparer.OrdinalIgnoreCase)))
        {
            // Paths already in the project are skipped, ignoring case, so repeated scans never add
            // an image twice.
            if (Progetto.Immagini.Any(i => string.Equals(i.Percorso, f, StringComparison.OrdinalIgnoreCase)))
                continue;
            Progetto.Immagini.Add(new ImmagineProgetto
            {
                Nome = Path.GetFileName(f),
                Percorso = f,
                Titolo = Path.GetFileNameWithoutExtension(f),
                Cartella = Cds.Percorso
            });
            Messaggi.Info("Immagine trovata: " + Path.GetFileName(f), Cds.Percorso);
            SegnaModificato();
        }
    }
}
