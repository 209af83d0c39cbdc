/*
 * Reads one report template that uses most element kinds and checks the parsed model, the variable
 * helpers and the HTML preview. Leggi writes the template into the test's temporary folder before
 * reading it. The preview test also checks how chapters excluded from printing affect section
 * numbering.
 */
using melriTor.Core.Diagnostica;
using melriTor.Report;
using melriTor.Report.Modello;
using Xunit;

namespace melriTor.Tests;

public class RelazioneTests
{
    const string Modello = @"<RTI>
<settings margini=""1|2|3|4""><header>%%descrizione_sintetica_progetto%%</header><footer numpag=""1"">Piede</footer><parametri_stampa mT=""25"" mL=""30"" num_pag_in=""3""/></settings>
<titolo>Relazione</titolo><sommario stampa=""1""/>
<capitolo numera=""1""><titolo>Premessa</titolo>
  <testo>Opera a
    %%comune%%, %%ignota%%</testo>
  <subcapitolo numera=""1""><titolo>Dati</titolo>
    <tabella colsw=""2|1"" border=""2|0""><tr><td merge=""2|1"">Cls</td></tr><tr><td>a</td><td>%%x%%</td></tr></tabella>
  </subcapitolo>
</capitolo>
<capitolo numera=""1"" stampa=""0""><titolo>Nascosto</titolo></capitolo>
<capitolo numera=""1""><titolo>Altro</titolo></capitolo>
<immagine fullfilename=""c:\p.png"" titolo=""Pianta""/><file fileext="" @\a.doc | |b.docx""/>
<ALLEGATI><allegato nome=""A1""/></ALLEGATI><strano/>
</RTI>";

    static DocumentoRelazione Leggi(CartellaTemp t, ElencoMessaggi? m = null) => LettoreXmlRelazione.Leggi(t.Scrivi("RTI.xml", Modello), m);

    [Fact]
    public void Leggi_ModelloEVariabili()
    {
        using var t = new CartellaTemp();
        var m = new ElencoMessaggi();
        DocumentoRelazione doc = Leggi(t, m);

        ImpostazioniPagina pg = doc.Pagina;
        // margini 1|2|3|4 gives top, right, bottom and left in that order. mT 25 and mL 30 then
        // replace top and left, giving (25, 2, 3, 30). num_pag_in sets the first page to 3.
        Assert.Equal((25d, 2d, 3d, 30d, 3, true), (pg.MargineSup, pg.MargineDx, pg.MargineInf, pg.MargineSx, pg.PrimaPagina, pg.PiePagina.NumeraPagine));
        Assert.Equal(("Relazione", true, "RTI"), (doc.Titolo, doc.Sommario, doc.Radice));
        // There are three chapters, then the image, file and attachment list. The unknown <strano>
        // becomes ElementoNonGestito and adds a warning.
        Assert.Equal(new[] { typeof(Sezione), typeof(Sezione), typeof(Sezione), typeof(Immagine), typeof(FileEsterno), typeof(ElencoAllegati), typeof(ElementoNonGestito) },
            doc.Elementi.Select(e => e.GetType()));
        var cap = (Sezione)doc.Elementi[0];
        Assert.Equal(("Premessa", LivelloSezione.Capitolo, true), (cap.Titolo, cap.Livello, cap.Numera));
        // The line break and indent inside the text collapse to one space.
        Assert.Equal("Opera a %%comune%%, %%ignota%%", ((Testo)cap.Figli[0]).Contenuto);
        var tab = (Tabella)((Sezione)cap.Figli[1]).Figli[0];
        // colsw, border and merge are split on the pipe. This gives widths 2 and 1, an outer
        // border of 2 and an inner border of 0, and a first cell spanning 2 columns and 1 row.
        Assert.Equal((2, 2, 2d, 0d, 2, 1), (tab.Righe, tab.Colonne, tab.BordoEsterno, tab.BordoInterno, tab.RigheTabella[0].Celle[0].UnisciColonne, tab.RigheTabella[0].Celle[0].UnisciRighe));
        Assert.Equal(new[] { 2d, 1d }, tab.LarghezzeColonne);
        Assert.False(doc.Elementi[1].Stampa);
        // Entries are trimmed, and the blank one between the pipes is dropped.
        Assert.Equal(new[] { @"@\a.doc", "b.docx" }, ((FileEsterno)doc.Elementi[4]).File);
        Assert.Equal("A1", ((ElencoAllegati)doc.Elementi[5]).Allegati.Single()["nome"]);
        Assert.Contains("<strano>", m.Tutti.Single(x => x.Livello == LivelloMessaggio.Avviso).Testo);

        // The names come back sorted and include the one in the header.
        Assert.Equal(new[] { "comune", "descrizione_sintetica_progetto", "ignota", "x" }, Variabili.UsateIn(doc));
        // Names match ignoring case, so COMUNE fills %%comune%%. Unknown names stay in the text
        // and are added to nr.
        var v = new Variabili { ["COMUNE"] = "Roma" };
        var nr = new HashSet<string>();
        Assert.Equal("Roma, %%ignota%%", v.Applica("%%comune%%, %%ignota%%", nr));
        Assert.Equal(new[] { "ignota" }, nr);
    }

    [Fact]
    public void AnteprimaHtml_NumeriVariabiliENonStampati()
    {
        using var t = new CartellaTemp();
        DocumentoRelazione doc = Leggi(t);
        var opz = new OpzioniRendering { Variabili = { ["comune"] = "Roma", ["descrizione_sintetica_progetto"] = "Scuola" } };

        string html = AnteprimaHtml.Genera(doc, opz);

        Assert.Contains("Intestazione: Scuola", html);
        // The unprinted chapter takes no number, so Altro becomes 2.
        Assert.Contains("<h2>1 Premessa</h2>", html);
        Assert.Contains("<h3>1.1 Dati</h3>", html);
        Assert.Contains("<h2>2 Altro</h2>", html);
        Assert.Contains("Opera a Roma, <span class=\"var\">%%ignota%%</span>", html);
        Assert.Contains("<td colspan=\"2\">Cls</td>", html);
        // @\a.doc is shown as a.docx and searched for under file_ext in the resource folder. The
        // second call finds it once that file exists.
        Assert.Contains("[documento: a.docx — NON TROVATO]", html);
        t.Scrivi("file_ext/a.docx", "");
        Assert.Contains("[documento: a.docx]", AnteprimaHtml.Genera(doc, new OpzioniRendering { Risorse = PercorsiRisorse.Da(t.Dir) }));
        Assert.Contains("<b>Variabili non valorizzate:</b> ignota, x</p>", html);
        Assert.DoesNotContain("Nascosto", html);

        opz.IncludiNonStampati = true;
        // Once included, the hidden chapter is numbered 2 and wrapped in the nost div, and Altro
        // moves to 3.
        Assert.Contains("<div class=\"nost\"><h2>2 Nascosto</h2></div><h2>3 Altro</h2>", AnteprimaHtml.Genera(doc, opz));
    }
}
