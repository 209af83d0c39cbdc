/*
 * Lays out a report model straight into a PDF with MigraDocCore and PdfSharpCore. Genera resets
 * every per-run field and sets up the styles and an A4 page with margins, header and footer. It
 * then optionally builds a front section with the title and contents, walks the elements
 * recursively into a body section, renders and saves. All text passes through V, which substitutes
 * variables and collects the names left unresolved. Those names, missing or unreadable images and
 * external documents become warnings in the message list, not errors. The fields hold per-run
 * state, so one Genera call must end before another starts on the same instance.
 */
using System.Globalization;
using melriTor.Core.Diagnostica;
using melriTor.Report.Modello;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using PdfSharpCore.Drawing;
using PdfSharpCore.Utils;
using SixLabors.ImageSharp.PixelFormats;

namespace melriTor.Report;

/// <summary>
/// Produce il .pdf impaginando direttamente il DocumentoRelazione (MigraDocCore), senza passare dal .docx.
/// I documenti esterni (.docx) non possono essere inseriti: vengono segnalati come avvisi.
/// </summary>
public sealed class RendererPdf : IRendererRelazione
{
    public FormatoUscita Formato => FormatoUscita.Pdf;

    /// <summary>Carattere del testo: il primo installato (Windows: Arial; Linux: DejaVu Sans).</summary>
    private static readonly string Carattere = new[] { "Arial", "DejaVu Sans", "Liberation Sans" }
        .FirstOrDefault(f => new FontResolver { NullIfFontNotFound = true }.ResolveTypeface(f, false, false) != null) ?? "Arial";

    private Document _doc = new();
    /// <summary>
    /// _corpo is the body section that every element is added to. Genera assigns it before any
    /// element is processed.
    /// </summary>
    private Section _corpo = null!;
    /// <summary>
    /// _sommario is the front section that receives the table of contents. It is null when no
    /// contents are requested, and headings add contents lines only when it is set.
    /// </summary>
    private Section? _sommario;
    private OpzioniRendering _opz = new();
    private ElencoMessaggi _messaggi = null!;
    private string _origine = "";
    /// <summary>
    /// Unresolved variable names are gathered here sorted and without case duplicates, then
    /// reported in one warning at the end.
    /// </summary>
    private SortedSet<string> _nonRisolte = new();
    /// <summary>
    /// _larghezzaTesto is the width between the margins. It sets the table column widths, the
    /// contents tab stop and the limit on image width.
    /// </summary>
    private Unit _larghezzaTesto;
    /// <summary>
    /// _segnalibri is a counter that keeps bookmark names unique within one run.
    /// </summary>
    private int _segnalibri;

