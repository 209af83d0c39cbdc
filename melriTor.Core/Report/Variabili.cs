/*
 * Replaces %%name%% placeholders in text with values from a case-insensitive name table, and lists
 * the placeholder names a report document uses. Applica leaves names it cannot resolve in place
 * and can collect them, while UsateIn scans the header, footer, title and every element that
 * TuttiGliElementi yields.
 */
using System.Text.RegularExpressions;
using melriTor.Report.Modello;

namespace melriTor.Report;

/// <summary>Tabella di sostituzione %%nome%% → valore, nelle intestazioni/piè di pagina/titoli.</summary>
public sealed class Variabili
{
    private readonly Dictionary<string, string> _valori = new(StringComparer.OrdinalIgnoreCase);

    public string? this[string nome]
    {
        get => _valori.TryGetValue(nome, out var v) ? v : null;
        // Assigning null stores an empty string, so a name once set always resolves, to "" in that
        // case.
        set => _valori[nome] = value ?? "";
    }

    public IReadOnlyDictionary<string, string> Valori => _valori;

    /// <summary>
    /// Names allow only ASCII letters, digits and underscore, so "%%a b%%" is not matched and stays
    /// as written.
    /// </summary>
    private static readonly Regex ReVar = new("%%([A-Za-z0-9_]+)%%", RegexOptions.Compiled);

    /// <summary>Sostituisce i %%var%%; le variabili non definite vengono lasciate invariate
    /// (e riportate in <paramref name="nonRisolte"/>).</summary>
    public string Applica(string testo, ISet<string>? nonRisolte = null)
    {
        // Text without "%%" is returned as is, skipping the regex.
        if (string.IsNullOrEmpty(testo) || !testo.Contains("%%")) return testo;
        return ReVar.Replace(testo, m =>
        {
            if (_valori.TryGetValue(m.Groups[1].Value, out var v)) return v;
            nonRisolte?.Add(m.Groups[1].Value);
            // An unknown name returns the whole match, so "%%X%%" stays unchanged in the output.
            return m.Value;
        });
    }

    /// <summary>Variabili citate nel documento.</summary>
    public static SortedSet<string> UsateIn(DocumentoRelazione doc)
    {
        var set = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
        void Cerca(string? t)
        {
            if (string.IsNullOrEmpty(t)) return;
            foreach (Match m in ReVar.Matches(t)) set.Add(m.Groups[1].Value);
        }

        Cerca(doc.Pagina.Intestazione.Testo);
        Cerca(doc.Pagina.PiePagina.Testo);
        Cerca(doc.Titolo);
        foreach (var e in doc.TuttiGliElementi())
        {
            // Every element's attribute values are scanned, including types the switch below does
            // not handle.
            foreach (var attr in e.Attributi.Values) Cerca(attr);
            switch (e)
            {
                case Sezione s: Cerca(s.Titolo); break;
                case Testo t: Cerca(t.Contenuto); break;
                case Tabella tb:
                    Cerca(tb.Titolo);
                    foreach (var riga in tb.RigheTabella)
                        foreach (var cella in riga.Celle) Cerca(cella.Testo);
                    break;
                case Immagine im: Cerca(im.Titolo); break;
            }
        }
        return set;
    }
}
