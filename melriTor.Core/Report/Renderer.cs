using melriTor.Core.Diagnostica;
using melriTor.Report.Modello;

namespace melriTor.Report;

public enum FormatoUscita { Docx, Pdf }

/// <summary>Produce un file di uscita dal DOM della relazione.</summary>
public interface IRendererRelazione
{
    /// <summary>
    /// Identifies the output this renderer produces, so a caller can choose the renderer by format.
    /// </summary>
    FormatoUscita Formato { get; }
    void Genera(DocumentoRelazione documento, string fileUscita, OpzioniRendering opzioni,
        ElencoMessaggi messaggi);
}
