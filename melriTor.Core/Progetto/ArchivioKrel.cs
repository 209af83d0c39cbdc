/*
 * Loads a project XML file into a ProgettoKip and writes it back without losing nodes it does not
 * manage. Leggi pulls values from the expected nodes, preferring Dati_Progetto over the matching
 * InfoGen entries, and keeps the loaded XmlDocument in p.Krel. Scrivi clones that document, or
 * builds a minimal one, overwrites only the nodes it handles, saves it, and stores the saved
 * document back in p.Krel for the next save. The static tables pair XML node names with
 * TipoStampaCds, TipoRelazione and OrigineAnteOperam values and are used in both directions, so
 * reading and writing stay in step. The helpers T, A, Figlio and Testo find child nodes, or create
 * them, by name or XPath.
 */
using System.Globalization;
using System.Xml;
using melriTor.Core.Cds;
using melriTor.Core.Diagnostica;

namespace melriTor.Core.Progetto;

/// <summary>
/// Lettura e scrittura del file di progetto <c>.krel</c>. Il file è un XML: si legge e si scrive interpretando i nodi
/// attesi, conservando inalterato il resto del documento.
/// </summary>
public static class ArchivioKrel
{
    /// <summary>
    /// Italian culture, used wherever dates and decimals are written so they read back the same
    /// way, for example 2.5 becomes "2,5".
    /// </summary>
    private static readonly CultureInfo It = CultureInfo.GetCultureInfo("it-IT");

    /// <summary>Nodi di DatiCDS per ogni TipoStampaCds.</summary>
    private static readonly (string Nodo, TipoStampaCds Tipo)[] NodiDatiCds =
    {
        ("INPUT", TipoStampaCds.Input), ("OUTPUT", TipoStampaCds.Output), ("OUTPUT_PO", TipoStampaCds.Pushover),
        ("MURATURE", TipoStampaCds.Murature), ("CDG", TipoStampaCds.Cdg), ("FREQUENZE", TipoStampaCds.Frequenze),
    };

    /// <summary>
    /// Child nodes of Files/RelazioniCDS that hold the path of each CDS print. Scrivi uses them
    /// only when it is given a CartellaCds.
    /// </summary>
    private static readonly (string Nodo, TipoStampaCds Tipo)[] NodiFileCds =
    {
        ("RelazioneCDS_frequenze", TipoStampaCds.Frequenze), ("RelazioneCDS_input", TipoStampaCds.Input),
        ("RelazioneCDS_output", TipoStampaCds.Output), ("fileCDF", TipoStampaCds.Solai),
        ("fileCDP", TipoStampaCds.PlintiPali), ("fileCDS_Dutt_acciaio", TipoStampaCds.DuttilitaAcciaio),
        ("fileCDS_Dutt_ca", TipoStampaCds.DuttilitaCA), ("fileCDS_fuoco", TipoStampaCds.Fuoco),
        ("fileCDS_setti", TipoStampaCds.SettiMuraturaArmata), ("fileCDS_tamponature", TipoStampaCds.Tamponature),
        ("fileCDS_unioni_met", TipoStampaCds.UnioniMetalliche), ("RelazioneCDS_PO", TipoStampaCds.Pushover),
        ("RelazioneCDS_muratura", TipoStampaCds.Murature), ("RelazioneCDG", TipoStampaCds.Cdg),
    };

    /// <summary>
    /// The array order also sets the order of the codes written to the genera attribute. The node
    /// "TC" maps to TipoRelazione.RCDS.
    /// </summary>
    private static readonly (string Nodo, TipoRelazione Tipo)[] NodiRelazioni =
    {
        ("RTI", TipoRelazione.RTI), ("RM", TipoRelazione.RM), ("R102", TipoRelazione.R102),
        ("RGF", TipoRelazione.RGF), ("R8", TipoRelazione.R8), ("TC", TipoRelazione.RCDS),
        ("RBLazio", TipoRelazione.RBLazio),
    };

    /// <summary>Valori del nodo <c>Esistente_anteoperam</c> per OrigineAnteOperam.</summary>
    private static readonly string[] TipiAnteOperam = { "ignora", "cds", "meccanismi", "ext" };

