using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace melriTor.Core.Cds
{
    /// <summary>
    /// Converte il testo contenuto in un file RTF in testo semplice, senza dipendere da WPF.
    /// </summary>
    public sealed class ConvertitoreRtfSemplice : IConvertitoreRtfTesto
    {
        static ConvertitoreRtfSemplice()
        {
#if !NETFRAMEWORK // net48 ha le code page native; sotto Mono il provider chiede GetCPInfoExW (Windows) per la code page 0
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
#endif
        }

        public string Converti(string fileRtf) => ConvertiTesto(File.ReadAllText(fileRtf, Encoding.Latin1));

        public static string ConvertiTesto(string rtf)
        {
            var sb = new StringBuilder(rtf.Length / 2);
            int indice = 0;
            int len = rtf.Length;

            // stack per le graffe
            var graffe = new Stack<(bool salta, int ucBase, Encoding enc)>();

            bool salta = false;
            int ucBase = 1;                  // quanti caratteri di fallback ignorare dopo \uN
            int ucSaltati = 0;
            var enc = Encoding.GetEncoding(1252);
            var bytesHex = new List<byte>();

            while (indice < len)
            {
                char ch = rtf[indice];

                // i byte \'hh consecutivi vengono accumulati e decodificati insieme con la code-page
                // in vigore; qualunque altro elemento svuota prima il buffer
                if (ch != '\\' || indice + 1 >= len || rtf[indice + 1] != '\'')
                    svuotaBytesHex(bytesHex, salta, sb, enc);

                if (ch == '{')
                {
                    graffe.Push((salta, ucBase, enc));
                    indice++;
                    continue;
                }

                if (ch == '}')
                {
                    if (graffe.Count > 0)
                    {
                        var st = graffe.Pop();
                        salta = st.salta;
                        ucBase = st.ucBase;
                        enc = st.enc;
                    }
                    indice++;
                    continue;
                }

                if (ch == '\r' || ch == '\n')
                {
                    indice++;
                    continue;          // i fine-riga RTF non sono testo
                }

                if (ch != '\\')
                {
                    if (ucSaltati > 0)
                    {
                        ucSaltati--;
                        indice++;
                        continue;
                    }
                    AggiungiChar(ch);
                    indice++;
                    continue;
                }

                // ---- legge il control word o il control symbol ----
                if (indice + 1 >= len)
                {
                    break;
                }

                char sym = rtf[indice + 1];

                if (sym == '\'')
                {
                    // \'hh — byte codificato in hex
                    if (indice + 3 < len && int.TryParse(rtf.AsSpan(indice + 2, 2), System.Globalization.NumberStyles.HexNumber, null, out int hh))
                    {
                        if (ucSaltati > 0)
                        {
                            ucSaltati--;
                        }
                        else
                        {
                            bytesHex.Add((byte)hh);
                        }
                    }

                    indice += 4; // \'hh
                    continue;
                }

                if (sym == '*')
                {
                    salta = true;
                    indice += 2;
                    continue;
                }

                if (sym == '\\' || sym == '{' || sym == '}')
                {
                    AggiungiChar(sym);
                    indice += 2;
                    continue;
                }

                if (sym == '~')
                {
                    AggiungiChar('\u00A0');
                    indice += 2;
                    continue;
                }

                if (sym == '-')
                {
                    indice += 2;
                    continue;
                }

                if (sym == '_')
                {
                    AggiungiChar('-');
                    indice += 2;
                    continue;
                }

                if (sym == '\r' || sym == '\n')
                {
                    AggiungiChar('\n');
                    indice += 2;
                    continue;
                }

                if (char.IsLetter(sym))
                {
                    int fineParola = indice + 1;

                    while (fineParola < len && char.IsLetter(rtf[fineParola]))
                        fineParola++;
                    string parola = rtf.Substring(indice + 1, fineParola - indice - 1);

                    int? param = null;
                    int p = fineParola;
                    if (p < len)
                    {
                        if (rtf[p] == '-' || char.IsDigit(rtf[p]))
                        {
                            p++;
                            while (p < len && char.IsDigit(rtf[p]))
                                p++;
                            if (int.TryParse(rtf.AsSpan(fineParola, p - fineParola), out int tmp))
                                param = tmp;
                        }
                    }

                    if (p < len && rtf[p] == ' ')
                        p++;

                    indice = p;

                    if (parola == "bin" && param != null && param.Value > 0)
                    {
                        indice += param.Value;
                        continue;
                    }

                    if (DestinazioniDaSaltare.Contains(parola))
                    {
                        salta = true;
                        continue;
                    }

                    switch (parola)
                    {
                        case "par":
                        case "row":
                        case "sect":
                        case "page": AggiungiChar('\n'); break;
                        case "line": AggiungiChar('\u000B'); break;
                        case "tab":
                        case "cell":
                        case "nestcell": AggiungiChar('\t'); break;
                        case "emdash": AggiungiChar('—'); break;
                        case "endash": AggiungiChar('–'); break;
                        case "bullet": AggiungiChar('•'); break;
                        case "lquote": AggiungiChar('‘'); break;
                        case "rquote": AggiungiChar('’'); break;
                        case "ldblquote": AggiungiChar('“'); break;
                        case "rdblquote": AggiungiChar('”'); break;
                        case "uc":
                            ucBase = param ?? 1;
                            break;
                        case "u":
                            if (param != null)
                            {
                                char u = (char)(param.Value < 0 ? param.Value + 0x10000 : param.Value);
                                AggiungiChar(u);
                                ucSaltati = ucBase;
                            }
                            break;
                        case "ansicpg":
                            if (param != null)
                            {
                                try
                                {
                                    enc = Encoding.GetEncoding(param.Value);
                                }
                                catch { }
                            }
                            break;
                    }
                    continue;
                }

                // fallback: control symbol non riconosciuto — avanza di due
                indice += 2;
                continue;

                void AggiungiChar(char ch)
                {
                    if (!salta) sb.Append(ch);
                }
            }

            void svuotaBytesHex(List<byte> bytesHex, bool salta, StringBuilder sb, Encoding enc)
            {
                if (bytesHex.Count == 0) return;
                if (!salta) sb.Append(enc.GetString(bytesHex.ToArray()));
                bytesHex.Clear();
            }

            svuotaBytesHex(bytesHex, salta, sb, enc);
            return sb.ToString();
        }

        // Destinazioni il cui contenuto viene saltato.
        private static readonly HashSet<string> DestinazioniDaSaltare = new HashSet<string>(StringComparer.Ordinal)
        {
            "fonttbl", "colortbl", "stylesheet", "info", "pict", "object", "header",
            "footer", "headerl", "headerr", "headerf", "footerl", "footerr", "footerf",
            "listtable", "listoverridetable", "rsidtbl", "generator", "xmlnstbl",
            "themedata", "colorschememapping", "datastore", "latentstyles", "pgdsctbl",
            "fldinst", "filetbl", "revtbl", "mmathPr", "nonshppict", "shpinst",
            "bkmkstart", "bkmkend", "pntext", "pntxta", "pntxtb", "listtext"
        };
    }
}
