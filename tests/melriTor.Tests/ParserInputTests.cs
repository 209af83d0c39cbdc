/*
 * Runs the Input parser on a sample CDS print and checks the values, tables and model objects it
 * fills. The print is STAMPA1.rtf converted to text. Both the print and the XMLDati dictionary are
 * read from folders beside the test assembly. Leggi takes the parser from the registry, points it
 * at a dictionary path and returns the parser, its XML and the messages. The tests cover a full
 * read, formulas computed from the data read, and reads with no dictionary or with an empty
 * section.
 */
using System.IO;
using System.Xml;
using melriTor.Core.Cds;
using melriTor.Core.Cds.Parser;
using melriTor.Core.Diagnostica;
using Xunit;

namespace melriTor.Tests;

public class ParserInputTests
{
    private static readonly string Base = AppDomain.CurrentDomain.BaseDirectory;
    private static readonly string Dizionario = Path.Combine(Base, "Risorse", "XML", "XMLDati.xml");
    /// <summary>
    /// This is a property, so each use converts the file again and gives a fresh string.
    /// </summary>
    private static string Testo => new ConvertitoreRtfSemplice().Converti(Path.Combine(Base, "Dati", "cds", "STAMPA1.rtf"));

    private static (ParserInput p, XmlDocument xml, ElencoMessaggi m) Leggi(string testo, string dizionario)
    {
        var p = (ParserInput)RegistroParser.Per(TipoStampaCds.Input)!;
        p.fileXML_Dati = dizionario;
        var m = new ElencoMessaggi();
        return (p, p.Leggi(testo, m), m);
    }

    /// <summary>
    /// Summarises a node's tables in document order as name:row count, for example piani:4.
    /// </summary>
    private static string Tabelle(XmlNode radice) => string.Join(",", radice.SelectNodes("tabella")!.Cast<XmlElement>()
        .Select(t => t.GetAttribute("nome") + ":" + t.SelectNodes("tr")!.Count));

    [Fact]
    public void LeggeTuttiIDatiDelloStampato()
    {
        var (p, xml, m) = Leggi(Testo, Dizionario);
        string V(string nome) => xml.SelectSingleNode($"/INPUT/dato[@nome='{nome}']/@valore")?.Value ?? "?";
        var dg = p.DatiGenerali;

        Assert.Empty(m.Tutti);
        // UltimoPG is the very document returned.
        Assert.Same(xml, p.UltimoPG);
        // Values stay as strings in the print's comma-decimal form.
        Assert.Equal(("24,60", "15", "SI", "kN"), (dg.MaxDimX, dg.DeltaT, dg.Reg_H, dg.UM));
        Assert.Equal(("50", "T1", "0,261", "3,90", "SLC"), (V("Vn"), V("CTopog"), V("s_Agg_SLV"), V("dutt_q_Y"), V("Stati_Limite_SLC")));
        Assert.Equal(new[] { "SLO", "SLD", "SLV", "SLC" }, dg.Stati_Limite);
        Assert.Equal(("0,079", "2,93"), (dg.s_Agg[0], dg.s_Td[3]));
        Assert.Equal(("B", "Telaio a più piani e più campate", "1,30"), (dg.dutt_classe[1], dg.dutt_substr[0], dg.dutt_aua1[0]));
        Assert.Equal(new[] { (1, 3.2), (2, 3.2), (3, 3.2) }, p.Progetto.Piani.Select(x => (x.numero, x.h)));
        Assert.Equal("1 C25/30 25 B450C 450|2 C28/35 28 B450C 450",
            string.Join("|", p.Materiali.Select(x => $"{x.numero} {x.classe} {x.fck} {x.classe_fe_ca} {x.fyk}")));
        var l = Assert.Single(p.ArchivioLegnoCDS);
        Assert.Equal((3, "GL24h", 19.2, 11500d), (l.numero, l.classe, l.ft0k, l.E0));
        var mu = Assert.Single(p.MaterialiMuratura);
        Assert.Equal((4, "Mattoni pieni e malta di calce", "0,09", "18"), (mu.numero, mu.descrizione, mu.tau0, mu.gamma));

        // The same table summary must appear both in the returned XML and under /ROOT/TABELLE of
        // TabelleAux.
        const string tab = "dati_generali:20,spettri:5,duttilita:3,piani:4,materiali_ca:3,materiali_legno:2,materiali_muratura:2";
        Assert.Equal(tab, Tabelle(xml.DocumentElement!));
        Assert.Equal(tab, Tabelle(p.TabelleAux.SelectSingleNode("/ROOT/TABELLE")!));
        // XPath positions start at 1, so tr[15] is the fifteenth row.
        Assert.Equal("Regolarità della struttura in pianta|NO", string.Join("|",
            xml.SelectNodes("/INPUT/tabella[@nome='dati_generali']/tr[15]/td")!.Cast<XmlNode>().Select(x => x.InnerText)));
        // The first row is the header and the second is floor 1.
        Assert.Equal("Piano|Quota (m)|Altezza (m)/1|3,20|3,20", string.Join("/", xml.SelectNodes("/INPUT/tabella[@nome='piani']/tr[position()<3]")!
            .Cast<XmlNode>().Select(r => string.Join("|", r.ChildNodes.Cast<XmlNode>().Select(x => x.InnerText)))));
    }

