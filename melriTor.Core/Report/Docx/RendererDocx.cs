/*
 * Turns a report's XML source file into a Word document. It reads the file text, substitutes the
 * variables from the rendering options, parses the result as XML, builds print options from the
 * report settings, and passes both to StampaRelazione1x. Names of variables left without a value
 * are gathered and reported as one warning after printing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml;
using melriTor.Core.Diagnostica;
using melriTor.Report.Modello;

namespace melriTor.Report.Docx;

/// <summary>
/// Adattatore di <see cref="IRendererRelazione"/> che produce il documento Word partendo
/// dall'XML della relazione. Le variabili sono risolte prima del caricamento dell'XML.
/// </summary>
public sealed class RendererDocx : IRendererRelazione
{
    public FormatoUscita Formato => FormatoUscita.Docx;

    public void Genera(DocumentoRelazione documento, string fileUscita, OpzioniRendering opzioni, ElencoMessaggi messaggi)
    {
        if (string.IsNullOrEmpty(documento.FileOrigine) || !File.Exists(documento.FileOrigine))
        {
            throw new FileNotFoundException("XML della relazione non disponibile", documento.FileOrigine);
        }
        var testo = File.ReadAllText(documento.FileOrigine);
        var variabili = new Variabili();
        foreach (var (chiave, valore) in opzioni.Variabili.Valori)
        {
            // Values are HTML-encoded so that characters such as < or & cannot break the XML parse
            // after substitution; a null value becomes an empty string.
            variabili[chiave] = WebUtility.HtmlEncode(valore ?? "");
        }
        // The set is sorted and case-insensitive, so each missing name is listed once, in order,
        // whatever its case.
        var nonValorizzate = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
        testo = variabili.Applica(testo, nonValorizzate);
        var doc = new XmlDocument();
        doc.LoadXml(testo);

        var imp = opzioni.Impostazioni;
        var opz = new OpzioniStampa1x
        {
            NomeRelazione = imp?.Tipo.ToString() ?? doc.DocumentElement?.Name ?? "",
            CartellaInstallazione = opzioni.Risorse.CartellaBase,
            PiePaginaGenerale = opzioni.Variabili["pie_pagina_generale"] ?? "",
            DescrizioneSintetica = opzioni.Variabili["descrizione_sintetica_progetto"] ?? "",
        };
        opz.CartelleFileExt.Add(opzioni.Risorse.CartellaFileExt);
        if (imp is not null)
        {
            opz.AttributiRelazione = new Dictionary<string, string>
            {
                ["titolo"] = imp.Titolo,
                ["margini"] = $"{imp.MargineSup}|{imp.MargineDx}|{imp.MargineInf}|{imp.MargineSx}".Replace(',', '.'),
                ["header"] = $"{imp.Intestazione}|{imp.IntestazioneCol2}|{imp.IntestazioneOpz}",
                ["footer"] = $"{imp.PiePagina}|{imp.PiePaginaCol2}|{imp.PiePaginaOpz}",
            };
        }
        var r = new StampaRelazione1x(opz, messaggi);
        r.Stampa(doc, fileUscita);
        // The warning is raised only after the document has been written, and it names the output
        // file.
        if (nonValorizzate.Count > 0)
        {
            messaggi.Avviso($"Variabili non valorizzate: {string.Join(", ", nonValorizzate)}", "", Path.GetFileName(fileUscita));
        }
    }
}
