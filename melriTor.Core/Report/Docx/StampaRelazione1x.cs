/*
 * Converts a report XML document into a .docx package. Stampa loads or takes the XML and merges
 * the project print settings into its settings element. It then derives A4 margins and the usable
 * text width, and walks the root's children in document order, appending paragraphs, tables,
 * images and imported external documents to the package body. Chapter, subchapter and paragraph
 * numbers live in three counters that are passed by reference to Livello, and every heading is
 * recorded in _titoli so the table of contents can be built after the walk and swapped in for a
 * placeholder paragraph. _pkg, _titoli and _larghezzaTestoPt are per-call state that each Stampa
 * resets or recomputes, so one instance must not run two Stampa calls at once.
 */
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using melriTor.Core.Diagnostica;
using melriTor.Report.Docx.Docx;

namespace melriTor.Report.Docx;

/// <summary>
/// Genera un .docx dall'XML di una relazione.
///
/// Copre l'XML della relazione come lo scrive l'editor: intestazione, piè di
/// pagina, titolo, sommario, capitoli/sottocapitoli/paragrafi numerati,
/// testi, immagini, tabelle, documenti esterni e allegati del professionista.
/// L'autofit "content" della tabella è reso come larghezza automatica.
/// </summary>
public sealed class StampaRelazione1x
{
    /// <summary>
    /// Points per millimetre (72 / 25.4). For example, a 20 mm margin is 20 × 2.8346 ≈ 56.69 pt.
    /// </summary>
    private const double PtPerMm = 2.83464567;
    /// <summary>
    /// English Metric Units per point, used for drawing extents. A 481.9 pt wide image becomes
    /// 481.9 × 12700 = 6,120,130 EMU.
    /// </summary>
    private const long EmuPerPt = 12700;

    private readonly OpzioniStampa1x _opz;
    private readonly ElencoMessaggi _msg;
    /// <summary>
    /// Package being built. It is replaced at the start of every Stampa call and is only meaningful
    /// during that call.
    /// </summary>
    private PacchettoDocx _pkg = null!;
    /// <summary>
    /// Usable text width in points, set by Stampa before any image or table is sized against it.
    /// 595.3 pt is the A4 width (11906 twips / 20). With 20 mm margins on both sides it is 595.3 −
    /// 40 × 2.8346 ≈ 481.9 pt.
    /// </summary>
    private double _larghezzaTestoPt;

    private static XNamespace W => XmlNamespaces.WordNamespace;

    public StampaRelazione1x(OpzioniStampa1x opzioni, ElencoMessaggi messaggi)
    {
        _opz = opzioni;
        // A null message list is replaced by a fresh one, so the later Avviso and Errore calls
        // never dereference null.
        _msg = messaggi ?? new ElencoMessaggi();
    }

    public void Stampa(string fileXml, string fileDocx)
    {
        var doc = new XmlDocument();
        doc.Load(fileXml);
        Stampa(doc, fileDocx);
    }

