/*
 * Opens a .docx as a zip archive and returns detached, cleaned copies of its body's top-level
 * elements, ready to be placed into a destination package. Each relationship attribute in those
 * copies is re-pointed to a relationship newly created in the destination, for hyperlinks and
 * embedded images, or removed when it cannot be resolved. Styles referenced by the copies are then
 * imported along with their basedOn/link/next chains. Numbering definitions used by the copies or
 * by the newly added styles follow, with fresh ids; styles must come first so their numIds are
 * seen. Token replacements run last, on the final text.
 */
using System.IO.Compression;
using System.Xml.Linq;

namespace melriTor.Report.Docx.Docx;

/// <summary>
/// Importa il contenuto di un .docx esterno (es. foto riordinata da Word) in un
/// <see cref="PacchettoDocx"/> già predisposto (placeholder presenti): estrae il body,
/// copia le immagini riferite dal docx sorgente, ricolloca
/// stili, numerazioni e hyperlink, e applica infine le sostituzioni {{token}}.
/// </summary>
public static class ImportaDocx
{
    /// <summary>
    /// Shorthand for the main WordprocessingML namespace used to build every element name below.
    /// </summary>
    private static XNamespace W => XmlNamespaces.WordNamespace;

    /// <summary>Elementi importati (copie), già puliti. Lista vuota se il file non ha body.</summary>
    public static List<XElement> Importa(PacchettoDocx dest, string fileDocx, IDictionary<string, string> sostituzioni = null)
    {
        // The archive stays open until the method returns, and every part is read from it before
        // then.
        using var zip = ZipFile.OpenRead(fileDocx);
        // Only document.xml is mandatory; missing rels, styles or numbering parts come back as
        // null and the later steps skip themselves.
        var doc = Carica(zip, "word/document.xml") ?? throw new InvalidDataException("document.xml mancante: " + fileDocx);
        var body = doc.Element(W + "body");
        // Without a body nothing is added to the destination package.
        if (body == null) return new List<XElement>();
        var rels = Carica(zip, "word/_rels/document.xml.rels");

        // Caches source relationship id to destination id, so an image referenced several times is
        // copied once; a null result is cached too and not retried.
        var relMap = new Dictionary<string, string>();
        // Copies are detached from the source tree, and the body-level sectPr is excluded here
        // while nested ones are removed by Pulisci.
        var elementi = body.Elements().Where(e => e.Name != W + "sectPr")
                           .Select(e => new XElement(e))
                           .ToList();

        foreach (var e in elementi)
        {
            Pulisci(e);
            // Materialised with ToList because attributes are removed or changed inside the loop.
            foreach (var a in e.DescendantsAndSelf().Attributes()
                               .Where(a => a.Name.Namespace == XmlNamespaces.RelationshipsNamespace)
                               .ToList())
            {
                var orig = a.Value;
                if (!relMap.TryGetValue(orig, out var nuovo))
                {
                    nuovo = CopiaRelazione(dest, zip, rels, orig);
                    relMap[orig] = nuovo;
                }
                // An unresolved reference loses its attribute rather than keeping a source id that
                // means nothing in the destination.
                if (nuovo == null) a.Remove(); else a.Value = nuovo;
            }
            // id univoci per i docPr dei disegni
            foreach (var d in e.Descendants(XmlNamespaces.WordDrawingNamespace + "docPr"))
                d.SetAttributeValue("id", dest.NuovoIdDisegno() + 1000);
        }

        // Counted before importing so that Skip(stiliPrima) selects exactly the styles
        // ImportaStili appends at the end.
        int stiliPrima = dest.Stili.Elements(W + "style").Count();
        ImportaStili(dest, Carica(zip, "word/styles.xml"), elementi);
        // anche gli stili importati possono riferire una numerazione (es. titoli numerati)
        ImportaNumerazioni(dest, Carica(zip, "word/numbering.xml"), elementi.Concat(dest.Stili.Elements(W + "style").Skip(stiliPrima)).ToList());

        // Replacement is the last step, so it sees text already stripped of AlternateContent
        // choices.
        if (sostituzioni != null && sostituzioni.Count > 0)
            foreach (var p in elementi.SelectMany(x => x.DescendantsAndSelf(W + "p")))
                SostituisciNelParagrafo(p, sostituzioni);

        return elementi;
    }

