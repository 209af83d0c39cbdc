namespace melriTor.Core.Cds.Parser;

/// <summary>
/// Parser della stampa della Duttilità delle sezioni CA.
/// </summary>
public sealed class ParserDuttilitaCA : ParserStampaCdsBase
{
    public override TipoStampaCds Tipo => TipoStampaCds.DuttilitaCA;
    /// <summary>
    /// Legacy source, quoted in the warning until this parser is ported.
    /// </summary>
    public override string OrigineLegacy => "file_carica_dati_output_Dutt_ca (riga 13992)";
}