    public void Stampa(XmlDocument xmlDoc, string fileDocx)
    {
        // Per-call state is reset here so the same instance can print several reports in sequence.
        // Without the Clear, headings from the previous report would reappear in this report's
        // table of contents.
        _pkg = new PacchettoDocx();
        _titoli.Clear();

        // SelectSingleNode("*") picks the document element. A document without one stops before
        // any output is written.
        XmlNode root = xmlDoc.SelectSingleNode("*") ??
                       throw new InvalidDataException("XML relazione vuoto");

        // Le impostazioni "della cartella" (DatiProgetto.xml / .krel): arricchiscono
        // o sostituiscono gli attributi già presenti nell'XML della relazione.
        var settings = root.SelectSingleNode("settings") as XmlElement;
        // A missing settings element is created and appended to the caller's document. The passed
        // XmlDocument is therefore modified by printing, and so are its settings attributes below.
        if (settings == null)
        {
            settings = xmlDoc.CreateElement("settings");
            root.AppendChild(settings);
        }

        // Each project attribute overwrites the same-named settings attribute, after the two
        // %%...%% placeholders in its value are replaced with the option values.
        if (_opz.AttributiRelazione != null)
        {
            foreach (var (chiave, valore) in _opz.AttributiRelazione)
            {
                string v = valore
                    .Replace("%%descrizione_sintetica_progetto%%", _opz.DescrizioneSintetica)
                    .Replace("%%pie_pagina_generale%%", _opz.PiePaginaGenerale);
                settings.SetAttribute(chiave, v);
            }
        }
        else
        {
            // Without project attributes, printing still proceeds using only what the report XML
            // carries, and the user gets a warning.
            _msg.Avviso(_opz.NomeRelazione + ": impostazioni di stampa del progetto non trovate (DatiProgetto.xml / .krel).",
                "Si usano margini, intestazione e piè di pagina scritti nell'XML della relazione.",
                _opz.NomeRelazione);
        }

        // ---- margini (mm) della pagina A4 ----
        double L = 20, R = 20, T = 20, B = 20;
        // prima parametri_stampa, poi settings["margini"] (se completo) li sostituisce
        var pStampa = settings.SelectSingleNode("parametri_stampa") as XmlElement;
        if (pStampa != null)
        {
            // IntOr accepts only whole numbers. mT="15" gives 15 mm, while "15.5" or a missing
            // attribute keeps the previous value.
            T = IntOr(pStampa.GetAttribute("mT"), T);
            B = IntOr(pStampa.GetAttribute("mB"), B);
            L = IntOr(pStampa.GetAttribute("mL"), L);
            R = IntOr(pStampa.GetAttribute("mR"), R);
        }
        string margini = settings.GetAttribute("margini"); // top|right|bottom|left
        // The pipe list must have at least four parts, in top|right|bottom|left order.
        // "10|15|10|15" gives T=10, R=15, B=10, L=15. A part that Num cannot parse keeps the value
        // from parametri_stampa or the 20 mm default. An empty attribute splits into one part and
        // changes nothing.
        var m = margini.Split('|');
        if (m.Length > 3)
        {
            T = Num(m[0]) ?? T; R = Num(m[1]) ?? R; B = Num(m[2]) ?? B; L = Num(m[3]) ?? L;
        }

        // larghezza utile del testo = A4 - margini sinistro e destro (in punti)
        _larghezzaTestoPt = 595.3 - (L + R) * PtPerMm;

        // ---- sezione ----
        _pkg.Sezione = new XElement(W + "sectPr",
            new XElement(W + "pgSz", new XAttribute(W + "w", "11906"), new XAttribute(W + "h", "16838")),
            new XElement(W + "pgMar",
                new XAttribute(W + "top", Tw(T * PtPerMm)),
                new XAttribute(W + "right", Tw(R * PtPerMm)),
                new XAttribute(W + "bottom", Tw(B * PtPerMm)),
                new XAttribute(W + "left", Tw(L * PtPerMm)),
                new XAttribute(W + "header", "567"),
                new XAttribute(W + "footer", "567"),
                new XAttribute(W + "gutter", "0")));

        // ---- intestazione e piè di pagina (elementi <header> e <footer> nelle impostazioni) ----
        string[] H = { "", "", "" }, Fp = { "", "", "" };
        // Font size of the header run. It is taken from the footer's size attribute only when the
        // footer also has numpag, and it is clamped to at least 1.
        int sizeH2 = 11;
        var hElem = settings.SelectSingleNode("header") as XmlElement;
        if (hElem != null)
        {
            // The element text fills only the first part. The header and footer attributes checked
            // below can override it.
            H[0] = hElem.InnerText;
        }
        var fElem = settings.SelectSingleNode("footer") as XmlElement;
        if (fElem != null)
        {
            Fp[0] = fElem.InnerText;
            if (fElem.HasAttribute("numpag") && fElem.HasAttribute("size"))
            {
                sizeH2 = Math.Max(1, (int)IntOr(fElem.GetAttribute("size"), 12));
            }
        }
        // sovrascritti dagli attributi header/footer (parti separate da |)
        if (settings.HasAttribute("header"))
        {
            // Parts beyond the third are ignored: "A|B|C|D" fills H with A, B and C.
            // CreaIntestazioni then reads only the first two parts.
            string[] p = settings.GetAttribute("header").Split('|');
            for (int i = 0; i < Math.Min(p.Length, H.Length); i++) H[i] = p[i];
        }
        if (settings.HasAttribute("footer"))
        {
            string[] p = settings.GetAttribute("footer").Split('|');
            for (int i = 0; i < Math.Min(p.Length, Fp.Length); i++) Fp[i] = p[i];
        }
        // The page header and footer depend only on the settings, so they are built once before
        // the body walk.
        CreaIntestazioni(H, Fp, sizeH2);

        // ---- testatina ----
        var testatina = root.SelectSingleNode("testatina") as XmlElement;
        // The testatina is inserted only when stampa="1". Its fileext attribute lists the .docx
        // files that InserisciFile imports at the very top of the body.
        if (testatina != null && testatina.GetAttribute("stampa") == "1")
        {
            InserisciFile(testatina);
        }

        // ---- titolo ----
        var titolo = root.SelectSingleNode("titolo") as XmlElement;
        if (titolo != null)
        {
            // Four empty paragraphs push the title down the cover page before the page break that
            // follows it.
            for (int i = 0; i < 4; i++) Aggiungi(Paragrafo());
            int size = (int)IntOr(titolo.GetAttribute("size"), 24);
            XElement run = Testo(titolo.InnerText.Trim(), size, false, false, false);
            Aggiungi(Paragrafo(run, allinea: "center"));
            Aggiungi(InterruzionePagina());
        }

        // ---- sommario: segnaposto sostituito alla fine dal campo TOC ----
        XmlElement? summaryElem = root.SelectSingleNode("sommario") as XmlElement;
        // The contents block is produced only when a sommario element exists and has stampa="1".
        // Any other value, or no element at all, gives no contents page.
        bool stampaSommario = summaryElem != null &&
                              summaryElem.GetAttribute("stampa") == "1";
        XElement? placeholderSommario = null;
        if (stampaSommario)
        {
            XElement intestazione = Testo("SOMMARIO", default, false, false, false);
            Aggiungi(Paragrafo(intestazione));
            // This empty paragraph is only a position marker. After the walk it is located in the
            // body and replaced by the TOC field paragraphs, because the headings are not known
            // until then.
            placeholderSommario = new XElement(W + "p");
            Aggiungi(placeholderSommario);
            Aggiungi(InterruzionePagina());
        }

        // These counters are shared with Livello by reference. nSubCap holds the number the next
        // subchapter will get, which is why paragraphs use nSubCap − 1, floored at 1 so that a
        // paragraph straight after a chapter still reads 1.1.1.
        int nCap = 0;
        int nSubCap = 1;
        int nPar = 1;

        // Il discendente diretto del root può essere <capitolo>/<subcapitolo>/<paragrafo>
        foreach (XmlNode elem in root.ChildNodes)
        {
            // Runs for every child, including headings and text nodes. Only testo, tabella,
            // immagine and file produce output here.
            ElementoContenuto(elem);

            // Trace at top level: capitolo prints 1; subcapitolo prints 1.1 and sets nSubCap=2;
            // paragrafo prints 1.1.1 and sets nPar=2; the next subcapitolo prints 1.2 and resets
            // nPar to 1. At this level the stampa attribute is not consulted before the heading.
            if (elem.Name == "capitolo")
            {
                nCap++;
                nPar = 1;
                nSubCap = 1;
                Titolo(elem, nCap.ToString());
            }
            if (elem.Name == "subcapitolo")
            {
                nPar = 1;
                Titolo(elem, $"{nCap}.{nSubCap}");
                nSubCap++;
            }
            if (elem.Name == "paragrafo")
            {
                Titolo(elem, $"{nCap}.{Math.Max(1, nSubCap - 1)}.{nPar}");
                nPar++;
            }

            // sub-livelli
            foreach (XmlNode livello in elem.ChildNodes)
            {
                // Only three levels below each top-level child are walked; deeper nodes get
                // neither content nor headings. Tables and images inside a testo are visited here
                // too, but the guards in ElementoContenuto skip them because the testo case
                // already inserted them.
                Livello(livello, ref nCap, ref nSubCap, ref nPar, quarto: false);
                // livello 2o
                foreach (XmlNode livello3 in livello.ChildNodes)
                {
                    Livello(livello3, ref nCap, ref nSubCap, ref nPar, quarto: false);
                    // livello 3o
                    foreach (XmlNode livello4 in livello3.ChildNodes)
                    {
                        // At the fourth level, quarto switches capitolo to number-then-increment,
                        // as described at Livello.
                        Livello(livello4, ref nCap, ref nSubCap, ref nPar, quarto: true);
                    }
                }
            }
        }
        // ---- allegati del professionista <ALLEGATI> ----
        XmlElement? allegatiProf = root.SelectSingleNode("ALLEGATI") as XmlElement;
        if (allegatiProf != null)
        {
            // Only direct allegato children are listed, in document order.
            var lista = allegatiProf.SelectNodes("allegato")!.OfType<XmlElement>().ToList();
            if (lista.Count > 0)
            {
                // A single page break separates the body from the first attachment. Each
                // attachment then ends with its own break.
                Aggiungi(InterruzionePagina());
            }
            foreach (XmlElement a in lista)
            {
                string titoloA = a.GetAttribute("titolo");
                // When titolo is empty, the attachment is labelled with its nome attribute.
                if (titoloA == "")
                {
                    titoloA = a.GetAttribute("nome");
                }
                Aggiungi(Paragrafo(Testo(titoloA, 24, false, false, false), stile: "Heading2", allinea: "center"));
                // Recorded as level 2, so attachment titles appear in the table of contents at the
                // same depth as subchapters.
                _titoli.Add((2, titoloA));
                Aggiungi(InterruzionePagina());

                // L'inclusione del contenuto dell'allegato non è supportata: l'allegato resta un file.
                if (a.GetAttribute("includi") != "0" && _opz.IncludiAllegati)
                {
                    // Inclusion is only reported as a warning, and only when both the attachment
                    // and the options ask for it. Nothing from the file enters the document.
                    _msg.Avviso("Inclusione degli allegati nel documento non supportata: restano file separati.", "", a.GetAttribute("file"));
                }
            }
        }

        // ---- sommario reale (campo TOC) dopo che i titoli sono noti ----
        if (placeholderSommario != null)
        {
            // IndexOf matches the placeholder by reference. Its position is looked up now rather
            // than stored earlier, because everything added before it in the body would have
            // shifted a saved index.
            int pos = _pkg.Corpo.IndexOf(placeholderSommario);
            _pkg.Corpo.RemoveAt(pos);
            _pkg.Corpo.InsertRange(pos, CampoSommario());
        }

        // The target folder is created so saving into a new directory works. A bare file name
        // resolves against the current directory.
        var dir = Path.GetDirectoryName(Path.GetFullPath(fileDocx)) ?? ".";
        Directory.CreateDirectory(dir);
        // The update-on-open flag is copied to the package just before saving, so it comes from
        // the options of this call.
        _pkg.AggiornaCampiAllApertura = _opz.AggiornaCampiAllApertura;
        _pkg.Salva(fileDocx);
    }

