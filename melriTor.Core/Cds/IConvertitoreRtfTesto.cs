namespace melriTor.Core.Cds;

/// <summary>
/// Converte un file RTF in testo semplice.
/// </summary>
public interface IConvertitoreRtfTesto
{
    /// <summary>
    /// Returns the plain-text content of the given RTF file.
    /// </summary>
    string Converti(string fileRtf);
}
