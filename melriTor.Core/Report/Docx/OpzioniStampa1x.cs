using System;
using System.Collections.Generic;

namespace melriTor.Report.Docx;

/// <summary>
/// Opzioni di stampa del documento Word.
/// </summary>
public sealed class OpzioniStampa1x
{
    public string NomeRelazione { get; set; } = "";
    public bool IncludiAllegati { get; set; }
    public string DescrizioneSintetica { get; set; } = "";
    public string PiePaginaGenerale { get; set; } = "";
    /// <summary>
    /// Both lists are get-only and start empty; callers fill them in place.
    /// </summary>
    public List<string> CartelleFileExt { get; } = [];
    public string CartellaInstallazione { get; set; } = "";
    /// <summary>
    /// Keys compare ignoring case, so titles differing only in case overwrite each other.
    /// </summary>
    public Dictionary<string, string> TitoliImmagini { get; } = new(StringComparer.OrdinalIgnoreCase);
    public List<string> CartelleImmagini { get; } = [];
    public bool AggiornaCampiAllApertura { get; set; } = true;
    /// <summary>
    /// Mappa semplice attributi della relazione (titolo, margini, header, footer).
    /// </summary>
    public Dictionary<string, string>? AttributiRelazione { get; set; }
}
