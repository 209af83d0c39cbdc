namespace melriTor.Tests;

/// <summary>Cartella temporanea dei dati di prova, eliminata alla fine del test.</summary>
sealed class CartellaTemp : IDisposable
{
    /// <summary>
    /// A GUID in the name keeps parallel tests from sharing a folder.
    /// </summary>
    public string Dir { get; } = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "mt" + Guid.NewGuid().ToString("N"))).FullName;

    public string Scrivi(string nome, string testo)
    {
        string f = Path.Combine(Dir, nome);
        // Creates subfolders for names like "sol/STAMPA1.rtf".
        Directory.CreateDirectory(Path.GetDirectoryName(f)!);
        File.WriteAllText(f, testo);
        return f;
    }

    /// <summary>
    /// Recursive, so subfolders written by Scrivi go too.
    /// </summary>
    public void Dispose() => Directory.Delete(Dir, true);
}
