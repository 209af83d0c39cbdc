/*
 * Renders report templates to PDF with RendererPdf and reads the result back with PdfPig to check
 * page count, text and images. Each test instance works in its own temporary folder, which Dispose
 * deletes. Genera writes the template and an image file there, roots the resources at that folder
 * so @ paths resolve in it, sets the progetto variable and collects messages. Pagine asserts the
 * total image count and then returns each page's words joined by spaces.
 */
using melriTor.Core.Diagnostica;
using melriTor.Core.Progetto;
using melriTor.Report;
using UglyToad.PdfPig;
using Xunit;

namespace melriTor.Tests;

public class RendererPdfTests : IDisposable
{
    private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pdf_" + Guid.NewGuid().ToString("N"))).FullName;

    public void Dispose() => Directory.Delete(_dir, true);

    private const string Modello = """
        <RTI>
          <settings><header>Studio %%progetto%%</header><footer>Piede</footer>
            <parametri_stampa mT="15" mB="15" mL="25" mR="25"/></settings>
          <titolo>Relazione di prova</titolo>
          <sommario stampa="1"/>
          <capitolo numera="1"><titolo>Premessa</titolo>
            <testo font="bold" align="justify">Progetto %%progetto%%</testo>
          </capitolo>
          <capitolo numera="1"><titolo>Materiali</titolo>
            <subcapitolo numera="1"><titolo>Calcestruzzo</titolo>
              <tabella titolo="Tabella A" colsw="1|2" border="1|1">
                <tr bgcolor="#DDDDDD"><td merge="2|1" font="bold">Classi</td><td/></tr>
                <tr><td merge="1|2">C25/30</td><td>XC1</td></tr>
                <tr><td/><td>XC2</td></tr>
              </tabella>
              <immagine fullfilename="@img.png" titolo="Figura 1"/>
            </subcapitolo>
          </capitolo>
        </RTI>
        """;

    private (string pdf, ElencoMessaggi messaggi) Genera(string xml, ImpostazioniRelazione? imp = null)
    {
        File.WriteAllText(Path.Combine(_dir, "rel.xml"), xml);
        // The bytes come from a fixed base64 string, and @img.png in the template points at this
        // file.
        File.WriteAllBytes(Path.Combine(_dir, "img.png"), Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg=="));
        var opz = new OpzioniRendering { Risorse = PercorsiRisorse.Da(_dir), Impostazioni = imp };
        opz.Variabili["progetto"] = "Ponte Nord";
        var messaggi = new ElencoMessaggi();
        // The uscita subfolder is not created here, so the renderer has to make it.
        var pdf = Path.Combine(_dir, "uscita", "rel.pdf");
        new RendererPdf().Genera(LettoreXmlRelazione.Leggi(Path.Combine(_dir, "rel.xml")), pdf, opz, messaggi);
        return (pdf, messaggi);
    }

    private static string[] Pagine(string pdf, int immagini = 0)
    {
        using var doc = PdfDocument.Open(pdf);
        Assert.Equal(immagini, doc.GetPages().Sum(p => p.GetImages().Count()));
        return doc.GetPages().Select(p => string.Join(" ", p.GetWords().Select(w => w.Text))).ToArray();
    }

    [Fact]
    public void GeneraPdfDalModello()
    {
        var (pdf, messaggi) = Genera(Modello);

        var pagine = Pagine(pdf, immagini: 1);
        // The title page also holds the table of contents, so 2.1 Calcestruzzo appears on both
        // pages.
        Assert.Equal(2, pagine.Length); // frontespizio con sommario, corpo
        Assert.Contains("Relazione di prova", pagine[0]);
        Assert.Contains("2.1 Calcestruzzo", pagine[0]); // sommario
        Assert.Contains("Studio Ponte Nord", pagine[1]);
        Assert.Contains("Progetto Ponte Nord", pagine[1]);
        Assert.Contains("1 Premessa", pagine[1]);
        Assert.Contains("2.1 Calcestruzzo", pagine[1]);
        Assert.Contains("C25/30", pagine[1]);
        Assert.Contains("Figura 1", pagine[1]);
        // Page numbers count the title page, so the body is page 2 of 2.
        Assert.Contains("pag. 2 / 2", pagine[1]);
        Assert.Empty(messaggi.Tutti);
    }

    [Fact]
    public void SegnalaImmagineMancanteVariabiliEFileEsterni()
    {
        var imp = new ImpostazioniRelazione { Intestazione = "Studio", IntestazioneCol2 = "Rev. 1" };
        var (pdf, messaggi) = Genera("""
            <R><capitolo><titolo>A</titolo><testo>Valore %%manca%%</testo>
              <immagine fullfilename="@nessuna.png"/><file fileext="@esterno.doc"/></capitolo></R>
            """, imp);

        var pagine = Pagine(pdf);
        // The two header columns from the settings are printed joined by " - ".
        Assert.Contains("Studio - Rev. 1", pagine[0]);
        Assert.Contains("Valore %%manca%%", pagine[0]);
        var avvisi = messaggi.Tutti.Where(m => m.Livello == LivelloMessaggio.Avviso).Select(m => m.Testo).ToList();
        // Exactly three warnings are expected: the missing image, the external file and the
        // unresolved variables.
        Assert.Equal(3, avvisi.Count);
        Assert.Contains(avvisi, a => a.StartsWith("Immagine non trovata") && a.Contains("nessuna.png"));
        // The .doc reference is reported as esterno.docx.
        Assert.Contains(avvisi, a => a.StartsWith("Documento esterno non inserito") && a.Contains("esterno.docx"));
        // pie_pagina_generale is reported even though this template never names it, and this
        // summary comes last.
        Assert.Equal("Variabili non valorizzate: manca, pie_pagina_generale", avvisi.Last());
    }
}
