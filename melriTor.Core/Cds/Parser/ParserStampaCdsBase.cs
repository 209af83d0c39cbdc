using System.Xml;
using melriTor.Core.Diagnostica;

namespace melriTor.Core.Cds.Parser;

/// <summary>
/// Base dei parser CDS. I singoli parser preservano il riferimento al blocco legacy
/// (nome funzione + riga).
/// </summary>
public abstract class ParserStampaCdsBase : IParserStampaCds
{
    public abstract TipoStampaCds Tipo { get; }
    public abstract string OrigineLegacy { get; }
    /// <summary>
    /// Defaults to false, matching the placeholder Leggi below.
    /// </summary>
    public virtual bool Implementato => false;

    /// <summary>
    /// Placeholder: it only adds a warning to messaggi and returns a stub document.
    /// </summary>
    public virtual XmlDocument Leggi(string testo, ElencoMessaggi messaggi)
    {
        messaggi.Avviso("Lettura '" + TipiStampaCds.Descrizione(Tipo) + "' non ancora portata nella 2.0.",
            "Il parser verrà portato e verificato sulle stampe reali.", OrigineLegacy);

        var doc = new XmlDocument();
        doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
        // The root element is named after Tipo in upper case, e.g. "CDG" for Cdg and "DUTTILITACA"
        // for DuttilitaCA.
        doc.AppendChild(doc.CreateElement(Tipo.ToString().ToUpperInvariant()));

        return doc;
    }
}
