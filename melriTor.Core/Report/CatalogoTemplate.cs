using melriTor.Core.Progetto;

namespace melriTor.Report;

/// <summary>
/// Il tipo di relazione (TipoRelazione) determina quale modello XML va preso dalla cartella XML delle risorse.
/// </summary>
public static class CatalogoTemplate
{
    /// <summary>
    /// rmSintetica only changes the RM result. Any enum value not listed here throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static string NomeFile(TipoRelazione tipo, bool rmSintetica = false) => tipo switch
    {
        TipoRelazione.RTI => "XmlRTI.xml",
        TipoRelazione.RM => rmSintetica ? "XmlRM_base.xml" : "XmlRM.xml",
        TipoRelazione.RGF => "XmlRGF.xml",
        TipoRelazione.R102 => "XmlR102.xml",
        TipoRelazione.RCDS => "XmlRCDS.xml",
        TipoRelazione.R8 => "XmlR8.xml",
        TipoRelazione.RBLazio => "XmlRBLazio.xml",
        _ => throw new ArgumentOutOfRangeException(nameof(tipo)),
    };
}
