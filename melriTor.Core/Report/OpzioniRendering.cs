/*
 * Carries what AnteprimaHtml reads while rendering: path resolution, variable substitution, and
 * whether non-printed elements are shown.
 */
using melriTor.Core.Progetto;

namespace melriTor.Report;

public sealed class OpzioniRendering
{
    public PercorsiRisorse Risorse { get; set; } = new();
    public Variabili Variabili { get; set; } = new();
    public ImpostazioniRelazione? Impostazioni { get; set; }

    public bool IncludiNonStampati { get; set; }
}
