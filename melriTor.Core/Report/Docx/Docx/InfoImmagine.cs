/*
 * Reads pixel size and resolution straight from the header bytes of PNG, GIF, BMP, JPEG, EMF and
 * WMF files. Returns null when the file cannot be read, is shorter than 32 bytes or matches none
 * of these formats. The point properties convert pixels to points at 72 per inch, using 96 dpi
 * when no resolution is known.
 */
using System.Text;

namespace melriTor.Report.Docx.Docx;

/// <summary>Dimensioni in pixel e risoluzione (dal formato, nessuna libreria immagini).</summary>
public readonly record struct InfoImmagine(
    int LarghezzaPx, int AltezzaPx, double DpiX, double DpiY, string Estensione, string ContentType)
{
    /// <summary>
    /// For example 960 px at 96 dpi gives 960 / 96 * 72 = 720 pt; a resolution of 0 falls back to
    /// 96.
    /// </summary>
    public double LarghezzaPt => LarghezzaPx / (DpiX > 0 ? DpiX : 96) * 72.0;
    public double AltezzaPt => AltezzaPx / (DpiY > 0 ? DpiY : 96) * 72.0;

    public static InfoImmagine? Leggi(string percorso)
    {
        byte[] b;
        try
        {
            using var fs = File.OpenRead(percorso);
            // Basta l'inizio del file per intestazioni/metadata.
            b = new byte[Math.Min(fs.Length, 256 * 1024)];
            // Reads up to 256 KiB, looping because a single Read may return fewer bytes than
            // requested.
            int n = 0;
            while (n < b.Length)
            {
                int r = fs.Read(b, n, b.Length - n);
                if (r <= 0) break;
                n += r;
            }
        }
        catch { return null; }
        // Applies also to empty files, before any fixed offset is indexed.
        if (b.Length < 32) return null;

        // PNG
        if (b[0] == 0x89 && b[1] == 0x50 && b[2] == 0x4E && b[3] == 0x47)
        {
            // Width and height are the first two big-endian fields of the IHDR chunk that follows
            // the signature.
            int w = BE32(b, 16), h = BE32(b, 20);
            double dx = 96, dy = 96;
            // Each chunk is length, type, data and CRC, so the next one starts 12 + len bytes
            // later.
            for (int i = 8; i + 12 < b.Length; )
            {
                int len = BE32(b, i);
                string tipo = Encoding.ASCII.GetString(b, i + 4, 4);
                // A unit byte of 1 means the densities are pixels per metre.
                if (tipo == "pHYs" && i + 17 < b.Length && b[i + 16] == 1)
                {
                    // For example 3780 pixels per metre * 0.0254 = 96.01 dpi.
                    dx = BE32(b, i + 8) * 0.0254; dy = BE32(b, i + 12) * 0.0254;
                    break;
                }
                // The scan stops at image data or at a length that reads as negative.
                if (tipo == "IDAT" || len < 0) break;
                i += 12 + len;
            }
            return new InfoImmagine(w, h, dx, dy, "png", "image/png");
        }

        // GIF
        if (b[0] == 'G' && b[1] == 'I' && b[2] == 'F')
            return new InfoImmagine(LE16(b, 6), LE16(b, 8), 96, 96, "gif", "image/gif");

        // BMP
        if (b[0] == 'B' && b[1] == 'M')
        {
            // The height is taken as an absolute value because it is stored negative for top-down
            // bitmaps.
            int w = LE32(b, 18), h = Math.Abs(LE32(b, 22));
            int xppm = b.Length > 42 ? LE32(b, 38) : 0, yppm = b.Length > 46 ? LE32(b, 42) : 0;
            return new InfoImmagine(w, h, xppm > 0 ? xppm * 0.0254 : 96, yppm > 0 ? yppm * 0.0254 : 96, "bmp", "image/bmp");
        }

        // JPEG (SOF0/SOF2)
        if (b[0] == 0xFF && b[1] == 0xD8)
        {
            double dx = 96, dy = 96;
            // Walks the JPEG segments; bytes other than 0xFF are skipped one at a time.
            for (int i = 2; i + 9 < b.Length; )
            {
                if (b[i] != 0xFF) { i++; continue; }
                byte m = b[i + 1];
                // The length counts its own two bytes, hence the jump of 2 + len.
                int len = BE16(b, i + 2);
                // Only a JFIF APP0 with density unit 1, dots per inch, sets the resolution; other
                // units keep 96.
                if (m == 0xE0 && i + 18 < b.Length && b[i + 4] == 'J' && b[i + 5] == 'F' && b[i + 11] == 1)
                { dx = BE16(b, i + 12); dy = BE16(b, i + 14); }
                // Size comes from a start-of-frame segment: height at offset 5, width at offset 7.
                if (m is >= 0xC0 and <= 0xCF and not 0xC4 and not 0xC8 and not 0xCC)
                    return new InfoImmagine(BE16(b, i + 7), BE16(b, i + 5), dx > 0 ? dx : 96, dy > 0 ? dy : 96, "jpeg", "image/jpeg");
                i += 2 + len;
            }
            // A JPEG with no frame header in the bytes read yields null.
            return null;
        }

        // EMF
        if (LE32(b, 0) == 1 && b.Length > 88 && LE32(b, 40) == 0x464D4520)
        {
            // The bounds are in hundredths of a millimetre; for example a width of 21000 is 210
            // mm, which gives 210 / 25.4 * 96 ≈ 794 px.
            int xl = LE32(b, 24), yt = LE32(b, 28), xr = LE32(b, 32), yb = LE32(b, 36);
            double mmW = (xr - xl) / 100.0, mmH = (yb - yt) / 100.0;
            return new InfoImmagine((int)Math.Round(mmW / 25.4 * 96), (int)Math.Round(mmH / 25.4 * 96), 96, 96, "emf", "image/x-emf");
        }

        // WMF in contenitore Windows
        if (LE32(b, 0) == unchecked((int)0x9AC6CDD7))
        {
            // Bounds are signed 16-bit values; for example 2880 units at 1440 units per inch gives
            // 192 px.
            int l = (short)LE16(b, 6), t = (short)LE16(b, 8), r = (short)LE16(b, 10), btm = (short)LE16(b, 12);
            int inch = LE16(b, 14); if (inch <= 0) inch = 1440;
            return new InfoImmagine((int)Math.Round((r - l) * 96.0 / inch), (int)Math.Round((btm - t) * 96.0 / inch), 96, 96, "wmf", "image/x-wmf");
        }

        return null;
    }

    /// <summary>
    /// Big-endian read; a set top bit yields a negative int.
    /// </summary>
    private static int BE32(byte[] b, int i) => (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];
    private static int BE16(byte[] b, int i) => (b[i] << 8) | b[i + 1];
    private static int LE32(byte[] b, int i) => b[i] | (b[i + 1] << 8) | (b[i + 2] << 16) | (b[i + 3] << 24);
    private static int LE16(byte[] b, int i) => b[i] | (b[i + 1] << 8);
}