    /// <summary>
    /// XmlDocument.Load throws on a missing or malformed file, and a document without a root
    /// Progetto is rejected. Any element that is absent leaves the matching ProgettoKip.Nuovo
    /// default or an empty string, because T and A return "" for missing nodes.
    /// </summary>
    public static ProgettoKip Leggi(string percorso, ElencoMessaggi? messaggi = null)
    {
        XmlDocument xml = new();
        xml.Load(percorso);
        XmlNode radice = xml.SelectSingleNode("Progetto") ?? throw new InvalidDataException($"File .krel non valido (manca <Progetto>): {percorso}");

        ProgettoKip p = ProgettoKip.Nuovo();
        // The parsed document is kept so that Scrivi can write over it and preserve the nodes this
        // class never reads.
        p.Krel = xml;
        XmlNode? infoGen = radice.SelectSingleNode("InfoGen");
        XmlNode? datiProgetto = radice.SelectSingleNode("Dati_Progetto");
        XmlNode? kr2 = datiProgetto?.SelectSingleNode("melriTor2");

        // intestazione e data
        DatiProgetto d = p.Dati;
        // Primo takes the Dati_Progetto value unless it is empty or only whitespace, and then
        // falls back to the InfoGen copy.
        d.Descrizione = Primo(T(datiProgetto, "Descrizione"), T(infoGen, "descrizione"));
        d.DescrizioneSintetica = Primo(T(datiProgetto, "Descrizione_sintetica"), T(infoGen, "descrizione_sintetica"));
        d.Progettista1 = Primo(T(datiProgetto, "Progettista1"), T(infoGen, "nome_progettista_1"));
        d.Progettista2 = Primo(T(datiProgetto, "Progettista2"), T(infoGen, "nome_progettista_2"));
        d.Geologo = Primo(T(datiProgetto, "Geologo"), T(infoGen, "nome_geologo"));
        d.Committente = Primo(T(datiProgetto, "Committente"), T(infoGen, "nome_committente"));
        // The date is parsed with the Italian culture, matching the "d" format Scrivi writes.
        // Dates in or before 1900 are ignored, which keeps the default.
        if (DateTime.TryParse(Primo(T(datiProgetto, "data"), T(infoGen, "data")), It, DateTimeStyles.None, out DateTime data) && data.Year > 1900)
            d.Data = data;

        // Enum codes are stored as integers. A missing or undefined code gives the enum's default
        // value.
        d.TipoProgetto = Enum<TipoProgetto>(T(datiProgetto, "Progetto_Tipo"));
        // The miglioramento attribute accepts either a comma or a dot, so "0,6" and "0.6" both
        // give 0.6.
        if (Num(A(datiProgetto, "Progetto_Tipo", "miglioramento")) is { } lim)
            d.LimiteMiglioramento = lim; // il default resta se mancante
        d.TipoAnalisi = Enum<TipoAnalisi>(T(datiProgetto, "Calcolo_TipoAnalisi"));
        d.SistemaSismoresistente = Enum<SistemaSismoresistente>(T(datiProgetto, "Progetto_SistemaSismoResistente"));
        // anteoperam: il percorso sta nell'attributo del nodo corrispondente all'origine (FileAOKipRel | FileAOMecc | FileAOExt)
        string ao = T(datiProgetto, "Esistente_anteoperam").ToLowerInvariant();
        int iAo = Array.IndexOf(TipiAnteOperam, ao);
        // IndexOf returns -1 for unknown text and 0 for "ignora", so both become 0. For example,
        // "meccanismi" gives index 2, which is cast to the enum. This relies on the enum order
        // matching TipiAnteOperam, which Scrivi also indexes by the enum value.
        d.OrigineAnteOperam = (OrigineAnteOperam)(iAo > 0 ? iAo : 0); // ignora | cds | meccanismi | ext
        d.FileAnteOperam = d.OrigineAnteOperam switch
        {
            OrigineAnteOperam.Cds => A(datiProgetto, "Esistente_anteoperam", "FileAOKipRel"),
            OrigineAnteOperam.Meccanismi => A(datiProgetto, "Esistente_anteoperam", "FileAOMecc"),
            OrigineAnteOperam.Esterno => A(datiProgetto, "Esistente_anteoperam", "FileAOExt"),
            _ => "",
        };

        // dati estesi melriTor2
        if (kr2 is not null)
        {
            d.Titolo = T(kr2, "Titolo");
            d.Comune = T(kr2, "Comune");
            d.Provincia = T(kr2, "Provincia");
            d.IndirizzoCommittente = T(kr2, "IndirizzoCommittente");
            d.IndirizzoProgettista1 = T(kr2, "IndirizzoProgettista1");
            d.IndirizzoProgettista2 = T(kr2, "IndirizzoProgettista2");
            d.DirettoreLavoriStrutture = T(kr2, "DirettoreLavoriStrutture");
            d.IndirizzoDirettoreLavoriStrutture = T(kr2, "IndirizzoDirettoreLavoriStrutture");
            d.OperaCaratteristiche = T(kr2, "OperaCaratteristiche");
            d.OperaDescrizione = T(kr2, "OperaDescrizione");
            d.OperaIntervento = T(kr2, "OperaIntervento");
            d.ModelloMuratura = T(kr2, "ModelloMuratura");
            // Each file element under StampeEscluse adds its raw inner text. Duplicates are kept
            // as they are.
            foreach (XmlNode n in kr2.SelectNodes("StampeEscluse/file")!)
                p.StampeEscluse.Add(n.InnerText);
        }

        // fallback per il titolo: nome della cartella del progetto
        if (d.Titolo.Length == 0)
            d.Titolo = Path.GetFileNameWithoutExtension(Path.GetDirectoryName(percorso) ?? "");

        // cartella CDS: la prima salvata che esiste, altrimenti la cartella del progetto se contiene le stampe
        string nomeStampaCds = A(datiProgetto, "DirPrjCDS", "NomeStampaCDS");
        // Without the attribute, the NomeStampaCds default set by ProgettoKip.Nuovo is kept. That
        // value is used just below as the RTF name prefix.
        if (nomeStampaCds.Length > 0)
            p.NomeStampaCds = nomeStampaCds;

        // Candidate folders, in order of priority: Files/dirCDS, then InfoGen, then Dati_Progetto.
        // Empty entries are dropped.
        List<string> candidateCartelle = new[] { T(radice, "Files/dirCDS"), T(infoGen, "DirPrjCDS"), T(datiProgetto, "DirPrjCDS") }
            .Where(s => s.Length > 0).ToList();
        // The first candidate that exists on disk wins.
        string? cartella = candidateCartelle.FirstOrDefault(Directory.Exists);
        string? cartellaProgetto = Path.GetDirectoryName(Path.GetFullPath(percorso));
        // Fallback: if no saved folder exists, the project folder is used when it holds at least
        // one RTF whose name starts with NomeStampaCds, compared without regard to case.
        if (cartella is null && cartellaProgetto is not null
            && Directory.EnumerateFiles(cartellaProgetto, p.NomeStampaCds + "*.rtf", new EnumerationOptions { MatchCasing = MatchCasing.CaseInsensitive }).Any())
        {
            cartella = cartellaProgetto;
            // The message is only produced when a saved path existed but was not found on disk.
            if (candidateCartelle.Count > 0)
                messaggi?.Info($"Cartella CDS salvata non trovata ({candidateCartelle[0]}): uso la cartella del progetto {cartellaProgetto}.");
        }
        // When nothing exists on disk and the project folder has no prints, the first saved path
        // is still kept, so the setting is not lost. With no candidates at all it becomes "".
        p.CartellaCds = cartella ?? candidateCartelle.FirstOrDefault() ?? "";

        // piè di pagina generale e impostazioni per relazione
        XmlElement? rel = datiProgetto?.SelectSingleNode("RELAZIONI") as XmlElement;
        if (rel is not null)
        {
            p.PiePaginaGenerale = rel.GetAttribute("footer_gen");
            // If genera is absent, the Genera flags keep their defaults. If it is present, every
            // relation not listed becomes false, even when the list is empty. The leading "|" that
            // Scrivi writes is dropped by RemoveEmptyEntries.
            string[]? selezionate = rel.HasAttribute("genera") ? rel.GetAttribute("genera").Split('|', StringSplitOptions.RemoveEmptyEntries) : null;
            foreach ((string nodo, TipoRelazione tipo) in NodiRelazioni)
            {
                // Relation types for which Impostazioni returns null are neither read nor written.
                ImpostazioniRelazione? imp = p.Impostazioni(tipo);
                if (imp is null)
                    continue;
                if (selezionate is not null)
                    imp.Genera = Array.Exists(selezionate, nodo.Equals);
                if (rel.SelectSingleNode(nodo) is not XmlElement r)
                    continue;
                if (r.HasAttribute("titolo")) imp.Titolo = r.GetAttribute("titolo");
                // A missing or non-numeric NpagIn resets the first page to 1.
                imp.PrimaPagina = int.TryParse(r.GetAttribute("NpagIn"), out int np) ? np : 1;
                // A margini attribute on the relation's own node takes precedence over the one
                // shared on RELAZIONI.
                LeggiMargini(r.HasAttribute("margini") ? r.GetAttribute("margini") : rel.GetAttribute("margini"), imp);
                // Appending "||" guarantees at least three parts: "A" becomes ["A","",""], while
                // "A|B|C" gives five parts and only the first three are used.
                string[] h = (r.GetAttribute("header") + "||").Split('|');
                if (r.HasAttribute("header")) { imp.Intestazione = h[0]; imp.IntestazioneCol2 = h[1]; imp.IntestazioneOpz = h[2]; }
                string[] f = (r.GetAttribute("footer") + "||").Split('|');
                if (r.HasAttribute("footer")) { imp.PiePagina = f[0]; imp.PiePaginaCol2 = f[1]; imp.PiePaginaOpz = f[2]; }
                // Any value other than "sintetica", in any case, counts as the detailed report.
                if (tipo == TipoRelazione.RM && r.HasAttribute("tipo_relazione"))
                    imp.Dettagliata = !r.GetAttribute("tipo_relazione").Equals("sintetica", StringComparison.OrdinalIgnoreCase);
            }
        }

        // Immagini
        foreach (XmlNode n in radice.SelectNodes("Immagini/DirImmaginiList/DirImmagini")!)
            p.CartelleImmagini.Add(n.InnerText.Trim());
        // Elements are filtered with OfType, so comments or text nodes that match the path are
        // skipped.
        foreach (XmlElement n in radice.SelectNodes("Immagini/ImmaginiList/immagine")!.OfType<XmlElement>())
        {
            p.Immagini.Add(new ImmagineProgetto
            {
                Nome = n.GetAttribute("nome"),
                Percorso = n.GetAttribute("fullfilename"),
                NumerazioneAutomatica = !n.GetAttribute("autonum").Equals("False", StringComparison.OrdinalIgnoreCase),
                Titolo = T(n, "titolo"), Tipo = T(n, "tipo"), Cartella = T(n, "dir"),
                Relazione = Relazione(n), Capitolo = T(n, "capitolo"),
            });
        }
        foreach (XmlElement n in radice.SelectNodes("Allegati/allegato")!.OfType<XmlElement>())
        {
            p.Allegati.Add(new AllegatoProgetto
            {
                Nome = n.GetAttribute("nome"), Percorso = n.GetAttribute("fullfilename"), Relazione = Relazione(n),
                Titolo = T(n, "titolo"), Descrizione = T(n, "descrizione"),
            });
        }

        // dati CDS: una copia per ogni nodo con contenuto
        foreach ((string nodo, TipoStampaCds tipo) in NodiDatiCds)
        {
            // Nodes that are missing, empty or hold only text are skipped, so DatiCds only holds
            // entries that have element children.
            if (radice.SelectSingleNode("DatiCDS/" + nodo) is not XmlElement dati || !dati.HasChildNodes || !dati.ChildNodes.OfType<XmlElement>().Any())
                continue;
            // Each node is imported into its own standalone document with a UTF-8 declaration, so
            // it does not depend on the project document. Scrivi copies its children and
            // attributes back.
            XmlDocument copia = new();
            copia.AppendChild(copia.CreateXmlDeclaration("1.0", "utf-8", null));
            copia.AppendChild(copia.ImportNode(dati, deep: true));
            p.DatiCds[tipo] = copia;
        }
        if (p.DatiCds.Count > 0)
            messaggi?.Info("Dati CDS presenti nel progetto: " + string.Join(", ", p.DatiCds.Keys));

        return p;
    }