    /// <summary>
    /// Titoli inseriti (livello e testo), per il sommario.
    /// </summary>
    private readonly List<(int Livello, string Testo)> _titoli = new();

    //------------------------------------------------------------------
    // Singolo elemento testo/tabella/immagine/file al livello corrente

    private void ElementoContenuto(XmlNode x)
    {
        // Dispatches one node by element name. Any other name, including headings and text nodes,
        // falls through with no output.
        switch (x.Name)
        {
            case "testo":
                {
                    // The text lines come first, then the testo's own table and image children in
                    // document order. Those children therefore follow all of the text rather than
                    // being interleaved with it.
                    InserisciTesto((XmlElement)x);
                    foreach (XmlNode figlio in x.ChildNodes)
                    {
                        if (figlio.Name == "tabella")
                        {
                            InserisciTabella((XmlElement)figlio);
                        }
                        if (figlio.Name == "immagine")
                        {
                            InserisciImmagine((XmlElement)figlio);
                        }
                    }
                    break;
                }
            // The when-guard prevents a table from being inserted twice. The nested walk in Stampa
            // also visits children of a testo, and those were already handled in the case above.
            case "tabella" when x.ParentNode?.Name != "testo":
                InserisciTabella((XmlElement)x);
                break;
            case "immagine" when x.ParentNode?.Name != "testo":
                InserisciImmagine((XmlElement)x);
                break;
            case "file":
                // A file element contributes only the documents listed in its fileext attribute.
                InserisciFile((XmlElement)x);
                break;
        }
    }

    // Livelli annidati (2o, 3o, 4o). Al 4º livello il numero del capitolo
    // avanza dopo il titolo invece che prima.
    private void Livello(XmlNode x, ref int nCap, ref int nSubCap, ref int nPar, bool quarto)
    {
        // Content is emitted regardless of this node's stampa flag; InserisciTesto checks its own.
        // stampa="0" only suppresses the heading and leaves the counters unchanged.
        ElementoContenuto(x);
        if (x is XmlElement xe && xe.GetAttribute("stampa") == "0")
        {
            return;
        }
        switch (x.Name)
        {
            case "capitolo":
                // At levels 2 and 3 a capitolo increments nCap first, so with nCap=2 it prints
                // "3.". At level 4 it prints "2." and then leaves nCap=3.
                if (!quarto)
                {
                    nCap++; nPar = 1; nSubCap = 1;
                    Titolo(x, nCap.ToString());
                }
                else
                {
                    nPar = 1; nSubCap = 1;
                    Titolo(x, nCap.ToString());
                    nCap++;
                }
                break;
            case "subcapitolo":
                // Subchapter and paragraph numbering follow the same rules as the top-level loop
                // in Stampa.
                nPar = 1;
                Titolo(x, $"{nCap}.{nSubCap}");
                nSubCap++;
                break;
            case "paragrafo":
                Titolo(x, $"{nCap}.{Math.Max(1, nSubCap - 1)}.{nPar}");
                nPar++;
                break;
        }
    }

    private void Titolo(XmlNode x, string numerazione)
    {
        // A missing numera child, or numera=1, prefixes the number followed by a dot and a space,
        // e.g. "2.1. Premessa". Any other value leaves the title unnumbered, though the caller's
        // counters still advance.
        XmlNode? flagN = x.SelectSingleNode("numera");
        string num = (flagN == null || flagN.InnerText == "1") ? numerazione + ". " : "";
        XmlNode? titoloNode = x.SelectSingleNode("titolo");
        // Without a titolo child nothing is added: no newpage break, no paragraph and no entry in
        // _titoli.
        if (titoloNode == null)
        {
            return;
        }

        // attributo newpage del titolo ⇒ interruzione di pagina prima del titolo
        if (x is XmlElement xe && xe.GetAttribute("newpage") == "1")
        {
            Aggiungi(InterruzionePagina());
        }

        // capitolo maps to Heading1 and subcapitolo to Heading2; paragrafo and any other name map
        // to Heading3. All three are within the 1–3 range the TOC field collects.
        int livello = x.Name switch { "capitolo" => 1, "subcapitolo" => 2, _ => 3 };
        string testoTitolo = num + titoloNode.InnerText.Trim();
        XElement p = Paragrafo(Testo(testoTitolo), "Heading" + livello);
        Aggiungi(p);
        // The recorded text includes the number prefix, so the cached contents entries match the
        // printed headings.
        _titoli.Add((livello, testoTitolo));
    }

    private void InserisciTesto(XmlElement x)
    {
        // A testo with stampa="0" produces nothing, and its fileext documents are skipped as well.
        if (x.GetAttribute("stampa") == "0")
        {
            return;
        }
        if (x.GetAttribute("newpage") == "1")
        {
            Aggiungi(InterruzionePagina());
        }

        // Only the element's own text, CDATA and whitespace nodes are joined. The text of nested
        // tabella or immagine elements therefore never leaks into these paragraphs.
        string testo = string.Concat(x.ChildNodes.OfType<XmlNode>()
            .Where(n => n is XmlText or XmlCDataSection or XmlWhitespace or XmlSignificantWhitespace)
            .Select(n => n.Value));
        // Size is applied only when the attribute exists, and a non-integer value falls back to
        // 10. Without the attribute the run carries no size and inherits the paragraph style's.
        int? size = x.HasAttribute("size") ? (int?)IntOr(x.GetAttribute("size"), 10) : null;
        // GetAttribute yields an empty string when the attribute is absent, so the Contains checks
        // below return false. The match is case-sensitive, unlike table cells, which lower-case
        // their font value first.
        string? font = x.GetAttribute("font");
        string? allinea = AllineamentoTesto(x.GetAttribute("align"));

        // Each line becomes one paragraph with 1 pt of space after it. An empty or whitespace-only
        // text gives no paragraphs at all.
        foreach (string riga in Righe(testo))
        {
            XElement p = Paragrafo(
                Testo(riga,
                    size: size,
                    grassetto: font.Contains("bold"),
                    corsivo: font.Contains("italic"),
                    sottolineato: font.Contains("underline")),
                allinea: allinea,
                spazioDopoPt: 1);
            Aggiungi(p);
        }
        if (x.HasAttribute("fileext"))
        {
            // External documents listed on the testo are imported right after its lines.
            InserisciFile(x);
        }
    }

