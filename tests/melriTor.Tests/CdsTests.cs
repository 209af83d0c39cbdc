/*
 * Checks two ways CDS output enters the program: the simple RTF converter that turns a print into
 * plain text, and the folder scan that sorts files by name. Each test builds its files in a fresh
 * temporary folder, which is deleted when the using scope ends.
 */
using melriTor.Core.Cds;
using Xunit;

namespace melriTor.Tests;

public class CdsTests
{
    [Fact]
    public void Converti_CodePageUnicodeDestinazioniCelle()
    {
        using var t = new CartellaTemp();
        string f = t.Scrivi("STAMPA1.rtf", @"{\rtf1\ansi\ansicpg1252{\fonttbl{\f0 Arial;}}{\colortbl;\red0;}{\*\generator Msftedit;}"
            + @"\uc1 Citt\'e0 \'80\u8364?x\cell B\row fine\par}");
        Assert.Equal("Città €€x\tB\nfine\n", new ConvertitoreRtfSemplice().Converti(f));
    }

    [Fact]
    public void Leggi_StampeSolaiQuoteEMaiuscole()
    {
        using var t = new CartellaTemp();
        // Names match whatever their case. STAMPA99 is not recognised and altro.dxf is ignored.
        // The floors sort numerically, so 10 comes after 2.
        foreach (string n in new[] { "STAMPA1.rtf", "stampa2.RTF", "STAMPA99.rtf", "frequenze.rtf", "sol/STAMPA1.rtf", "QUOTA10.dxf", "quota2.DXF", "altro.dxf" })
            t.Scrivi(n, "");

        CartellaCds c = CartellaCds.Leggi(t.Dir);

        Assert.Equal("Input Output Solai Frequenze", string.Join(" ", c.Stampe.Select(s => s.Tipo)));
        Assert.Equal("stampa2.RTF", c.Trova(TipoStampaCds.Output)!.NomeFile);
        Assert.Equal(Path.Combine(t.Dir, "sol", "STAMPA1.rtf"), c.Trova(TipoStampaCds.Solai)!.Percorso);
        Assert.False(c.Stampe.Single(s => s.Tipo == TipoStampaCds.Frequenze).Usa);
        Assert.Null(c.Trova(TipoStampaCds.Frequenze));
        Assert.Equal(new[] { "STAMPA99.rtf" }, c.StampeNonRiconosciute.Select(Path.GetFileName));
        Assert.Equal(new[] { 2, 10 }, c.Impalcati.Select(i => i.NumeroPiano));
        Assert.Throws<DirectoryNotFoundException>(() => CartellaCds.Leggi(Path.Combine(t.Dir, "manca")));
    }
}
