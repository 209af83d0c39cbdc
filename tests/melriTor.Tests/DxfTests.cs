/*
 * Runs the DXF reader and the SVG exporter on one small drawing written as space-separated group
 * code/value pairs. Leggi expands these pairs to one token per CRLF line in a temp file. The
 * reader test checks layers, entity kinds and decoded fields. The export tests trace how the drawn
 * extent, a 10-pixel margin and the pixel limits set the scale and the y-flip. Each test runs
 * under an it-IT culture, which Dispose restores, so numbers are parsed under a comma-decimal
 * culture.
 */
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using melriTor.Dxf;
using Xunit;

namespace melriTor.Tests;

public class DxfTests : IDisposable
{
    // coppie codice/valore separate da spazi; il layer SPENTO è spento (colore negativo)
    const string Dxf = "0 SECTION 2 HEADER 9 $EXTMIN 10 -999 20 -999 0 ENDSEC "
        + "0 SECTION 2 TABLES 0 TABLE 2 LAYER 0 LAYER 2 0 62 7 0 LAYER 2 MURI 62 1 0 LAYER 2 SPENTO 62 -3 0 LAYER 2 QUOTE 62 5 0 ENDTAB 0 ENDSEC "
        + "0 SECTION 2 BLOCKS 0 BLOCK 2 B 0 LINE 8 0 10 0 20 0 11 9 21 9 0 ENDBLK 0 ENDSEC "
        + "0 SECTION 2 ENTITIES "
        + "0 LINE 8 MURI 6 DASHED 10 0 20 0 11 100 21 0 "
        + "0 LWPOLYLINE 8 0 420 1193046 90 3 70 1 10 0 20 0 42 1 10 100 20 0 10 100.0 20 5E1 "
        + "0 POLYLINE 8 0 62 3 66 1 10 0 20 0 70 1 0 VERTEX 8 0 10 0 20 50 42 -0.5 0 VERTEX 8 0 10 50 20 100 0 SEQEND "
        + "0 CIRCLE 8 MURI 10 50 20 50 40 10 "
        + "0 ARC 8 0 10 50 20 50 40 20 50 0 51 90 "
        + "0 TEXT 8 0 10 10 20 10 40 5 50 90 1 A<B "
        + "0 MTEXT 8 0 10 20 20 20 40 2.5 50 1.5707963267948966 3 AB 1 C "
        + "0 POINT 8 0 10 7 20 7 "
        + "0 LINE 8 SPENTO 10 1000 20 1000 11 2000 21 2000 "
        + "0 CIRCLE 8 QUOTE 10 -500 20 -500 40 1 "
        + "0 ENDSEC 0 EOF";

    readonly CultureInfo cultura = CultureInfo.CurrentCulture;
    public DxfTests() => CultureInfo.CurrentCulture = new CultureInfo("it-IT");
    public void Dispose() => CultureInfo.CurrentCulture = cultura;

    static DisegnoDxf Leggi()
    {
        var f = Path.Combine(Path.GetTempPath(), "melriTor_prova.dxf");
        // Splitting on single spaces means no value in Dxf may contain a space.
        File.WriteAllText(f, string.Join("\r\n", Dxf.Split(' ')) + "\r\n");
        return LettoreDxf.Leggi(f);
    }

    [Fact]
    public void Leggi_ModelloCompleto()
    {
        var d = Leggi();
        Assert.EndsWith("melriTor_prova.dxf", d.FileOrigine);
        Assert.Equal(4, d.Layer.Count);
        // Layer lookup ignores case. The negative colour of SPENTO makes the layer hidden, while
        // Aci keeps 3.
        Assert.False(d.Layer["spento"].Visibile);
        Assert.Equal(3, d.Layer["SPENTO"].Colore.Aci);
        Assert.True(d.Layer["MURI"].Visibile);
        // The ten ENTITIES records give nine entities, and the block's LINE is not among them. The
        // POINT is not kept, which is why the SPENTO line sits at index 7.
        Assert.Equal(9, d.Entita.Count);

        var li = Assert.IsType<LineaDxf>(d.Entita[0]);
        // This LINE has no code 62, so its colour is expected as Aci 256.
        Assert.Equal(("MURI", "DASHED", 256), (li.Layer, li.TipoLinea, li.Colore.Aci));
        Assert.Equal(new Punto2D(100, 0), li.P2);

        var lw = Assert.IsType<PolilineaDxf>(d.Entita[1]);
        Assert.True(lw.Chiusa);
        // Under it-IT, 100.0 and 5E1 must still parse as 100 and 50. The polyline keeps one bulge
        // per vertex.
        Assert.Equal(new[] { new Punto2D(0, 0), new Punto2D(100, 0), new Punto2D(100, 50) }, lw.Vertici);
        Assert.Equal(new[] { 1.0, 0, 0 }, lw.Bulge);
        Assert.Equal(0x123456, lw.Colore.Rgb);

        var pl = Assert.IsType<PolilineaDxf>(d.Entita[2]);
        Assert.True(pl.Chiusa);
        // The POLYLINE's own 10/20 point is not a vertex. Only the VERTEX records are vertices,
        // and each carries its own bulge.
        Assert.Equal(new[] { new Punto2D(0, 50), new Punto2D(50, 100) }, pl.Vertici);
        Assert.Equal(new[] { -0.5, 0 }, pl.Bulge);
        Assert.Equal(3, pl.Colore.Aci);

        var ar = Assert.IsType<ArcoDxf>(d.Entita[4]);
        Assert.Equal((20.0, 0.0, 90.0), (ar.Raggio, ar.AngoloIniziale, ar.AngoloFinale));
        var te = Assert.IsType<TestoDxf>(d.Entita[5]);
        Assert.Equal(("A<B", 5.0, 90.0, new Punto2D(10, 10)), (te.Testo, te.Altezza, te.Rotazione, te.Posizione));
        var mt = Assert.IsType<TestoDxf>(d.Entita[6]);
        // MTEXT joins the code 3 and code 1 chunks, and its angle is read in radians.
        Assert.Equal(("ABC", 90.0), (mt.Testo, Math.Round(mt.Rotazione, 9))); // MTEXT: 50 in radianti
        Assert.Equal("SPENTO", d.Entita[7].Layer);
    }

