/*
 * Turns a relazione XML into a DocumentoRelazione. Leggi walks the root's direct children:
 * settings, testatina, titolo and sommario fill document-level fields, and every other element
 * goes to LeggiElemento. LeggiElemento dispatches on the tag name, recursing through LeggiSezione
 * for sections and LeggiTabella for tables. Unknown tags become ElementoNonGestito holding their
 * raw OuterXml, with a warning when an ElencoMessaggi is supplied. The attribute helpers return a
 * default or null for missing or unparsable values instead of throwing, and each returned element
 * also keeps all its raw attributes in Attributi.
 */
using System.Globalization;
using System.Xml;
using melriTor.Core.Diagnostica;
using melriTor.Report.Modello;

namespace melriTor.Report;

/// <summary>
/// Costruzione del DocumentoRelazione a partire dall'XML della relazione.
///
/// Il risultato è una struttura dati tipizzata e verificabile.
/// I tag non ancora gestiti finiscono in <see cref="ElementoNonGestito"/>: la stampa è a whitelist,
/// quindi la loro presenza non causa output errato.
/// </summary>
public static class LettoreXmlRelazione
{
    /// <summary>
    /// XmlDocument.Load throws on a missing file or malformed XML, and FileOrigine is set only
    /// after a successful parse.
    /// </summary>
    public static DocumentoRelazione Leggi(string fileXml, ElencoMessaggi? messaggi = null)
    {
        // Whitespace-only nodes are dropped, but InnerText still carries line breaks inside text,
        // which PulisciTesto flattens.
        var xml = new XmlDocument { PreserveWhitespace = false };
        xml.Load(fileXml);
        var rel = Leggi(xml, messaggi);
        rel.FileOrigine = fileXml;
        return rel;
    }

    public static DocumentoRelazione Leggi(XmlDocument doc, ElencoMessaggi? messaggi = null)
    {
        // A document with no root element raises InvalidDataException, and Radice records the root
        // tag name.
        var root = doc.DocumentElement ?? throw new InvalidDataException("XML relazione vuoto");
        var rel = new DocumentoRelazione { Radice = root.Name };

        foreach (XmlNode n in root.ChildNodes)
        {
            // Comments, text and processing instructions at root level are skipped.
            if (n is not XmlElement e)
                continue;

            // Tag names match case-sensitively. A root-level titolo becomes the document title,
            // while inside sections LeggiElemento discards it.
            switch (e.Name)
            {
                case "settings":
                    LeggiImpostazioni(e, rel.Pagina);
                    break;

                case "testatina":
                    rel.Testatina = new Testatina { Stampa = Bool(e, "stampa", false), FileEsterno = e.GetAttribute("fileext") };
                    CopiaAttributi(e, rel.Testatina.Attributi);
                    break;

                case "titolo":
                    rel.Titolo = e.InnerText.Trim();
                    rel.StampaTitolo = Bool(e, "stampa", true);
                    break;

                case "sommario":
                    rel.Sommario = Bool(e, "stampa", true);
                    break;

                default:
                    // Null comes back only for nome and titolo, which are then skipped.
                    var el = LeggiElemento(e, messaggi);
                    if (el != null)
                        rel.Elementi.Add(el);
                    break;
            }
        }

        return rel;
    }

    private static void LeggiImpostazioni(XmlElement s, ImpostazioniPagina p)
    {
        // Raw attributes are copied first; parametri_stampa attributes are added later with a
        // prefix, e.g. mT="2,5" gives Attributi["parametri_stampa.mT"]="2,5" and MargineSup 2.5.
        CopiaAttributi(s, p.Attributi);

        if (s.SelectSingleNode("header") is XmlElement h)
            p.Intestazione = LeggiIntestazione(h);
        if (s.SelectSingleNode("footer") is XmlElement f)
            p.PiePagina = LeggiIntestazione(f);

        if (s.SelectSingleNode("parametri_stampa") is XmlElement ps)
        {
            p.MargineSup = Num(ps, "mT");
            p.MargineInf = Num(ps, "mB");
            p.MargineSx = Num(ps, "mL");
            p.MargineDx = Num(ps, "mR");
            // A missing or unparsable num_pag_in gives first page 1, and a fractional value is
            // truncated (2.7 becomes 2).
            p.PrimaPagina = (int)(Num(ps, "num_pag_in") ?? 1);
            foreach (XmlAttribute a in ps.Attributes)
                p.Attributi["parametri_stampa." + a.Name] = a.Value;
        }

        // "margini": "top|right|bottom|left", usati solo per i margini non ancora impostati.
        var m = s.GetAttribute("margini");
        if (m.Length > 0)
        {
            var v = m.Split('|');
            // At least four parts are required. With margini="1|2|3|4" and mT=5 the result is top
            // 5, right 2, bottom 3, left 4, and a part that does not parse leaves its margin null.
            if (v.Length > 3)
            {
                p.MargineSup ??= ParseNum(v[0]);
                p.MargineDx ??= ParseNum(v[1]);
                p.MargineInf ??= ParseNum(v[2]);
                p.MargineSx ??= ParseNum(v[3]);
            }
        }
    }