    /// <summary>
    /// Returns the root element of a zip entry, or null when the entry does not exist.
    /// </summary>
    private static XElement Carica(ZipArchive zip, string nome)
    {
        var e = zip.GetEntry(nome);
        if (e == null) return null;
        using var s = e.Open();
        return XDocument.Load(s).Root;
    }

    /// <summary>Rimuove riferimenti che non hanno senso in documenti composti: sezioni,
    /// segnalibri-commenti, blocchi AlternateContent, ecc.</summary>
    private static void Pulisci(XElement e)
    {
        // Only descendants are removed; a top-level sectPr was already filtered out by the caller.
        e.Descendants(W + "sectPr").Remove();
        e.DescendantsAndSelf().Where(x => x.Name == W + "bookmarkStart"
                 || x.Name == W + "bookmarkEnd" || x.Name == W + "commentRangeStart"
                 || x.Name == W + "commentRangeEnd" || x.Name == W + "commentReference")
         .ToList().ForEach(x => x.Remove());
        // AlternateContent: tieni il fallback (o il Choice se manca).
        foreach (var ac in e.DescendantsAndSelf().Where(x => x.Name.LocalName == "AlternateContent").ToList())
        {
            // Fallback is preferred over Choice; for example an AlternateContent holding both is
            // replaced by the Fallback's child elements.
            var fb = ac.Elements().FirstOrDefault(x => x.Name.LocalName == "Fallback")
                  ?? ac.Elements().FirstOrDefault(x => x.Name.LocalName == "Choice");
            // The wrapper itself is dropped in both cases; only the chosen branch's children stay
            // in place.
            if (fb != null) ac.ReplaceWith(fb.Elements());
            else ac.Remove();
        }
        // residui rsid/attributi estranei
        foreach (var x in e.DescendantsAndSelf())
            x.Attributes().Where(a => a.Name.LocalName.StartsWith("rsid", StringComparison.Ordinal)
                                    || (a.Name.Namespace != XNamespace.None && a.Name.Namespace != W && a.Name.Namespace != XmlNamespaces.RelationshipsNamespace
                                        && a.Name.Namespace.NamespaceName.Contains("microsoft.com/office/word/20")))
             .Remove();
    }

    /// <summary>Copia immagine/hyperlink se il riferimento è locale, altrimenti null.</summary>
    private static string CopiaRelazione(PacchettoDocx dest, ZipArchive zip, XElement rels, string id)
    {
        // Finds the Relationship whose Id matches; when the rels part is absent every lookup
        // yields null.
        XElement rel = rels == null ? null
            : rels.Elements(XmlNamespaces.PackageRelationshipsNamespace + "Relationship").FirstOrDefault(r => (string)r.Attribute("Id") == id);
        if (rel == null) return null;
        var tipo = (string)rel.Attribute("Type");
        var target = (string)rel.Attribute("Target");

        // The hyperlink target is registered unchanged in the destination.
        if (tipo == XmlNamespaces.RelHyperlink)
            return dest.AggiungiCollegamento(target);

        if (tipo == XmlNamespaces.RelImmagine)
        {
            // I percorsi relativi sono relativi alla radice del documento (word/), salvo "/word/…".
            string parteOrigine = target.StartsWith("/") ? target.TrimStart('/') : "word/" + target;
            // For example a target "media/image1.png" becomes the zip entry
            // "word/media/image1.png".
            parteOrigine = parteOrigine.Replace("word/../", ""); // es. /word/../media/image1.png

            // A target missing from the archive makes the caller drop the attribute.
            var entry = zip.GetEntry(parteOrigine);
            if (entry == null) return null;
            byte[] bytes;
            // The whole image is buffered so the destination can store it as a byte array.
            using (var ms = new MemoryStream())
            {
                using (var s = entry.Open()) s.CopyTo(ms);
                bytes = ms.ToArray();
            }
            // The extension is lower-cased before lookup, so "IMAGE1.PNG" gives "png" and content
            // type image/png.
            var ext = Path.GetExtension(parteOrigine).TrimStart('.').ToLowerInvariant();
            return dest.AggiungiMedia(bytes, ext, ContentTypeImmagine(ext));
        }
        // Relationship types other than hyperlink and image resolve to null.
        return null;
    }

