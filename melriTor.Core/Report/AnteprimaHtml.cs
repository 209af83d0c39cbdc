/*
 * Builds one HTML string that previews a DocumentoRelazione. The string holds a fixed style block,
 * a header and footer line, markers for the cover, title and summary, then every top-level element
 * rendered by the recursive Elemento, and finally the unresolved-variable list. One
 * case-insensitive SortedSet goes to every Variabili.Applica call, and whatever it holds is
 * printed once at the end. One int[] of counters is shared across the recursion so section
 * numbering runs on through nesting. Model text is HTML-encoded by H before it is appended, and
 * Evidenzia then highlights any %%NAME%% still present.
 */
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using melriTor.Report.Modello;

namespace melriTor.Report;

/// <summary>
/// Generazione di un'anteprima HTML del documento di relazione, a partire dal DocumentoRelazione.
///
/// Non è un rendering fedele del .docx, ma è utile in più modi:
///  1. per gli elementi non ancora gestiti mostra almeno un segnaposto
///  2. mostra in evidenza le variabili %%...%% non ancora valorizzate
///  3. elenca in fondo le variabili non valorizzate
/// </summary>
public static class AnteprimaHtml
{
    public static string Genera(DocumentoRelazione doc, OpzioniRendering opz)
    {
        // Names differing only in letter case are kept once, and the final list comes out in
        // ordinal sorted order.
        var nonRisolte = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
        var sb = new StringBuilder();

        sb.Append("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><meta http-equiv=\"X-UA-Compatible\" content=\"IE=edge\">");
        sb.Append("<style>");
        sb.Append("body{font-family:'Segoe UI',Arial,sans-serif;font-size:10pt;margin:24px;color:#222}");
        sb.Append("h1{font-size:15pt;text-align:center}h2{font-size:13pt;border-bottom:1px solid #999}h3{font-size:11.5pt}h4{font-size:10.5pt}");
        sb.Append("table{border-collapse:collapse;margin:6px 0}td{border:1px solid #888;padding:2px 6px;vertical-align:top}");
        sb.Append(".var{background:#fff3c4}.chk{background:#ffd9d9}.file,.img,.alg{color:#2a5d9f;font-style:italic}");
        sb.Append(".nost{opacity:.45}.hdr{color:#666;font-size:8.5pt;border-bottom:1px dashed #bbb;margin-bottom:12px}");
        sb.Append("</style></head><body>");

        // Header and footer text goes through variable substitution, so its unresolved names also
        // reach the final list, but Evidenzia is not applied here.
        sb.Append("<div class=\"hdr\">")
          .Append("Intestazione: ").Append(H(opz.Variabili.Applica(doc.Pagina.Intestazione.Testo, nonRisolte)))
          .Append(" &nbsp;|&nbsp; Piè di pagina: ").Append(H(opz.Variabili.Applica(doc.Pagina.PiePagina.Testo, nonRisolte)))
          .Append("</div>");

        if (doc.Testatina is { Stampa: true })
            sb.Append("<p class=\"file\">[copertina: Testatina.docx]</p>");

        // The document title is printed as is, without variable substitution, and only when it is
        // flagged and non-empty.
        if (doc.StampaTitolo && doc.Titolo.Length > 0)
            sb.Append("<h1>").Append(H(doc.Titolo)).Append("</h1>");

        if (doc.Sommario)
            sb.Append("<p class=\"file\">[sommario]</p>");

        // numerazione capitoli/paragrafi
        var num = new int[5];
        // Each top-level element gets the same counter array; index 0 is never printed because
        // numbering skips it.
        foreach (var e in doc.Elementi)
            Elemento(sb, e, opz, nonRisolte, num);

        // The names are encoded once as a single comma-joined string, and the block is omitted
        // when nothing was collected.
        if (nonRisolte.Count > 0)
            sb.Append("<hr><p><b>Variabili non valorizzate:</b> ")
              .Append(H(string.Join(", ", nonRisolte))).Append("</p>");

        sb.Append("</body></html>");
        return sb.ToString();
    }