    /// <summary>
    /// Frammenta per righe una stringa multilinea togliendo le righe vuote
    /// all'inizio o alla fine.
    /// </summary>
    private static List<string> Righe(string testo)
    {
        // \r\n and lone \r are normalised to \n. Each line then loses its leading spaces (but not
        // tabs) and all trailing whitespace. Trace: "\n  a\n\n b \n\n" becomes ["a", "", "b"].
        // Inner blank lines survive as empty paragraphs, while leading and trailing ones are
        // dropped.
        var righe = testo.Replace("\r\n", "\n").Replace('\r', '\n')
                         .Split('\n').Select(r => r.TrimStart(' ').TrimEnd()).ToList();
        while (righe.Count > 0 && righe[0].Length == 0) righe.RemoveAt(0);
        while (righe.Count > 0 && righe[^1].Length == 0) righe.RemoveAt(righe.Count - 1);
        return righe;
    }

    /// <summary>
    /// Inserisce i file di pertinenza (<c>fileext</c>): documenti .docx esterni
    /// incorporati nel testo, separati da "|"; un percorso inizia con "@" se è
    /// relativo al programma. Un file .doc viene cercato come .docx.
    /// </summary>
    private void InserisciFile(XmlElement x)
    {
        // Each non-blank pipe-separated entry is resolved and imported independently. A missing
        // file or a failing import records an error and moves on, so one bad reference does not
        // stop the report.
        foreach (string grezzo in x.GetAttribute("fileext").Split('|'))
        {
            string valore = grezzo.Trim();
            if (valore.Length == 0)
            {
                continue;
            }
            string? file = RisolviFileExt(valore);
            if (file == null)
            {
                // A .doc reference gets an extra hint, because RisolviFileExt only ever looks for
                // the .docx name.
                _msg.Errore("Documento esterno non trovato: " + valore,
                    valore.EndsWith(".doc", StringComparison.OrdinalIgnoreCase)
                        ? "Serve la versione .docx del file (il formato .doc non è più supportato)."
                        : "",
                    _opz.NomeRelazione);
                continue;
            }
            try
            {
                // The package is passed together with the path, and the returned elements are
                // appended to the body in order. Elements yielded before an exception stay in the
                // body.
                foreach (XElement e in ImportaDocx.Importa(_pkg, file))
                {
                    Aggiungi(e);
                }
            }
            catch (Exception e)
            {
                _msg.Errore("Impossibile inserire " + Path.GetFileName(file) + ": " + e.Message,
                    "", _opz.NomeRelazione);
            }
        }
    }

    /// <summary>
    /// Risolve un riferimento a file esterno: "@" = relativo al programma
    /// (cartella di installazione, file_ext, e cartelle dei file esterni),
    /// altrimenti il percorso così com'è; un .doc viene cercato come .docx.
    /// </summary>
    private string? RisolviFileExt(string valore)
    {
        string nome = valore;
        var candidati = new List<string>();
        // Trace: "@modelli/a.doc" drops the @ and leading separators to give "modelli/a.doc". It
        // then tries <install>/file_ext/modelli/a.docx, followed by each CartelleFileExt folder
        // joined with the same name, in that order.
        if (nome.StartsWith('@'))
        {
            nome = nome[1..].TrimStart('\\', '/');
            // An empty installation folder skips this candidate instead of producing a path
            // relative to the current directory.
            if (_opz.CartellaInstallazione.Length > 0)
            {
                candidati.Add(Path.Combine(_opz.CartellaInstallazione, "file_ext", nome));
            }
            candidati.AddRange(_opz.CartelleFileExt.Select(c => Path.Combine(c, nome)));
        }
        else
        {
            // Without @, the value is used as given, whether relative or absolute.
            candidati.Add(nome);
        }
        foreach (string candidato in candidati)
        {
            string? trovato = CercaFile(candidato.EndsWith(".doc", StringComparison.OrdinalIgnoreCase)
                ? candidato + "x"
                : candidato);
            // Only a .docx result is accepted, so an existing file of another type counts as not
            // found. The check ignores case because CercaFile can return the on-disk spelling.
            if (trovato != null && trovato.EndsWith(".docx", StringComparison.OrdinalIgnoreCase))
            {
                return trovato;
            }
        }
        return null;
    }

    private void InserisciImmagine(XmlElement x)
    {
        // The page break comes before the path check, so an image with newpage and an empty path
        // still breaks the page.
        if (x.GetAttribute("newpage") == "1")
        {
            Aggiungi(InterruzionePagina());
        }

        string percorso = x.GetAttribute("fullfilename").Trim();
        if (percorso.Length == 0)
        {
            return;
        }
        string? path;
        // An @ path is tried under the installation folder, then under the parent of each
        // CartelleFileExt folder; the trailing separator is trimmed first so the parent really is
        // one level up. Any other path is tried as given, then by its bare file name in each
        // CartelleImmagini folder.
        if (percorso.StartsWith('@'))
        {
            string rel = percorso[1..].TrimStart('\\', '/').Replace('/', Path.DirectorySeparatorChar);
            percorso = Path.Combine(_opz.CartellaInstallazione, rel);
            path = CercaFile(percorso);
            // FirstOrDefault stops at the first folder that yields a file, so folder order decides
            // between duplicates.
            path ??= _opz.CartelleFileExt
                .Select(c => CercaFile(Path.Combine(Path.GetDirectoryName(c.TrimEnd(Path.DirectorySeparatorChar)) ?? "", rel)))
                .FirstOrDefault(p => p != null);
        }
        else
        {
            path = CercaFile(percorso);
            path ??= _opz.CartelleImmagini
                .Select(c => CercaFile(Path.Combine(c, NomeFile(percorso))))
                .FirstOrDefault(p => p != null);
        }
        if (path == null)
        {
            // For @ paths, percorso now holds the combined installation path, which is what the
            // warning shows.
            _msg.Avviso("Immagine non trovata: " + percorso, "Il progetto potrebbe essere stato spostato.", _opz.NomeRelazione);
            return;
        }

        // Leggi supplies the size in points, the extension and the content type. A null result is
        // reported as an unrecognised format and the image is skipped.
        InfoImmagine? info = InfoImmagine.Leggi(path);
        if (info == null)
        {
            _msg.Avviso("Formato immagine non riconosciuto: " + path, "", _opz.NomeRelazione);
            return;
        }

        // titolo: se c'è un titolo specificato in _opz.TitoliImmagini uso quello,
        // altrimenti quello del nodo stesso
        if (!_opz.TitoliImmagini.TryGetValue(percorso, out string? titoloImmagine))
        {
            // The lookup key is percorso, which for @ paths is the combined installation path
            // rather than the original attribute. When the key is absent, the node's titolo is
            // used, possibly empty.
            titoloImmagine = x.GetAttribute("titolo");
        }

        // Ridimensiono per stare nella pagina (larghezza utile max, max 640 pt di altezza).
        double w = info.Value.LarghezzaPt;
        double h = info.Value.AltezzaPt;
        // Width is fitted first, then height, and the aspect ratio is kept. Trace with a 481.9 pt
        // text width: 1000×500 pt becomes 481.9×241 pt; 300×1000 pt becomes 192×640 pt; 1000×2000
        // pt becomes 481.9×963.8 and then 320×640 pt.
        if (w > _larghezzaTestoPt)
        {
            h = h * (_larghezzaTestoPt / w);
            w = _larghezzaTestoPt;
        }
        if (h > 640)
        {
            w = w * (640 / h);
            h = 640;
        }

        // The file bytes are added as media on every insertion, and the returned relationship id
        // links the drawing's blip to that media part.
        string idRid = _pkg.AggiungiMedia(File.ReadAllBytes(path), info.Value.Estensione, info.Value.ContentType);
        // The drawing extent is in EMU, so points are multiplied by 12700 and truncated to whole
        // units.
        XElement disegno = Disegno(idRid, cx: (long)(w * EmuPerPt), cy: (long)(h * EmuPerPt), nome: NomeFile(path));
        XElement pImg = new(W + "p",
            new XElement(W + "pPr", new XElement(W + "jc", new XAttribute(W + "val", "center"))),
            new XElement(W + "r", disegno));
        Aggiungi(pImg);

        // The caption paragraph is always added under the image, even when the title is empty.
        Aggiungi(Paragrafo(Testo(titoloImmagine), allinea: "center"));
    }

