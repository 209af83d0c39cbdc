/*
 * Builds the styles part every package starts with. It sets document-wide font, size, language and
 * spacing defaults, then adds the paragraph styles for body text, three heading levels, the
 * contents title and three contents entry levels. It ends with a hyperlink character style and the
 * default table style. Headings and contents entries come from two small helpers that both pass
 * through Stile, so they share the same name, basedOn and qFormat layout.
 */
using System.Xml.Linq;

namespace melriTor.Report.Docx.Docx;

/// <summary>
/// Stili Word standard utilizzati dalla relazione: Normal, Heading1…3 e
/// quelli necessari al sommario.
/// </summary>
internal static class StiliBase
{
    private static XNamespace W => XmlNamespaces.WordNamespace;

    /// <summary>
    /// Body font applied to every script in the run defaults; headings override only the ascii and
    /// hAnsi slots with FontTitoli.
    /// </summary>
    public const string FontTesto    = "Calibri";
    public const string FontTitoli   = "Cambria";

    public static XElement Crea()
    {
        return new XElement(W + "styles",
            new XAttribute(XNamespace.Xmlns + "w", W),
            new XElement(W + "docDefaults",
                new XElement(W + "rPrDefault", new XElement(W + "rPr",
                    new XElement(W + "rFonts",
                        new XAttribute(W + "ascii", FontTesto),
                        new XAttribute(W + "hAnsi", FontTesto),
                        new XAttribute(W + "cs", FontTesto),
                        new XAttribute(W + "eastAsia", FontTesto)),
                    new XElement(W + "sz", new XAttribute(W + "val", "22")),
                    new XElement(W + "szCs", new XAttribute(W + "val", "22")),
                    new XElement(W + "lang", new XAttribute(W + "val", "it-IT"), new XAttribute(W + "eastAsia", "it-IT"), new XAttribute(W + "bidi", "ar-SA")))),
                new XElement(W + "pPrDefault", new XElement(W + "pPr",
                    new XElement(W + "spacing", new XAttribute(W + "after", "0"), new XAttribute(W + "line", "240"), new XAttribute(W + "lineRule", "auto"))))),
            Stile("paragraph", "Normal", "Normal", predefinito: true),
            Titolo(1, 28, "365F91", 480),
            Titolo(2, 26, "4F81BD", 200),
            Titolo(3, 22, "4F81BD", 200),
            Stile("paragraph", "Sommario", "TOC Heading", basatoSu: "Normal",
                rPr: new XElement(W + "rPr", new XElement(W + "b"), new XElement(W + "sz", new XAttribute(W + "val", "28")))),
            Toc(1, 0), Toc(2, 220), Toc(3, 440),
            new XElement(W + "style",
                new XAttribute(W + "type", "character"), new XAttribute(W + "styleId", "Hyperlink"),
                new XElement(W + "name", new XAttribute(W + "val", "Hyperlink")),
                new XElement(W + "rPr",
                    new XElement(W + "color", new XAttribute(W + "val", "0000FF")),
                    new XElement(W + "u", new XAttribute(W + "val", "single")))),
            new XElement(W + "style",
                new XAttribute(W + "type", "table"), new XAttribute(W + "default", "1"), new XAttribute(W + "styleId", "TableNormal"),
                new XElement(W + "name", new XAttribute(W + "val", "Normal Table")),
                new XElement(W + "tblPr", new XElement(W + "tblInd", new XAttribute(W + "w", "0"), new XAttribute(W + "type", "dxa")), new XElement(W + "tblCellMar", new XElement(W + "top", new XAttribute(W + "w", "0"), new XAttribute(W + "type", "dxa")), new XElement(W + "left", new XAttribute(W + "w", "108"), new XAttribute(W + "type", "dxa")), new XElement(W + "bottom", new XAttribute(W + "w", "0"), new XAttribute(W + "type", "dxa")), new XElement(W + "right", new XAttribute(W + "w", "108"), new XAttribute(W + "type", "dxa"))))));
    }

    /// <summary>
    /// Assembles a style element; optional parts are added only when given, in the order name,
    /// basedOn, qFormat, pPr, rPr.
    /// </summary>
    private static XElement Stile(string tipo, string id, string nome, bool predefinito = false, string? basatoSu = null, XElement? pPr = null, XElement? rPr = null)
    {
        XElement s = new(W + "style",
            new XAttribute(W + "type", tipo), new XAttribute(W + "styleId", id),
            new XElement(W + "name", new XAttribute(W + "val", nome)));
        // Marks the style as the default of its type; only Normal passes true here.
        if (predefinito) s.Add(new XAttribute(W + "default", "1"));
        if (basatoSu != null) s.Add(new XElement(W + "basedOn", new XAttribute(W + "val", basatoSu)));
        s.Add(new XElement(W + "qFormat"));
        if (pPr != null) s.Add(pPr);
        if (rPr != null) s.Add(rPr);
        return s;
    }

    /// <summary>
    /// mezziPunti is in half-points and outlineLvl is zero-based: Titolo(1, 28, "365F91", 480)
    /// gives "Heading1" at 14 pt, outline level 0, with 480 twentieths of a point before it.
    /// </summary>
    private static XElement Titolo(int livello, int mezziPunti, string colore, int spazioPrima)
        => Stile("paragraph", "Heading" + livello, "heading " + livello, basatoSu: "Normal",
            pPr: new XElement(W + "pPr",
                new XElement(W + "keepNext"), new XElement(W + "keepLines"),
                new XElement(W + "spacing", new XAttribute(W + "before", spazioPrima.ToString()), new XAttribute(W + "after", "0")),
                new XElement(W + "outlineLvl", new XAttribute(W + "val", (livello - 1).ToString()))),
            rPr: new XElement(W + "rPr",
                new XElement(W + "rFonts", new XAttribute(W + "ascii", FontTitoli), new XAttribute(W + "hAnsi", FontTitoli)),
                new XElement(W + "b"), new XElement(W + "bCs"),
                new XElement(W + "color", new XAttribute(W + "val", colore)),
                new XElement(W + "sz", new XAttribute(W + "val", mezziPunti.ToString())),
                new XElement(W + "szCs", new XAttribute(W + "val", mezziPunti.ToString()))));

    /// <summary>
    /// Each level indents by rientro twentieths of a point (0, 220, 440 for levels 1–3) and has a
    /// right tab with dot leader so page numbers line up with dots before them.
    /// </summary>
    private static XElement Toc(int livello, int rientro)
        => Stile("paragraph", "TOC" + livello, "toc " + livello, basatoSu: "Normal",
            pPr: new XElement(W + "pPr",
                new XElement(W + "tabs", new XElement(W + "tab", new XAttribute(W + "val", "right"), new XAttribute(W + "leader", "dot"), new XAttribute(W + "pos", "9628"))),
                new XElement(W + "spacing", new XAttribute(W + "after", "60")),
                new XElement(W + "ind", new XAttribute(W + "left", rientro.ToString()))));
}
