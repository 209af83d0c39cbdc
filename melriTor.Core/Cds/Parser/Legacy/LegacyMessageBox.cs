/*
 * Replaces message boxes with logging. Each Show overload picks a default answer, then Registra
 * flattens the text, prefixes the title and records the line in the message list activated on this
 * thread through Usa, as a warning or as info. Usa saves the thread's previous list and origin and
 * returns a disposable that puts them back, so scopes should be disposed in reverse order of
 * activation, typically with using. With no active list the calls only return the default answer.
 */
using System;
using melriTor.Core.Diagnostica;

namespace melriTor.Core.Cds.Parser.Legacy;

public enum DialogResult { None, OK, Cancel, Abort, Retry, Ignore, Yes, No }

public enum MessageBoxButtons { OK, OKCancel, AbortRetryIgnore, YesNoCancel, YesNo, RetryCancel }

public enum MessageBoxIcon { None = 0, Hand = 16, Stop = 16, Error = 16, Question = 32, Exclamation = 48, Warning = 48, Asterisk = 64, Information = 64 }

/// <summary>
/// Shim dei MessageBox del codice legacy.
///
/// Le chiamate non aprono finestre: il testo viene registrato nell'ElencoMessaggi attivo
/// per il thread corrente e si restituisce la risposta predefinita.
/// </summary>
public static class LegacyMessageBox
{
    /// <summary>
    /// Thread-static, so each thread has its own active list and origin, and a list activated on
    /// one thread receives nothing logged from another.
    /// </summary>
    [ThreadStatic] private static ElencoMessaggi? _messaggi;
    [ThreadStatic] private static string? _origine;

    /// <summary>
    /// Attiva il set di messaggi per l'esecuzione corrente del thread;
    /// il valore precedente viene ripristinato al Dispose.
    /// </summary>
    public static IDisposable Usa(ElencoMessaggi messaggi, string origine)
    {
        // Capturing the previous pair lets nested activations unwind: after Usa(A) then Usa(B),
        // disposing B's scope makes A active again.
        var prec = (_messaggi, _origine);
        _messaggi = messaggi;
        _origine = origine;

        return new Ripristino(() => (_messaggi, _origine) = prec);
    }

#pragma warning disable CA1716

    public static DialogResult Show(string testo)
        => Registra(testo, "", DialogResult.OK);

    public static DialogResult Show(string testo, string titolo)
        => Registra(testo, titolo, DialogResult.OK);

    /// <summary>
    /// YesNo and YesNoCancel answer Yes; every other button set answers OK.
    /// </summary>
    public static DialogResult Show(string testo, string titolo, MessageBoxButtons pulsanti)
        => Registra(testo, titolo, pulsanti is MessageBoxButtons.YesNo or MessageBoxButtons.YesNoCancel
            ? DialogResult.Yes
            : DialogResult.OK);

    /// <summary>
    /// Error shares its value with Hand and Stop, and Warning with Exclamation, so all five icons
    /// add the "warning " prefix that makes Registra log an Avviso.
    /// </summary>
    public static DialogResult Show(string testo, string titolo, MessageBoxButtons pulsanti, MessageBoxIcon icona)
        => Show(testo, icona is MessageBoxIcon.Error or MessageBoxIcon.Warning ? "warning " + titolo : titolo, pulsanti);

#pragma warning restore CA1716

    private static DialogResult Registra(string? testo, string? titolo, DialogResult risposta)
    {
        var riga = (testo ?? "").Replace("\n", " ").Trim();
        // Example: titolo "Dati" and testo "a\nb" give "[Dati] a b"; an empty or null title adds
        // no brackets.
        if (titolo?.Length > 0) riga = "[" + titolo + "] " + riga;

        if (_messaggi is null)
            return risposta;

        // The case-insensitive check looks at the whole title, so any title containing "warning",
        // not only the prefixed ones, is logged as an Avviso with an empty second argument.
        if (titolo?.Contains("warning", StringComparison.OrdinalIgnoreCase) == true)
            _messaggi.Avviso(riga, "", _origine ?? "");
        else
            _messaggi.Info(riga, _origine ?? "");

        return risposta;
    }

    private sealed class Ripristino : IDisposable
    {
        private Action? _a;

        public Ripristino(Action a)
        {
            _a = a;
        }

        public void Dispose()
        {
            // Clearing the action after the first call turns later Dispose calls into no-ops, so
            // the saved state is restored at most once.
            _a?.Invoke();
            _a = null;
        }
    }
}
