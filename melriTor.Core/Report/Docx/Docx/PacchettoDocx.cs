/*
 * Builds a .docx file in memory and writes it out. Other code fills the body list, the styles and
 * numbering roots, the optional header, footer and section, and registers images and links. Image
 * and link registration returns relationship ids for that code to place in its markup. Salva then
 * creates the zip: the document, settings, the optional parts, the media, both relationship files
 * and the content types. Relationship ids rId1–rId5 are fixed inside Salva, while registered items
 * get ids from a counter that starts above that range. Registration must therefore come before
 * Salva.
 */
using System.IO.Compression;
using System.Text;
using System.Xml.Linq;

namespace melriTor.Report.Docx.Docx;

/// <summary>
/// Pacchetto Open XML minimale: raccoglie i frammenti prodotti dagli altri
/// builder e li impacchetta in un file .docx.
/// </summary>
public sealed class PacchettoDocx
{
    private static XNamespace W => XmlNamespaces.WordNamespace;

    /// <summary>Elementi di livello blocco del corpo, nell'ordine finale.</summary>
    public List<XElement> Corpo { get; } = new();

    /// <summary>
    /// Created by the constructor from StiliBase.Crea, so every package starts with the same base
    /// styles; it is written as word/styles.xml as is.
    /// </summary>
    public XElement Stili { get; }

    /// <summary>
    /// Header and footer are optional: when set, Salva writes them as header1.xml and footer1.xml
    /// and links them from the section properties with rId4 and rId5.
    /// </summary>
    public XElement? Intestazione { get; set; }
    public XElement? PiePagina { get; set; }
    /// <summary>
    /// Section properties written as the last child of the body; when null an empty sectPr is used.
    /// </summary>
    public XElement? Sezione { get; set; }

    /// <summary>
    /// Starts as an empty numbering root; it is only written, linked and declared in the content
    /// types once it has at least one child (see HaNumerazione).
    /// </summary>
    public XElement Numerazione { get; } = new(XmlNamespaces.WordNamespace + "numbering", new XAttribute(XNamespace.Xmlns + "w", XmlNamespaces.WordNamespace));

    /// <summary>
    /// Se vero il pacchetto chiede al visualizzatore di ricalcolare i campi
    /// all'apertura.
    /// </summary>
    public bool AggiornaCampiAllApertura { get; set; } = true;

    /// <summary>
    /// Relationships added by AggiungiMedia and AggiungiCollegamento, appended by Salva after the
    /// fixed ones.
    /// </summary>
    private readonly List<(string id, string tipo, string destinazione, bool esterno)> _rels = new();
    /// <summary>
    /// Zip entry path (already prefixed with "word/") and raw bytes of each image, in order of
    /// addition.
    /// </summary>
    private readonly List<(string parte, byte[] dati)> _media = new();
    /// <summary>
    /// Maps each lowercase image extension to its content type; a later image with the same
    /// extension overwrites the earlier type.
    /// </summary>
    private readonly Dictionary<string, string> _contentTypeEstensioni = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Starts at 10 so generated ids can never collide with rId1–rId5, which Salva assigns itself;
    /// the first call yields "rId10", the next "rId11".
    /// </summary>
    private int _prossimoId = 10;
    private int _prossimoDocPr = 1;

    public PacchettoDocx()
    {
        Stili = StiliBase.Crea();
    }

    public string NuovoIdRelazione() => $"rId{_prossimoId++}";

    /// <summary>
    /// Returns 1, 2, 3… so each drawing gets a distinct id within this package.
    /// </summary>
    public int NuovoIdDisegno() => _prossimoDocPr++;

    public string AggiungiMedia(byte[] dati, string estensione, string contentType)
    {
        // Normalises the extension, e.g. ".PNG" becomes "png", so the file name and the
        // content-type key match.
        estensione = estensione.TrimStart('.').ToLowerInvariant();
        // Names come from the current count: with two images already stored the next is
        // media/img3.png.
        string parte = $"media/img{_media.Count + 1}.{estensione}";
        _media.Add(("word/" + parte, dati));
        _contentTypeEstensioni[estensione] = contentType;

        // The returned id is what the caller must put in its drawing markup to point at this
        // image.
        string id = NuovoIdRelazione();
        // The target is relative to word/document.xml, which is why "word/" is only on the zip
        // path.
        _rels.Add((id, XmlNamespaces.RelImmagine, parte, false));
        return id;
    }

