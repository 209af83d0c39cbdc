namespace melriTor.Core.Cds.Parser;

/// <summary>
/// Parser della stampa del Pushover.
/// </summary>
public sealed class ParserPushover : ParserStampaCdsBase
{
    public override TipoStampaCds Tipo => TipoStampaCds.Pushover;
    /// <summary>
    /// Legacy source, quoted in the warning until this parser is ported.
    /// </summary>
    public override string OrigineLegacy => "file_carica_dati_OutputPO (riga 14360)";
}
