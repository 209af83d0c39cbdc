namespace melriTor.Report;

/// <summary>
/// Risoluzione dei percorsi indicati negli XML dei modelli: i valori che iniziano con '@' sono relativi
/// alla cartella delle risorse; se il file non esiste col nome esatto lo si cerca ignorando le maiuscole.
/// </summary>
public sealed class PercorsiRisorse
{
    public string CartellaXml { get; set; } = "";
    public string CartellaFileExt { get; set; } = "";
    public string CartellaBase { get; set; } = "";

    public static PercorsiRisorse Da(string cartellaRisorse) => new()
    {
        CartellaXml = Path.Combine(cartellaRisorse, "XML"),
        CartellaFileExt = Path.Combine(cartellaRisorse, "file_ext"),
        CartellaBase = cartellaRisorse,
    };

    /// <summary>
    /// Risolve un valore da attributo <c>fileext</c> di un elemento &lt;file&gt;: segnaposto @\ → file_ext\, estensioni *.doc → *.docx.
    /// </summary>
    public string RisolviFileEsterno(string valore)
    {
        var v = valore.Trim();
        // A value such as "@\a.docx" leaves "\a.docx" after the '@'. That is a rooted path, and
        // Path.Combine would then drop the folder, so the leading separators are stripped first.
        if (v.StartsWith('@'))
            v = Path.Combine(CartellaFileExt, v[1..].TrimStart('\\', '/'));
        // The check ignores case, so "A.DOC" becomes "A.DOCx". The case-insensitive lookup below
        // can still find "A.docx".
        if (v.EndsWith(".doc", StringComparison.OrdinalIgnoreCase))
            v += "x"; // i documenti esterni sono in formato .docx
        return CercaIgnorandoMaiuscole(v);
    }

    public string RisolviImmagine(string valore)
    {
        var v = valore.Trim();
        if (v.StartsWith('@'))
            v = Path.Combine(CartellaBase, v[1..].TrimStart('\\', '/').Replace('/', Path.DirectorySeparatorChar));
        return CercaIgnorandoMaiuscole(v);
    }

    /// <summary>
    /// Gives back the input unchanged when the folder is missing or no name matches. If several
    /// names differ only by case, the first one enumerated wins.
    /// </summary>
    private static string CercaIgnorandoMaiuscole(string percorso)
    {
        if (File.Exists(percorso))
            return percorso;
        var cartella = Path.GetDirectoryName(percorso);
        if (string.IsNullOrEmpty(cartella) || !Directory.Exists(cartella))
            return percorso;
        var nome = Path.GetFileName(percorso);
        return Directory.EnumerateFiles(cartella)
                   .FirstOrDefault(f => string.Equals(Path.GetFileName(f), nome, StringComparison.OrdinalIgnoreCase))
               ?? percorso;
    }
}