    [Fact]
    public void DatiGeneraliETraveLegno_CalcoliDaiDatiLetti()
    {
        var (p, _, _) = Leggi(Testo, Dizionario);
        var dg = p.DatiGenerali; // Hmax 9,60 dalla stampa
        dg.vento_zona = 3;
        dg.vento_z_slm = 300;
        dg.vento_categoria_esposizione = 2;
        dg.vento_ct = 1;
        dg.vento_velocita_calcola();
        // The expected value is 0.625 × 27², so zone 3 at 300 m must give a computed velocity of
        // 27.
        Assert.Equal(0.625 * 27 * 27, dg.vento_pressione_rif(), 6);
        // The expected value uses 0.19 and 0.05 as constants and a height of 9.6, the Hmax read
        // from the print.
        Assert.Equal(0.19 * 0.19 * Math.Log(9.6 / 0.05) * (7 + Math.Log(9.6 / 0.05)), dg.vento_ce(), 6);
        dg.LC = "LC1";
        Assert.Equal(1.35, dg.FC);
        dg.LC = "LC3";
        Assert.Equal(1, dg.FC);

        // riga di carico incompleta: nessun carico q/qd parziale
        var trave = new melriTor.Core.Modelli.clTraveLegno { legno = p.ArchivioLegnoCDS[0] };
        // The second value 2.5 gives q, and 2.5 × 1.3 = 3.25 gives qd.
        trave.AnalisiCarichi.Add(new[] { "G1", "2,5", "0", "1,3" });
        trave.calcola_q_qd();
        Assert.Equal((2.5, 3.25), (double.Parse(trave.q), double.Parse(trave.qd)));
        // A row with too few fields blanks both totals instead of summing the other rows.
        trave.AnalisiCarichi.Add(new[] { "Q1", "2,0" });
        trave.calcola_q_qd();
        Assert.Equal(("", ""), (trave.q, trave.qd));
    }

    [Fact]
    public void SenzaDizionarioOSezione()
    {
        // A missing dictionary gives one warning and an empty INPUT root, not an exception.
        var (_, xml, m) = Leggi(Testo, Path.Combine(Base, "manca.xml"));
        Assert.Equal(LivelloMessaggio.Avviso, Assert.Single(m.Tutti).Livello);
        Assert.Equal("INPUT", xml.DocumentElement!.Name);
        Assert.Empty(xml.DocumentElement.ChildNodes);

        // sezione del legno col solo titolo: tabella assente, le altre lette
        var t = Testo;
        // The heading is 24 characters long, so +25 keeps it plus one character. The cut runs up
        // to the masonry heading, leaving the wood section with only its title.
        var i = t.IndexOf("ARCHIVIO MATERIALI LEGNO") + 25;
        var (p, xml2, m2) = Leggi(t.Remove(i, t.IndexOf("ARCHIVIO MATERIALI MURATURA") - i), Dizionario);
        Assert.Empty(m2.Tutti);
        Assert.Empty(p.ArchivioLegnoCDS);
        Assert.Equal(4, Assert.Single(p.MaterialiMuratura).numero);
        Assert.DoesNotContain("materiali_legno", Tabelle(xml2.DocumentElement!));
    }
}
