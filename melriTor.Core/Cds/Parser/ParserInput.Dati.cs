/*
 * Holds the input parser's state: general data, project, material lists and file names. Every
 * member is initialised, so a new instance starts with empty, non-null values.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using melriTor.Core.Cds.Parser.Legacy;
using melriTor.Core.Diagnostica;
using melriTor.Core.Modelli;

namespace melriTor.Core.Cds.Parser;

/// <summary>
/// Lettura del file di testo di input del CDS.
/// </summary>
public sealed partial class ParserInput : ParserStampaCdsBase
{
    public clDatiGenerali DatiGenerali { get; set; } = new clDatiGenerali();

    public clProgetto Progetto { get; set; } = new clProgetto();

    public List<clMaterialeLegno> ArchivioLegnoCDS { get; set; } = new List<clMaterialeLegno>();

    public List<clMateriale> Materiali { get; set; } = new List<clMateriale>();

    public List<clMaterialeMuratura> MaterialiMuratura { get; set; } = new List<clMaterialeMuratura>();

    public string fileXML_Dati { get; set; } = "";

    private string fileCDSxml_Input = "CDSInputXml.xml";

    /// <summary>
    /// Get-only and initialised once per instance at construction through CreaTabelleAux; the
    /// document object cannot be replaced, though its content can still change.
    /// </summary>
    public XmlDocument TabelleAux { get; } = CreaTabelleAux();
}
