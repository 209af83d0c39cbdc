/*
 * Maps the Frequenze print type onto the base parser, so reading logs a warning and returns only a
 * FREQUENZE root.
 */
namespace melriTor.Core.Cds.Parser;

/// <summary>
/// Parser delle Frequenze.
/// </summary>
public sealed class ParserFrequenze : ParserStampaCdsBase
{
    public override TipoStampaCds Tipo => TipoStampaCds.Frequenze;
    public override string OrigineLegacy => "file_carica_dati_frequenze (riga 15080) — disattivato nella 1.x";
}