    /// <summary>
    /// Margini nel formato <c>superiore|destro|inferiore|sinistro</c>.
    /// </summary>
    private static void LeggiMargini(string valore, ImpostazioniRelazione imp)
    {
        // Fewer than four parts leaves every margin unchanged. For each of the four parts that
        // does not parse, that margin alone keeps its value.
        string[] v = valore.Split('|');
        if (v.Length < 4)
            return;
        if (Num(v[0]) is { } sup) imp.MargineSup = sup;
        if (Num(v[1]) is { } dx) imp.MargineDx = dx;
        if (Num(v[2]) is { } inf) imp.MargineInf = inf;
        if (Num(v[3]) is { } sx) imp.MargineSx = sx;
    }

    /// <summary>
    /// If cds is null, the Files/RelazioniCDS paths already in the document are left untouched. Any
    /// failure in xml.Save propagates, and then p.Krel is not replaced.
    /// </summary>
    public static void Scrivi(ProgettoKip p, string percorso, CartellaCds? cds = null)
    {
        // si parte dal documento letto (o da uno nuovo) e si scrive sopra: i nodi non gestiti da questa app restano intatti
        XmlDocument xml = p.Krel is not null ? (XmlDocument)p.Krel.Clone() : NuovoDocumento();
        // Both sources have a Progetto root: Leggi refuses files without one, and NuovoDocumento
        // creates it.
        XmlElement radice = (XmlElement)xml.SelectSingleNode("Progetto")!;
        DatiProgetto d = p.Dati;

        XmlElement infoGen = Figlio(radice, "InfoGen");
        // The assembly version is written in three parts, for example "2.1.0", with "2.0.0" used
        // when no version is available.
        infoGen.SetAttribute("rel", typeof(ArchivioKrel).Assembly.GetName().Version?.ToString(3) ?? "2.0.0");
        Testo(infoGen, "filename", percorso);
        // The text fields are written both under InfoGen and under Dati_Progetto, so that either
        // copy that Leggi reads stays current.
        Testo(infoGen, "DirPrjCDS", p.CartellaCds);
        Testo(infoGen, "descrizione", d.Descrizione);
        Testo(infoGen, "descrizione_sintetica", d.DescrizioneSintetica);
        Testo(infoGen, "nome_progettista_1", d.Progettista1);
        Testo(infoGen, "nome_progettista_2", d.Progettista2);
        Testo(infoGen, "nome_geologo", d.Geologo);
        Testo(infoGen, "nome_committente", d.Committente);

        XmlElement dp = Figlio(radice, "Dati_Progetto");
        Testo(dp, "Descrizione_sintetica", d.DescrizioneSintetica);
        Testo(dp, "Descrizione", d.Descrizione);
        Testo(dp, "Progettista1", d.Progettista1);
        Testo(dp, "Progettista2", d.Progettista2);
        Testo(dp, "Geologo", d.Geologo);
        Testo(dp, "Committente", d.Committente);
        // The short Italian date format is the one Leggi parses back with the same culture.
        Testo(dp, "data", d.Data.ToString("d", It));
        Testo(dp, "DirPrjCDS", p.CartellaCds).SetAttribute("NomeStampaCDS", p.NomeStampaCds);
        // Enums are written as invariant integer codes, which is what Enum<TE> parses when
        // reading. The descrizione attribute is written in addition to the code.
        XmlElement tipoProgetto = Testo(dp, "Progetto_Tipo", ((int)d.TipoProgetto).ToString(CultureInfo.InvariantCulture));
        tipoProgetto.SetAttribute("miglioramento", d.LimiteMiglioramento.ToString(It));
        tipoProgetto.SetAttribute("descrizione", ConvertitoreEnumDescrizione.Descrizione(d.TipoProgetto));
        Testo(dp, "Calcolo_TipoAnalisi", ((int)d.TipoAnalisi).ToString(CultureInfo.InvariantCulture))
            .SetAttribute("descrizione", ConvertitoreEnumDescrizione.Descrizione(d.TipoAnalisi));
        Testo(dp, "Progetto_SistemaSismoResistente", ((int)d.SistemaSismoresistente).ToString(CultureInfo.InvariantCulture))
            .SetAttribute("descrizione", ConvertitoreEnumDescrizione.Descrizione(d.SistemaSismoresistente));
        // The enum value indexes TipiAnteOperam directly, the inverse of the IndexOf used in
        // Leggi.
        XmlElement anteOperam = Testo(dp, "Esistente_anteoperam", TipiAnteOperam[(int)d.OrigineAnteOperam]);
        switch (d.OrigineAnteOperam)
        {
            case OrigineAnteOperam.Cds: anteOperam.SetAttribute("FileAOKipRel", d.FileAnteOperam); break;
            case OrigineAnteOperam.Meccanismi: anteOperam.SetAttribute("FileAOMecc", d.FileAnteOperam); break;
            case OrigineAnteOperam.Esterno: anteOperam.SetAttribute("FileAOExt", d.FileAnteOperam); break;
        }

        XmlElement rel = Figlio(dp, "RELAZIONI");
        // These are the codes of the relations marked to be generated, in NodiRelazioni order.
        List<string> selezionate = NodiRelazioni.Where(nr => p.Impostazioni(nr.Tipo)?.Genera == true).Select(nr => nr.Nodo).ToList();
        string[] schemaPrec = rel.GetAttribute("genera").Split('|', StringSplitOptions.RemoveEmptyEntries);
        // The attribute is rewritten only when the set changes, so a previous order such as
        // "|RM|RTI" is kept if the same two are still selected.
        if (schemaPrec.Length != selezionate.Count || schemaPrec.Except(selezionate).Any())
            rel.SetAttribute("genera", "|" + string.Join("|", selezionate));
        rel.SetAttribute("footer_gen", p.PiePaginaGenerale);
        foreach ((string nodo, TipoRelazione tipo) in NodiRelazioni)
        {
            ImpostazioniRelazione? imp = p.Impostazioni(tipo);
            if (imp is null)
                continue;
            // Figlio reuses the existing node, so attributes set elsewhere on it are kept.
            XmlElement r = Figlio(rel, nodo);
            r.SetAttribute("titolo", imp.Titolo);
            // The TC node (RCDS) gets neither a first page nor margins.
            if (tipo != TipoRelazione.RCDS)
            {
                // A first page of 1 stays empty if it was absent or empty before, which Leggi
                // reads back as 1 anyway. Any other value is written as an invariant integer.
                r.SetAttribute("NpagIn", imp.PrimaPagina == 1 && r.GetAttribute("NpagIn") == "" ? "" : imp.PrimaPagina.ToString(CultureInfo.InvariantCulture));
                // The order is top|right|bottom|left, with Italian decimal commas, for example
                // "2,5|2|2,5|2". LeggiMargini reads this back through Num.
                r.SetAttribute("margini", string.Join("|", new[] { imp.MargineSup, imp.MargineDx, imp.MargineInf, imp.MargineSx }.Select(m => m.ToString(It))));
            }
            // header/footer formato "testoCol1|testoCol2|opzioni"
            r.SetAttribute("header", $"{imp.Intestazione}|{imp.IntestazioneCol2}|{imp.IntestazioneOpz}");
            // These attributes are always written in three parts, which is the same split used in
            // Leggi.
            r.SetAttribute("footer", $"{imp.PiePagina}|{imp.PiePaginaCol2}|{imp.PiePaginaOpz}");
            if (tipo == TipoRelazione.RM)
                r.SetAttribute("tipo_relazione", imp.Dettagliata ? "dettagliata" : "sintetica");
        }

        XmlElement kr2 = Figlio(dp, "melriTor2");
        Testo(kr2, "Titolo", d.Titolo);
        Testo(kr2, "Comune", d.Comune);
        Testo(kr2, "Provincia", d.Provincia);
        Testo(kr2, "IndirizzoCommittente", d.IndirizzoCommittente);
        Testo(kr2, "IndirizzoProgettista1", d.IndirizzoProgettista1);
        Testo(kr2, "IndirizzoProgettista2", d.IndirizzoProgettista2);
        Testo(kr2, "DirettoreLavoriStrutture", d.DirettoreLavoriStrutture);
        Testo(kr2, "IndirizzoDirettoreLavoriStrutture", d.IndirizzoDirettoreLavoriStrutture);
        Testo(kr2, "OperaCaratteristiche", d.OperaCaratteristiche);
        Testo(kr2, "OperaDescrizione", d.OperaDescrizione);
        Testo(kr2, "OperaIntervento", d.OperaIntervento);
        Testo(kr2, "ModelloMuratura", d.ModelloMuratura);
        XmlElement escl = Figlio(kr2, "StampeEscluse");
        // RemoveAll also strips attributes, so the list is rebuilt entirely from p.StampeEscluse.
        escl.RemoveAll();
        foreach (string nome in p.StampeEscluse)
            escl.AppendChild(xml.CreateElement("file")).InnerText = nome;

        // cartella CDS e percorsi dei file delle stampe
        XmlElement files = Figlio(radice, "Files");
        Testo(files, "dirCDS", p.CartellaCds);
        // Each NodiFileCds node gets the path of the matching print, or an empty string when
        // cds.Trova finds none.
        if (cds is not null)
        {
            XmlElement relazioniCds = Figlio(files, "RelazioniCDS");
            foreach ((string nodo, TipoStampaCds tipo) in NodiFileCds)
                Testo(relazioniCds, nodo, cds.Trova(tipo)?.Percorso ?? "");
        }

        // Immagini
        XmlElement immagini = Figlio(radice, "Immagini");
        // The whole Immagini subtree is rebuilt, so anything previously stored under it that this
        // code does not write is dropped.
        immagini.RemoveAll();
        XmlElement dirs = (XmlElement)immagini.AppendChild(xml.CreateElement("DirImmaginiList"))!;
        foreach (string cartellaImm in p.CartelleImmagini)
            dirs.AppendChild(xml.CreateElement("DirImmagini")).InnerText = cartellaImm;
        XmlElement imgs = (XmlElement)immagini.AppendChild(xml.CreateElement("ImmaginiList"))!;
        foreach (ImmagineProgetto img in p.Immagini)
        {
            XmlElement n = (XmlElement)imgs.AppendChild(xml.CreateElement("immagine"))!;
            n.SetAttribute("nome", img.Nome);
            n.SetAttribute("fullfilename", img.Percorso);
            n.SetAttribute("autonum", img.NumerazioneAutomatica ? "True" : "False");
            // The filename child is derived from the full path and is not read back by Leggi.
            Testo(n, "filename", NomeFile(img.Percorso));
            Testo(n, "titolo", img.Titolo);
            Testo(n, "tipo", img.Tipo);
            Testo(n, "dir", img.Cartella);
            Testo(n, "capitolo", img.Capitolo);
            // The relation is stored by enum name, which the Relazione helper parses back. Null
            // becomes "", which reads back as null.
            n.SetAttribute("relazione", img.Relazione?.ToString() ?? "");
        }

        // Allegati
        XmlElement allegati = Figlio(radice, "Allegati");
        // Allegati is rebuilt the same way as Immagini.
        allegati.RemoveAll();
        foreach (AllegatoProgetto a in p.Allegati)
        {
            XmlElement n = (XmlElement)allegati.AppendChild(xml.CreateElement("allegato"))!;
            n.SetAttribute("nome", a.Nome);
            n.SetAttribute("fullfilename", a.Percorso);
            n.SetAttribute("relazione", a.Relazione?.ToString() ?? "");
            Testo(n, "titolo", a.Titolo);
            Testo(n, "descrizione", a.Descrizione);
        }

        // dati CDS: sostituiscono il contenuto del nodo corrispondente; i nodi senza dati restano intatti
        XmlElement datiCds = Figlio(radice, "DatiCDS");
        foreach ((string nodo, TipoStampaCds tipo) in NodiDatiCds)
        {
            XmlElement n = Figlio(datiCds, nodo);
            if (p.DatiCds.TryGetValue(tipo, out XmlDocument? copia) && copia.DocumentElement is not null)
            {
                // The old children and attributes are removed first, so only the copy's attributes
                // remain on the node.
                n.RemoveAll();
                foreach (XmlNode figlio in copia.DocumentElement.ChildNodes)
                    n.AppendChild(xml.ImportNode(figlio, deep: true));
                foreach (XmlAttribute attr in copia.DocumentElement.Attributes)
                    n.SetAttribute(attr.Name, attr.Value);
            }
        }

        // After the save succeeds, the saved document becomes the base for the next Scrivi.
        xml.Save(percorso);
        p.Krel = xml;
    }