    /// <summary>
    /// Maps a lower-case extension without dot to a MIME type; unknown extensions get
    /// application/octet-stream.
    /// </summary>
    public static string ContentTypeImmagine(string ext) => ext switch
    {
        "png" => "image/png",
        "jpg" or "jpeg" => "image/jpeg",
        "gif" => "image/gif",
        "bmp" => "image/bmp",
        "emf" => "image/x-emf",
        "wmf" => "image/x-wmf",
        "tif" or "tiff" => "image/tiff",
        _ => "application/octet-stream",
    };

    private static void ImportaStili(PacchettoDocx dest, XElement stiliSorgente, List<XElement> elementi)
    {
        if (stiliSorgente == null) return;
        // Style ids already in the destination are never imported again, so the destination's
        // version wins.
        var esistenti = new HashSet<string>(dest.Stili.Elements(W + "style").Select(s => (string)s.Attribute(W + "styleId")));
        // Work queue: it starts with the referenced ids and grows with each imported style's
        // dependencies.
        var daImportare = new Queue<string>();

        foreach (var id in elementi.SelectMany(e => e.DescendantsAndSelf())
                                   .Where(x => x.Name == W + "pStyle" || x.Name == W + "rStyle" || x.Name == W + "tblStyle")
                                   .Select(x => (string)x.Attribute(W + "val"))
                                   .Where(v => v != null).Distinct())
            daImportare.Enqueue(id);

        while (daImportare.Count > 0)
        {
            var id = daImportare.Dequeue();
            // Also absorbs ids queued twice before being imported.
            if (esistenti.Contains(id)) continue;
            var s = stiliSorgente.Elements(W + "style").FirstOrDefault(st => (string)st.Attribute(W + "styleId") == id);
            // Ids absent from the source styles are skipped silently.
            if (s == null) continue;
            var c = new XElement(s);
            // The default flag is removed so the imported style does not also claim to be the
            // destination's default.
            c.Attribute(W + "default")?.Remove();
            c.Descendants(W + "rsid").Remove();
            Pulisci(c);
            dest.Stili.Add(c);
            // Marked before dependencies are queued, so cyclic basedOn/next chains terminate.
            esistenti.Add(id);
            // dipendenze
            foreach (var dep in c.Elements().Where(x => x.Name == W + "basedOn" || x.Name == W + "link" || x.Name == W + "next"))
            {
                var v = (string)dep.Attribute(W + "val");
                if (v != null && !esistenti.Contains(v)) daImportare.Enqueue(v);
            }
        }
    }

