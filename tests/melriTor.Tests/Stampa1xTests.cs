/*
 * Tests DOCX report generation by unzipping the produced file and matching text in its XML parts,
 * with the Parte helper reading one part at a time. The first test parses a report XML and renders
 * it directly with RendererDocx, checking headings, variable substitution, margins, header, footer
 * and reported messages. The second covers the 1x pipeline in order: list the report XMLs in a doc
 * folder, find the project folder and .krel file, build print options from them, then print. Each
 * test works inside a CartellaTemp that is disposed at the end.
 */
using System.IO.Compression;
using System.Text.RegularExpressions;
using melriTor.Core.Diagnostica;
using melriTor.Core.Progetto;
using melriTor.Report;
using melriTor.Report.Docx;
using melriTor.Report.Docx.Stampa1x;
using Xunit;

namespace melriTor.Tests;

public class Stampa1xTests
{
    /// <summary>
    /// Returns the text of one entry in the DOCX zip; GetEntry returns null for an absent part, so
    /// a wrong name ends in a NullReferenceException rather than a failed assertion.
    /// </summary>
    static string Parte(string docx, string nome)
    {
        using var z = new ZipArchive(File.OpenRead(docx));
        using var r = new StreamReader(z.GetEntry(nome)!.Open());
        return r.ReadToEnd();
    }

    [Fact]
    public void RendererDocx_TitoliTabellaIntestazioniMarginiEFileMancante()
    {
        using var t = new CartellaTemp();
        // %%ignota%% has no matching variable, so a warning is expected; %%classe%% is filled in
        // from Variabili; the file element points to a document that does not exist, so an error
        // is expected.
        string xml = t.Scrivi("RTI.xml", "<RTI><titolo>Relazione</titolo><capitolo><titolo>Premessa</titolo><testo>%%ignota%%</testo>"
            + "<subcapitolo><titolo>Dati</titolo><tabella><tr><td>Cls</td><td>%%classe%%</td></tr></tabella></subcapitolo></capitolo>"
            + "<file fileext=\"@manca.docx\"/></RTI>");
        ImpostazioniRelazione imp = ProgettoKip.Nuovo().Impostazioni(TipoRelazione.RTI)!;
        (imp.MargineSup, imp.MargineDx) = (25, 15);
        var opz = new OpzioniRendering { Impostazioni = imp, Variabili = { ["classe"] = "C25/30", ["descrizione_sintetica_progetto"] = "Scuola", ["pie_pagina_generale"] = "Ing. Rossi" } };
        var m = new ElencoMessaggi();
        string docx = Path.Combine(t.Dir, "out", "RTI.docx");

        new RendererDocx().Genera(LettoreXmlRelazione.Leggi(xml), docx, opz, m);

        string doc = Parte(docx, "word/document.xml");
        Assert.Contains(">1. Premessa<", doc);
        Assert.Contains(">1.1. Dati<", doc);
        Assert.Contains(">C25/30<", doc);
        Assert.Contains("w:top=\"1417\" w:right=\"850\"", doc);
        // The header joins the short project description with the report type.
        Assert.Contains(">Scuola - RTI<", Parte(docx, "word/header1.xml"));
        string piede = Parte(docx, "word/footer1.xml");
        Assert.Contains(">Ing. Rossi<", piede);
        Assert.Contains("w:instr=\" PAGE \"", piede);
        Assert.Contains("w:instr=\" NUMPAGES \"", piede);
        Assert.Contains(m.Tutti, x => x.Livello == LivelloMessaggio.Errore && x.Testo == "Documento esterno non trovato: @manca.docx");
        Assert.Contains(m.Tutti, x => x.Livello == LivelloMessaggio.Avviso && x.Testo == "Variabili non valorizzate: ignota");
    }

