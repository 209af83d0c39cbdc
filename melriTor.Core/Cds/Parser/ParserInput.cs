/*
 * Part of the parser for the Input print. It converts strings to numbers, builds XML nodes and
 * table rows, and merges a "tabella" element into the TABELLE section of the TabelleAux document.
 * If TabelleAux already holds a table with the same nome, that table is updated instead of a new
 * one being added. Leggi runs LeggiLegacy inside a LegacyMessageBox scope that is bound to the
 * caller's message list.
 */
using System.Globalization;
using System.Xml;
using melriTor.Core.Cds.Parser.Legacy;
using melriTor.Core.Diagnostica;

namespace melriTor.Core.Cds.Parser;

/// <summary>
/// Parser legacy dello stampato Input.
///
/// Porta verso il Core di:
/// - frmMain.cs : file_carica_dati_input_daCDS
/// - frmMain.cs : UI_PG1_compila
/// - frmMain.cs : crea_TabelleAux
/// - frmMain.cs : func_converti_string_to_db
/// - frmMain.cs : func_Array_to_string
/// - frmMain.cs : func_crea_nodo_xml
/// - frmMain.cs : xTabella_add_row
/// - frmMain.cs : func_xml_carica_tabella_FileAux
///
/// Nessuna dipendenza da classi Windows/WinForm.
/// </summary>
public sealed partial class ParserInput : ParserStampaCdsBase
{
    /// <summary>
    /// Builds a document shaped as ROOT with empty TESTI and TABELLE children.
    /// func_xml_carica_tabella_FileAux looks for TABELLE under the root and recreates it if it is
    /// missing.
    /// </summary>
    private static XmlDocument CreaTabelleAux()
    {
        var xd = new XmlDocument();

        var root = xd.CreateElement("ROOT");
        xd.AppendChild(root);

        root.AppendChild(xd.CreateElement("TESTI"));
        root.AppendChild(xd.CreateElement("TABELLE"));

        return xd;
    }

    public override TipoStampaCds Tipo => TipoStampaCds.Input;

    public override string OrigineLegacy =>
        "file_carica_dati_input_daCDS (frmMain.cs riga 5325)";

    public override bool Implementato => true;

    public XmlDocument? UltimoPG { get; set; }

    /// <summary>
    /// An empty string returns the sentinel -10000. Otherwise each comma becomes the invariant
    /// decimal point, so "3,5" parses to 3.5. A parse failure is swallowed and returns 0, so
    /// "1.234,5" becomes "1.234.5", which fails and gives 0.
    /// </summary>
    public static double func_converti_string_to_db(string str)
    {
        if (str == "")
            return -10000;

        var nfi = NumberFormatInfo.InvariantInfo;
        var db = 0d;

        try
        {
            db = Convert.ToDouble(str.Replace(",", nfi.NumberDecimalSeparator), nfi);
        }
        catch
        {
        }

        return db;
    }

    /// <summary>
    /// Joins the trimmed elements with no separator, so [" a ", "b "] gives "ab".
    /// </summary>
    private string func_Array_to_string(string[] Arr)
    {
        var str = "";

        for (var i = 0; i < Arr.Length; i++)
            str += Arr[i].Trim();

        return str;
    }

    private XmlNode? func_crea_nodo_xml(
        XmlDocument xDoc,
        XmlNode xParent,
        string nome,
        string level,
        string nomeA,
        string descrizione,
        string valore)
    {
        // The element is appended to its parent before its attributes are set, and the method
        // returns that element.
        var xN = xDoc.CreateElement(nome);

        xParent.AppendChild(xN);

        xN.SetAttribute("level", level);
        xN.SetAttribute("nome", nomeA);
        xN.SetAttribute("descrizione", descrizione);
        xN.SetAttribute("valore", valore);

        return xN;
    }

    private void xTabella_add_row(XmlNode xTabella, ref XmlDocument xDoc, string[] Arrline)
    {
        // Each call adds exactly one tr, with one td per array item holding that item's trimmed
        // text.
        var tr = xDoc.CreateElement("tr");
        xTabella.AppendChild(tr);

        foreach (var t in Arrline)
        {
            var td = xDoc.CreateElement("td");
            tr.AppendChild(td);
            td.InnerText = t.Trim();
        }
    }

    /// <summary>
    /// Aggiorna/crea una tabella del file TabelleAux.xtabaux.
    ///
    /// In legacy partiva da frmMain.TabelleAux.
    /// Nel Core lavora sul documento TabelleAux del parser.
    /// </summary>
    private void func_xml_carica_tabella_FileAux(XmlNode xTabella)
    {
        // A null node or a node not named "tabella" is ignored and TabelleAux is left unchanged.
        if (xTabella == null)
            return;

        if (xTabella.Name != "tabella")
            return;

        var xTabAux = TabelleAux;

        var xRoot = xTabAux.DocumentElement!;
        var xTabs = (XmlElement?)xRoot.SelectSingleNode("TABELLE");

        if (xTabs == null)
        {
            xTabs = xTabAux.CreateElement("TABELLE");
            xRoot.AppendChild(xTabs);
        }

        // A table without a nome cannot be matched or stored, so the method reports error d11
        // through LegacyMessageBox and stops.
        if (xTabella.Attributes!.GetNamedItem("nome") == null)
        {
            LegacyMessageBox.Show("Attenzione! impossibile creare la tabella.\n Err. d11");
            return;
        }

        var strNome = xTabella.Attributes.GetNamedItem("nome")!.Value;
        var strTitolo = "";

        if (xTabella.Attributes.GetNamedItem("titolo") != null)
            strTitolo = xTabella.Attributes.GetNamedItem("titolo")!.Value;

        // Matching on nome means that loading the same table twice overwrites the earlier copy.
        var xTabNew = xTabs.SelectSingleNode("tabella[@nome='" + strNome + "']");

        if (xTabNew == null)
        {
            xTabNew = xTabAux.CreateElement("tabella");
            xTabs.AppendChild(xTabNew);
        }

        // Every attribute except rndname is copied. Attributes already on an existing target but
        // absent from the source are kept.
        foreach (XmlAttribute xA in xTabella.Attributes!)
        {
            if (xA.Name == "rndname")
                continue;

            ((XmlElement)xTabNew).SetAttribute(xA.Name, xA.Value);
        }

        // The target's children are replaced wholesale, not merged.
        xTabNew.InnerXml = xTabella.InnerXml;
    }

    public override XmlDocument Leggi(string testo, ElencoMessaggi messaggi)
    {
        // The message scope is disposed when LeggiLegacy returns or throws.
        using var ambiente = LegacyMessageBox.Usa(messaggi, "STAMPA1");
        return LeggiLegacy(testo);
    }

    /// <summary>
    /// The body is empty, so a call has no effect.
    /// </summary>
    private void UI_PG1_compila(string sezione)
    {
    }
}