    public string AggiungiCollegamento(string url)
    {
        string id = NuovoIdRelazione();
        // The URL is kept as given and marked external, so Salva adds TargetMode="External" to it.
        _rels.Add((id, XmlNamespaces.RelHyperlink, url, true));
        return id;
    }

    public bool HaNumerazione => Numerazione.Elements().Any();

    public void Salva(string file)
    {
        // Any existing file at the path is removed first, so the archive is always written from
        // scratch.
        if (File.Exists(file)) File.Delete(file);
        using FileStream fs = File.Create(file);
        using ZipArchive zip = new(fs, ZipArchiveMode.Create);

        // Styles and settings are always written, so their relationships are always present.
        List<(string id, string tipo, string destinazione, bool esterno)> rels = new()
        {
            ("rId1", XmlNamespaces.RelStili, "styles.xml", false),
            ("rId2", XmlNamespaces.RelImpostazioni, "settings.xml", false),
        };
        if (HaNumerazione)
        {
            rels.Add(("rId3", XmlNamespaces.RelNumerazione, "numbering.xml", false));
        }
        string? idIntestazione = null, idPiePagina = null;
        if (Intestazione != null)
        {
            idIntestazione = "rId4";
            rels.Add((idIntestazione, XmlNamespaces.RelIntestazione, "header1.xml", false));
        }
        if (PiePagina != null)
        {
            idPiePagina = "rId5";
            rels.Add((idPiePagina, XmlNamespaces.RelPiePagina, "footer1.xml", false));
        }
        // Registered relationships follow the fixed ones; their ids start at rId10, so no id
        // repeats.
        rels.AddRange(_rels);

        XElement sezione = Sezione ?? new XElement(W + "sectPr");
        // Works on a copy, so the stored Sezione is not changed and a second Salva does not add
        // duplicate header/footer references.
        sezione = new XElement(sezione);
        if (idPiePagina != null)
        {
            // The footer is inserted first and the header after it, both with AddFirst, so the
            // result starts with the header reference and then the footer reference.
            sezione.AddFirst(new XElement(W + "footerReference",
                new XAttribute(W + "type", "default"),
                new XAttribute(XmlNamespaces.RelationshipsNamespace + "id", idPiePagina)));
        }
        if (idIntestazione != null)
        {
            sezione.AddFirst(new XElement(W + "headerReference",
                new XAttribute(W + "type", "default"),
                new XAttribute(XmlNamespaces.RelationshipsNamespace + "id", idIntestazione)));
        }

        // Prefixes are declared on the root so drawing and relationship markup in Corpo serialises
        // with short prefixes; the body elements come first in list order and sectPr comes last.
        XElement documento = new(W + "document",
            new XAttribute(XNamespace.Xmlns + "w", W),
            new XAttribute(XNamespace.Xmlns + "r", XmlNamespaces.RelationshipsNamespace),
            new XAttribute(XNamespace.Xmlns + "wp", XmlNamespaces.WordDrawingNamespace),
            new XAttribute(XNamespace.Xmlns + "a", XmlNamespaces.DrawingNamespace),
            new XAttribute(XNamespace.Xmlns + "pic", XmlNamespaces.PictureNamespace),
            new XElement(W + "body", Corpo, sezione));

        Scrivi(zip, "word/document.xml", documento);
        Scrivi(zip, "word/styles.xml", Stili);
        Scrivi(zip, "word/settings.xml", new XElement(W + "settings",
            new XAttribute(XNamespace.Xmlns + "w", W),
            new XElement(W + "defaultTabStop", new XAttribute(W + "val", "708")),
            new XElement(W + "characterSpacingControl", new XAttribute(W + "val", "doNotCompress")),
            AggiornaCampiAllApertura ? new XElement(W + "updateFields", new XAttribute(W + "val", "true")) : null,
            new XElement(W + "compat",
                new XElement(W + "compatSetting",
                    new XAttribute(W + "name", "compatibilityMode"),
                    new XAttribute(W + "uri", "http://schemas.microsoft.com/office/word"),
                    new XAttribute(W + "val", "14")))));
        if (HaNumerazione) Scrivi(zip, "word/numbering.xml", Numerazione);
        if (Intestazione != null) Scrivi(zip, "word/header1.xml", Intestazione);
        if (PiePagina != null) Scrivi(zip, "word/footer1.xml", PiePagina);

        // Image bytes are copied to their entries unchanged.
        foreach ((string parte, byte[] dati) in _media)
        {
            using Stream s = zip.CreateEntry(parte, CompressionLevel.Optimal).Open();
            s.Write(dati, 0, dati.Length);
        }

        Scrivi(zip, "word/_rels/document.xml.rels", new XElement(XmlNamespaces.PackageRelationshipsNamespace + "Relationships",
            rels.Select(r =>
            {
                XElement e = new(XmlNamespaces.PackageRelationshipsNamespace + "Relationship",
                    new XAttribute("Id", r.id),
                    new XAttribute("Type", r.tipo),
                    new XAttribute("Target", r.destinazione));
                // Only hyperlinks added by AggiungiCollegamento are external; images and fixed
                // parts resolve inside the package.
                if (r.esterno) e.Add(new XAttribute("TargetMode", "External"));
                return e;
            })));

        // Package-level relationship that points readers to word/document.xml as the main part.
        Scrivi(zip, "_rels/.rels", new XElement(XmlNamespaces.PackageRelationshipsNamespace + "Relationships",
            new XElement(XmlNamespaces.PackageRelationshipsNamespace + "Relationship",
                new XAttribute("Id", "rId1"),
                new XAttribute("Type", XmlNamespaces.RelDocumento),
                new XAttribute("Target", "word/document.xml"))));

        // Default entries cover every .rels, .xml and registered image extension; the Override
        // entries give the specific types of the main parts, and the optional ones follow the same
        // conditions used when writing them.
        XElement ct = new(XmlNamespaces.ContentTypesNamespace + "Types",
            new XElement(XmlNamespaces.ContentTypesNamespace + "Default", new XAttribute("Extension", "rels"),
                new XAttribute("ContentType", "application/vnd.openxmlformats-package.relationships+xml")),
            new XElement(XmlNamespaces.ContentTypesNamespace + "Default", new XAttribute("Extension", "xml"),
                new XAttribute("ContentType", "application/xml")),
            _contentTypeEstensioni.Select(kv => new XElement(XmlNamespaces.ContentTypesNamespace + "Default",
                new XAttribute("Extension", kv.Key), new XAttribute("ContentType", kv.Value))),
            Override("/word/document.xml", "application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml"),
            Override("/word/styles.xml", "application/vnd.openxmlformats-officedocument.wordprocessingml.styles+xml"),
            Override("/word/settings.xml", "application/vnd.openxmlformats-officedocument.wordprocessingml.settings+xml"),
            HaNumerazione ? Override("/word/numbering.xml", "application/vnd.openxmlformats-officedocument.wordprocessingml.numbering+xml") : null,
            Intestazione != null ? Override("/word/header1.xml", "application/vnd.openxmlformats-officedocument.wordprocessingml.header+xml") : null,
            PiePagina != null ? Override("/word/footer1.xml", "application/vnd.openxmlformats-officedocument.wordprocessingml.footer+xml") : null);
        Scrivi(zip, "[Content_Types].xml", ct);
    }

    private static XElement Override(string parte, string tipo)
        => new(XmlNamespaces.ContentTypesNamespace + "Override", new XAttribute("PartName", parte), new XAttribute("ContentType", tipo));

    /// <summary>
    /// Writes one XML part without a byte order mark and without indentation, with a UTF-8,
    /// standalone declaration.
    /// </summary>
    private static void Scrivi(ZipArchive zip, string nome, XElement radice)
    {
        using Stream s = zip.CreateEntry(nome, CompressionLevel.Optimal).Open();
        using StreamWriter w = new(s, new UTF8Encoding(false));
        new XDocument(new XDeclaration("1.0", "UTF-8", "yes"), radice)
            .Save(w, SaveOptions.DisableFormatting);
    }

}
