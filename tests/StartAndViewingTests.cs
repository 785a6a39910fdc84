/*
 * Starts the program and checks what it first shows: file names, sizes, the settings list and the
 * installed fonts. Further tests cover how the output name follows the format and what Browse
 * loads. ViewingTests covers zoom and fit, which change only the shown size, and the mapping of
 * the pointer through alignment and zoom to a picture pixel and its colour.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WindowsApplication1;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsCatWithListsFilled()
    {
        // Run returns the values shown at start. The first nine are fixed, and the tenth lists
        // every installed font family.
        string[] shown = StartProgram.Run();
        // The expected paths join the base folder and the file name with a backslash.
        string folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
        Assert.Equal(new[] { folder + "\\cat.jpg", folder + "\\cat.bmp", "320", "240", "320", "240", "96", "96", "7 BMP 8 4 - Center 54 0 - Solid 6 Normal Text" },
            shown.Take(9));
        Assert.Equal(string.Join("|", FontFamily.Families.Select(x => x.Name)), shown[9]);
    }

    [Fact]
    public void OutputNameFollowsFormat()
    {
        using var f = App.Start();
        f.txtInputFile.Text = @"C:\my.pics\photo.JPG";
        f.cboFormat.SelectedItem = "PNG";
        Assert.Equal(@"C:\my.pics\photo.png", f.txtOutputFile.Text);
        f.cboFormat.SelectedItem = "JPG";
        Assert.Equal(@"C:\my.pics\photo_copy.jpg", f.txtOutputFile.Text);
        f.txtInputFile.Text = @"C:\my.pics\photo";
        f.cboFormat.SelectedItem = "PNG";
        Assert.Equal(@"C:\my.pics\photo.png", f.txtOutputFile.Text);
        f.txtInputFile.Text = "photo";
        f.cboFormat.SelectedItem = "GIF";
        Assert.Equal("photo.gif", f.txtOutputFile.Text);
    }

    [Fact]
    public void BrowseLoadsTheChosenPicture()
    {
        using var f = App.Start();
        string file = App.Save(App.Picture(40, 30, Color.Blue));
        f.OpenFileDialog1.FileName = file;
        App.Answer("Open", f.cmdBrowse.PerformClick);
        Assert.Equal(file, f.txtInputFile.Text);
        // Loading the picture also resets the output name to a .bmp path.
        Assert.Equal(Path.ChangeExtension(file, ".bmp"), f.txtOutputFile.Text);
        Assert.Equal(new[] { "40", "30", "40", "30" }, new[] { f.txtWidth, f.txtHeight, f.txtCurWidth, f.txtCurHeight }.Select(t => t.Text));
    }
}

public class ViewingTests
{
    static (string, string) Shown(Form1 f) => (f.txtCurWidth.Text, f.txtCurHeight.Text);

    [Fact]
    public void ZoomInAndOutScaleTheShownSizeOnly()
    {
        using var f = App.Start(App.Picture(160, 80, Color.White));
        f.cmdZoomIn.PerformClick();
        Assert.Equal(("200", "100"), Shown(f));
        f.cmdZoomOut.PerformClick();
        Assert.Equal(("150", "75"), Shown(f));
        Assert.Equal(0, f.PictureViewer1.GetUndo());
    }

    [Fact]
    public void FitKeepsProportionsWhileFitToWindowFillsTheControl()
    {
        // The picture is 2:1. Zoom to fit gives w by w/2, zoom by height gives 2h by h, and fit to
        // window stretches it to w by h.
        using var f = App.Start(App.Picture(100, 50, Color.White));
        int w = f.PictureViewer1.ClientSize.Width, h = f.PictureViewer1.ClientSize.Height;
        f.cmdZoomToFit.PerformClick();
        Assert.Equal(((w).ToString(), (w / 2).ToString()), Shown(f));
        f.cmdZoomByHeight.PerformClick();
        Assert.Equal(((h * 2).ToString(), h.ToString()), Shown(f));
        f.cmdFitToWindow.PerformClick();
        Assert.Equal((w.ToString(), h.ToString()), Shown(f));
    }

    [Fact]
    public void PointerReadsThePixelUnderIt()
    {
        var p = App.Picture(10, 10, Color.White);
        p.SetPixel(3, 4, Color.FromArgb(10, 20, 30));
        using var f = App.Start(p);
        f.cboAlign.SelectedIndex = 2;
        App.Mouse(f, "OnMouseMove", 3, 4);
        App.Mouse(f, "OnMouseDown", 3, 4);
        // The colour value packs red in the low byte: 10 + 20*256 + 30*65536 = 1971210.
        Assert.Equal(new[] { "3", "4", (10 + 20 * 256 + 30 * 65536).ToString(), "10", "20", "30" },
            new[] { f.txtMousePosX, f.txtMousePosY, f.txtPixelColor, f.txtR, f.txtG, f.txtB }.Select(t => t.Text));
    }

    [Fact]
    public void PointerMapsThroughAlignmentAndZoom()
    {
        // Alignment 7 puts the picture at the bottom right. Zoomed 1.25 times, it covers 25 by 25
        // control pixels ending at w-1 and h-1.
        using var f = App.Start(App.Picture(20, 20, Color.White, (19, 19)));
        int w = f.PictureViewer1.ClientSize.Width, h = f.PictureViewer1.ClientSize.Height;
        f.cboAlign.SelectedIndex = 7;
        f.cmdZoomIn.PerformClick();
        App.Mouse(f, "OnMouseMove", w - 1, h - 1);
        Assert.Equal(("19", "19", "255"), (f.txtMousePosX.Text, f.txtMousePosY.Text, f.txtPixelColor.Text));
        // Pixel w-26 lies just left of the 25 shown pixels, so both position and colour read -1.
        App.Mouse(f, "OnMouseMove", w - 26, h - 1);
        Assert.Equal(("-1", "-1"), (f.txtMousePosX.Text, f.txtPixelColor.Text));
    }
}
