using System.IO.Compression;
using melriTor.App.Servizi;
using melriTor.Core.Cds;
using melriTor.Core.Progetto;
using melriTor.Report;
using UglyToad.PdfPig;
using Xunit;

namespace melriTor.Tests;

/// <summary>Il programma come lo usa FrmMain: StatoApp e GeneratoreRelazioni su una cartella CDS dei test.</summary>
public class ProgrammaTests
{
    private static readonly byte[] Png = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");

    /// <summary>Cartella CDS di prova: stampa di input, stampa di output (esclusa), un DXF e un'immagine.</summary>
    private static string CartellaCds()
    {
        // A new uniquely named folder on every call, so tests running in parallel never share
        // files. Nothing here deletes it afterwards.
        var dir = Path.Combine(Path.GetTempPath(), "melriTor-cds-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.Copy(Path.Combine(AppContext.BaseDirectory, "Dati", "cds", "STAMPA1.rtf"), Path.Combine(dir, "STAMPA1.rtf"));
        // This second RTF is the print the tests expect to be classed as Output. Excluding it
        // therefore switches off only that print.
        File.WriteAllText(Path.Combine(dir, "STAMPA2.rtf"), @"{\rtf1 output}");
        File.WriteAllText(Path.Combine(dir, "QUOTA1.dxf"), "0\nEOF\n");
        File.WriteAllBytes(Path.Combine(dir, "pianta.png"), Png);
        return dir;
    }

    [Fact]
    public void NuovoProgettoSalvatoERiaperto()
    {
        var dir = CartellaCds();
        var stato = new StatoApp();
        stato.NuovoProgetto();
        stato.ImpostaCartellaCds(dir);
        stato.Progetto.Dati.Comune = "Ariccia";
        var krel = Path.Combine(dir, "prova.krel");
        stato.Progetto.Salva(krel, stato.Cds);

        // ProgettoCambiato must fire exactly once when a saved project is opened.
        var cambi = 0;
        var riaperto = new StatoApp();
        riaperto.ProgettoCambiato += (_, _) => cambi++;
        riaperto.ApriProgetto(krel);
        Assert.Equal("Ariccia", riaperto.Progetto.Dati.Comune);
        // Loading fills every field, yet a project that has just been opened must not count as
        // modified.
        Assert.False(riaperto.Progetto.Modificato);
        Assert.Equal(dir, riaperto.Cds?.Percorso);
        Assert.Equal(1, cambi);
    }

    [Fact]
    public void CartellaCdsConDatiEImmagini()
    {
        var dir = CartellaCds();
        var stato = new StatoApp();
        // The exclusion is added before the folder is set. It has to take effect while the prints
        // are listed.
        stato.Progetto.StampeEscluse.Add(Path.Combine(dir, "STAMPA2.rtf"));
        stato.ImpostaCartellaCds(dir, leggiDati: true, rilevaImmagini: true);

        Assert.Equal(dir, stato.Progetto.CartellaCds);
        Assert.True(stato.Progetto.Modificato);
        Assert.False(stato.Cds!.Stampe.Single(s => s.Tipo == TipoStampaCds.Output).Usa);
        Assert.Equal([TipoStampaCds.Input], stato.DatiCds.Keys);
        Assert.Same(stato.Progetto.DatiCds, stato.DatiCds);
        Assert.NotNull(stato.DatiCds[TipoStampaCds.Input].SelectSingleNode("/INPUT/tabella[@nome='materiali_ca']/tr"));
        Assert.Equal("pianta.png", Assert.Single(stato.Progetto.Immagini).Nome);
        Assert.Single(stato.Cds.Impalcati);

        // A second scan of the same folder must not duplicate images already detected.
        stato.ImpostaCartellaCds(dir, rilevaImmagini: true);
        Assert.Single(stato.Progetto.Immagini);
    }

    [Fact]
    public void GenerazioneDocxEPdf()
    {
        var dir = CartellaCds();
        var stato = new StatoApp();
        stato.ImpostaCartellaCds(dir, leggiDati: true, rilevaImmagini: true);
        stato.Progetto.Dati.Comune = "Ariccia";
        stato.Progetto.Immagini[0].Relazione = TipoRelazione.RTI;
        stato.Progetto.Immagini[0].Capitolo = "Azione sismica";
        stato.Progetto.Allegati.Add(new AllegatoProgetto { Relazione = TipoRelazione.RTI, Nome = "a.pdf", Titolo = "Tavola strutturale" });
        stato.Progetto.Impostazioni(TipoRelazione.RTI)!.Titolo = "RELAZIONE DI PROVA";
        var wmf = Path.Combine(dir, "logo.wmf");
        // These bytes are written as logo.wmf. The DOCX output still gets media, but the PDF run
        // below must skip this file and raise a warning naming it.
        File.WriteAllBytes(wmf, [0xD7, 0xCD, 0xC6, 0x9A, 0, 0, 0, 0, 0, 0, 0xA0, 5, 0xA0, 5, 0xA0, 5, 0, 0, 0, 0, 0, 0, 1, 0, 9, 0, 0, 3, 12, 0, 0, 0, 0, 0, 3, 0, 0, 0, 0, 0, 3, 0, 0, 0, 0, 0]);
        stato.Progetto.Immagini.Add(new ImmagineProgetto { Percorso = wmf, Relazione = TipoRelazione.RTI, Titolo = "Logo" });
        var gen = new GeneratoreRelazioni(stato);
        // Output goes to a "melriTor" subfolder of the CDS folder.
        Assert.Equal(Path.Combine(dir, "melriTor"), gen.CartellaUscita);

        var docx = gen.GeneraSelezionate(FormatoUscita.Docx);
        // The generated files come in this fixed order.
        Assert.Equal(["RTI", "RM", "RGF", "R102", "RCDS"], docx.Select(Path.GetFileNameWithoutExtension));
        using (var zip = ZipFile.OpenRead(Path.Combine(dir, "melriTor", "RTI.docx")))
        {
            var testo = new StreamReader(zip.GetEntry("word/document.xml")!.Open()).ReadToEnd();
            Assert.Contains("Ariccia", testo);
            Assert.Contains(">RELAZIONE DI PROVA<", testo);
            Assert.Contains("Tavola strutturale", testo);
            Assert.Contains(zip.Entries, e => e.FullName.StartsWith("word/media/"));
        }
        var rm = File.ReadAllText(Path.Combine(dir, "melriTor", "RM.xml"));
        Assert.Contains("<tabella nome=\"materiali_ca\"", rm);
        Assert.Contains("<tr>", rm);

        // un modello che non si legge: la relazione è segnalata e le altre vengono scritte
        var modello = Path.Combine(stato.Risorse.CartellaXml, "XmlRGF.xml");
        // This overwrites a template in the shared resource folder. The finally block puts back
        // the saved text so later tests see the real template.
        var originale = File.ReadAllText(modello);
        try
        {
            File.WriteAllText(modello, "<RGF>");
            var pdf = gen.GeneraSelezionate(FormatoUscita.Pdf);
            // The unreadable RGF template only removes RGF. The other reports are still written in
            // the same order.
            Assert.Equal(["RTI", "RM", "R102", "RCDS"], pdf.Select(Path.GetFileNameWithoutExtension));
            Assert.Contains(stato.Messaggi.Tutti, m => m.Livello == Core.Diagnostica.LivelloMessaggio.Errore && m.Testo.StartsWith("Relazione RGF non generata"));
        }
        finally
        {
            File.WriteAllText(modello, originale);
        }
        using var letto = PdfDocument.Open(Path.Combine(dir, "melriTor", "RTI.pdf"));
        var pagine = string.Join(" ", letto.GetPages().Select(p => p.Text));
        Assert.Contains("Ariccia", pagine);
        Assert.Contains("RELAZIONEDIPROVA", pagine); // Text di PdfPig: senza spazi
        Assert.Contains(stato.Messaggi.Tutti, m => m.Livello == Core.Diagnostica.LivelloMessaggio.Avviso && m.Testo == "Immagine non inserita nel .pdf: logo.wmf");
    }
}