    /// <summary>
    /// Documento minimo: radice Progetto con i nodi principali e i nodi di DatiCDS vuoti.
    /// </summary>
    private static XmlDocument NuovoDocumento()
    {
        // The InfoGen, Dati_Progetto, Files, Immagini and DatiCDS nodes created here are the ones
        // Scrivi later finds through Figlio, so the nodes appear in this order in a new file.
        XmlDocument xml = new();
        xml.AppendChild(xml.CreateXmlDeclaration("1.0", "utf-8", null));
        XmlNode radice = xml.AppendChild(xml.CreateElement("Progetto"))!;
        foreach (string nodo in new[] { "InfoGen", "Dati_Progetto", "Files", "XXX", "Immagini", "RELAZIONI", "DatiCDS", "PG", "REPORT", "CONFIG" })
            radice.AppendChild(xml.CreateElement(nodo));
        XmlNode datiCds = radice.SelectSingleNode("DatiCDS")!;
        // PO_ANTEOPERAM is not in NodiDatiCds, so it stays empty here.
        foreach (string nodo in new[] { "INPUT", "OUTPUT", "OUTPUT_PO", "MURATURE", "CDG", "FREQUENZE", "PO_ANTEOPERAM" })
            datiCds.AppendChild(xml.CreateElement(nodo));
        return xml;
    }

