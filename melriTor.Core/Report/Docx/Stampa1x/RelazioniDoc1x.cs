using System.Runtime.Versioning;
using System.Xml;
using melriTor.Core.Diagnostica;
using Microsoft.Win32;

namespace melriTor.Report.Docx.Stampa1x;

// -----------------------------------------------------------------------------
// Localizzazione delle relazioni del melriTor 1.x. Contano solo le cartelle
// doc che contengono almeno una relazione nota; si parte dal registro di Windows
// (dove l'installatore scrive la cartella d'installazione) e, per robustezza,
// da una ricerca dell'eseguibile sotto le cartelle note.
// -----------------------------------------------------------------------------

/// <summary>Una relazione 1.x trovata nella sua cartella doc.</summary>
public sealed class RelazioneDoc1x
{
    /// <summary>Identificatore breve della relazione (per esempio RTI, SR, TC).</summary>
    public string Nome { get; init; } = "";

    /// <summary>Descrizione della relazione, dall'elenco dei file noti.</summary>
    public string Descrizione { get; init; } = "";

    /// <summary>Titolo letto dall'elemento <c>titolo</c> dell'XML (vuoto se non c'è).</summary>
    public string Titolo { get; init; } = "";

    public string FileXml { get; init; } = "";

    /// <summary>false se l'XML non si legge o è vuoto.</summary>
    public bool Stampabile { get; init; } = true;

    public string Nota { get; init; } = "";

    /// <summary>
    /// This is the last write time of the XML file. It decides which doc folder comes first.
    /// </summary>
    public DateTime DataModifica { get; init; }
}

public static class RelazioniDoc1x
{
    /// <summary>File che melriTor 1.x genera per le relazioni (nome XML, nome file-safe, descrizione).</summary>
    private static readonly (string File, string Nome, string Descrizione)[] FileNoti =
    {
        ("RTIxml.xml"    , "RTI" , "Relazione generale (RTI)"),
        ("SRxml.xml"     , "SR"  , "Sintesi dei risultati (SR)"),
        ("RMxml.xml"     , "RM"  , "Relazione sui materiali (RM)"),
        ("RGFxml.xml"    , "RGF" , "Relazione geotecnica e fondazioni (RGF)"),
        ("R102xml.xml"   , "R102", "Relazione p.to 10.2 (R102)"),
        ("RCDSxml.xml"   , "TC"  , "Tabulati di calcolo (TC)"),
        ("R8xml.xml"     , "R8"  , "Relazione edifici esistenti (R8)"),
    };