    [Fact]
    public void Doc1x_ElencaProgettoKrelOpzioniEStampa()
    {
        using var t = new CartellaTemp();
        // Writes a minimal GIF header plus padding, just enough to stand in as the project image.
        string gif = t.Scrivi("prj/pianta.gif", "GIF89a\n\0\n\0" + new string(' ', 30));
        string docDir = Path.Combine(t.Dir, "inst", "doc");
        // Three XMLs go in the doc folder: a full RTI, an empty SR and an RM that is not
        // well-formed, one for each outcome checked by the listing.
        t.Scrivi("inst/doc/RTIxml.xml", $"<RTI><titolo>Generale</titolo><capitolo><titolo>Norme</titolo><subcapitolo><titolo>Normativa</titolo>"
            + "<paragrafo><titolo>Norme tecniche</titolo></paragrafo></subcapitolo><subcapitolo><titolo>Materiali</titolo><testo>Cls"
            + $"<tabella colsw=\"2|1\" align=\"right\"><tr><td>a</td><td>b</td></tr></tabella><immagine fullfilename=\"{gif}\" titolo=\"vecchio\"/></testo></subcapitolo></capitolo>"
            + "<paragrafo><titolo>Verifiche</titolo></paragrafo><paragrafo><titolo>Collaudo</titolo></paragrafo></RTI>");
        t.Scrivi("inst/doc/SRxml.xml", "<RTI/>");
        t.Scrivi("inst/doc/rmxml.xml", "<RM>");
        ProgettoKip p = ProgettoKip.Nuovo();
        (p.Dati.DescrizioneSintetica, p.PiePaginaGenerale) = ("Scuola", "Ing. Rossi");
        p.CartelleImmagini.Add("img");
        p.Immagini.Add(new ImmagineProgetto { Percorso = gif, Titolo = "Pianta piano terra" });
        p.Salva(Path.Combine(t.Dir, "prj", "nuovo.krel"));
        // Backdated so that nuovo.krel, the file expected from TrovaKrel, is the newer of the two.
        File.SetLastWriteTime(t.Scrivi("prj/vecchio.krel", "<Progetto/>"), new DateTime(2020, 1, 1));

        List<RelazioneDoc1x> rel = RelazioniDoc1x.Elenca(docDir);
        // Each entry is reduced to name, title, printable flag and the note up to its first colon.
        Assert.Equal(new[] { "RTI/Generale/True/", "SR//False/vuota", "RM//False/XML non valido" },
            rel.Select(r => $"{r.Nome}/{r.Titolo}/{r.Stampabile}/{r.Nota.Split(':')[0]}"));
        // The image path is the only path in the printable report, and it lies under prj, the
        // folder expected here.
        string? prj = RelazioniDoc1x.CartellaProgetto(rel);
        Assert.Equal(Path.Combine(t.Dir, "prj"), prj);
        string? krel = RelazioniDoc1x.TrovaKrel(prj);
        Assert.Equal("nuovo.krel", Path.GetFileName(krel));

        var m = new ElencoMessaggi();
        OpzioniStampa1x opz = RelazioniDoc1x.Opzioni(rel[0], docDir, krel, new[] { "ext" }, m);
        Assert.Equal("20|20|20|20", opz.AttributiRelazione!["margini"]);
        Assert.Equal("%%descrizione_sintetica_progetto%%|RTI|1", opz.AttributiRelazione["header"]);
        // The project's image title replaces the "vecchio" title set in the XML.
        Assert.Equal(("Scuola", "Ing. Rossi", "Pianta piano terra", prj, "ext"), (opz.DescrizioneSintetica, opz.PiePaginaGenerale, opz.TitoliImmagini[gif], opz.CartelleImmagini.Single(), opz.CartelleFileExt.Single()));

        string docx = Path.Combine(t.Dir, "RTI.docx");
        new StampaRelazione1x(opz, m).Stampa(rel[0].FileXml, docx);
        string doc = Parte(docx, "word/document.xml");
        // The top-level paragrafo elements after the chapter are numbered under the last
        // subchapter (1.2.1, 1.2.2), and the image caption comes from the project.
        Assert.Equal(new[] { "1. Norme", "1.1. Normativa", "1.1.1. Norme tecniche", "1.2. Materiali", "Pianta piano terra", "1.2.1. Verifiche", "1.2.2. Collaudo" },
            Regex.Matches(doc, ">(1\\.[^<]*|Pianta[^<]*)<").Cast<Match>().Select(x => x.Groups[1].Value));
        // With colsw "2|1", the 9638 twips of text width split about 6425 and 3213; a tolerance of
        // 2 covers rounding.
        int[] larghezze = Regex.Matches(doc, "<w:gridCol w:w=\"(\\d+)\"").Cast<Match>().Select(x => int.Parse(x.Groups[1].Value)).ToArray();
        Assert.Equal(2, larghezze.Length);
        Assert.InRange(larghezze.Sum(), 9637, 9640); // 481,9 pt di testo con i margini di 20 mm
        Assert.InRange(larghezze[0] - 2 * larghezze[1], -2, 2);
        Assert.Equal(3, Regex.Matches(doc, "<w:jc w:val=\"right\"").Count); // tabella e celle allineate a destra
        Assert.Contains(">Scuola - RTI<", Parte(docx, "word/header1.xml"));
        Assert.Empty(m.Tutti);
        // No doc folders are expected to be found on the test machine.
        Assert.Empty(RelazioniDoc1x.CercaCartelleDoc());
    }
}