    /// <summary>
    /// Returns the trimmed text of the first match, or "" when the parent or the match is missing.
    /// </summary>
    private static string T(XmlNode? n, string xpath) => n?.SelectSingleNode(xpath)?.InnerText.Trim() ?? "";
    /// <summary>
    /// Returns "" when the node is missing or is not an element. GetAttribute also returns "" for a
    /// missing attribute.
    /// </summary>
    private static string A(XmlNode? n, string xpath, string attr) => (n?.SelectSingleNode(xpath) as XmlElement)?.GetAttribute(attr) ?? "";

    /// <summary>Ultimo segmento di un percorso, indipendentemente dal separatore.</summary>
    private static string NomeFile(string percorso)
    {
        // Both separators are checked, so "C:\img/a.png" gives "a.png". A name without a separator
        // is returned unchanged.
        int i = Math.Max(percorso.LastIndexOf('\\'), percorso.LastIndexOf('/'));
        return i < 0 ? percorso : percorso[(i + 1)..];
    }

    /// <summary>Primo valore non vuoto.</summary>
    private static string Primo(params string[] v) => v.FirstOrDefault(s => !string.IsNullOrWhiteSpace(s)) ?? "";

    /// <summary>Double con virgola o punto come separatore decimale.</summary>
    private static double? Num(string s)
        => double.TryParse((s ?? "").Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double v) ? v : null;