    public void Genera(DocumentoRelazione documento, string fileUscita, OpzioniRendering opzioni, ElencoMessaggi messaggi)
    {
        // The image backend is set globally, and only when no backend has been set yet.
        ImageSource.ImageSourceImpl ??= new ImageSharpImageSource<Rgba32>();
        _doc = new Document();
        _opz = opzioni;
        _messaggi = messaggi;
        _origine = Path.GetFileName(fileUscita);
        _nonRisolte = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
        _sommario = null;
        _segnalibri = 0;

        var stile = _doc.Styles[StyleNames.Normal];
        stile.Font.Name = Carattere;
        stile.Font.Size = 10;
        stile.ParagraphFormat.SpaceAfter = Unit.FromPoint(4);
        // Heading sizes in points for levels 1 to 4. Space before a heading is 14 - 2·level,
        // giving 12, 10, 8 and 6 pt, and only level 4 is italic.
        double[] dimensioni = [15, 13, 11.5, 10.5];
        for (int l = 1; l <= 4; l++)
        {
            var h = _doc.Styles["Heading" + l];
            h.Font.Size = dimensioni[l - 1];
            h.Font.Bold = true;
            h.Font.Italic = l == 4;
            h.ParagraphFormat.SpaceBefore = Unit.FromPoint(14 - 2 * l);
            h.ParagraphFormat.SpaceAfter = Unit.FromPoint(6);
            h.ParagraphFormat.KeepWithNext = true;
        }

        // pagina A4: margini della relazione, altrimenti quelli del modello (default 20 mm)
        var imp = opzioni.Impostazioni;
        var p = documento.Pagina;
        // Each margin comes from the report settings first, then from the template page, then
        // defaults to 20 mm. For example, a left margin of 25 with no right margin on either gives
        // a text width of 210 - 25 - 20 = 165 mm.
        double sup = imp?.MargineSup ?? p.MargineSup ?? 20, inf = imp?.MargineInf ?? p.MargineInf ?? 20;
        double sx = imp?.MargineSx ?? p.MargineSx ?? 20, dx = imp?.MargineDx ?? p.MargineDx ?? 20;
        var pagina = _doc.DefaultPageSetup.Clone();
        pagina.PageWidth = Unit.FromMillimeter(210);
        pagina.PageHeight = Unit.FromMillimeter(297);
        pagina.TopMargin = Unit.FromMillimeter(sup);
        pagina.BottomMargin = Unit.FromMillimeter(inf);
        pagina.LeftMargin = Unit.FromMillimeter(sx);
        pagina.RightMargin = Unit.FromMillimeter(dx);
        // Header and footer sit halfway into the top and bottom margins.
        pagina.HeaderDistance = Unit.FromMillimeter(sup / 2);
        pagina.FooterDistance = Unit.FromMillimeter(inf / 2);
        _larghezzaTesto = Unit.FromMillimeter(210 - sx - dx);
        // Without report settings the template's header text is used. Otherwise the two settings
        // columns are merged by Unisci. Variables are substituted once here and reused by every
        // section.
        string intest = V(imp is null ? p.Intestazione.Testo : Unisci(imp.Intestazione, imp.IntestazioneCol2));
        string piede = V(imp is null ? p.PiePagina.Testo : Unisci(imp.PiePagina, imp.PiePaginaCol2));

        // Each section gets its own copy of the page setup. The header is added only when it is
        // not blank, while the footer is always added and ends with the current page and total
        // pages.
        Section NuovaSezione()
        {
            var s = _doc.AddSection();
            s.PageSetup = pagina.Clone();
            if (intest.Trim().Length > 0)
            {
                var ph = s.Headers.Primary.AddParagraph(intest);
                ph.Format.Alignment = ParagraphAlignment.Right;
                ph.Format.Font.Size = 8;
                ph.Format.Borders.Bottom.Width = Unit.FromPoint(0.5);
            }
            var pf = s.Footers.Primary.AddParagraph(piede);
            pf.Format.Alignment = ParagraphAlignment.Center;
            pf.Format.Font.Size = 8;
            pf.Format.Borders.Top.Width = Unit.FromPoint(0.5);
            pf.AddLineBreak();
            pf.AddText("pag. ");
            pf.AddPageField();
            pf.AddText(" / ");
            pf.AddNumPagesField();
            return s;
        }

        // frontespizio (titolo e sommario), poi il corpo della relazione in una sezione a parte
        bool titolo = documento.StampaTitolo && documento.Titolo.Length > 0;
        // Title and contents share one section created before the body, so the body starts in a
        // section of its own.
        if (titolo || documento.Sommario)
        {
            var fr = NuovaSezione();
            if (titolo)
            {
                var pt = fr.AddParagraph(V(documento.Titolo));
                pt.Format.Alignment = ParagraphAlignment.Center;
                pt.Format.Font.Size = 24;
                pt.Format.SpaceBefore = Unit.FromPoint(72);
                pt.Format.SpaceAfter = Unit.FromPoint(24);
            }
            if (documento.Sommario)
            {
                fr.AddParagraph("SOMMARIO").Format.Font.Bold = true;
                _sommario = fr;
            }
        }
        _corpo = NuovaSezione();

        // num holds one section counter per level. Index 0 never appears in the printed number.
        var num = new int[5];
        foreach (var e in documento.Elementi)
            Elemento(e, num);

        // The output folder is created if it is missing, before saving.
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileUscita))!);
        // The true argument makes the PDF renderer use Unicode text encoding.
        var renderer = new PdfDocumentRenderer(true) { Document = _doc };
        renderer.RenderDocument();
        renderer.PdfDocument.Save(fileUscita);

        if (_nonRisolte.Count > 0)
            messaggi.Avviso($"Variabili non valorizzate: {string.Join(", ", _nonRisolte)}", "", _origine);
    }

    private void Elemento(Elemento e, int[] num)
    {
        // Elements marked not to print are skipped together with their children, unless the
        // options ask to include them.
        if (!e.Stampa && !_opz.IncludiNonStampati)
            return;

        switch (e)
        {
            case Sezione s:
            {
                // stessa numerazione dell'anteprima HTML
                int liv = (int)s.Livello;
                string numero = "";
                if (s.Numera && s.Livello != LivelloSezione.SubParagrafo)
                {
                    // The counter for this level goes up and deeper counters reset to zero. The
                    // number joins levels 1 to liv, showing 0 as 1. For example, counters 2, 0, 3
                    // at level 3 give "2.1.3 ". Subparagraphs and unnumbered sections neither get
                    // a number nor change any counter.
                    num[liv]++;
                    for (int i = liv + 1; i < num.Length; i++) num[i] = 0;
                    numero = string.Join(".", num.Skip(1).Take(liv).Select(x => Math.Max(x, 1))) + " ";
                }
                if (s.Titolo.Length > 0)
                {
                    var testo = numero + V(s.Titolo);
                    // The heading style is clamped to Heading1 through Heading4, whatever the
                    // level.
                    var ph = _corpo.AddParagraph(testo, "Heading" + Math.Min(Math.Max(liv, 1), 4));
                    if (_sommario != null)
                    {
                        // With a contents section, the heading gets a unique bookmark. Its
                        // contents line is indented 5 mm per level below the first and ends with a
                        // dotted right tab leading to the page reference.
                        var nome = "sez" + ++_segnalibri;
                        ph.AddBookmark(nome);
                        var ps = _sommario.AddParagraph(testo);
                        ps.Format.LeftIndent = Unit.FromMillimeter(5 * (liv - 1));
                        ps.Format.TabStops.AddTabStop(_larghezzaTesto, TabAlignment.Right, TabLeader.Dots);
                        ps.AddTab();
                        ps.AddPageRefField(nome);
                    }
                }
                foreach (var f in s.Figli)
                    Elemento(f, num);
                break;
            }
            case Testo t:
            {
                var valore = V(t.Contenuto);
                // Text that is empty after substitution adds no paragraph.
                if (valore.Length == 0)
                    break;
                var p = _corpo.AddParagraph(valore);
                FormatoParagrafo(p.Format, t.Allineamento, t.Dimensione, t.Font);
                break;
            }
            // Tables with no rows add nothing.
            case Tabella tab when tab.RigheTabella.Count > 0:
                InserisciTabella(tab);
                break;
            case Immagine im:
            {
                var percorso = im.Percorso.Length > 0 ? _opz.Risorse.RisolviImmagine(im.Percorso) : "";
                // A missing path or file only produces a warning, and the image is skipped.
                if (!File.Exists(percorso))
                {
                    _messaggi.Avviso($"Immagine non trovata: {im.Percorso}", "", _origine);
                    break;
                }
                XImage x;
                // XImage is opened only to measure the width. An ImageSharp format error produces
                // a warning and skips the image.
                try { x = XImage.FromFile(percorso); }
                catch (SixLabors.ImageSharp.ImageFormatException)
                {
                    _messaggi.Avviso($"Immagine non inserita nel .pdf: {Path.GetFileName(percorso)}", "", _origine);
                    break;
                }
                var p = _corpo.AddParagraph();
                p.Format.Alignment = ParagraphAlignment.Center;
                // An image with a caption is kept on the same page as its caption.
                p.Format.KeepWithNext = im.Titolo.Length > 0;
                var img = p.AddImage(ImageSource.FromFile(percorso));
                using (x)
                    if (x.PointWidth > _larghezzaTesto.Point)
                    {
                        img.LockAspectRatio = true;
                        img.Width = _larghezzaTesto;
                    }
                if (im.Titolo.Length > 0)
                {
                    var pt = _corpo.AddParagraph(V(im.Titolo));
                    pt.Format.Alignment = ParagraphAlignment.Center;
                    pt.Format.Font.Italic = true;
                }
                break;
            }
            // External documents are never embedded. Each file produces a warning, which also
            // notes when the file does not exist.
            case FileEsterno fe:
                foreach (var f in fe.File)
                {
                    var reale = _opz.Risorse.RisolviFileEsterno(f);
                    _messaggi.Avviso($"Documento esterno non inserito nel .pdf: {Path.GetFileName(reale)}"
                                     + (File.Exists(reale) ? "" : " (non trovato)"), "", _origine);
                }
                break;
            case ElencoAllegati al:
                foreach (var a in al.Allegati)
                {
                    // The label is the non-empty titolo, otherwise nome, otherwise an empty
                    // string.
                    var titolo = a.TryGetValue("titolo", out var v) && v.Length > 0 ? v : a.TryGetValue("nome", out var n) ? n : "";
                    _corpo.AddParagraph("• " + V(titolo)).Format.LeftIndent = Unit.FromMillimeter(5);
                }
                break;
        }
    }

    private void InserisciTabella(Tabella tab)
    {
        // The column count is Colonne when it is positive, otherwise the longest row. If every row
        // is empty this gives 0 and nothing is added.
        int nColonne = tab.Colonne > 0 ? tab.Colonne : tab.RigheTabella.Max(r => r.Celle.Count);
        int nRighe = tab.RigheTabella.Count;
        if (nColonne < 1)
            return;
        if (tab.Titolo.Length > 0)
        {
            var pt = _corpo.AddParagraph(V(tab.Titolo));
            pt.Format.Font.Italic = true;
            pt.Format.KeepWithNext = true;
        }
        // larghezze: proporzioni della larghezza del testo (uguali se assenti)
        var pesi = Enumerable.Range(0, nColonne)
            .Select(i => i < tab.LarghezzeColonne.Count && tab.LarghezzeColonne[i] > 0 ? tab.LarghezzeColonne[i] : 1).ToArray();
        double somma = pesi.Sum();

        var t = _corpo.AddTable();
        foreach (var w in pesi)
            t.AddColumn(Unit.FromPoint(_larghezzaTesto.Point * w / somma));
        // Every cell side gets the inner border thickness. The outer thickness then overrides the
        // first column's left side, the last column's right side, the first row's top and the last
        // row's bottom.
        Bordo(t.Borders.Top, tab.BordoInterno);
        Bordo(t.Borders.Bottom, tab.BordoInterno);
        Bordo(t.Borders.Left, tab.BordoInterno);
        Bordo(t.Borders.Right, tab.BordoInterno);
        Bordo(t.Columns[0].Borders.Left, tab.BordoEsterno);
        Bordo(t.Columns[nColonne - 1].Borders.Right, tab.BordoEsterno);

        // celle coperte da un'unione: MigraDoc vuole che non siano scritte
        var coperte = new bool[nRighe, nColonne];
        for (int i = 0; i < nRighe; i++)
        {
            var r = tab.RigheTabella[i];
            var row = t.AddRow();
            if (i == 0) Bordo(row.Borders.Top, tab.BordoEsterno);
            if (i == nRighe - 1) Bordo(row.Borders.Bottom, tab.BordoEsterno);
            if (Colore(r.ColoreSfondo) is Color cr) row.Shading.Color = cr;

            for (int j = 0; j < nColonne;)
            {
                if (coperte[i, j]) { j++; continue; }
                var c = j < r.Celle.Count ? r.Celle[j] : null;
                // Spans are clamped to the columns and rows that remain, with a minimum of 1. For
                // example, UnisciColonne 4 at column index 3 of 5 gives span 2.
                int span = Math.Max(1, Math.Min(c?.UnisciColonne ?? 1, nColonne - j));
                int giu = Math.Max(1, Math.Min(c?.UnisciRighe ?? 1, nRighe - i));
                for (int ii = i; ii < i + giu; ii++)
                    for (int jj = j; jj < j + span; jj++)
                        coperte[ii, jj] = true;

                // Only the first cell of a merge is written. Cells marked in coperte are stepped
                // over above, as MigraDoc requires.
                var cell = row.Cells[j];
                if (span > 1) cell.MergeRight = span - 1;
                if (giu > 1) cell.MergeDown = giu - 1;
                if (Colore(c?.ColoreSfondo ?? "") is Color cc) cell.Shading.Color = cc;

                // le celle unite ne raccolgono il testo
                var p = cell.AddParagraph();
                // The texts of every cell under a horizontal merge are gathered into the first
                // cell, one line per text line, with blanks dropped. Cells covered by a vertical
                // merge add no text.
                var testi = r.Celle.Skip(j).Take(span).Select(x => V(x.Testo)).Where(x => x.Length > 0)
                    .SelectMany(x => x.Replace("\r\n", "\n").Split('\n')).ToList();
                for (int k = 0; k < testi.Count; k++)
                {
                    if (k > 0) p.AddLineBreak();
                    p.AddText(testi[k]);
                }
                // A cell's alignment overrides the row's unless it is unspecified, and a cell's
                // size overrides the row's when present. Row and cell font words are joined, so
                // either one can turn on bold, italic or underline.
                FormatoParagrafo(p.Format, c?.Allineamento is null or Allineamento.NonSpecificato ? r.Allineamento : c.Allineamento,
                    c?.Dimensione ?? r.Dimensione, r.Font + " " + c?.Font);
                j += span;
            }
        }
        // An empty paragraph separates the table from the content that follows.
        _corpo.AddParagraph();
    }

    /// <summary>
    /// Applies the variables to the text and adds any names it cannot resolve to _nonRisolte.
    /// </summary>
    private string V(string testo) => _opz.Variabili.Applica(testo, _nonRisolte);

    /// <summary>Come StampaRelazione1x: "col1 - col2" quando la seconda colonna non è vuota.</summary>
    private static string Unisci(string col1, string col2) =>
        col2.Trim().Length > 0 ? col1.Trim() + " - " + col2 : col1.Trim();

    private static void FormatoParagrafo(ParagraphFormat f, Allineamento a, int? dimensione, string font)
    {
        // An unspecified alignment leaves the style's alignment unchanged. A null or non-positive
        // size leaves the current size.
        if (a != Allineamento.NonSpecificato)
            f.Alignment = a switch
            {
                Allineamento.Centro => ParagraphAlignment.Center,
                Allineamento.Destra => ParagraphAlignment.Right,
                Allineamento.Giustificato => ParagraphAlignment.Justify,
                _ => ParagraphAlignment.Left,
            };
        if (dimensione > 0)
            f.Font.Size = dimensione.Value;
        // Style words are searched anywhere in the string, ignoring case, so "BoldItalic" sets
        // both bold and italic.
        if (font.Contains("bold", StringComparison.OrdinalIgnoreCase)) f.Font.Bold = true;
        if (font.Contains("italic", StringComparison.OrdinalIgnoreCase)) f.Font.Italic = true;
        if (font.Contains("underline", StringComparison.OrdinalIgnoreCase)) f.Font.Underline = Underline.Single;
    }

    /// <summary>Bordo di spessore 1.x (0 = nessuno).</summary>
    private static void Bordo(Border b, double spessore)
    {
        // Each unit of thickness is 0.5 pt, so 2 gives 1 pt. Zero or a negative value hides the
        // border.
        if (spessore <= 0)
            b.Visible = false;
        else
            b.Width = Unit.FromPoint(0.5 * spessore);
    }

    /// <summary>Colore "#RRGGBB" o "RRGGBB"; null se assente o non valido.</summary>
    private static Color? Colore(string s)
    {
        // A valid six-digit hex value gets full alpha, so "#FF8000" becomes 0xFFFF8000. Any other
        // length, such as a three-digit form, returns null.
        var h = s.Trim().TrimStart('#');
        return h.Length == 6 && uint.TryParse(h, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var v)
            ? new Color(0xFF000000 | v) : null;
    }
}