    [Fact]
    public void Leggi_Pre2007NellaCodePageDelDisegno()
    {
        var f = Path.Combine(Path.GetTempPath(), "melriTor_ac1015.dxf");
        // The file is saved in code page 1252 with a pre-2007 $ACADVER, so città survives only if
        // the reader uses $DWGCODEPAGE.
        File.WriteAllText(f, string.Join("\r\n", "0 SECTION 2 HEADER 9 $ACADVER 1 AC1015 9 $DWGCODEPAGE 3 ANSI_1252 0 ENDSEC 0 SECTION 2 ENTITIES 0 TEXT 8 0 1 città 0 ENDSEC 0 EOF".Split(' ')),
            System.Text.Encoding.GetEncoding(1252));
        Assert.Equal("città", Assert.IsType<TestoDxf>(LettoreDxf.Leggi(f).Entita.Single()).Testo);
    }

    [Fact]
    public void Genera_ScalaRibaltamentoColori()
    {
        // estensione disegnata 0..100 x 0..100 -> scala 2 con margine 10
        var o = new OpzioniImmagineDxf { LarghezzaPixel = 220, BiancoNero = false, LayerEsclusi = new[] { "quote" } };
        var svg = EsportaSvg.Genera(Leggi(), o);
        Assert.StartsWith("<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"220\" height=\"220\"", svg);
        // Scale 2 maps x to 10 + 2x and y to 210 − 2y. The MURI line from (0,0) to (100,0)
        // therefore lies at y 210 and takes the layer colour 1.
        Assert.Contains("<line x1=\"10\" y1=\"210\" x2=\"210\" y2=\"210\" stroke=\"#FF0000\"/>", svg);
        // Bulge 1 on the first segment is a half circle: the radius of 50 scales to 100.
        Assert.Contains("d=\"M 10 210 A 100 100 0 0 0 210 210 L 210 110 L 10 210 Z\" fill=\"none\" stroke=\"#123456\"", svg);
        // Bulge −0.5 on the chord from (0,50) to (50,100) gives a radius of 70.71 × 1.25 / 2 ≈
        // 44.19, which doubles to 88.388. The negative bulge under the y-flip gives sweep flag 1.
        Assert.Contains("d=\"M 10 110 A 88.388 88.388 0 0 1 110 10 L 10 110 Z\" fill=\"none\" stroke=\"#00FF00\"", svg);
        Assert.Contains("<circle cx=\"110\" cy=\"110\" r=\"20\" fill=\"none\" stroke=\"#FF0000\"/>", svg);
        // The ARC of radius 20 around (50,50) runs from 0° to 90°, that is from (70,50) to
        // (50,70). In pixels this is (150,110) to (110,70), with radius 40.
        Assert.Contains("d=\"M 150 110 A 40 40 0 0 0 110 70\"", svg);
        // Text at (10,10) maps to (30,190), and height 5 becomes font size 10. Rotation 90 turns
        // into −90 because the y axis is flipped, and < is escaped.
        Assert.Contains("font-size=\"10\" fill=\"#000000\" transform=\"rotate(-90 30 190)\">A&lt;B</text>", svg);
        // una sola linea e un solo cerchio: quelli dei layer SPENTO e QUOTE mancano
        Assert.Equal(2, Regex.Matches(svg, "<line|<circle").Count);

        o.BiancoNero = true;
        svg = EsportaSvg.Genera(Leggi(), o);
        Assert.DoesNotContain("#FF0000", svg);
        Assert.DoesNotContain("#123456", svg);
    }

    [Fact]
    public void Genera_AltezzaMassimaRiduceLaScala()
    {
        // A height cap of 120 leaves 100 pixels for 100 units, so the scale falls to 1 and the
        // width shrinks to 120.
        var o = new OpzioniImmagineDxf { LarghezzaPixel = 220, AltezzaMassimaPixel = 120, LayerEsclusi = new[] { "QUOTE" } };
        var svg = EsportaSvg.Genera(Leggi(), o);
        Assert.StartsWith("<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"120\" height=\"120\"", svg);
        Assert.Contains("<line x1=\"10\" y1=\"110\" x2=\"110\" y2=\"110\"", svg);
    }

    [Fact]
    public void Genera_DisegnoVuotoOTuttoEscluso()
    {
        // With nothing drawn, only the two 10-pixel margins remain. Excluded layer names are
        // compared ignoring case.
        var attesa = "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"20\" height=\"20\"></svg>";
        Assert.Equal(attesa, EsportaSvg.Genera(new DisegnoDxf(), new OpzioniImmagineDxf()));
        var d = new DisegnoDxf();
        d.Entita.Add(new CerchioDxf { Layer = "Quote", Raggio = 5 });
        Assert.Equal(attesa, EsportaSvg.Genera(d, new OpzioniImmagineDxf { LayerEsclusi = new[] { "QUOTE" } }));
    }
}