    /// <summary>
    /// Le cartelle doc candidate, ricavate dai percorsi del registro (dove l'installatore
    /// scrive la cartella d'installazione) e da una ricerca dell'eseguibile. Restano solo
    /// le cartelle doc esistenti con almeno una relazione, dalla più recente.
    /// </summary>
    public static List<string> CercaCartelleDoc(ElencoMessaggi? messaggi = null)
    {
        var radici = new List<string>();
        // The registry is read only on Windows. A failure there is just logged, and the executable
        // search still runs.
        if (OperatingSystem.IsWindows())
        {
            try { radici.AddRange(DaRegistro()); }
            catch (Exception ex) { messaggi?.Info($"Lettura registro non riuscita: {ex.Message}"); }
        }
        // Base folders that are empty or do not exist are skipped. Duplicates are removed, for
        // example when both Program Files paths resolve to the same folder.
        foreach (string baseDir in new[]
        {
            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86),
            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles),
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Programs"),
            Environment.SystemDirectory.Length > 0 ? Path.GetPathRoot(Environment.SystemDirectory) ?? "C:\\" : "", // Mono: SystemDirectory vuota
        }.Where(b => !string.IsNullOrEmpty(b) && Directory.Exists(b)).Distinct())
            radici.AddRange(CercaEseguibile(baseDir, 3));

        var candidati = new List<string>();
        string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        // The registry and the file search can return the same folder with different letter case.
        foreach (string radice in radici.Distinct(StringComparer.OrdinalIgnoreCase))
        {
            candidati.Add(Path.Combine(radice, "doc"));
            // Il file-virtualization di Windows ridireziona i salvataggi da Program Files
            // verso AppData\..\VirtualStore, e la cartella doc può vivere lì.
            string? root = Path.GetPathRoot(radice);
            // Example: the root "C:\Prog\X" gives LocalAppData\VirtualStore\Prog\X\doc.
            if (!string.IsNullOrEmpty(local) && !string.IsNullOrEmpty(root))
                candidati.Add(Path.Combine(local, "VirtualStore", radice[root.Length..], "doc"));
        }
        // Only folders with at least one known relation are kept, the one with the most recently
        // modified relation first. Elenca is run twice for each folder.
        return candidati.Distinct(StringComparer.OrdinalIgnoreCase)
                        .Where(d => Directory.Exists(d) && Elenca(d).Count > 0)
                        .OrderByDescending(d => Elenca(d).Max(r => r.DataModifica))
                        .ToList();
    }

    /// <summary>Percorsi suggeriti dal registro di Windows per i prodotti di Relazioni.</summary>
    [SupportedOSPlatform("windows")]
    private static IEnumerable<string> DaRegistro()
    {
        var percorsi = new List<string>();
        string[] vie =
        {
            @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall",
            @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall",
        };
        // Both the machine and user hives are read, each in its native and its 32-bit view.
        foreach (RegistryKey radice in new[] { Registry.LocalMachine, Registry.CurrentUser })
        foreach (string via in vie)
        {
            using RegistryKey? unin = radice.OpenSubKey(via);
            if (unin == null) continue;
            foreach (string sub in unin.GetSubKeyNames())
            {
                using RegistryKey? ch = unin.OpenSubKey(sub);
                // Only uninstall entries whose DisplayName contains "Relazioni", ignoring case,
                // are considered.
                if (!(ch?.GetValue("DisplayName") as string ?? "").Contains("Relazioni", StringComparison.OrdinalIgnoreCase))
                    continue;
                if (ch!.GetValue("InstallLocation") is string loc && !string.IsNullOrEmpty(loc) && Directory.Exists(loc))
                    percorsi.Add(loc.TrimEnd('\\'));
                // DisplayIcon may be quoted and may carry an icon index. Example:
                // "\"C:\X\a.exe\",0" becomes C:\X\a.exe, and its folder is added.
                string icona = (ch.GetValue("DisplayIcon") as string ?? "").Split(',')[0].Trim('"');
                if (icona.Length > 0 && File.Exists(icona))
                    percorsi.Add(Path.GetDirectoryName(icona)!);
            }
        }
        return percorsi;
    }

    /// <summary>Visita le sottocartelle (profondità limitata) e porta con sé quelle con un eseguibile melriTor.</summary>
    private static IEnumerable<string> CercaEseguibile(string baseDir, int profondita)
    {
        var trovate = new List<string>();
        void Visita(string dir, int liv)
        {
            try
            {
                if (Directory.EnumerateFiles(dir, "melriTor*.exe").Any()) trovate.Add(dir);
                // The base folder is level 0, so with a depth of 3 folders are checked down to
                // level 3.
                if (liv >= profondita) return;
                foreach (string sub in Directory.EnumerateDirectories(dir))
                {
                    string nome = Path.GetFileName(sub);
                    // Only at the first level are subfolders filtered by name, which limits the
                    // scan of large folders such as Program Files. Deeper levels are visited
                    // without any filter.
                    if (liv == 0 &&
                        !(nome.Contains("kip", StringComparison.OrdinalIgnoreCase) ||
                          nome.Contains("relazion", StringComparison.OrdinalIgnoreCase) ||
                          nome.Contains("studioesempio", StringComparison.OrdinalIgnoreCase)))
                        continue;
                    Visita(sub, liv + 1);
                }
            }
            catch { /* cartelle non accessibili: si prosegue */ }
        }
        Visita(baseDir, 0);
        return trovate;
    }

    /// <summary>
    /// Preimposta la stampa di una relazione 1.x con la configurazione dell'installazione
    /// e del progetto: attributi della relazione, piè di pagina generale, descrizione
    /// sintetica, titoli delle figure e cartella immagini. Tutto facoltativo: senza
    /// configurazione né progetto si stampa senza questi dati.
    /// </summary>
    public static OpzioniStampa1x Opzioni(RelazioneDoc1x rel, string cartellaDoc, string? fileKrel,
                                          IEnumerable<string> cartelleFileExt, ElencoMessaggi messaggi)
    {
        // The installation folder is the parent of the doc folder. The trailing separator is
        // trimmed so that "C:\App\doc\" gives "C:\App" and not the doc folder itself.
        string install = Path.GetDirectoryName(Path.GetFullPath(cartellaDoc).TrimEnd(Path.DirectorySeparatorChar)) ?? "";
        var opz = new OpzioniStampa1x { NomeRelazione = rel.Nome, CartellaInstallazione = install };
        opz.CartelleFileExt.AddRange(cartelleFileExt ?? Array.Empty<string>());

        // Configurazione salvata dal melriTor (percorso fisso).
        string file = Path.Combine(install, "temp", "DatiProgetto.xml");
        XmlNode? dettagli = null;
        if (File.Exists(file))
        {
            try
            {
                var doc = new XmlDocument();
                doc.Load(file);
                dettagli = doc.DocumentElement;
                // The configuration file is accepted only if it has a RELAZIONI element. Otherwise
                // the project's data is used.
                if (dettagli?.SelectSingleNode("RELAZIONI") == null) dettagli = null;
            }
            catch { dettagli = null; }
        }

        // Progetto .krel in uso (titoli delle figure e cartella immagini).
        XmlNode? progetto = null;
        if (!string.IsNullOrEmpty(fileKrel) && File.Exists(fileKrel))
        {
            try
            {
                var doc = new XmlDocument();
                doc.Load(fileKrel!);
                progetto = doc.DocumentElement;
            }
            catch (Exception ex)
            {
                messaggi?.Avviso($"Progetto .krel non leggibile: {ex.Message}", origine: fileKrel);
            }
        }

        // The installation configuration takes precedence over the project's Dati_Progetto.
        var dP = dettagli ?? progetto?.SelectSingleNode("Dati_Progetto");
        var relazioni = dP?.SelectSingleNode("RELAZIONI") as XmlElement;
        // The relation's short name is used as the element name, for example TC for the
        // calculation tables.
        if (relazioni?.SelectSingleNode(rel.Nome) is XmlElement ne)
        {
            opz.AttributiRelazione = ne.Attributes.Cast<XmlAttribute>()
                .ToDictionary(a => a.Name, a => a.Value);
            opz.PiePaginaGenerale = relazioni.GetAttribute("footer_gen");
        }
        // The description comes from the configuration first, then from the project's InfoGen. It
        // is trimmed, and is empty when neither source has it.
        opz.DescrizioneSintetica = (dP?.SelectSingleNode("Descrizione_sintetica")?.InnerText
                                    ?? progetto?.SelectSingleNode("InfoGen/descrizione_sintetica")?.InnerText ?? "").Trim();

        // Titoli e cartella delle figure: dal progetto (elenco immagini dei disegni).
        if (progetto != null)
        {
            foreach (var item in progetto.SelectNodes("Immagini/ImmaginiList/immagine")!.OfType<XmlElement>())
            {
                string full = item.GetAttribute("fullfilename");
                string titolo = item.SelectSingleNode("titolo")?.InnerText.Trim() ?? "";
                // When the same path appears more than once, the first title wins.
                if (full.Length > 0 && !opz.TitoliImmagini.ContainsKey(full))
                    opz.TitoliImmagini[full] = titolo;
            }
            string? cartellaIm = Path.GetDirectoryName(Path.GetFullPath(fileKrel!));
            if (cartellaIm != null) opz.CartelleImmagini.Add(cartellaIm);
        }
        return opz;
    }

    /// <summary>
    /// La cartella del progetto del melriTor, ricavata dai percorsi delle immagini
    /// delle relazioni (che melriTor 1.x salva assoluti); null se non se ne trova una.
    /// </summary>
    public static string? CartellaProgetto(IEnumerable<RelazioneDoc1x> relazioni)
    {
        foreach (var r in relazioni)
        {
            // An unreadable XML file is ignored and the next relation is tried. The first existing
            // folder found wins.
            try
            {
                var d = new XmlDocument();
                d.Load(r.FileXml);
                foreach (var im in d.SelectNodes("//immagine[@fullfilename]")!.OfType<XmlElement>())
                {
                    string f = im.GetAttribute("fullfilename");
                    // Values starting with '@' and values shorter than three characters are
                    // skipped.
                    if (f.StartsWith('@') || f.Length < 3) continue;
                    string? cart = Path.GetDirectoryName(f);
                    if (!string.IsNullOrEmpty(cart) && Directory.Exists(cart)) return cart;
                }
            }
            catch { }
        }
        return null;
    }

    /// <summary>Il .krel più recente nella cartella del progetto (o null).</summary>
    public static string? TrovaKrel(string? cartellaProgetto) =>
        string.IsNullOrEmpty(cartellaProgetto) || !Directory.Exists(cartellaProgetto)
            ? null
            : Directory.EnumerateFiles(cartellaProgetto, "*.krel").OrderByDescending(File.GetLastWriteTime).FirstOrDefault();

    /// <summary>
    /// Le relazioni del melriTor 1.x presenti nella cartella doc: una per ogni
    /// file noto trovato (non serve alcun progetto aperto).
    /// </summary>
    public static List<RelazioneDoc1x> Elenca(string cartellaDoc)
    {
        var lista = new List<RelazioneDoc1x>();
        if (!Directory.Exists(cartellaDoc)) return lista;

        // The order of FileNoti sets the order of the list. Note that RCDSxml.xml is listed under
        // the name TC.
        foreach (var (file, nome, descrizione) in FileNoti)
        {
            // The file name is compared ignoring case, whatever the file system does.
            string? path = Directory.EnumerateFiles(cartellaDoc).FirstOrDefault(x =>
                string.Equals(Path.GetFileName(x), file, StringComparison.OrdinalIgnoreCase));
            if (path == null) continue;

            string titolo = "";
            string nota = "";
            bool ok = true;
            try
            {
                var doc = new XmlDocument();
                doc.Load(path);
                titolo = doc.DocumentElement?.SelectSingleNode("titolo")?.InnerText.Trim() ?? "";
                // A root element with no children marks the relation as not printable, with the
                // note "vuota". The title is still read before this check.
                if (doc.DocumentElement == null || doc.DocumentElement.ChildNodes.Count == 0)
                {
                    ok = false;
                    nota = "vuota";
                }
            }
            catch (Exception ex)
            {
                ok = false;
                nota = "XML non valido: " + ex.Message;
            }

            // Every known file that is found is listed, including unreadable ones, which get
            // Stampabile false and a note explaining why.
            lista.Add(new RelazioneDoc1x
            {
                Nome = nome,
                Descrizione = descrizione,
                Titolo = titolo,
                FileXml = path,
                DataModifica = File.GetLastWriteTime(path),
                Stampabile = ok,
                Nota = nota,
            });
        }

        return lista;
    }
}
