/*
 * Reads an ASCII DXF file into an in-memory drawing of lines, polylines, circles, arcs and texts
 * with their layers, then renders that drawing as one SVG string. LettoreDxf.Leggi splits the file
 * into code/value pairs grouped into records opened by group code 0. It tracks the current
 * SECTION, collects LAYER table entries and builds entity objects from the ENTITIES section.
 * EsportaSvg.Genera drops entities on excluded or hidden layers and measures the extent of what
 * remains. It then derives one scale that fits the pixel width and caps the height, and appends an
 * SVG element for each entity type it draws, flipping Y.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace melriTor.Dxf;

public readonly record struct Punto2D(double X, double Y);

/// <summary>
/// Axis-aligned bounding box that starts inverted, so the first Includi sets all four bounds at
/// once.
/// </summary>
public sealed class Estensione
{
    public double MinX { get; private set; } = double.MaxValue;
    public double MinY { get; private set; } = double.MaxValue;
    public double MaxX { get; private set; } = double.MinValue;
    public double MaxY { get; private set; } = double.MinValue;

    /// <summary>
    /// Before any Includi, MinX is double.MaxValue and MaxX is double.MinValue, so Valida is false
    /// and both sizes read as 0.
    /// </summary>
    public bool Valida => MinX <= MaxX && MinY <= MaxY;
    public double Larghezza => Valida ? MaxX - MinX : 0;
    public double Altezza => Valida ? MaxY - MinY : 0;

    public void Includi(Punto2D p)
    {
        if (p.X < MinX) MinX = p.X;
        if (p.Y < MinY) MinY = p.Y;
        if (p.X > MaxX) MaxX = p.X;
        if (p.Y > MaxY) MaxY = p.Y;
    }
}

/// <summary>
/// Aci is the AutoCAD Color Index from group 62; Rgb is the true color from group 420. Record
/// equality compares both, so a color with Aci 256 plus an Rgb is not equal to DaLayer.
/// </summary>
public readonly record struct ColoreDxf(int Aci, int? Rgb = null)
{
    /// <summary>
    /// ACI 256 means BYLAYER: the entity takes its layer's color.
    /// </summary>
    public static readonly ColoreDxf DaLayer = new(256);
}

public abstract class EntitaDxf
{
    public string Layer { get; set; } = "0";
    public ColoreDxf Colore { get; set; } = ColoreDxf.DaLayer;
    public string TipoLinea { get; set; } = "";

    public abstract void Estendi(Estensione e);
}

public sealed class LineaDxf : EntitaDxf
{
    public Punto2D P1 { get; set; }
    public Punto2D P2 { get; set; }

    public override void Estendi(Estensione e)
    {
        e.Includi(P1); e.Includi(P2);
    }
}

public sealed class PolilineaDxf : EntitaDxf
{
    public List<Punto2D> Vertici { get; } = new();
    /// <summary>
    /// Parallel to Vertici: Bulge[i] bends the segment from vertex i to the next one.
    /// </summary>
    public List<double> Bulge { get; } = new();
    public bool Chiusa { get; set; }

    public override void Estendi(Estensione e)
    {
        foreach (var v in Vertici) e.Includi(v);
    }
}

public sealed class CerchioDxf : EntitaDxf
{
    public Punto2D Centro { get; set; }
    public double Raggio { get; set; }

    public override void Estendi(Estensione e)
    {
        e.Includi(new Punto2D(Centro.X - Raggio, Centro.Y - Raggio));
        e.Includi(new Punto2D(Centro.X + Raggio, Centro.Y + Raggio));
    }
}

public sealed class ArcoDxf : EntitaDxf
{
    public Punto2D Centro { get; set; }
    public double Raggio { get; set; }
    public double AngoloIniziale { get; set; }
    public double AngoloFinale { get; set; }

    /// <summary>
    /// Uses the full circle's square whatever the angles, so the extent can be larger than the
    /// drawn arc.
    /// </summary>
    public override void Estendi(Estensione e)
    {
        e.Includi(new Punto2D(Centro.X - Raggio, Centro.Y - Raggio));
        e.Includi(new Punto2D(Centro.X + Raggio, Centro.Y + Raggio));
    }
}

public sealed class TestoDxf : EntitaDxf
{
    public string Testo { get; set; } = "";
    public Punto2D Posizione { get; set; }
    public double Altezza { get; set; }
    public double Rotazione { get; set; }

    /// <summary>
    /// Only the insertion point counts; the glyphs' own size is not added to the extent.
    /// </summary>
    public override void Estendi(Estensione e) => e.Includi(Posizione);
}

public sealed class LayerDxf
{
    public string Nome { get; set; } = "";
    public ColoreDxf Colore { get; set; } = new(7);
    public bool Visibile { get; set; } = true;
}

public sealed class DisegnoDxf
{
    /// <summary>
    /// Layer names match case-insensitively; a duplicate name replaces the earlier entry.
    /// </summary>
    public Dictionary<string, LayerDxf> Layer { get; } = new(StringComparer.OrdinalIgnoreCase);
    public List<EntitaDxf> Entita { get; } = new();
    public string FileOrigine { get; set; } = "";
    /// <summary>
    /// Covers every entity, including those on hidden layers, unlike the filtered extent computed
    /// in EsportaSvg.Genera.
    /// </summary>
    public Estensione CalcolaEstensione()
    {
        var e = new Estensione();
        foreach (var ent in Entita) ent.Estendi(e);
        return e;
    }
}

public sealed class OpzioniImmagineDxf
{
    public int LarghezzaPixel { get; set; } = 650;
    public int AltezzaMassimaPixel { get; set; } = 950;
    public double Margine { get; set; } = 10;
    public bool BiancoNero { get; set; } = true;
    public string[] LayerEsclusi { get; set; } = Array.Empty<string>();
}

public static class LettoreDxf
{
    public static DisegnoDxf Leggi(string fileDxf)
    {
        if (!File.Exists(fileDxf))
            throw new FileNotFoundException("DXF non trovato", fileDxf);

        var d = new DisegnoDxf
        {
            FileOrigine = fileDxf
        };

        var sezione = "";
        // Current old-style POLYLINE; later VERTEX records append to it until SEQEND clears it.
        PolilineaDxf? polilinea = null;
        // prima di AutoCAD 2007 (AC1021) il DXF è scritto nella code page di $DWGCODEPAGE (ANSI_1252), poi in UTF-8
        var righe = File.ReadAllLines(fileDxf);
        // Returns the value two lines after the first line equal to the name, skipping its
        // group-code line. For example "$ACADVER", " 1", "AC1015" gives "AC1015". It returns ""
        // when the name is absent.
        string Variabile(string nome) => righe.SkipWhile(l => l.Trim() != nome).Skip(2).FirstOrDefault()?.Trim() ?? "";
        var versione = Variabile("$ACADVER");
        // Ordinal comparison works because versions are "AC" plus four digits. A value such as
        // "ANSI_1252" becomes code page 1252, and an unparsable value falls back to 1252.
        if (versione.Length > 0 && string.CompareOrdinal(versione, "AC1021") < 0)
            righe = File.ReadAllLines(fileDxf, Encoding.GetEncoding(int.TryParse(Variabile("$DWGCODEPAGE").Replace("ANSI_", ""), out var cp) ? cp : 1252));
        foreach (var r in Record(righe))
        {
            var tipo = r[0].Valore.Trim();
            if (tipo == "SECTION")
            {
                sezione = Cerca(r, 2)?.Trim() ?? "";
                continue;
            }
            if (tipo == "ENDSEC")
            {
                sezione = "";
                continue;
            }

            if (sezione == "TABLES" && tipo == "LAYER")
            {
                // A negative group 62 marks the layer as off: the sign becomes Visibile and the
                // absolute value the color. A missing 62 gives 7.
                var colore = (int)Num(r, 62, 7);
                var nome = Cerca(r, 2)?.Trim() ?? "";
                d.Layer[nome] = new LayerDxf { Nome = nome, Colore = new ColoreDxf(Math.Abs(colore)), Visibile = colore >= 0 };
                continue;
            }
            if (sezione != "ENTITIES")
                continue;

            EntitaDxf? ent = null;
            switch (tipo)
            {
                case "LINE":
                    ent = new LineaDxf { P1 = Punto(r, 10), P2 = Punto(r, 11) };
                    break;

                case "LWPOLYLINE":
                    // Bit 1 of group 70 flags a closed polyline.
                    var lw = new PolilineaDxf { Chiusa = ((int)Num(r, 70) & 1) != 0 };
                    // Each 10 opens a new vertex with Y 0 and bulge 0. The following 20 and 42
                    // overwrite the last vertex; either code before the first 10 is ignored.
                    foreach (var (codice, valore) in r)
                    {
                        if (codice == 10)
                        {
                            lw.Vertici.Add(new Punto2D(Num(valore), 0));
                            lw.Bulge.Add(0);
                        }
                        else if (codice == 20 && lw.Vertici.Count > 0)
                            lw.Vertici[lw.Vertici.Count - 1] = lw.Vertici[lw.Vertici.Count - 1] with { Y = Num(valore) };
                        else if (codice == 42 && lw.Bulge.Count > 0)
                            lw.Bulge[lw.Bulge.Count - 1] = Num(valore);
                    }
                    ent = lw;
                    break;

                case "POLYLINE":
                    // The polyline is added to the drawing at once, still empty; VERTEX records
                    // fill it later through the shared reference.
                    ent = polilinea = new PolilineaDxf { Chiusa = ((int)Num(r, 70) & 1) != 0 };
                    break;

                case "VERTEX":
                    // A VERTEX outside a POLYLINE is ignored. VERTEX records leave ent null, so
                    // they never become entities of their own.
                    polilinea?.Vertici.Add(Punto(r, 10));
                    polilinea?.Bulge.Add(Num(r, 42));
                    break;

                case "SEQEND":
                    polilinea = null;
                    break;

                case "CIRCLE":
                    ent = new CerchioDxf { Centro = Punto(r, 10), Raggio = Num(r, 40) };
                    break;

                case "ARC":
                    ent = new ArcoDxf { Centro = Punto(r, 10), Raggio = Num(r, 40), AngoloIniziale = Num(r, 50), AngoloFinale = Num(r, 51) };
                    break;

                case "TEXT":
                case "MTEXT":
                    // MTEXT lunghi: i pezzi 3 precedono l'ultimo pezzo 1
                    var testo = string.Concat(r.Where(c => c.Codice == 3 || c.Codice == 1).Select(c => c.Valore));
                    ent = new TestoDxf { Testo = testo, Posizione = Punto(r, 10), Altezza = Num(r, 40), Rotazione = Num(r, 50) * (tipo == "MTEXT" ? 180 / Math.PI : 1) }; // MTEXT: radianti
                    break;
            }
            if (ent == null)
                continue;

            // Common properties: layer from group 8 (default "0"), linetype from group 6, ACI from
            // 62 (default 256, BYLAYER), and true color from 420 parsed as a decimal integer.
            ent.Layer = Cerca(r, 8)?.Trim() ?? "0";
            ent.TipoLinea = Cerca(r, 6)?.Trim() ?? "";
            var rgb = Cerca(r, 420);
            ent.Colore = new ColoreDxf((int)Num(r, 62, ColoreDxf.DaLayer.Aci), rgb == null ? null : int.Parse(rgb.Trim(), CultureInfo.InvariantCulture));
            d.Entita.Add(ent);
        }

        return d;
    }

    /// <summary>Coppie codice/valore raggruppate per record, ciascuno aperto dal codice 0.</summary>
    private static List<List<(int Codice, string Valore)>> Record(string[] righe)
    {
        var record = new List<List<(int Codice, string Valore)>>();
        // Lines are read in code/value pairs; a trailing unpaired line is ignored. A code line
        // that is not an integer makes int.Parse throw.
        for (var i = 0; i + 1 < righe.Length; i += 2)
        {
            var codice = int.Parse(righe[i].Trim(), CultureInfo.InvariantCulture);
            if (codice == 0)
                record.Add(new());
            // Pairs before the first group 0 are dropped, as are 999 comment pairs.
            if (record.Count > 0 && codice != 999)
                record[record.Count - 1].Add((codice, righe[i + 1]));
        }
        return record;
    }

    /// <summary>
    /// Returns only the first match. Vertex lists must therefore be walked directly rather than
    /// through Cerca.
    /// </summary>
    private static string? Cerca(List<(int Codice, string Valore)> r, int codice)
    {
        foreach (var c in r)
            if (c.Codice == codice)
                return c.Valore;
        return null;
    }

    /// <summary>
    /// Invariant culture keeps "1.5" parsed with a dot whatever the machine locale.
    /// </summary>
    private static double Num(string valore) => double.Parse(valore.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);

    private static double Num(List<(int Codice, string Valore)> r, int codice, double predefinito = 0)
    {
        var v = Cerca(r, codice);
        return v == null ? predefinito : Num(v);
    }

    /// <summary>
    /// Y sits 10 codes after X, e.g. 10/20 or 11/21; a missing code yields 0.
    /// </summary>
    private static Punto2D Punto(List<(int Codice, string Valore)> r, int codice) => new(Num(r, codice), Num(r, codice + 10));
}

public static class EsportaSvg
{
    public static string Genera(DisegnoDxf d, OpzioniImmagineDxf o)
    {
        // Skips layers listed in the options and layers whose table entry is hidden. Entities on
        // layers missing from the table are kept.
        var entita = d.Entita.Where(ent => !o.LayerEsclusi.Contains(ent.Layer, StringComparer.OrdinalIgnoreCase)
            && !(d.Layer.TryGetValue(ent.Layer, out var l) && !l.Visibile)).ToList();
        var e = new Estensione();
        foreach (var ent in entita) ent.Estendi(e);

        var m = o.Margine;
        // Example: LarghezzaPixel 650, margin 10 and width 100 give s = 6.3. With height 200 that
        // is 1280 px, over the 950 cap, so s = 930 / 200 = 4.65. A zero width keeps s = 1 before
        // the height check.
        var s = e.Larghezza > 0 ? (o.LarghezzaPixel - 2 * m) / e.Larghezza : 1;
        if (e.Altezza * s + 2 * m > o.AltezzaMassimaPixel)
            s = (o.AltezzaMassimaPixel - 2 * m) / e.Altezza;

        // Y verso l'alto nel DXF, verso il basso nell'SVG
        string X(double x) => N(m + (x - e.MinX) * s);
        // Measured down from MaxY, so the drawing's top edge lands on the margin.
        string Y(double y) => N(m + (e.MaxY - y) * s);
        string P(Punto2D p) => X(p.X) + " " + Y(p.Y);

        var sb = new StringBuilder();
        // The size comes from the scaled extent; under the height cap the width is smaller than
        // LarghezzaPixel.
        sb.Append($"<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"{N(e.Larghezza * s + 2 * m)}\" height=\"{N(e.Altezza * s + 2 * m)}\">");
        foreach (var ent in entita)
        {
            var c = Colore(ent, d, o);
            switch (ent)
            {
                case LineaDxf li:
                    sb.Append($"<line x1=\"{X(li.P1.X)}\" y1=\"{Y(li.P1.Y)}\" x2=\"{X(li.P2.X)}\" y2=\"{Y(li.P2.Y)}\" stroke=\"{c}\"/>");
                    break;

                // Polylines without vertices produce no output.
                case PolilineaDxf pl when pl.Vertici.Count > 0:
                    var path = new StringBuilder("M " + P(pl.Vertici[0]));
                    // An open polyline has Count - 1 segments. A closed one has Count, and the
                    // last wraps back to vertex 0 via the modulo below.
                    var n = pl.Chiusa ? pl.Vertici.Count : pl.Vertici.Count - 1;
                    for (var i = 0; i < n; i++)
                    {
                        var a = pl.Vertici[i];
                        var b = pl.Vertici[(i + 1) % pl.Vertici.Count];
                        // A vertex without a bulge entry is drawn as a straight segment.
                        var bulge = i < pl.Bulge.Count ? pl.Bulge[i] : 0;
                        if (bulge == 0)
                        {
                            path.Append(" L " + P(b));
                            continue;
                        }
                        // bulge = tan(angolo/4); corda = 2 r sin(angolo/2)
                        var angolo = 4 * Math.Atan(Math.Abs(bulge));
                        var corda = Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));
                        // Example: bulge 1 gives angle π, a half circle; chord 2 gives r = 2 /
                        // (2·sin(π/2)) = 1 before scaling. Any |bulge| above 1 makes the angle
                        // exceed π and sets the large-arc flag.
                        var r = corda / (2 * Math.Sin(angolo / 2)) * s;
                        // bulge positivo = antiorario nel DXF, che col ribaltamento di Y diventa sweep 0
                        path.Append($" A {N(r)} {N(r)} 0 {(angolo > Math.PI ? 1 : 0)} {(bulge > 0 ? 0 : 1)} {P(b)}");
                    }
                    if (pl.Chiusa)
                        path.Append(" Z");
                    sb.Append($"<path d=\"{path}\" fill=\"none\" stroke=\"{c}\"/>");
                    break;

                case CerchioDxf ce:
                    sb.Append($"<circle cx=\"{X(ce.Centro.X)}\" cy=\"{Y(ce.Centro.Y)}\" r=\"{N(ce.Raggio * s)}\" fill=\"none\" stroke=\"{c}\"/>");
                    break;

                case ArcoDxf ar:
                    var ini = ar.AngoloIniziale * Math.PI / 180;
                    var fin = ar.AngoloFinale * Math.PI / 180;
                    // The span is normalized into [0, 360); start 350 and end 10 give ((−340 %
                    // 360) + 360) % 360 = 20.
                    var ampiezza = ((ar.AngoloFinale - ar.AngoloIniziale) % 360 + 360) % 360;
                    // Endpoints are computed in DXF coordinates and mapped through P. DXF arcs run
                    // counterclockwise, which after the Y flip is sweep flag 0.
                    var p1 = new Punto2D(ar.Centro.X + ar.Raggio * Math.Cos(ini), ar.Centro.Y + ar.Raggio * Math.Sin(ini));
                    var p2 = new Punto2D(ar.Centro.X + ar.Raggio * Math.Cos(fin), ar.Centro.Y + ar.Raggio * Math.Sin(fin));
                    sb.Append($"<path d=\"M {P(p1)} A {N(ar.Raggio * s)} {N(ar.Raggio * s)} 0 {(ampiezza > 180 ? 1 : 0)} 0 {P(p2)}\" fill=\"none\" stroke=\"{c}\"/>");
                    break;

                case TestoDxf te:
                    // SVG places the y of text at its baseline; font-size is the DXF height times
                    // the scale.
                    sb.Append($"<text x=\"{X(te.Posizione.X)}\" y=\"{Y(te.Posizione.Y)}\" font-size=\"{N(te.Altezza * s)}\" fill=\"{c}\"");
                    if (te.Rotazione != 0)
                        sb.Append($" transform=\"rotate({N(-te.Rotazione)} {P(te.Posizione)})\"");
                    // Escapes the XML special characters so the text cannot break the markup.
                    sb.Append($">{System.Security.SecurityElement.Escape(te.Testo)}</text>");
                    break;
            }
        }
        sb.Append("</svg>");
        return sb.ToString();
    }

    /// <summary>
    /// Up to three decimals in invariant culture; 6.30000 prints as "6.3".
    /// </summary>
    private static string N(double v) => v.ToString("0.###", CultureInfo.InvariantCulture);

    private static string Colore(EntitaDxf ent, DisegnoDxf d, OpzioniImmagineDxf o)
    {
        // BiancoNero defaults to true, so by default every element is black.
        if (o.BiancoNero)
            return "#000000";
        var c = ent.Colore;
        // BYLAYER takes the layer's color, or ACI 7 when the layer is missing from the table.
        if (c == ColoreDxf.DaLayer)
            c = d.Layer.TryGetValue(ent.Layer, out var l) ? l.Colore : new ColoreDxf(7);
        // Formatted as six hex digits; 16711680 becomes "#FF0000".
        if (c.Rgb is int rgb)
            return "#" + rgb.ToString("X6");
        // Only ACI 1 to 6, 8 and 9 get their own color; every other index prints black.
        return c.Aci switch
        {
            1 => "#FF0000",
            2 => "#FFFF00",
            3 => "#00FF00",
            4 => "#00FFFF",
            5 => "#0000FF",
            6 => "#FF00FF",
            8 => "#808080",
            9 => "#C0C0C0",
            _ => "#000000" // 7 (nero su carta bianca) e gli altri
        };
    }
}
