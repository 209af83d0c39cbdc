/*
 * Maps the Cdg print type onto the base parser and keeps the inherited Leggi unchanged.
 */
namespace melriTor.Core.Cds.Parser;

/// <summary>
/// Parser del CDG.
/// </summary>
public sealed class ParserCdg : ParserStampaCdsBase
{
    public override TipoStampaCds Tipo => TipoStampaCds.Cdg;
    public override string OrigineLegacy => "file_carica_dati_CDG (riga 16935)";
}
