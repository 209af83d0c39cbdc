using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace melriTor.Core.Cds
{
    /// <summary>
    /// Contenuto di una cartella di analisi CDS: stampe .rtf, file DXF di quota, presenza di critgeo.dat, sottocartella "sol".
    /// </summary>
    public sealed class CartellaCds
    {
        public string Percorso { get; }

        /// <summary>Stampe .rtf riconosciute.</summary>
        public List<FileStampaCds> Stampe { get; } = new();

        /// <summary>File <c>QUOTAn.dxf</c> degli impalcati.</summary>
        public List<FileQuotaDxf> Impalcati { get; } = new();

        /// <summary>File <c>critgeo.dat</c> presente.</summary>
        public bool CritGeoPresente { get; private set; }

        /// <summary>File presenti nella cartella ma non riconosciuti (da segnalare).</summary>
        public List<string> StampeNonRiconosciute { get; } = new();

        // Prefisso riconosciuto in tutte le stampe principali di CDSWin.
        public const string PrefissoStampe = "STAMPA";

        /// <summary>
        /// Private so that instances come only from Leggi, which fills every list and flag.
        /// </summary>
        private CartellaCds(string percorso)
        {
            Percorso = percorso;
        }

        // Opzioni comuni alle ricerche dei file nella cartella (non ricorsive).
        private static readonly EnumerationOptions OpzioniRicerca = new()
        {
            MatchCasing = MatchCasing.CaseInsensitive,
            RecurseSubdirectories = false
        };

        /// <summary>Legge il contenuto della cartella. Lancia <see cref="DirectoryNotFoundException"/> se non esiste.</summary>
        public static CartellaCds Leggi(string percorso)
        {
            // This is checked first so the exception carries the path. Otherwise File.Exists below
            // would just return false for a missing folder.
            if (!Directory.Exists(percorso)) throw new DirectoryNotFoundException("Cartella CDS non trovata: " + percorso);

            CartellaCds c = new CartellaCds(percorso);

            // presenza di critgeo.dat
            c.CritGeoPresente = File.Exists(Path.Combine(percorso, "critgeo.dat"));

            // ---- stampe .rtf della cartella base ----
            Regex re = new Regex(@"^" + PrefissoStampe + @"(\d+)\.rtf$", RegexOptions.IgnoreCase);
            // Only the top level is searched, and case is ignored. Since the regex also ignores
            // case, "stampa5.RTF" is accepted.
            foreach (string f in Directory.EnumerateFiles(percorso, "*.rtf", OpzioniRicerca))
            {
                Match m = re.Match(Path.GetFileName(f));
                if (m.Success)
                {
                    // The regex allows only digits here, so "STAMPA01.rtf" and "STAMPA1.rtf" both
                    // give 1. A digit run beyond the int range makes Parse throw an
                    // OverflowException.
                    int num = int.Parse(m.Groups[1].Value);
                    // Numbers missing from PerNumero, such as 3, are listed for reporting. .rtf
                    // names that match neither pattern are skipped silently.
                    if (TipiStampaCds.PerNumero.TryGetValue(num, out TipoStampaCds t))
                        c.Stampe.Add(Crea(t, f));
                    else
                        c.StampeNonRiconosciute.Add(f);
                }
                else if (Path.GetFileName(f).Equals("frequenze.rtf", StringComparison.OrdinalIgnoreCase))
                {
                    // presente, ma non usato per la generazione delle relazioni
                    FileStampaCds sf = Crea(TipoStampaCds.Frequenze, f);
                    // The file stays listed, but Trova will never return it.
                    sf.Usa = false;
                    c.Stampe.Add(sf);
                }
            }

            // ---- sottocartella "sol" (solai) ----
            string sol = Path.Combine(percorso, "sol", PrefissoStampe + "1.rtf");
            // In "sol", STAMPA1.rtf is the Solai print, not Input. Number 1 means Input only in
            // the base folder.
            if (File.Exists(sol)) c.Stampe.Add(Crea(TipoStampaCds.Solai, sol));

            // ---- file di quota degli impalcati ----
            Regex reQuota = new Regex(@"^QUOTA(\d+)\.dxf$", RegexOptions.IgnoreCase);
            foreach (string f in Directory.EnumerateFiles(percorso, "*.dxf", OpzioniRicerca))
            {
                Match m = reQuota.Match(Path.GetFileName(f));
                // Other .dxf files are skipped and not reported.
                if (!m.Success) continue;
                c.Impalcati.Add(new FileQuotaDxf
                {
                    NumeroPiano = int.Parse(m.Groups[1].Value),
                    Percorso = f
                });
            }

            // ordinati per tipo e numero piano
            c.Stampe.Sort((a, b) => a.Tipo.CompareTo(b.Tipo));
            // QUOTA02.dxf and QUOTA2.dxf both give floor 2. List.Sort is unstable, so their
            // relative order, like that of prints with the same Tipo, is not fixed.
            c.Impalcati.Sort((a, b) => a.NumeroPiano.CompareTo(b.NumeroPiano));

            return c;
        }

        /// <summary>
        /// Size and time are read when the folder is read, so later changes on disk are not seen.
        /// FileInfo.Length throws if the file vanished after enumeration.
        /// </summary>
        private static FileStampaCds Crea(TipoStampaCds tipo, string f)
        {
            FileInfo fi = new FileInfo(f);
            return new FileStampaCds { Tipo = tipo, Percorso = f, DataModifica = fi.LastWriteTime, Dimensione = fi.Length };
        }

        /// <summary>Restituisce la prima stampa del tipo richiesto (o <c>null</c>).</summary>
        public FileStampaCds? Trova(TipoStampaCds tipo) => Stampe.FirstOrDefault(s => s.Tipo == tipo && s.Usa);
    }
}
