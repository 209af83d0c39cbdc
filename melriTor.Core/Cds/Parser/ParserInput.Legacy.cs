/*
 * Turns the tab-separated text of a CDS input print into an XML document with root INPUT. The root
 * holds one tabella element per section described in a separate dictionary file, plus dato nodes
 * for single values. For each section the dictionary gives the title to find, the kind (dati,
 * stati, elenco or other), and dato entries keyed by label that name the target fields. Matched
 * values are also written by reflection into DatiGenerali, into its per-state arrays, or into new
 * objects added to project lists. UltimoPG points to the document before anything is added. If the
 * dictionary cannot be loaded, the code warns and returns only the bare root.
 */
using System.Xml;
using melriTor.Core.Cds.Parser.Legacy;
using melriTor.Core.Modelli;

namespace melriTor.Core.Cds.Parser;

public sealed partial class ParserInput
{
    /// <summary>
    /// file_carica_dati_input_daCDS: legge le sezioni dello stampato indicate nel dizionario fileXML_Dati
    /// (per titolo) e per ciascuna i dati (per etichetta) nei campi indicati.
    /// </summary>
    private XmlDocument LeggiLegacy(string testo)
    {
        var xDoc = new XmlDocument();
        xDoc.AppendChild(xDoc.CreateXmlDeclaration("1.0", "utf-8", null));
        var xRoot = xDoc.CreateElement("INPUT");
        xDoc.AppendChild(xRoot);
        xRoot.SetAttribute("file", fileCDSxml_Input);
        UltimoPG = xDoc;

        var xDati = new XmlDocument();

        try
        {
            xDati.Load(fileXML_Dati);
        }
        catch (Exception ex)
        {
            LegacyMessageBox.Show("Impossibile leggere il file dei dati " + fileXML_Dati + ".\n" + ex.Message, "warning XMLDati");
            return xDoc;
        }

        var righe = testo.Split('\n');

        foreach (XmlElement xSez in xDati.SelectNodes("//sezione")!)
        {
            var strTitolo = xSez.GetAttribute("titolo");
            var strTipo = xSez.GetAttribute("tipo");
            // Each line is passed through func_Array_to_string on its tab-separated cells and
            // compared with the title, ignoring case. Only the first matching line is used, and a
            // section whose title is missing is skipped.
            var i = Array.FindIndex(righe, r => string.Equals(func_Array_to_string(r.Split('\t')), strTitolo, StringComparison.OrdinalIgnoreCase));

            if (i < 0)
                continue;

            // righe della tabella (celle chiuse da tab) che seguono il titolo, saltate le righe vuote
            var tabella = new List<string[]>();

            // Only lines containing a tab count as rows, and the last cell is dropped because it
            // is whatever follows the final tab. For example, "a\tb\t" gives cells a and b. Blank
            // lines before the rows are skipped. A blank line after the rows, or any non-blank
            // line without a tab, ends the table.
            for (i++; i < righe.Length; i++)
            {
                var celle = righe[i].Split('\t');

                if (celle.Length > 1)
                    tabella.Add(celle.Take(celle.Length - 1).Select(c => c.Trim()).ToArray());
                else if (tabella.Count > 0 || righe[i].Trim() != "")
                    break;
            }

            if (tabella.Count == 0)
                continue;

            var xDatiSez = xSez.SelectNodes("dato")!.Cast<XmlElement>().ToList();
            // Dictionary entries are matched to labels ignoring case, and the first match wins.
            // Cella returns "" for a column beyond the end of a short row.
            XmlElement? Dato(string etichetta) => xDatiSez.FirstOrDefault(x => string.Equals(x.GetAttribute("etichetta"), etichetta, StringComparison.OrdinalIgnoreCase));
            string Cella(string[] riga, int j) => j < riga.Length ? riga[j] : "";

            var xTabella = xDoc.CreateElement("tabella");
            xTabella.SetAttribute("nome", xSez.GetAttribute("tabella"));
            xTabella.SetAttribute("titolo", strTitolo);

            // A "dati" section is a list of label and value pairs. The first cell is the label and
            // the second is the value. Labels missing from the dictionary are dropped.
            if (strTipo == "dati")
            {
                xTabella_add_row(xTabella, ref xDoc, new[] { "Dato", "Valore" });

                foreach (var riga in tabella)
                {
                    var xD = Dato(riga[0]);

                    if (xD == null)
                        continue;

                    var strNome = xD.GetAttribute("nome");
                    var strValore = Cella(riga, 1);
                    // Sets the public field of DatiGenerali named by the entry to the raw string,
                    // if such a field exists.
                    typeof(clDatiGenerali).GetField(strNome)?.SetValue(DatiGenerali, strValore);
                    func_crea_nodo_xml(xDoc, xRoot, "dato", "1", strNome, xD.GetAttribute("descrizione"), strValore);
                    xTabella_add_row(xTabella, ref xDoc, new[] { xD.GetAttribute("descrizione"), strValore });
                }
            }
            else
            {
                // prima riga: intestazioni; si tengono le colonne presenti nel dizionario
                var colonne = tabella[0].Select(Dato).ToArray();
                // indici keeps the positions of header cells known to the dictionary. Only those
                // columns reach the output table and the created objects.
                var indici = Enumerable.Range(0, colonne.Length).Where(j => colonne[j] != null).ToArray();
                xTabella_add_row(xTabella, ref xDoc, indici.Select(j => colonne[j]!.GetAttribute("etichetta")).ToArray());

                // chiavi lists the state keys. k is the position of the row's first cell in that
                // list, or -1 if it is absent.
                var chiavi = xSez.GetAttribute("chiavi").Split('|');
                System.Collections.IList? lista = xSez.GetAttribute("elenco") switch
                {
                    "Piani" => Progetto.Piani,
                    "Materiali" => Materiali,
                    "ArchivioLegnoCDS" => ArchivioLegnoCDS,
                    "MaterialiMuratura" => MaterialiMuratura,
                    _ => null
                };

                foreach (var riga in tabella.Skip(1))
                {
                    xTabella_add_row(xTabella, ref xDoc, indici.Select(j => Cella(riga, j)).ToArray());

                    var k = Array.IndexOf(chiavi, riga[0]);
                    // For an "elenco" section with a known list, each row creates a fresh instance
                    // of the list's element type, taken from the generic argument of the list's
                    // type.
                    var oggetto = strTipo == "elenco" && lista != null ? Activator.CreateInstance(lista.GetType().GetGenericArguments()[0]) : null;

                    foreach (var j in indici)
                    {
                        var strNome = colonne[j]!.GetAttribute("nome");
                        var strValore = Cella(riga, j);

                        // In a "stati" section, a field holding a string array receives the value
                        // at index k. A dato node named field_key is also added.
                        if (strTipo == "stati" && k >= 0 && strNome != "" && typeof(clDatiGenerali).GetField(strNome)?.GetValue(DatiGenerali) is string[] arr)
                        {
                            arr[k] = strValore;
                            func_crea_nodo_xml(xDoc, xRoot, "dato", "1", strNome + "_" + chiavi[k], colonne[j]!.GetAttribute("descrizione") + " (" + chiavi[k] + ")", strValore);
                        }

                        var campo = strNome == "" ? null : oggetto?.GetType().GetField(strNome);

                        // The value is converted by field type. An int field gets the result of
                        // func_converti_string_to_db cast to int, which truncates; a double field
                        // gets that number unchanged; any other field gets the raw string.
                        if (campo != null)
                            campo.SetValue(oggetto, campo.FieldType == typeof(int) ? (int)func_converti_string_to_db(strValore)
                                : campo.FieldType == typeof(double) ? func_converti_string_to_db(strValore) : (object)strValore);
                    }

                    if (oggetto != null)
                        lista!.Add(oggetto);
                }
            }

            xRoot.AppendChild(xTabella);
            // After the table is attached to the root, it is passed to
            // func_xml_carica_tabella_FileAux, and then UI_PG1_compila is called with the
            // section's table name.
            func_xml_carica_tabella_FileAux(xTabella);
            UI_PG1_compila(xSez.GetAttribute("tabella"));
        }

        return xDoc;
    }
}
