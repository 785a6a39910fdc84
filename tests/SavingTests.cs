/*
 * Drives the save path: pick a format in cboFormat, click save with OK given to the dialog, then
 * open the path the form shows in txtOutputFile. The tests check each format's real file type and
 * its size after a rotation, the effect of the TIFF compression options and JPEG quality on the
 * file, and that pasting the copied picture is undoable.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using WindowsApplication1;
using Xunit;

public class SavingTests
{
    /// <summary>
    /// The returned path is read after saving, so its extension reflects the selected format.
    /// </summary>
    static string Save(Form1 f, string format)
    {
        f.cboFormat.SelectedItem = format;
        App.Answer("OK", f.cmdSave.PerformClick);
        return f.txtOutputFile.Text;
    }

    [Fact]
    public void SaveWritesEachFormatWithTheEdit()
    {
        using var f = App.Start(App.Picture(30, 20, Color.White, (0, 0)));
        // Rotating 90 turns the 30 by 20 picture into 20 by 30 and moves the marked pixel from
        // (0,0) to (19,0). Zooming must not change the saved size.
        f.cmdRotate90.PerformClick();
        f.cmdZoomIn.PerformClick();
        foreach (var (format, raw) in new[] { ("EMF", ImageFormat.Emf), ("GIF", ImageFormat.Gif), ("JPG", ImageFormat.Jpeg),
            ("PNG", ImageFormat.Png), ("TIFF", ImageFormat.Tiff), ("WMF", ImageFormat.Wmf), ("BMP", ImageFormat.Bmp) })
        {
            string file = Save(f, format);
            Assert.EndsWith("." + format.ToLower(), file);
            using var s = File.OpenRead(file);
            using var i = Image.FromStream(s);
            Assert.Equal((raw.Guid, 20, 30), (i.RawFormat.Guid, i.Width, i.Height));
            // JPG is lossy, and EMF and WMF load as metafiles rather than Bitmaps, so only the
            // other formats get the pixel check.
            if (i is Bitmap b && format != "JPG")
                Assert.True(b.GetPixel(19, 0).R > 200 && b.GetPixel(19, 0).G < 60);
        }
        // The loop ends on BMP. Saving a name with no extension inside a folder whose name
        // contains a dot must still add ".bmp".
        string dotted = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "my.pics")).FullName;
        f.txtOutputFile.Text = Path.Combine(dotted, "picture");
        App.Answer("OK", f.cmdSave.PerformClick);
        Assert.True(File.Exists(f.txtOutputFile.Text + ".bmp"));
    }

    [Fact]
    public void TiffCompressionAndJpegQualityReachTheFile()
    {
        // Left half dim grey, right half light grey, plus a 16 by 16 noisy block. Pixel (10,10) is
        // dark and (50,10) is light, so the two-colour compressions should turn them black and
        // white.
        var p = App.Picture(64, 64, Color.FromArgb(200, 200, 200));
        using (var g = Graphics.FromImage(p)) g.FillRectangle(Brushes.DimGray, 0, 0, 32, 64);
        // A fixed seed keeps the noise, and therefore the file sizes, the same on every run.
        var random = new System.Random(1);
        for (int x = 40; x < 56; x++)
            for (int y = 40; y < 56; y++)
                p.SetPixel(x, y, Color.FromArgb(random.Next(180, 256), random.Next(180, 256), random.Next(180, 256)));
        using var f = App.Start(p);
        var options = new[] { f.optTiffNone, f.optTiffCcitt3, f.optTiffCcitt4, f.optTiffLzw, f.optTiffRle };
        var sizes = options.Select(option =>
        {
            option.Checked = true;
            string file = Save(f, "TIFF");
            using var s = File.OpenRead(file);
            using var b = new Bitmap(s);
            bool blackAndWhite = b.GetPixel(10, 10).ToArgb() == Color.Black.ToArgb() && b.GetPixel(50, 10).ToArgb() == Color.White.ToArgb();
            Assert.Equal(option == f.optTiffCcitt3 || option == f.optTiffCcitt4 || option == f.optTiffRle, blackAndWhite);
            return new FileInfo(file).Length;
        }).ToArray();
        // LZW, index 3, must be under a quarter of the uncompressed size, and all five options
        // must give files of different sizes.
        Assert.True(sizes[3] < sizes[0] / 4);
        Assert.Equal(5, sizes.Distinct().Count());
        f.txtJPGQuality.Text = "10";
        long low = new FileInfo(Save(f, "JPG")).Length;
        f.txtJPGQuality.Text = "95";
        Assert.True(low < new FileInfo(Save(f, "JPG")).Length);
    }

    [Fact]
    public void PasteBringsBackTheCopiedPictureAsAnUndoStep()
    {
        using var f = App.Start(App.Picture(4, 2, Color.White, (0, 0)));
        f.cmdCopy.PerformClick();
        f.cmdPaste.PerformClick();
        Assert.True(f.cmdUndo.Enabled);
        f.cmdRotate90.PerformClick();
        f.cmdPaste.PerformClick();
        // The paste replaced the rotated 2 by 4 picture with the copied 4 by 2 one. Undo restores
        // the rotation, where the mark sits at (1,0).
        App.AssertPicture(f, 4, 2, 0, 0);
        f.cmdUndo.PerformClick();
        App.AssertPicture(f, 2, 4, 1, 0);
    }
}