    /// <summary>Enum da codice numerico; il valore predefinito se il codice manca o non è valido.</summary>
    private static TE Enum<TE>(string s) where TE : struct, Enum
        => int.TryParse(s, out int v) && System.Enum.IsDefined(typeof(TE), v) ? (TE)System.Enum.ToObject(typeof(TE), v) : default;

    /// <summary>Relazione dell'immagine o dell'allegato (attributo <c>relazione</c>); null se manca.</summary>
    private static TipoRelazione? Relazione(XmlElement n)
        => System.Enum.TryParse(n.GetAttribute("relazione"), out TipoRelazione r) ? r : null;

    /// <summary>
    /// Returns the first child with that name, or appends a new empty one. Repeated calls therefore
    /// never create duplicates.
    /// </summary>
    private static XmlElement Figlio(XmlNode padre, string nome)
        => padre.SelectSingleNode(nome) as XmlElement ?? (XmlElement)padre.AppendChild(padre.OwnerDocument!.CreateElement(nome))!;

    /// <summary>
    /// Setting InnerText replaces all existing children of the element. Null is written as an empty
    /// string.
    /// </summary>
    private static XmlElement Testo(XmlNode padre, string nome, string valore)
    {
        XmlElement e = Figlio(padre, nome);
        e.InnerText = valore ?? "";
        return e;
    }
}
