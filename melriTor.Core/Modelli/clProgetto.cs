/*
 * Project record holding folders, people, descriptions, option indices and the lists of floors,
 * materials, reports and print settings. Each label array (Anteoperam_Tipi, Calcolo_TipiAnalisi,
 * Progetto_Tipi, Progetto_SistemiSismoResistente) has its "not selected" entry at index 0, and the
 * int field next to it starts at 0. Inizializza and imposta_relazioni each reset only part of the
 * state.
 */
using System;
using System.Collections.Generic;

namespace melriTor.Core.Modelli
{
    public class clProgetto
    {
        /// <summary>
        /// Not initialised, so it holds DateTime.MinValue until set.
        /// </summary>
        public DateTime data;

        public string titolo = "";

        public string dirCDS = "";

        public string fileMelriTor_anteoperam = "";

        public string fileMeccanismi_anteoperam = "";

        public string fileMeccanismi_anteoperamTabulati = "";

        public string fileMeccanismi_anteoperamTabulatiStampa = "";

        public string fileExt_anteoperam = "";

        public string filename = "";

        public string filepath = "";

        public string DirRelazioni = "";

        public string descrizione = "";

        public string descrizione_sintetica = "";

        public string nome_progettista_1 = "";

        public string nome_progettista_2 = "";

        public string nome_committente = "";

        public string nome_geologo = "";

        public string opera_caratteristiche = "";

        public string opera_descrizione = "";

        public string opera_intervento = "";

        /// <summary>
        /// Four string values, all starting as "0".
        /// </summary>
        public string[] AO_Is = new string[4] { "0", "0", "0", "0" };

        public List<clImg> Immagini = new List<clImg>();

        public List<string> DirImmaginiList = new List<string>();

        public string[] Anteoperam_Tipi = new string[4]
        {
            "ignora",
            "cds",
            "meccanismi",
            "ext"
        };

        public string[] Calcolo_TipiAnalisi = new string[7]
        {
            "nessuna analisi selezionata",
            "statica",
            "dinamica",
            "statica nodale",
            "dinamica nodale",
            "pushover",
            "dinamica non lineare"
        };

        public int Anteoperam_Tipo;

        public int Calcolo_TipoAnalisi;

        public string[] Progetto_Tipi = new string[7]
        {
            "tipo progetto non selez.",
            "nuova costruzione",
            "verifica esistente",
            "adeguamento sismico",
            "miglioramento sismico",
            "calcolo non sismico",
            "intervento locale"
        };

        public int Progetto_Tipo;

        /// <summary>
        /// Default limit 0.6, stored as a double.
        /// </summary>
        public double Progetto_LimiteMiglioramento = 0.6;

        public string[] Progetto_SistemiSismoResistente = new string[9]
        {
            "non indicato",
            "c.a.",
            "muratura",
            "acciaio",
            "legno",
            "misto c.a.-muratura",
            "misto c.a.-acciaio",
            "isolato",
            "altro"
        };

        public int Progetto_SistemaSismoResistente;

        /// <summary>
        /// Two-element arrays whose entries are null until assigned.
        /// </summary>
        public string[] Vulnerabilita_AO = new string[2];

        public string[] Vulnerabilita_PO = new string[2];

        public string ModelloMuratura = "";

        public List<clPiano> Piani = new List<clPiano>();

        public List<clMateriale> Materiali = new List<clMateriale>();

        public List<clRelazione> Relazioni = new List<clRelazione>();

        public List<clStampaSetting> StampaSettings = new List<clStampaSetting>();

        public clControlli Controlli = new clControlli();

        /// <summary>
        /// Empties materials, floors and images, then leaves StampaSettings with exactly one
        /// default clStampaSetting. Relazioni, DirImmaginiList and Controlli are not touched.
        /// </summary>
        public void Inizializza()
        {
            Materiali.Clear();
            Piani.Clear();
            Immagini.Clear();
            StampaSettings.Clear();
            StampaSettings.Add(new clStampaSetting());
        }

        /// <summary>
        /// Replaces whatever is in Relazioni with three fixed reports: RTI numbered 1, RM numbered
        /// 2 and "102" numbered 3. Each is built with clRelazione defaults apart from title, type
        /// and number.
        /// </summary>
        public void imposta_relazioni()
        {
            clRelazione rti = new clRelazione();
            rti.titolo = "RELAZIONE TECNICA ILLUSTRATIVA";
            rti.numero = 1;
            rti.tipo = "RTI";
            clRelazione rm = new clRelazione();
            rm.titolo = "RELAZIONE SUI MATERIALI";
            rm.tipo = "RM";
            rm.numero = 2;
            clRelazione r102 = new clRelazione();
            r102.titolo = "RELAZIONE 10.2";
            r102.tipo = "102";
            r102.numero = 3;
            // Clear runs before AddRange, so calling this twice still leaves three reports, not
            // six.
            Relazioni.Clear();
            Relazioni.AddRange(new[] { rti, rm, r102 });
        }
    }
}
