/*
 * Holds the namespace URIs and relationship type URIs from the Open XML standard that the package
 * and styles code use to build element names and relationship entries. These are fixed standard
 * identifiers, so readers of the file only recognise the parts when the strings match exactly.
 */
using System.Xml.Linq;

namespace melriTor.Report.Docx.Docx;

/// <summary>
/// Namespace usati dai vocabolari di marcatura Office.
/// </summary>
public static class XmlNamespaces
{
    /// <summary>
    /// Main WordprocessingML namespace used for every document, styles, settings and numbering
    /// element.
    /// </summary>
    public static readonly XNamespace WordNamespace  = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
    public static readonly XNamespace RelationshipsNamespace  = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
    public static readonly XNamespace WordDrawingNamespace = "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing";
    public static readonly XNamespace DrawingNamespace  = "http://schemas.openxmlformats.org/drawingml/2006/main";
    public static readonly XNamespace PictureNamespace = "http://schemas.openxmlformats.org/drawingml/2006/picture";
    public static readonly XNamespace MarkupCompatibilityNamespace = "http://schemas.openxmlformats.org/markup-compatibility/2006";
    /// <summary>
    /// Namespace of the .rels files that list each part's relationships.
    /// </summary>
    public static readonly XNamespace PackageRelationshipsNamespace = "http://schemas.openxmlformats.org/package/2006/relationships";
    public static readonly XNamespace ContentTypesNamespace = "http://schemas.openxmlformats.org/package/2006/content-types";

    /// <summary>
    /// Relationship type strings written to the Type attribute of each Relationship entry; the
    /// image and hyperlink types come from registered items, the rest from the fixed parts.
    /// </summary>
    public const string RelImmagine = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image";
    public const string RelHyperlink = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink";
    public const string RelStili = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles";
    public const string RelImpostazioni = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/settings";
    public const string RelNumerazione = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/numbering";
    public const string RelIntestazione = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/header";
    public const string RelPiePagina = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/footer";
    public const string RelDocumento = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument";
}
