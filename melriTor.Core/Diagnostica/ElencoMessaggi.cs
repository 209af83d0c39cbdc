using System;
using System.Collections.Generic;
using System.Linq;

namespace melriTor.Core.Diagnostica
{
    /// <summary>
    /// Contenitore dei messaggi prodotti verificando un file.
    /// </summary>
    public sealed class ElencoMessaggi
    {
        /// <summary>
        /// Every read and write of the list goes through _lock.
        /// </summary>
        private readonly List<Messaggio> _lista = new();
        private readonly object _lock = new();

        /// <summary>Notifica di avvenuta aggiunta di un messaggio.</summary>
        public event EventHandler<Messaggio>? MessaggioAggiunto;

        /// <summary>Copia di tutti i messaggi.</summary>
        public IReadOnlyList<Messaggio> Tutti
        {
            get
            {
                // This returns a copy, so callers can enumerate it while other threads keep
                // adding.
                lock (_lock) return _lista.ToList();
            }
        }

        /// <summary>Indica se almeno uno dei messaggi è di tipo Errore.</summary>
        public bool CiSonoErrori
        {
            get
            {
                lock (_lock) return _lista.Any(m => m.Livello == LivelloMessaggio.Errore);
            }
        }

        /// <summary>Aggiunge un messaggio già costruito.</summary>
        public void Aggiungi(Messaggio m)
        {
            lock (_lock) _lista.Add(m);
            // The event is raised outside the lock, so handlers can read Tutti or call Aggiungi
            // without deadlock. They run on the caller's thread.
            MessaggioAggiunto?.Invoke(this, m);
        }

        /// <summary>Scrittura messaggio di tipo informazione.</summary>
        public void Info(string testo, string origine = "") =>
            Aggiungi(new Messaggio { Livello = LivelloMessaggio.Info, Testo = testo, Origine = origine });

        /// <summary>Scrittura messaggio di tipo avviso.</summary>
        public void Avviso(string testo, string suggerimento = "", string origine = "") =>
            Aggiungi(new Messaggio { Livello = LivelloMessaggio.Avviso, Testo = testo, Suggerimento = suggerimento, Origine = origine });

        /// <summary>Scrittura messaggio di tipo errore.</summary>
        public void Errore(string testo, string suggerimento = "", string origine = "") =>
            Aggiungi(new Messaggio { Livello = LivelloMessaggio.Errore, Testo = testo, Suggerimento = suggerimento, Origine = origine });

        /// <summary>Cancella dall'elenco tutti i messaggi memorizzati.</summary>
        public void Svuota()
        {
            // Clearing raises no event, so subscribers are not told that the list is empty.
            lock (_lock) _lista.Clear();
        }
    }
}
