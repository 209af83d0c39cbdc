/*
 * Maps the number in each CDSWin print file name (STAMPAn.rtf) to its print type, and gives each
 * type an Italian label. CartellaCds.Leggi looks up PerNumero with the number read from the file
 * name. A number missing from the table, such as 3, 4 or 11, sends the file to
 * StampeNonRiconosciute instead of Stampe. FileStampaCds.Descrizione gets its text from
 * Descrizione.
 */
using System.Collections.Generic;

namespace melriTor.Core.Cds
{
    /// <summary>
    /// Enumerazione delle stampe che CDSWin produce nella cartella di analisi, corrispondenza numero progressivo —> file .rtf
    /// </summary>
    public static class TipiStampaCds
    {
        /// <summary>Numero progressivo della stampa (dal nome del file <c>STAMPAn.rtf</c>) associato al tipo.</summary>
        public static readonly IReadOnlyDictionary<int, TipoStampaCds> PerNumero =
            new Dictionary<int, TipoStampaCds>
            {
                [1] = TipoStampaCds.Input,
                [2] = TipoStampaCds.Output,
                [5] = TipoStampaCds.UnioniMetalliche,
                [6] = TipoStampaCds.Murature,
                [7] = TipoStampaCds.SettiMuraturaArmata,
                [8] = TipoStampaCds.Pushover,
                [9] = TipoStampaCds.DuttilitaCA,
                [10] = TipoStampaCds.DuttilitaAcciaio,
                [16] = TipoStampaCds.PlintiPali,
                [19] = TipoStampaCds.Cdg,
                [22] = TipoStampaCds.Fuoco,
                [23] = TipoStampaCds.Tamponature,
            };

        /// <summary>
        /// Returns a fixed label for each type. Any enum value without its own case falls to the
        /// default "Non riconosciuto".
        /// </summary>
        public static string Descrizione(TipoStampaCds t)
        {
            switch (t)
            {
                case TipoStampaCds.Input: return "Tabulati di input";
                case TipoStampaCds.Output: return "Tabulati di output";
                case TipoStampaCds.UnioniMetalliche: return "Verifiche unioni metalliche";
                case TipoStampaCds.Murature: return "Verifiche murature";
                case TipoStampaCds.SettiMuraturaArmata: return "Verifiche muri a taglio / muratura armata";
                case TipoStampaCds.Pushover: return "Tabulati pushover";
                case TipoStampaCds.DuttilitaCA: return "Verifiche di duttilità c.a.";
                case TipoStampaCds.DuttilitaAcciaio: return "Verifiche di duttilità aste acciaio";
                case TipoStampaCds.PlintiPali: return "Verifiche plinti e pali (CDP)";
                case TipoStampaCds.Cdg: return "Dati CDG";
                case TipoStampaCds.Fuoco: return "Verifiche di resistenza al fuoco";
                case TipoStampaCds.Tamponature: return "Verifiche tamponature";
                // Solai and Frequenze have labels but no entry in PerNumero. CartellaCds assigns
                // them by path, from sol\STAMPA1.rtf and frequenze.rtf.
                case TipoStampaCds.Solai: return "Verifiche solai (CDF)";
                case TipoStampaCds.Frequenze: return "Frequenze";
                default: return "Non riconosciuto";
            }
        }
    }
}