    /// <summary>
    /// Header and footer keep their raw InnerText, and a size of "10.5" becomes 10 through the
    /// cast.
    /// </summary>
    private static TestoIntestazione LeggiIntestazione(XmlElement e) => new()
    {
        Testo = e.InnerText,
        Dimensione = (int?)Num(e, "size"),
        Allineamento = Allinea(e.GetAttribute("align")),
        NumeraPagine = Bool(e, "numpag", false),
    };

    private static Elemento? LeggiElemento(XmlElement e, ElencoMessaggi? messaggi)
    {
        Elemento el;
        switch (e.Name)
        {
            case "capitolo": el = LeggiSezione(e, LivelloSezione.Capitolo, messaggi); break;
            case "subcapitolo": el = LeggiSezione(e, LivelloSezione.SubCapitolo, messaggi); break;
            case "paragrafo": el = LeggiSezione(e, LivelloSezione.Paragrafo, messaggi); break;
            case "subparagrafi": el = LeggiSezione(e, LivelloSezione.SubParagrafo, messaggi); break;

            case "testo":
                // Multi-line content is flattened into a single line by PulisciTesto.
                el = new Testo
                {
                    Contenuto = PulisciTesto(e.InnerText),
                    RifTesti = e.GetAttribute("reftesti"),
                    Richiesta = e.GetAttribute("request"),
                    Dimensione = (int?)Num(e, "size"),
                    Font = e.GetAttribute("font"),
                    MessaggioControllo = e.GetAttribute("msg"),
                    ValoreControllo = e.GetAttribute("chkvalue"),
                    Allineamento = Allinea(e.GetAttribute("align")),
                };
                break;

            case "tabella":
                el = LeggiTabella(e);
                break;

            case "immagine":
                el = new Immagine
                {
                    Percorso = e.GetAttribute("fullfilename"),
                    Titolo = e.GetAttribute("titolo"),
                    Allineamento = Allinea(e.GetAttribute("align")),
                };
                break;

            case "file":
                // puo' contenere piu' file separati da "|"
                var fe = new FileEsterno();
                // Blank parts are dropped, so "a.doc| |b.doc" yields two files.
                fe.File.AddRange(SplitFile(e.GetAttribute("fileext")));
                el = fe;
                break;

            case "ALLEGATI":
            case "cap_allegati":
                var al = new ElencoAllegati();
                // The path matches allegato elements at any depth, and each attachment is stored
                // as its attribute dictionary.
                foreach (var a in e.SelectNodes(".//allegato")!.OfType<XmlElement>())
                {
                    var ds = new Dictionary<string, string>();
                    CopiaAttributi(a, ds);
                    al.Allegati.Add(ds);
                }
                el = al;
                break;

            // <nome> e <titolo> non sono costruzioni del documento: vanno ignorati senza rumore,
            // non conservati come "non gestiti".
            case "nome":
            case "titolo":
                return null;

            default:
                messaggi?.Avviso("Elemento <" + e.Name + "> non ancora gestito: conservato senza modifiche.", "", "LettoreXmlRelazione");
                el = new ElementoNonGestito { XmlOriginale = e.OuterXml };
                break;
        }

        // These common fields are set on every returned element; stampa defaults to true, and
        // Attributi also repeats attributes already mapped to properties.
        el.TagXml = e.Name;
        el.Nome = e.GetAttribute("nome");
        el.Stampa = Bool(e, "stampa", true);
        CopiaAttributi(e, el.Attributi);
        return el;
    }

    private static Sezione LeggiSezione(XmlElement e, LivelloSezione livello, ElencoMessaggi? m)
    {
        // The titolo child gives the title, and when the loop below meets it again LeggiElemento
        // returns null, so it is not added as a child too.
        var s = new Sezione
        {
            Livello = livello,
            Titolo = e.SelectSingleNode("titolo")?.InnerText.Trim() ?? "",
            Numera = Bool(e, "numera", false),
        };
        foreach (XmlNode n in e.ChildNodes)
            if (n is XmlElement ce)
            {
                var f = LeggiElemento(ce, m);
                if (f != null) s.Figli.Add(f);
            }
        return s;
    }