    private void InserisciTabella(XmlElement xTab)
    {
        if (xTab.GetAttribute("newpage") == "1")
        {
            Aggiungi(InterruzionePagina());
        }

        var rows = xTab.SelectNodes("tr")!.OfType<XmlElement>().ToList();
        // The rows and cols attributes override the counts from the markup. Without cols, the
        // widest tr (counted in td elements) sets the column count. A non-integer cols gives 0,
        // and the table is then skipped.
        int nRighe = xTab.HasAttribute("rows") ? (int)IntOr(xTab.GetAttribute("rows"), rows.Count) : rows.Count;
        int nColonne = xTab.HasAttribute("cols") ? (int)IntOr(xTab.GetAttribute("cols"), 0)
                                                 : rows.Select(r => r.SelectNodes("td")!.Count).DefaultIfEmpty(0).Max();
        if (nRighe < 1 && nColonne < 1)
        {
            return;
        }
        // A table needs columns and at least one tr element. A rows attribute alone does not
        // create one.
        if (nColonne < 1 || rows.Count == 0)
        {
            return;
        }

        // caratteristiche della tabella: allineamento, bordi, larghezze
        string defAllin = AllineamentoTabella1x(xTab.GetAttribute("align"), "center");
        double borderH = 1, borderV = 1;
        if (xTab.HasAttribute("border"))
        {
            // border="h|v". "2|0" gives a double outer border with no inner lines. A single value
            // applies to both. An unparsable first part falls back to 1.
            string[] pb = xTab.GetAttribute("border").Split('|');
            borderH = Num(pb[0]) ?? 1;
            borderV = pb.Length > 1 ? (Num(pb[1]) ?? borderH) : borderH;
        }
        // Outer width 0 gives nil, up to 1 gives single and above 1 gives double. Inner lines are
        // only ever nil or single.
        string bordo = borderH == 0 ? "nil" : borderH <= 1 ? "single" : "double";
        string bordoV = borderV == 0 ? "nil" : "single";
        // Equal shares by default: four columns at 481.9 pt get 120.475 pt each.
        double[] uW = Enumerable.Repeat(_larghezzaTestoPt / nColonne, nColonne).ToArray();
        // "colsw" nativa 1.x: larghezze colonna in proporzioni, separate da "|"
        bool fWTable = !xTab.HasAttribute("colsw");
        // fWTable stretches the table to the text width with proportional columns. fWidthColonne
        // lets Word size the columns by their content.
        bool fWidthColonne = false;
        if (xTab.HasAttribute("colsw"))
        {
            string colsw = xTab.GetAttribute("colsw");
            if (colsw.Trim().Length == 0)
            {
                fWidthColonne = true; // "autosize content": larghezza per il contenuto
            }
            else
            {
                fWTable = true; // proporzioni scalate alla larghezza del testo
                string[] larg = colsw.Split('|');
                for (int i = 0; i < Math.Min(larg.Length, nColonne); i++)
                {
                    // colsw="1|2|1" sets the proportions to 1, 2 and 1. Parts that are
                    // non-positive or not integers keep the equal-share value already in uW for
                    // that column.
                    if (int.TryParse(larg[i].Trim(), out int l) && l > 0)
                    {
                        uW[i] = l;
                    }
                }
            }
        }
        // autofit takes precedence over colsw. "page" forces full-width proportional columns, and
        // "content" forces automatic sizing.
        string autofit = xTab.GetAttribute("autofit");
        if (autofit == "page") { fWTable = true; fWidthColonne = false; }
        if (autofit == "content") { fWidthColonne = true; fWTable = false; }
        if (fWTable)
        {
            // Scaling turns proportions into points. 1|2|1 has a sum of 4, so at 481.9 pt the
            // columns become 120.475, 240.95 and 120.475 pt.
            double sommaLarg = uW.Sum();
            for (int i = 0; i < nColonne; i++)
            {
                uW[i] *= _larghezzaTestoPt / sommaLarg; // proporzioni → misure in punti
            }
        }

        // ---- griglia della tabella XML ----
        XElement tblPr = new(W + "tblPr",
            new XElement(W + "tblW",
                fWTable
                    ? new object[] { new XAttribute(W + "w", "5000"), new XAttribute(W + "type", "pct") }
                    : fWidthColonne
                        ? new object[] { new XAttribute(W + "w", "0"), new XAttribute(W + "type", "auto") }
                        : new object[] { new XAttribute(W + "w", Tw(uW.Sum())), new XAttribute(W + "type", "dxa") }),
            new XElement(W + "jc", new XAttribute(W + "val", defAllin)),
            new XElement(W + "tblBorders",
                Bordo("top", bordo), Bordo("left", bordo), Bordo("bottom", bordo), Bordo("right", bordo),
                Bordo("insideH", bordoV), Bordo("insideV", bordoV)),
            new XElement(W + "tblLayout", new XAttribute(W + "type", fWidthColonne ? "autofit" : "fixed")),
            new XElement(W + "tblCellMar",
                new XElement(W + "left", new XAttribute(W + "w", "0"), new XAttribute(W + "type", "dxa")),
                new XElement(W + "right", new XAttribute(W + "w", "0"), new XAttribute(W + "type", "dxa"))));
        // tblW of 5000 pct above means 100% of the text width, because pct is expressed in
        // fiftieths of a percent. The grid widths are in twips, and left/right cell margins are
        // zeroed.
        XElement grid = new(W + "tblGrid", uW.Select(l => new XElement(W + "gridCol", new XAttribute(W + "w", Tw(l)))));
        XElement tbl = new(W + "tbl", tblPr, grid);

        // When rows exceeds the number of tr elements, the extra rows are emitted with empty cells
        // so the declared count is met.
        int cRows = Math.Max(nRighe, rows.Count);
        for (int i = 0; i < cRows; i++)
        {
            XmlElement? xr = i < rows.Count ? rows[i] : null;
            List<XmlElement> xcs = xr?.SelectNodes("td")!.OfType<XmlElement>().ToList() ?? new List<XmlElement>();
            // A row align overrides the table alignment for its cells. An unrecognised value keeps
            // the table's alignment.
            string defAllinRow = (xr?.HasAttribute("align") ?? false) ? AllineamentoTabella1x(xr.GetAttribute("align"), defAllin) : defAllin;
            string defFont = (xr?.GetAttribute("font") ?? "").ToLowerInvariant();
            // Cell size defaults to the row size, which defaults to 10, and a non-integer value
            // also gives 10.
            int defSize = (xr?.HasAttribute("size") ?? false) ? (int)IntOr(xr.GetAttribute("size"), 10) : 10;

            XElement tr = new(W + "tr");
            if (xr != null)
            {
                var bordiR = new List<XElement>();
                // Row-level border exceptions (tblPrEx) switch off only the sides set to "0" on
                // this row.
                if (xr.GetAttribute("border_bottom") == "0") bordiR.Add(Bordo("bottom", "nil"));
                if (xr.GetAttribute("border_top") == "0") bordiR.Add(Bordo("top", "nil"));
                if (xr.GetAttribute("border_vertical") == "0") bordiR.Add(Bordo("insideV", "nil"));
                if (bordiR.Count > 0)
                {
                    tr.Add(new XElement(W + "tblPrEx", new XElement(W + "tblBorders", bordiR)));
                }
            }

            // j advances by the span, so each tc covers spanReale grid columns and every row fills
            // exactly nColonne.
            for (int j = 0; j < nColonne;)
            {
                XmlElement? xc = j < xcs.Count ? xcs[j] : null;
                int spanReale = 1;
                // Only the first pipe part of merge is read. merge="3" on the cell at column 4 of
                // 6 is clamped to 2. td elements are indexed by column, so the td elements covered
                // by a merge are still expected in the markup, and their text is gathered into the
                // merged cell.
                if (xc != null && xc.HasAttribute("merge") && int.TryParse(xc.GetAttribute("merge").Split('|')[0], out int sr) && sr > 1)
                {
                    spanReale = Math.Min(sr, nColonne - j);
                }

                // testo della cella: le celle unite ne raccolgono il testo
                List<string> testoCella = new();
                for (int jj = j; jj < j + spanReale && jj < xcs.Count; jj++)
                {
                    if (xcs[jj].InnerText.Length > 0) testoCella.Add(xcs[jj].InnerText);
                }

                string cFont = ((xc?.GetAttribute("font") ?? "").ToLowerInvariant());
                // Bold, italic and underline are OR-ed from the row and the cell, so a cell cannot
                // switch off a style set on its row.
                bool grassetto = defFont.Contains("bold") || cFont.Contains("bold");
                bool corsivo = defFont.Contains("italic") || cFont.Contains("italic");
                bool sottolineato = defFont.Contains("underline") || cFont.Contains("underline");
                int cSize = xc?.HasAttribute("size") ?? false ? (int)IntOr(xc.GetAttribute("size"), defSize) : defSize;
                // A cell with an unrecognised align becomes left, not the row default. Only cells
                // without an align attribute inherit the row's alignment.
                string cAllin = xc?.HasAttribute("align") ?? false ? AllineamentoCella1x(xc.GetAttribute("align")) : defAllinRow;

                // Cell width is the sum of its spanned columns' widths, converted to twips.
                XElement tcPr = new(W + "tcPr",
                    new XElement(W + "tcW", new XAttribute(W + "w", Tw(uW.Skip(j).Take(spanReale).Sum())), new XAttribute(W + "type", "dxa")));
                if (spanReale > 1)
                    tcPr.Add(new XElement(W + "gridSpan", new XAttribute(W + "val", spanReale)));

                XElement tc = new(W + "tc", tcPr);
                // \n dentro una cella = a capo (paragrafi distinti nel docx)
                var righeCella = testoCella
                    .SelectMany(t => t.Replace("\r\n", "\n").Split('\n')).ToList();
                // WordprocessingML requires each cell to contain at least one paragraph, so an
                // empty cell gets one empty paragraph.
                if (righeCella.Count == 0)
                {
                    righeCella.Add("");
                }
                foreach (string riga in righeCella)
                {
                    tc.Add(Paragrafo(Testo(
                        riga,
                        size: cSize,
                        grassetto: grassetto,
                        corsivo: corsivo,
                        sottolineato: sottolineato), allinea: cAllin, spazioDopoPt: 2));
                }
                tr.Add(tc);
                j += spanReale;
            }
            tbl.Add(tr);
        }
        Aggiungi(tbl);
        // The paragraphs after the table separate it from whatever follows, including a table
        // right after it.
        Aggiungi(Paragrafo());
        Aggiungi(Paragrafo());
    }

