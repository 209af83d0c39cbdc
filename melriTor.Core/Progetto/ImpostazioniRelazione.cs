/*
 * Page setup for one report: whether it is generated, its title, header and footer text with
 * placement options, page numbering from PrimaPagina, margins and level of detail.
 */
namespace melriTor.Core.Progetto;

/// <summary>Impostazioni delle relazioni (omologo di <c>Relazioni'i'</c> in
/// Dati_progetto.evmeNex).</summary>
public sealed class ImpostazioniRelazione
{
    public TipoRelazione Tipo { get; set; }
    public bool Genera { get; set; } = true;
    public string Titolo { get; set; } = "";

    /// <summary>
    /// Header and footer start as %%…%% tokens, the same form as the placeholder named in
    /// DatiProgetto's description.
    /// </summary>
    public string Intestazione { get; set; } = "%%descrizione_sintetica_progetto%%";
    public string IntestazioneCol2 { get; set; } = "";
    public string IntestazioneOpz { get; set; } = "1"; // 0 nessuna · 1 pag1 · 2 tutte · 3 dalla 2a

    public string PiePagina { get; set; } = "%%pie_pagina_generale%%";
    public string PiePaginaCol2 { get; set; } = "";
    /// <summary>
    /// Same option codes as IntestazioneOpz; the footer starts at 0.
    /// </summary>
    public string PiePaginaOpz { get; set; } = "0";

    public bool NumeraPagine { get; set; } = true;
    public int PrimaPagina { get; set; } = 1;

    // Margini pagina in mm (default A4)
    public double MargineSup { get; set; } = 20;
    public double MargineInf { get; set; } = 20;
    public double MargineSx { get; set; } = 20;
    public double MargineDx { get; set; } = 20;

    public bool Dettagliata { get; set; } = true;
}
