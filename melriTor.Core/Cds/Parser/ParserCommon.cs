/*
 * Declares the parser contract and a registry that holds one instance per print type in Tutti. Per
 * finds the first instance whose Tipo matches and returns a new object of the same class, so
 * callers never share registry instances. Types not listed, such as Sconosciuto, give null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using melriTor.Core.Diagnostica;

namespace melriTor.Core.Cds.Parser;

public interface IParserStampaCds
{
    TipoStampaCds Tipo { get; }
    string OrigineLegacy { get; }
    bool Implementato { get; }
    XmlDocument Leggi(string testo, ElencoMessaggi messaggi);
}

public static class RegistroParser
{
    public static IReadOnlyList<IParserStampaCds> Tutti { get; } = new IParserStampaCds[]
    {
        new ParserInput(),
        new ParserOutput(),
        new ParserPushover(),
        new ParserMurature(),
        new ParserSetti(),
        new ParserDuttilitaCA(),
        new ParserCdg(),
        new ParserFrequenze()
    };

    public static IParserStampaCds? Per(TipoStampaCds tipo)
    {
        var p = Tutti.FirstOrDefault(x => x.Tipo == tipo);
        // CreateInstance needs a public parameterless constructor on every registered parser
        // class.
        return p is null ? null : (IParserStampaCds)Activator.CreateInstance(p.GetType())!;
    }
}