    private void CreaIntestazioni(string[] header, string[] footer, int size2)
    {
        // Intestazione: un paragrafo allineato a destra con filetto doppio inferiore;
        // piè di pagina: testo con filetto doppio superiore e numerazione delle pagine.
        XElement RunArial(string t) => Testo(t, 8, false, false, false, "Arial");
        // Only the first two parts are used: "A|B" becomes "A - B". The second part is appended
        // untrimmed, and only when it is not blank.
        string intest = header[0].Trim();
        if (header[1].Trim().Length > 0) intest += " - " + header[1];
        // The header is one right-aligned paragraph with a double bottom rule. Its run uses size2
        // and no explicit font, unlike the footer's Arial 8.
        _pkg.Intestazione = new XElement(W + "hdr", new XAttribute(XNamespace.Xmlns + "w", XmlNamespaces.WordNamespace), new XAttribute(XNamespace.Xmlns + "r", XmlNamespaces.RelationshipsNamespace),
            new XElement(W + "p",
                new XElement(W + "pPr",
                    new XElement(W + "pBdr", new XElement(W + "bottom",
                        new XAttribute(W + "val", "double"), new XAttribute(W + "sz", "4"),
                        new XAttribute(W + "space", "1"), new XAttribute(W + "color", "auto"))),
                    new XElement(W + "jc", new XAttribute(W + "val", "right"))),
                Testo(intest, size2, false, false, false)));
        string piede = footer[0].Trim();
        if (footer[1].Trim().Length > 0) piede += " - " + footer[1];
        // The second footer paragraph reads " pag. N / M" using the PAGE and NUMPAGES fields. Each
        // field shows 1 until Word updates it.
        _pkg.PiePagina = new XElement(W + "ftr", new XAttribute(XNamespace.Xmlns + "w", XmlNamespaces.WordNamespace), new XAttribute(XNamespace.Xmlns + "r", XmlNamespaces.RelationshipsNamespace),
            new XElement(W + "p",
                new XElement(W + "pPr",
                    new XElement(W + "pBdr", new XElement(W + "top",
                        new XAttribute(W + "val", "double"), new XAttribute(W + "sz", "4"),
                        new XAttribute(W + "space", "1"), new XAttribute(W + "color", "auto"))),
                    new XElement(W + "jc", new XAttribute(W + "val", "center"))),
                RunArial(piede)),
            new XElement(W + "p", new XElement(W + "pPr", new XElement(W + "jc", new XAttribute(W + "val", "center"))),
                RunArial(" pag. "), Campo("PAGE", "1", 8), RunArial(" / "), Campo("NUMPAGES", "1", 8)));
    }

