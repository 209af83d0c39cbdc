namespace melriTor.Core.Cds.Parser;

/// <summary>
/// Parser della stampa delle Murature.
/// </summary>
public sealed class ParserMurature : ParserStampaCdsBase
{
    public override TipoStampaCds Tipo => TipoStampaCds.Murature;
    /// <summary>
    /// Legacy source, quoted in the warning until this parser is ported.
    /// </summary>
    public override string OrigineLegacy => "file_carica_dati_murature (riga 15406)";
}
