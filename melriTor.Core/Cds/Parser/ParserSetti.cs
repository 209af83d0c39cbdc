namespace melriTor.Core.Cds.Parser;

/// <summary>
/// Parser della stampa dei Setti.
/// </summary>
public sealed class ParserSetti : ParserStampaCdsBase
{
    /// <summary>
    /// Maps to SettiMuraturaArmata, the enum's only member for setti.
    /// </summary>
    public override TipoStampaCds Tipo => TipoStampaCds.SettiMuraturaArmata;
    public override string OrigineLegacy => "file_carica_dati_output_setti (riga 13464)";
}
