/*
 * Shows one report type. A property grid holds its print settings, and a list holds each variable
 * used by the template together with its current value. Collega must precede Aggiorna. Changing a
 * setting marks the project modified and rebuilds the list. The preview button compiles the
 * template, writes an HTML file to the output folder and opens it. Read and preview failures are
 * added as errors to the message list rather than thrown.
 */
using System;
using System.IO;
using System.Windows.Forms;
using melriTor.App.Servizi;
using melriTor.Core.Progetto;
using melriTor.Report;

namespace melriTor.App.Viste;

/// <summary>
/// Vista di una relazione: impostazioni di stampa, variabili usate dal modello con il loro valore
/// e anteprima HTML del modello compilato.
/// </summary>
public partial class UcRelazione : UserControl, IVista
{
    private readonly TipoRelazione _tipo;
    private StatoApp? _stato;

    public UcRelazione(TipoRelazione tipo)
    {
        _tipo = tipo;
        InitializeComponent();
        lblTitolo.Text = "Relazione " + tipo;
    }

    public void Collega(StatoApp stato) => _stato = stato;

    public void Aggiorna()
    {
        if (_stato == null) return;
        var imp = _stato.Progetto.Impostazioni(_tipo);
        pgImpostazioni.SelectedObject = imp;
        lvVariabili.BeginUpdate();
        lvVariabili.Items.Clear();
        try
        {
            // The template file depends on the type and on the Dettagliata flag. A null settings
            // object selects the detailed template, because null == false evaluates to false, so
            // rmSintetica is false.
            var modello = Path.Combine(_stato.Risorse.CartellaXml, CatalogoTemplate.NomeFile(_tipo, rmSintetica: imp?.Dettagliata == false));
            var variabili = new GeneratoreRelazioni(_stato).CreaVariabili();
            foreach (string nome in Variabili.UsateIn(LettoreXmlRelazione.Leggi(modello)))
            {
                var item = new ListViewItem(nome);
                item.SubItems.Add(variabili[nome] ?? "(non valorizzata)");
                // A variable with no value shows the placeholder text and is coloured dark orange.
                if (variabili[nome] is null) item.ForeColor = System.Drawing.Color.DarkOrange;
                lvVariabili.Items.Add(item);
            }
        }
        catch (Exception ex)
        {
            _stato.Messaggi.Errore("Modello della relazione non leggibile: " + ex.Message, "", _tipo.ToString());
        }
        // This runs after the catch as well, so the list is released from BeginUpdate even when
        // the template cannot be read.
        lvVariabili.EndUpdate();
    }

    private void pgImpostazioni_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
    {
        _stato!.SegnaModificato();
        // Aggiorna runs again so the variable list reflects the edited settings, which may choose
        // a different template.
        Aggiorna();
    }

    /// <summary>Anteprima HTML del modello compilato, aperta nel browser di sistema.</summary>
    private void btnAnteprima_Click(object sender, EventArgs e)
    {
        // If there is no state or no settings for this type, there is nothing to preview.
        if (_stato?.Progetto.Impostazioni(_tipo) is not { } imp) return;
        try
        {
            var gen = new GeneratoreRelazioni(_stato);
            var doc = LettoreXmlRelazione.Leggi(gen.Compila(imp), _stato.Messaggi);
            // The file is named after the report type, so each preview overwrites the previous one
            // for that type.
            var file = Path.Combine(gen.CartellaUscita, _tipo + "_anteprima.html");
            File.WriteAllText(file, AnteprimaHtml.Genera(doc, gen.Opzioni(imp)));
            Desktop.Apri(file);
        }
        catch (Exception ex)
        {
            _stato.Messaggi.Errore("Anteprima non riuscita: " + ex.Message, "", _tipo.ToString());
        }
    }
}