    private static Tabella LeggiTabella(XmlElement e)
    {
        var t = new Tabella
        {
            Titolo = e.GetAttribute("titolo"),
            Allineamento = Allinea(e.GetAttribute("align")),
            Autofit = e.GetAttribute("autofit"),
        };
        // A titolo attribute takes precedence over a titolo child element.
        if (t.Titolo.Length == 0 && e.SelectSingleNode("titolo") is XmlElement tt)
            t.Titolo = tt.InnerText.Trim();

        // Unparsable widths are dropped, e.g. "3|4,5|x" gives 3 and 4.5.
        foreach (var w in e.GetAttribute("colsw").Split('|', StringSplitOptions.RemoveEmptyEntries))
            if (ParseNum(w) is double dw) t.LarghezzeColonne.Add(dw);

        var b = e.GetAttribute("border").Split('|');
        // "1|0,5" gives outer 1 and inner 0.5, a single value sets both, and an unparsable first
        // part leaves both unset.
        if (b.Length > 0 && ParseNum(b[0]) is double bs)
        {
            t.BordoEsterno = bs;
            t.BordoInterno = b.Length > 1 && ParseNum(b[1]) is double bi ? bi : bs;
        }

        // Only direct tr children of the table and direct td children of each row are read.
        foreach (var tr in e.SelectNodes("tr")!.OfType<XmlElement>())
        {
            var r = new RigaTabella
            {
                Allineamento = Allinea(tr.GetAttribute("align")),
                Dimensione = (int?)Num(tr, "size"),
                Font = tr.GetAttribute("font"),
                ColoreSfondo = tr.GetAttribute("bgcolor"),
            };
            CopiaAttributi(tr, r.Attributi);

            foreach (var td in tr.SelectNodes("td")!.OfType<XmlElement>())
            {
                var c = new CellaTabella
                {
                    Testo = td.InnerText,
                    Allineamento = Allinea(td.GetAttribute("align")),
                    Dimensione = (int?)Num(td, "size"),
                    Font = td.GetAttribute("font"),
                    ColoreSfondo = td.GetAttribute("bgcolor"),
                };
                // merge="colonne|righe"
                var mg = td.GetAttribute("merge").Split('|');
                // merge="2|3" gives colspan 2 and rowspan 3, and missing or non-integer parts
                // leave the values unchanged.
                if (mg.Length > 0 && int.TryParse(mg[0], out int uc)) c.UnisciColonne = uc;
                if (mg.Length > 1 && int.TryParse(mg[1], out int ur)) c.UnisciRighe = ur;
                CopiaAttributi(td, c.Attributi);
                r.Celle.Add(c);
            }
            t.RigheTabella.Add(r);
        }

        // Explicit rows and cols attributes win; otherwise the count of tr and the widest row's
        // cell count are used, and 0 when there are no rows.
        t.Righe = int.TryParse(e.GetAttribute("rows"), out int nr) ? nr : t.RigheTabella.Count;
        t.Colonne = int.TryParse(e.GetAttribute("cols"), out int nc) ? nc : t.RigheTabella.Count > 0 ? t.RigheTabella.Max(x => x.Celle.Count) : 0;
        return t;
    }

    /// <summary>
    /// Un elemento 'file' puo' contenere piu' valori separati da '|'.
    /// </summary>
    public static IEnumerable<string> SplitFile(string fileext)
        => fileext.Split('|').Select(x => x.Trim()).Where(x => x.Length > 0);

    /// <summary>
    /// Unisce con uno spazio le righe non vuote, tolti gli spazi ai bordi di ciascuna.
    /// </summary>
    private static string PulisciTesto(string s)
    {
        // "  a\r\n\n  b " becomes "a b".
        var parti = s.Replace("\r", "").Split('\n').Select(x => x.Trim()).Where(x => x.Length > 0);
        return string.Join(" ", parti);
    }

    private static void CopiaAttributi(XmlElement e, Dictionary<string, string> d)
    {
        foreach (XmlAttribute a in e.Attributes)
            d[a.Name] = a.Value;
    }

    /// <summary>
    /// An empty or missing attribute gives the default. Only "1", "true" or "si", in any case, give
    /// true, so "0", "no" or a typo give false even where the default is true.
    /// </summary>
    private static bool Bool(XmlElement e, string attr, bool def)
    {
        var v = e.GetAttribute(attr).Trim();
        if (v.Length == 0) return def;
        return v == "1" || v.Equals("true", StringComparison.OrdinalIgnoreCase) || v.Equals("si", StringComparison.OrdinalIgnoreCase);
    }

    private static double? Num(XmlElement e, string attr) => ParseNum(e.GetAttribute(attr));

    private static double? ParseNum(string s)
    {
        // Comma decimals are accepted ("2,5" gives 2.5), while "1,000.5" becomes "1.000.5" and
        // yields null.
        s = s.Trim().Replace(',', '.');
        return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : null;
    }

    /// <summary>
    /// Only the first letter counts, so "center" and "c" both give Centro and "justify" gives
    /// Giustificato, while empty or any other value gives NonSpecificato.
    /// </summary>
    private static Allineamento Allinea(string a)
    {
        a = a.Trim().ToLowerInvariant();
        if (a.StartsWith("c")) return Allineamento.Centro;
        if (a.StartsWith("l")) return Allineamento.Sinistra;
        if (a.StartsWith("r")) return Allineamento.Destra;
        if (a.StartsWith("j")) return Allineamento.Giustificato;
        return Allineamento.NonSpecificato;
    }
}
