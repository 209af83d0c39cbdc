namespace melriTor.Core.Cds.Parser;

/// <summary>
/// Parser della stampa "output" del CDS.
/// </summary>
public sealed class ParserOutput : ParserStampaCdsBase
{
    public override TipoStampaCds Tipo => TipoStampaCds.Output;
    /// <summary>
    /// Cites two legacy blocks: the main loader and its thread variant.
    /// </summary>
    public override string OrigineLegacy => "file_carica_dati_output (riga 11100) + file_carica_dati_output_thread";
}
