namespace melriTor.Core.Modelli;

/// <summary>
///     Caratteristiche di un materiale legno
/// </summary>
public class clMaterialeLegno
{
    public int numero;
    public double fmk; // Resistenza caratteristica a flessione 
    public double ft0k; // Resistenza caratteristica a trazione parallela alla fibratura
    public double fc0k; // Resistenza caratteristica a compressione parallela alla fibratura
    public double fvk; // Resistenza caratteristica a taglio
    public double E0; // Modulo di elasticità parallelo alla fibratura medio
    public double E005; // Modulo di elasticità parallelo alla fibratura 5° percentile
    public double G; // Modulo di elasticità tangenziale
    public double gamma; // Peso specifico
    /// <summary>
    /// Zero until assigned, which is outside the usual service classes 1 to 3, so check it before
    /// using it in lookups.
    /// </summary>
    public int classe_servizio; // Classe di servizio
    public double kdef; // fattore kdef*
    public double Lsplim; // Snellezza limite
    public double kMod; // fattore kMod
    public string classe = "";
    public string tipo = "";
    public string tipo2 = "";
    public string UM = "";
    /// <summary>
    /// Starts at 1.5 while every other number here starts at 0, so a fresh object never has a zero
    /// partial factor.
    /// </summary>
    public double gm = 1.5; // coeff. parziale per le verifiche, dipende dalla classe dell'elemento
}
