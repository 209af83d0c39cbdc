using System.Xml;

namespace melriTor.Core.Cds.Parser;

public sealed partial class ParserInput
{
    private XmlDocument LeggiLegacy(string testo) => throw new NotImplementedException();
}