    private static void Elemento(StringBuilder sb, Elemento e, OpzioniRendering opz, ISet<string> nr, int[] num)
    {
        // Non-printed elements are dropped unless IncludiNonStampati is set; then they are wrapped
        // in a faded div that is closed after the switch.
        if (!e.Stampa && !opz.IncludiNonStampati)
            return;
        if (!e.Stampa)
            sb.Append("<div class=\"nost\">");

        switch (e)
        {
            case Sezione s:
            {
                int liv = (int)s.Livello; // 1 capitolo, 2 sottocapitolo, 3 paragrafo, 4 sottoparagrafo
                string numero = "";
                // The level counter is incremented, deeper counters are reset, and zeros are shown
                // as 1; e.g. chapter 2 followed directly by a level-3 paragraph gives counters
                // 2,0,1 and the prefix "2.1.1 ". SubParagrafo and unnumbered sections leave the
                // counters untouched.
                if (s.Numera && s.Livello != LivelloSezione.SubParagrafo)
                {
                    num[liv]++;
                    for (int i = liv + 1; i < num.Length; i++) num[i] = 0;
                    numero = string.Join(".", num.Skip(1).Take(liv).Select(x => Math.Max(x, 1))) + " ";
                }
                if (s.Titolo.Length > 0)
                    sb.Append("<h" + (liv + 1) + ">").Append(H(numero + opz.Variabili.Applica(s.Titolo, nr))).Append("</h" + (liv + 1) + ">");
                // Children share the same counter array, so numbering continues across nested
                // sections.
                foreach (var f in s.Figli)
                    Elemento(sb, f, opz, nr, num);
                break;
            }
            case Testo t:
            {
                var valore = opz.Variabili.Applica(t.Contenuto, nr);
                // An empty ValoreControllo never matches; otherwise an ordinal, case-sensitive
                // match marks the paragraph red, with the control message as its tooltip.
                bool trovato = t.ValoreControllo.Length > 0 && valore.Contains(t.ValoreControllo);
                // Text that is empty after substitution produces no paragraph, but the archive and
                // document markers below are still emitted.
                if (valore.Length > 0)
                    sb.Append(trovato ? "<p class=\"chk\" title=\"" + H(t.MessaggioControllo) + "\">" : "<p>")
                      .Append(Evidenzia(H(valore))).Append("</p>");
                if (t.RifTesti.Length > 0)
                    sb.Append("<p class=\"file\">[testo da archivio: ").Append(H(t.RifTesti)).Append("]</p>");
                var doc = t.Attributo("fileext");
                if (doc.Length > 0)
                    sb.Append("<p class=\"file\">[documento: ").Append(H(doc)).Append("]</p>");
                break;
            }
            case Tabella tab:
            {
                if (tab.Titolo.Length > 0)
                    sb.Append("<p><i>").Append(H(opz.Variabili.Applica(tab.Titolo, nr))).Append("</i></p>");
                // A table without rows from the XML shows only a placeholder, and the break skips
                // the table markup.
                if (tab.RigheTabella.Count == 0)
                {
                    sb.Append("<p class=\"file\">[tabella '").Append(H(tab.Nome)).Append("' compilata dai dati CDS]</p>");
                    break;
                }
                sb.Append("<table>");
                foreach (var r in tab.RigheTabella)
                {
                    sb.Append("<tr>");
                    foreach (var c in r.Celle)
                    {
                        sb.Append("<td");
                        // colspan is written only above 1, so a zero or default value gives a
                        // plain cell.
                        if (c.UnisciColonne > 1) sb.Append(" colspan=\"").Append(c.UnisciColonne).Append('"');
                        sb.Append('>');
                        // Each cell is substituted, encoded and highlighted, then wrapped in bold
                        // and, outside that, italic.
                        var testo = Evidenzia(H(opz.Variabili.Applica(c.Testo, nr)));
                        if (c.Grassetto) testo = "<b>" + testo + "</b>";
                        if (c.Corsivo) testo = "<i>" + testo + "</i>";
                        sb.Append(testo).Append("</td>");
                    }
                    sb.Append("</tr>");
                }
                sb.Append("</table>");
                break;
            }
            case Immagine im:
                // The path is shown when present, otherwise the "find" attribute.
                sb.Append("<p class=\"img\">[immagine: ").Append(H(im.Percorso.Length > 0 ? im.Percorso : im.Attributo("find")))
                  .Append(im.Titolo.Length > 0 ? " — " + H(im.Titolo) : "").Append("]</p>");
                break;
            case FileEsterno fe:
                foreach (var f in fe.File)
                {
                    // Resolution maps e.g. "@\modello.doc" to the file_ext folder as modello.docx.
                    // Only the file name is shown, with "NON TROVATO" when it is not on disk.
                    var reale = opz.Risorse.RisolviFileEsterno(f);
                    sb.Append("<p class=\"file\">[documento: ").Append(H(Path.GetFileName(reale)))
                      .Append(File.Exists(reale) ? "" : " — NON TROVATO").Append("]</p>");
                }
                break;
            case ElencoAllegati al:
                // Only the number of attachments is shown, not their details.
                sb.Append("<p class=\"alg\">[elenco allegati: ").Append(al.Allegati.Count).Append("]</p>");
                break;
            case ElementoNonGestito ng:
                sb.Append("<p class=\"file\">[elemento &lt;").Append(H(ng.TagXml)).Append("&gt; non ancora gestito]</p>");
                break;
        }

        if (!e.Stampa)
            sb.Append("</div>");
    }

    /// <summary>
    /// A null input is encoded as an empty string, so callers need no null checks.
    /// </summary>
    private static string H(string? s) => WebUtility.HtmlEncode(s ?? "");

    /// <summary>Colora gli alias %%...%% ancora presenti (variabili non valorizzate).</summary>
    private static string Evidenzia(string html) =>
        Regex.Replace(html, @"%%[A-Za-z0-9_]+%%", m => "<span class=\"var\">" + m.Value + "</span>");
}