    private static XElement Campo(string istruzione, string valore, int size)
    {
        // w:sz is in half-points, hence size * 2. valore is the cached text shown until the field
        // is updated.
        XElement rPr = new XElement(W + "rPr",
            new XElement(W + "rFonts", new XAttribute(W + "ascii", "Arial"), new XAttribute(W + "hAnsi", "Arial")),
            new XElement(W + "sz", new XAttribute(W + "val", size * 2)));
        return new XElement(W + "fldSimple", new XAttribute(W + "instr", " " + istruzione + " "),
            new XElement(W + "r", rPr, new XElement(W + "t", valore)));
    }

    private IEnumerable<XElement> CampoSommario()
    {
        // Sommario reale (campo TOC) con i titoli dello stile Heading 1–3.
        XElement Fld(string tipo) => new(W + "r", new XElement(W + "fldChar", new XAttribute(W + "fldCharType", tipo)));
        // With three headings, the first paragraph holds the field begin, the instruction, the
        // separate marker and heading 1, and the last holds heading 3 and the field end. With no
        // headings, a single unstyled paragraph holds an empty field.
        var paragrafi = new List<XElement>();
        // paragrafi col testo del campo (senza numeri di pagina veri)
        var titoli = _titoli.Where(t => t.Livello <= 3).ToList();
        for (int i = 0; i < Math.Max(1, titoli.Count); i++)
        {
            XElement p = new(W + "p");
            if (titoli.Count > 0)
            {
                // The entry style is TOC1, TOC2 or TOC3, matching the recorded heading level.
                p.Add(new XElement(W + "pPr", new XElement(W + "pStyle", new XAttribute(W + "val", "TOC" + titoli[i].Livello))));
            }
            if (i == 0)
            {
                p.Add(Fld("begin"));
                p.Add(new XElement(W + "r", new XElement(W + "instrText", new XAttribute(XNamespace.Xml + "space", "preserve"),
                    " TOC \\o \"1-3\" \\h \\z \\u ")));
                p.Add(Fld("separate"));
            }
            if (titoli.Count > 0)
            {
                p.Add(Testo(titoli[i].Testo));
                p.Add(new XElement(W + "r", new XElement(W + "tab")));
            }
            if (i == Math.Max(1, titoli.Count) - 1)
            {
                // The field end must close in the last paragraph, so the field spans every entry
                // paragraph.
                p.Add(Fld("end"));
            }
            paragrafi.Add(p);
        }
        return paragrafi;
    }

    /// <summary>
    /// Elements land in the body in call order, which is why the walk's order of calls is the
    /// document order.
    /// </summary>
    private void Aggiungi(XElement e) => _pkg.Corpo.Add(e);

    // ============================================================
    // Helper XML

    private static XElement Paragrafo(XElement? run = null, string? stile = null, string? allinea = null, double? spazioDopoPt = null)
    {
        // pPr children are added in the order pStyle, spacing, jc, as the schema sequence
        // requires. An empty pPr is left out.
        XElement pPr = new XElement(W + "pPr");
        if (stile != null)
        {
            pPr.Add(new XElement(W + "pStyle", new XAttribute(W + "val", stile)));
        }
        if (spazioDopoPt.HasValue)
        {
            // Spacing after is in twips, so 1 pt becomes "20".
            pPr.Add(new XElement(W + "spacing", new XAttribute(W + "after", Tw(spazioDopoPt.Value))));
        }
        if (allinea != null)
        {
            pPr.Add(new XElement(W + "jc", new XAttribute(W + "val", allinea)));
        }

        XElement p = new(W + "p");
        if (pPr.HasElements)
        {
            p.Add(pPr);
        }
        if (run != null)
        {
            p.Add(run);
        }
        return p;
    }

    private static XElement Testo(string testo, int? size = null,
        bool grassetto = false, bool corsivo = false, bool sottolineato = false,
        string? font = null)
    {
        XElement rPr = new(W + "rPr");
        if (font != null)
        {
            rPr.Add(new XElement(W + "rFonts",
                new XAttribute(W + "ascii", font),
                new XAttribute(W + "hAnsi", font),
                new XAttribute(W + "cs", font)));
        }
        if (grassetto)
        {
            rPr.Add(new XElement(W + "b"));
        }
        if (corsivo)
        {
            rPr.Add(new XElement(W + "i"));
        }
        if (size != null)
        {
            // Half-points again: size 12 is written as 24.
            rPr.Add(new XElement(W + "sz", new XAttribute(W + "val", size.Value * 2)));
            rPr.Add(new XElement(W + "szCs", new XAttribute(W + "val", size.Value * 2)));
        }
        if (sottolineato)
        {
            rPr.Add(new XElement(W + "u", new XAttribute(W + "val", "single")));
        }

        // Una run: segmenti alternati di testo e <w:tab/> (i tab diventano TAB reali
        // nel documento invece di essere compressi da Word come spazi).
        XElement run = new(W + "r");
        if (rPr.HasElements)
        {
            run.Add(rPr);
        }
        // Tabs split the text: "a\tb" becomes t("a"), tab, t("b"). Empty pieces emit no t, so "\t"
        // alone gives just a tab. xml:space="preserve" keeps leading and trailing spaces.
        string[] pezzi = (testo ?? "").Split('\t');
        for (int i = 0; i < pezzi.Length; i++)
        {
            if (i > 0)
            {
                run.Add(new XElement(W + "tab"));
            }
            if (pezzi[i].Length > 0)
            {
                run.Add(new XElement(W + "t",
                    new XAttribute(XNamespace.Xml + "space", "preserve"),
                    PulisciXml(pezzi[i])));
            }
        }
        return run;
    }

