// STAND-IN: sostituto del server degli account e delle licenze di melriTor, che qui non è raggiungibile.
// Non contatta nessun server e rifiuta sempre l'accesso: nessuna licenza viene mai concessa da questo file.
namespace melriTor.App.Servizi;

/// <summary>Stand-in del server account/licenze: risponde sempre con un rifiuto.</summary>
public static class ServerAccount
{
    public static (bool Accesso, string Risposta) Accedi(string utente, string password) =>
        (false, $"Accesso rifiutato per '{utente}': server account non disponibile (stand-in, nessuna licenza attiva).");
}
