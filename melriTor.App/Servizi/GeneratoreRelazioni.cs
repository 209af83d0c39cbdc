using System.Xml;
using melriTor.Core.Progetto;
using melriTor.Report;
using melriTor.Report.Docx;

namespace melriTor.App.Servizi;

/// <summary>
/// Genera le relazioni spuntate del progetto: compila il modello XML della relazione con i dati del progetto
/// (tabelle dei dati CDS, immagini, allegati), lo conserva nella cartella di uscita e lo stampa in .docx o .pdf.
/// </summary>
public sealed class GeneratoreRelazioni(StatoApp stato)
{
    /// <summary>Cartella "melriTor" sotto la cartella CDS, altrimenti sotto quella del .krel, altrimenti nei Documenti.</summary>
    public string CartellaUscita
    {
        // This is recomputed on every read, so it always follows the current CDS folder and
        // project path.
        get
        {
            var p = stato.Progetto;
            // An unsaved project has an empty Percorso, so without a CDS folder the output falls
            // back to Documents.
            var baseDir = stato.Cds?.Percorso
                          ?? (p.Percorso.Length > 0 ? Path.GetDirectoryName(Path.GetFullPath(p.Percorso))!
                              : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
            return Path.Combine(baseDir, "melriTor");
        }
    }

    /// <summary>Genera le relazioni con <c>Genera</c> attivo; restituisce i file scritti.</summary>
    public List<string> GeneraSelezionate(FormatoUscita formato)
    {
        // Any format other than Pdf produces .docx.
        IRendererRelazione renderer = formato == FormatoUscita.Pdf ? new RendererPdf() : new RendererDocx();
        var scritti = new List<string>();
        foreach (var imp in stato.Progetto.Relazioni.Where(r => r.Genera))
        {
            // A failure on one report is logged and the loop moves on to the next report.
            try
            {
                var fileXml = Compila(imp);
                var doc = LettoreXmlRelazione.Leggi(fileXml, stato.Messaggi);
                // The file is named after the report type, so each run overwrites the previous
                // output of that type.
                var file = Path.Combine(CartellaUscita, imp.Tipo + (formato == FormatoUscita.Pdf ? ".pdf" : ".docx"));
                renderer.Genera(doc, file, Opzioni(imp), stato.Messaggi);
                scritti.Add(file);
                stato.Messaggi.Info("Relazione generata: " + file, imp.Tipo.ToString());
            }
            catch (Exception ex)
            {
                stato.Messaggi.Errore($"Relazione {imp.Tipo} non generata: {ex.Message}", "", imp.Tipo.ToString());
            }
        }
        return scritti;
    }

    public OpzioniRendering Opzioni(ImpostazioniRelazione imp) =>
        new() { Risorse = stato.Risorse, Impostazioni = imp, Variabili = CreaVariabili() };

    /// <summary>Variabili %%nome%%: dati del progetto per nome di proprietà (le enum con la loro descrizione)
    /// e coppie nome/valore dei dati CDS.</summary>
    public Variabili CreaVariabili()
    {
        var p = stato.Progetto;
        var v = new Variabili
        {
            ["descrizione_sintetica_progetto"] = p.Dati.DescrizioneSintetica,
            ["pie_pagina_generale"] = p.PiePaginaGenerale,
        };
        foreach (var prop in typeof(DatiProgetto).GetProperties())
        {
            var valore = prop.GetValue(p.Dati);
            // Dates become dd/MM/yyyy and enums their description. Other values use Italian
            // formatting, so 3.5 becomes "3,5".
            v[prop.Name] = valore switch
            {
                Enum e => ConvertitoreEnumDescrizione.Descrizione(e),
                DateTime d => d.ToString("dd/MM/yyyy"),
                _ => Convert.ToString(valore, System.Globalization.CultureInfo.GetCultureInfo("it-IT")),
            };
        }
        // CDS pairs are written after the project properties, so a CDS name equal to a property
        // name replaces its value.
        foreach (var dati in stato.DatiCds.Values)
            foreach (var n in dati.SelectNodes("//*[@nome and @valore]")!.OfType<XmlElement>())
                v[n.GetAttribute("nome")] = n.GetAttribute("valore");
        return v;
    }

    /// <summary>Compila il modello della relazione e lo salva nella cartella di uscita; restituisce il file XML.</summary>
    public string Compila(ImpostazioniRelazione imp)
    {
        var xml = new XmlDocument();
        // The template variant comes from Dettagliata. rmSintetica is its negation.
        xml.Load(Path.Combine(stato.Risorse.CartellaXml, CatalogoTemplate.NomeFile(imp.Tipo, rmSintetica: !imp.Dettagliata)));
        var radice = xml.DocumentElement!;
        // An empty Titolo keeps the template's own title.
        if (imp.Titolo.Length > 0 && radice.SelectSingleNode("titolo") is XmlElement titolo)
            titolo.InnerText = imp.Titolo;

        // tabelle senza righe: compilate dalla tabella omonima dei dati CDS
        foreach (var tab in radice.SelectNodes("//tabella[@nome and not(tr)]")!.OfType<XmlElement>())
        {
            // The first CDS document holding a table with the same name supplies the rows. With no
            // match the table stays without rows.
            var dati = stato.DatiCds.Values
                .Select(d => d.SelectSingleNode($"//tabella[@nome='{tab.GetAttribute("nome")}']"))
                .FirstOrDefault(t => t is not null);
            foreach (XmlNode tr in dati?.SelectNodes("tr")!.OfType<XmlNode>() ?? [])
                tab.AppendChild(xml.ImportNode(tr, true));
        }

        // immagini della relazione: nel capitolo indicato, altrimenti in fondo
        foreach (var img in stato.Progetto.Immagini.Where(i => i.Relazione == imp.Tipo))
        {
            // Images match a chapter by its nome attribute or by its trimmed title. An empty
            // Capitolo never matches, so the image is appended at the end of the root.
            var capitolo = radice.SelectNodes("//capitolo")!.OfType<XmlElement>().FirstOrDefault(c => img.Capitolo.Length > 0
                && (c.GetAttribute("nome") == img.Capitolo || c.SelectSingleNode("titolo")?.InnerText.Trim() == img.Capitolo));
            var e = (XmlElement)(capitolo ?? radice).AppendChild(xml.CreateElement("immagine"))!;
            e.SetAttribute("fullfilename", img.Percorso);
            e.SetAttribute("titolo", img.Titolo);
        }

        // allegati della relazione
        var allegati = stato.Progetto.Allegati.Where(a => a.Relazione == imp.Tipo).ToList();
        // The ALLEGATI element is added only when the report has attachments.
        if (allegati.Count > 0)
        {
            var elenco = radice.AppendChild(xml.CreateElement("ALLEGATI"))!;
            foreach (var a in allegati)
            {
                var e = (XmlElement)elenco.AppendChild(xml.CreateElement("allegato"))!;
                e.SetAttribute("nome", a.Nome);
                e.SetAttribute("titolo", a.Titolo);
                e.SetAttribute("file", a.Percorso);
            }
        }

        // The folder is created here because this is the first write into it. GeneraSelezionate
        // then writes the rendered file beside the XML.
        Directory.CreateDirectory(CartellaUscita);
        var file = Path.Combine(CartellaUscita, imp.Tipo + ".xml");
        xml.Save(file);
        return file;
    }
}
