/*
 * Round-trips a project through Salva and Apri and checks that nothing is lost. The first test
 * fills every reachable field, a parsed CDS folder and an input XML. It saves with that folder and
 * compares the reopened copy property by property. The second test opens a minimal file whose root
 * holds InfoGen and saves it without a CDS folder. It then checks that unknown nodes survive and
 * that a root other than Progetto is refused.
 */
using System.Xml;
using melriTor.Core.Cds;
using melriTor.Core.Progetto;
using Xunit;

namespace melriTor.Tests;

public class KrelTests
{
    [Fact]
    public void SalvaEApri_ConservaDatiImpostazioniImmaginiEDatiCds()
    {
        using var t = new CartellaTemp();
        t.Scrivi("cds/STAMPA1.rtf", "");
        CartellaCds cds = CartellaCds.Leggi(Path.Combine(t.Dir, "cds"));
        ProgettoKip p = ProgettoKip.Nuovo();
        DatiProgetto d = p.Dati;
        // Each string property gets its own name plus an accented letter. A swapped or dropped
        // field, or a lost non-ASCII character, therefore fails the comparison after reopening.
        foreach (var pr in typeof(DatiProgetto).GetProperties().Where(x => x.PropertyType == typeof(string)))
            pr.SetValue(d, pr.Name + " à");
        (d.Data, d.LimiteMiglioramento, d.TipoProgetto, d.TipoAnalisi) = (new DateTime(2024, 3, 15), 0.75, TipoProgetto.MiglioramentoSismico, TipoAnalisi.Pushover);
        (d.SistemaSismoresistente, d.OrigineAnteOperam) = (SistemaSismoresistente.Muratura, OrigineAnteOperam.Esterno);
        (p.CartellaCds, p.PiePaginaGenerale) = (cds.Percorso, "Ing. Rossi");
        // These edits must reach p.Relazioni, since that list is what the reopened settings are
        // compared against.
        ImpostazioniRelazione rm = p.Impostazioni(TipoRelazione.RM)!;
        (rm.Titolo, rm.MargineSup, rm.MargineDx, rm.MargineInf, rm.MargineSx, rm.PrimaPagina) = ("MATERIALI", 25.5, 15, 18, 30, 3);
        (rm.Intestazione, rm.IntestazioneCol2, rm.IntestazioneOpz, rm.PiePagina, rm.PiePaginaCol2, rm.PiePaginaOpz) = ("h", "h2", "2", "f", "f2", "3");
        (rm.Dettagliata, rm.Genera, p.Impostazioni(TipoRelazione.R8)!.Genera) = (false, false, true);
        (p.Impostazioni(TipoRelazione.RBLazio)!.Genera, p.Impostazioni(TipoRelazione.RBLazio)!.MargineSx) = (true, 12);
        p.Immagini.Add(new ImmagineProgetto { Nome = "p1", Percorso = @"C:\prj\p1.png", Titolo = "Pianta", Tipo = "disegno", Cartella = "img", NumerazioneAutomatica = false, Relazione = TipoRelazione.RTI, Capitolo = "Piante" });
        p.Allegati.Add(new AllegatoProgetto { Nome = "a.pdf", Percorso = "/prj/a.pdf", Titolo = "Tavola", Descrizione = "T1", Relazione = TipoRelazione.RM });
        p.CartelleImmagini.Add("img");
        p.StampeEscluse.Add("STAMPA2.rtf");
        var input = new XmlDocument();
        input.LoadXml("<INPUT v=\"1\"><dato nome=\"fck\" valore=\"25\" /><tabella nome=\"T\" titolo=\"Tit\"><tr><td>a</td></tr></tabella></INPUT>");
        p.DatiCds[TipoStampaCds.Input] = input;
        string f = Path.Combine(t.Dir, "prj.krel");

        p.Salva(f, cds);
        ProgettoKip q = ProgettoKip.Apri(f);

        foreach (var pr in typeof(DatiProgetto).GetProperties())
            Assert.Equal(pr.GetValue(d), pr.GetValue(q.Dati));
        // Settings are matched by index, so Apri must restore Relazioni in the same order.
        for (int i = 0; i < p.Relazioni.Count; i++)
            foreach (var pr in typeof(ImpostazioniRelazione).GetProperties())
                Assert.Equal(pr.GetValue(p.Relazioni[i]), pr.GetValue(q.Relazioni[i]));
        Assert.Equal((cds.Percorso, "Ing. Rossi", "img", "STAMPA2.rtf"), (q.CartellaCds, q.PiePaginaGenerale, q.CartelleImmagini.Single(), q.StampeEscluse.Single()));
        ImmagineProgetto im = q.Immagini.Single();
        Assert.Equal(("p1", @"C:\prj\p1.png", "Pianta", "disegno", "img", false), (im.Nome, im.Percorso, im.Titolo, im.Tipo, im.Cartella, im.NumerazioneAutomatica));
        Assert.Equal((TipoRelazione.RTI, "Piante"), (im.Relazione, im.Capitolo));
        AllegatoProgetto al = q.Allegati.Single();
        Assert.Equal(("a.pdf", "/prj/a.pdf", "Tavola", "T1", TipoRelazione.RM), (al.Nome, al.Percorso, al.Titolo, al.Descrizione, al.Relazione));
        // CDS data comes back as XML and is compared by its outer markup.
        Assert.Equal(input.DocumentElement!.OuterXml, q.DatiCds[TipoStampaCds.Input].DocumentElement!.OuterXml);
        // Saving with the CDS folder records print paths, and STAMPA1.rtf is the Input print
        // stored under RelazioneCDS_input.
        Assert.Equal(cds.Stampe[0].Percorso, q.Krel!.SelectSingleNode("Progetto/Files/RelazioniCDS/RelazioneCDS_input")!.InnerText);
    }

    [Fact]
    public void Apri_Krel1xConservaNodiSconosciuti()
    {
        using var t = new CartellaTemp();
        string f = t.Scrivi("vecchio.krel", "<Progetto><InfoGen><descrizione>Scuola</descrizione></InfoGen><Estraneo a=\"1\"><x>y</x></Estraneo></Progetto>");
        string g = Path.Combine(t.Dir, "nuovo.krel");

        // This save passes no CDS folder.
        ProgettoKip.Apri(f).Salva(g);
        ProgettoKip q = ProgettoKip.Apri(g);

        Assert.Equal("Scuola", q.Dati.Descrizione);
        // The unknown element is kept verbatim, with its attribute and child.
        Assert.Equal("<Estraneo a=\"1\"><x>y</x></Estraneo>", q.Krel!.SelectSingleNode("Progetto/Estraneo")!.OuterXml);
        // A root other than Progetto is refused.
        Assert.Throws<InvalidDataException>(() => ProgettoKip.Apri(t.Scrivi("altro.krel", "<RTI/>")));
    }
}
