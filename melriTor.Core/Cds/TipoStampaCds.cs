namespace melriTor.Core.Cds;

/// <summary>
/// Identifica la tipologia di stampa CDS prodotta da CDS.
/// </summary>
public enum TipoStampaCds
{
    /// <summary>
    /// Zero is the default value; the members after it are numbered implicitly, so inserting one
    /// shifts the rest.
    /// </summary>
    Sconosciuto = 0,
    Input,
    Output,
    UnioniMetalliche,
    Murature,
    SettiMuraturaArmata,
    Pushover,
    DuttilitaCA,
    DuttilitaAcciaio,
    PlintiPali,
    Cdg,
    Fuoco,
    Tamponature,
    Solai,
    Frequenze
}
