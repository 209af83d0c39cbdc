using System;

namespace melriTor.Core.Cds
{
    /// <summary>Rappresenta un file di stampa CDS riconosciuto all'interno della cartella.</summary>
    public sealed class FileStampaCds
    {
        /// <summary>Percorso completo del file.</summary>
        public string Percorso { get; init; } = "";

        /// <summary>Tipo di stampa, attribuito in base al numero nel nome del file .rtf.</summary>
        public TipoStampaCds Tipo { get; init; }

        /// <summary>Se <c>false</c> il file è presente ma non verrà usato per generare le relazioni.</summary>
        public bool Usa { get; set; } = true;

        // Nome del file (es. "STAMPA1.rtf").
        public string NomeFile => System.IO.Path.GetFileName(Percorso);

        // Data dell'ultima modifica del file.
        public DateTime DataModifica { get; init; }

        // Dimensione del file, in byte.
        public long Dimensione { get; init; }
        /// <summary>
        /// This is recomputed from Tipo on every read. A Tipo outside the known cases gives "Non
        /// riconosciuto".
        /// </summary>
        public string Descrizione => TipiStampaCds.Descrizione(Tipo);
    }
}
