using System;

namespace melriTor.Core.Diagnostica
{
    /// <summary>Un messaggio emesso dall'analisi di un file.</summary>
    public sealed class Messaggio
    {
        /// <summary>Livello : informazione/info, avviso o errore.</summary>
        public LivelloMessaggio Livello { get; init; }

        /// <summary>Testo del messaggio.</summary>
        public string Testo { get; init; } = "";

        /// <summary>Suggerimento operativo.</summary>
        public string Suggerimento { get; init; } = "";

        /// <summary>File di provenienza del messaggio.</summary>
        public string Origine { get; init; } = "";

        /// <summary>Ora della segnalazione.</summary>
        public DateTime Ora { get; init; } = DateTime.Now;

        /// <summary>Testo del messaggio.</summary>
        public override string ToString()
        {
            // Livello prints as its enum name, for example "[Errore] text — hint (file)".
            string testo = $"[{Livello}] {Testo}";
            // Empty parts are left out, so no separator or empty parentheses appear.
            if (Suggerimento.Length > 0) testo += " — " + Suggerimento;
            if (Origine.Length > 0) testo += " (" + Origine + ")";
            return testo;
        }
    }
}