    private static void ImportaNumerazioni(PacchettoDocx dest, XElement numSorgente, List<XElement> elementi)
    {
        if (numSorgente == null) return;
        // A numId value of "0" is skipped because it refers to no list definition.
        var usati = elementi.SelectMany(e => e.Descendants(W + "numId"))
                            .Select(x => (string)x.Attribute(W + "val"))
                            .Where(v => v != null && v != "0").Distinct().ToList();
        if (usati.Count == 0) return;

        // Holds the highest existing numId and is pre-incremented on use: existing ids 1 and 2
        // give a first new id of 3.
        int prossimoNum = dest.Numerazione.Elements(W + "num").Select(n => (int)n.Attribute(W + "numId")).DefaultIfEmpty(0).Max();
        // Holds the next free abstractNumId, used then incremented; an empty destination starts at
        // 0.
        int prossimoAbs = dest.Numerazione.Elements(W + "abstractNum").Select(n => (int)n.Attribute(W + "abstractNumId")).DefaultIfEmpty(-1).Max() + 1;
        var mappaNum = new Dictionary<string, string>();
        var mappaAbs = new Dictionary<string, string>();

        foreach (var id in usati)
        {
            var n = numSorgente.Elements(W + "num").FirstOrDefault(x => (string)x.Attribute(W + "numId") == id);
            // Ids with no definition in the source are skipped and keep their original value in
            // the elements.
            if (n == null) continue;
            var absId = (string)n.Element(W + "abstractNumId")?.Attribute(W + "val");
            // Several num entries sharing one abstract definition copy it only once.
            if (absId != null && !mappaAbs.ContainsKey(absId))
            {
                var abs = numSorgente.Elements(W + "abstractNum").FirstOrDefault(a => (string)a.Attribute(W + "abstractNumId") == absId);
                if (abs != null)
                {
                    var nuovoAbs = (prossimoAbs++).ToString();
                    mappaAbs[absId] = nuovoAbs;
                    var c = new XElement(abs);
                    c.SetAttributeValue(W + "abstractNumId", nuovoAbs);
                    c.Elements(W + "nsid").Remove();
                    Pulisci(c);
                    // Inserted before the first num, as WordprocessingML requires all abstractNum
                    // elements to precede num elements.
                    var primoNum = dest.Numerazione.Elements(W + "num").FirstOrDefault();
                    if (primoNum != null) primoNum.AddBeforeSelf(c); else dest.Numerazione.Add(c);
                }
            }
            var nuovoNum = (++prossimoNum).ToString();
            mappaNum[id] = nuovoNum;
            var nn = new XElement(n);
            nn.SetAttributeValue(W + "numId", nuovoNum);
            var refAbs = nn.Element(W + "abstractNumId");
            // When the abstract definition was not found in the source, the copied reference keeps
            // its source value.
            if (refAbs != null && absId != null && mappaAbs.TryGetValue(absId, out var na))
                refAbs.SetAttributeValue(W + "val", na);
            dest.Numerazione.Add(nn);
        }

        // Rewrites every numId in the elements, including those inside newly imported styles;
        // unmapped values stay as they are.
        foreach (var nu in elementi.SelectMany(e => e.Descendants(W + "numId")))
        {
            var v = (string)nu.Attribute(W + "val");
            if (v != null && mappaNum.TryGetValue(v, out var nuovo))
                nu.SetAttributeValue(W + "val", nuovo);
        }
    }

    /// <summary>Sostituisce {{token}} in un paragrafo preservando la prima formattazione
    /// (sposta il testo ricomposto nel primo run) — i token non spezzati sono il caso comune.</summary>
    public static void SostituisciNelParagrafo(XElement p, IDictionary<string, string> sostituzioni)
    {
        // Collects every w:t text node under the paragraph in document order.
        var runs = p.Descendants(W + "t").ToList();
        if (runs.Count == 0) return;
        // Joining the texts lets a token split across runs, such as "{{no" + "me}}", still match.
        var tutto = string.Concat(runs.Select(t => t.Value));
        // Paragraphs without any key keep their run formatting untouched.
        if (!sostituzioni.Keys.Any(k => tutto.Contains(k, StringComparison.Ordinal))) return;

        var nuovo = tutto;
        // Keys are applied in dictionary order, so a value that contains a later key is replaced
        // again.
        foreach (var (chiave, valore) in sostituzioni)
            nuovo = nuovo.Replace(chiave, valore ?? ""); // net48: sempre ordinale

        // The whole text moves into the first run and the others are emptied, so later runs'
        // formatting no longer shows any text.
        runs[0].Value = nuovo;
        // Preserve keeps leading, trailing and repeated spaces that Word would otherwise trim.
        runs[0].SetAttributeValue(XNamespace.Xml + "space", "preserve");
        for (int i = 1; i < runs.Count; i++) runs[i].Value = "";
    }
}