    /// <summary>
    /// Toglie dal testo i caratteri non ammessi da XML 1.0 (un campo o un
    /// appunto può contenere qualunque carattere). Tab, a capo e ritorno a
    /// capo invece restano.
    /// </summary>
    private static string PulisciXml(string s)
    {
        // The filter works per UTF-16 unit. Surrogate halves fall outside both ranges, so
        // characters beyond U+FFFF are removed along with the disallowed control characters.
        return new string(s.Where(c =>
            c == '\t' || c == '\n' || c == '\r'
            || (c >= 0x20 && c <= 0xD7FF)
            || (c >= 0xE000 && c <= 0xFFFD)).ToArray());
    }

    private static XElement InterruzionePagina()
    {
        // A paragraph whose only run holds a page break.
        return new XElement(W + "p", new XElement(W + "r", new XElement(W + "br", new XAttribute(W + "type", "page"))));
    }

    private static XElement Bordo(string lato, string? tipo)
    {
        // Border sz is in eighths of a point, so "2" is a quarter-point line. "nil" writes an
        // explicit no-border override.
        return tipo != "nil"
            ? new XElement(W + lato, new XAttribute(W + "val", tipo), new XAttribute(W + "sz", "2"),
                new XAttribute(W + "space", "0"), new XAttribute(W + "color", "auto"))
            : new XElement(W + lato, new XAttribute(W + "val", "nil"));
    }

    private XElement Disegno(string idRel, long cx, long cy, string nome)
    {
        // The package hands out the docPr id. The extent and the xfrm ext carry the same cx/cy,
        // and noChangeAspect locks the ratio.
        int idElem = _pkg.NuovoIdDisegno();
        XNamespace wp = XmlNamespaces.WordDrawingNamespace;
        XNamespace a = XmlNamespaces.DrawingNamespace;
        XNamespace pic = XmlNamespaces.PictureNamespace;
        return new XElement(W + "drawing",
            new XElement(wp + "inline",
                new XAttribute("distT", 0), new XAttribute("distB", 0), new XAttribute("distL", 0), new XAttribute("distR", 0),
                new XElement(wp + "extent", new XAttribute("cx", cx), new XAttribute("cy", cy)),
                new XElement(wp + "docPr", new XAttribute("id", idElem), new XAttribute("name", "Immagine " + idElem), new XAttribute("descr", nome)),
                new XElement(wp + "cNvGraphicFramePr", new XElement(a + "graphicFrameLocks", new XAttribute("noChangeAspect", 1))),
                new XElement(a + "graphic", new XElement(a + "graphicData",
                    new XAttribute("uri", pic.NamespaceName),
                    new XElement(pic + "pic",
                        new XElement(pic + "nvPicPr", new XElement(pic + "cNvPr", new XAttribute("id", 0), new XAttribute("name", nome)), new XElement(pic + "cNvPicPr")),
                        new XElement(pic + "blipFill",
                            new XElement(a + "blip", new XAttribute(XmlNamespaces.RelationshipsNamespace + "embed", idRel)),
                            new XElement(a + "stretch", new XElement(a + "fillRect"))),
                        new XElement(pic + "spPr",
                            new XElement(a + "xfrm", new XElement(a + "off", new XAttribute("x", 0), new XAttribute("y", 0)), new XElement(a + "ext", new XAttribute("cx", cx), new XAttribute("cy", cy))),
                            new XElement(a + "prstGeom", new XAttribute("prst", "rect"), new XElement(a + "avLst"))))))));
    }

    // ============================================================
    // Mappature enumerazioni/conversioni

    private static string? AllineamentoTesto(string a)
    {
        a = a.ToLowerInvariant();
        // Matching is by first letter, so "justify" maps to both. Unknown or empty values give
        // null, and no jc is written.
        return a.StartsWith("r") ? "right" : a.StartsWith("l") ? "left" : a.StartsWith("c") ? "center" : a.StartsWith("j") ? "both" : null;
    }

    private static string AllineamentoTabella1x(string a, string def)
    {
        a = a.ToLowerInvariant();
        // Tables accept only center, left and right. Anything else, including justify, returns
        // def.
        return a.StartsWith("c") ? "center" : a.StartsWith("l") ? "left" : a.StartsWith("r") ? "right" : def;
    }

    private static string AllineamentoCella1x(string a)
    {
        a = a.ToLowerInvariant();
        // Unlike rows, an unrecognised cell value falls back to left rather than to a caller
        // default.
        return a.StartsWith("c") ? "center" : a.StartsWith("l") ? "left" : a.StartsWith("r") ? "right" : a.StartsWith("j") ? "both" : "left";
    }

    /// <summary>
    /// Points to twips, rounded and culture-invariant so the XML never gets a decimal comma: 56.69
    /// pt becomes "1134", and 1 pt becomes "20".
    /// </summary>
    private static string Tw(double pt) => ((int)Math.Round(pt * 20)).ToString(CultureInfo.InvariantCulture);

    private static double IntOr(string s, double def)
    {
        // Whole numbers only, with surrounding whitespace allowed. null is treated as empty and
        // gives def.
        return int.TryParse((s ?? "").Trim(), out int v) ? v : def;
    }

    /// <summary>
    /// Numero decimale con virgola o punto; null se non valido.
    /// </summary>
    private static double? Num(string s)
    {
        // "1,5" and "1.5" both give 1.5. Thousands separators are not handled, so "1.000,5" gives
        // null.
        s = (s ?? "").Trim().Replace(',', '.');
        return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : null;
    }

    /// <summary>
    /// Nome del file da un percorso con separatori '\' o '/'.
    /// </summary>
    private static string NomeFile(string percorso)
    {
        // Both separators are checked whatever the host OS, because Path.GetFileName on Unix would
        // not split at '\'.
        int i = Math.Max(percorso.LastIndexOf('\\'), percorso.LastIndexOf('/'));
        return i < 0 ? percorso : percorso[(i + 1)..];
    }

    /// <summary>
    /// I percorsi dei file esterni possono essere in formato Windows;
    /// su altri sistemi vengono convertiti nel separatore compatibile e, se il
    /// nome è scritto con maiuscole/minuscole diverse, cercato nella
    /// cartella tramite enumerazione.
    /// </summary>
    private static string? CercaFile(string percorso)
    {
        // The path is tried as given, then with both separators converted to the host's, then by a
        // case-insensitive match of the file name inside the existing folder. Folder names
        // themselves are not matched case-insensitively.
        if (string.IsNullOrWhiteSpace(percorso))
        {
            return null;
        }
        if (File.Exists(percorso))
        {
            return percorso;
        }
        string norm = percorso.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
        if (File.Exists(norm))
        {
            return norm;
        }
        string? dir = Path.GetDirectoryName(norm);
        if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir))
        {
            return null;
        }
        string nome = Path.GetFileName(norm);
        // If several files differ only by case, the first one enumerated wins, and the enumeration
        // order is not guaranteed.
        return Directory.EnumerateFiles(dir)
            .FirstOrDefault(f => string.Equals(Path.GetFileName(f), nome, StringComparison.OrdinalIgnoreCase));
    }
}
