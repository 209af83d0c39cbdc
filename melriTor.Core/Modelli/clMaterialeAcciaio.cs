namespace melriTor.Core.Modelli;

/// <summary>
///     Caratteristiche di un materiale acciaio
/// </summary>
public class clMaterialeAcciaio
{
    public int numero;
    public string tipo = "";
    public string verifica = "";
    public string tipoProfilato = "";

    public double E; // Modulo di elasticità
    public double G; // Modulo di elasticità tangenziale
    public double lamda; // Coefficiente di Poisson
    public double gamma; // Peso specifico
    /// <summary>
    /// Unit of measure as free text; the doubles above carry no unit themselves.
    /// </summary>
    public string UM = "";
    public double Lsplim; // Snellezza limite
}
