using System.Diagnostics;

namespace melriTor.App.Servizi;

/// <summary>
/// Apertura di file, cartelle e indirizzi con il programma associato: la shell su Windows, altrove xdg-open
/// (xdg-utils), perché sotto Mono UseShellExecute non apre cartelle, documenti né indirizzi.
/// </summary>
public static class Desktop
{
    /// <summary>
    /// The path is quoted so that xdg-open receives it as a single argument even when it contains
    /// spaces.
    /// </summary>
    public static void Apri(string percorso) => Process.Start(Environment.OSVersion.Platform == PlatformID.Win32NT
        ? new ProcessStartInfo(percorso) { UseShellExecute = true }
        : new ProcessStartInfo("xdg-open", "\"" + percorso + "\"") { UseShellExecute = false });
}
