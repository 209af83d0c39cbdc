using System;
using System.Collections.Generic;
using System.IO;

namespace melriTor.Dxf;

public readonly record struct Punto2D(double X, double Y);

public sealed class Estensione
{
    public double MinX { get; private set; } = double.MaxValue;
    public double MinY { get; private set; } = double.MaxValue;
    public double MaxX { get; private set; } = double.MinValue;
    public double MaxY { get; private set; } = double.MinValue;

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

public readonly record struct ColoreDxf(int Aci, int? Rgb = null)
{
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
    public Dictionary<string, LayerDxf> Layer { get; } = new(StringComparer.OrdinalIgnoreCase);
    public List<EntitaDxf> Entita { get; } = new();
    public string FileOrigine { get; set; } = "";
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

        return d;
    }
}

public static class EsportaSvg
{
    public static string Genera(DisegnoDxf d, OpzioniImmagineDxf o)
    {
        return "<svg xmlns=\"http://www.w3.org/2000/svg\"/>";
    }
}
