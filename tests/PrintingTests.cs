/*
 * Sets a printer output folder through an environment variable, clicks the form's print buttons
 * and reads back the PNG pages written there. The tests check each page's name, the page size and
 * where the red picture lands. Print sets the variable before it runs the action, so each click in
 * that action writes into the new folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using WindowsApplication1;
using Xunit;

public class PrintingTests
{
    // The stand-in printer's folder after print: the names of the pages in it, and the last page.
    static (string[] names, Bitmap page) Print(Action print)
    {
        string folder = App.NewFolder();
        Environment.SetEnvironmentVariable("STANDIN_PRINTER_DIR", folder);
        print();
        // Sorting by write time makes the last file the most recently printed page.
        var files = Directory.GetFiles(folder).OrderBy(File.GetLastWriteTimeUtc).ToArray();
        // When nothing was printed, as after Cancel, the page is null and callers use only names.
        if (files.Length == 0) return (files, null);
        using var s = File.OpenRead(files.Last());
        // The outer Bitmap copies the image so it no longer needs the stream, which closes when
        // the method returns.
        return (files.Select(Path.GetFileName).ToArray(), new Bitmap(new Bitmap(s)));
    }

    // Scaling blurs the picture's edges by a few pixels.
    static bool IsRed(Bitmap page, int x, int y) => page.GetPixel(x, y).R == 255 && page.GetPixel(x, y).G < 160;

    [Fact]
    public void DefaultPrinterBySizeGetsThePictureAt200By200()
    {
        using var f = App.Start(App.Picture(10, 10, Color.Red));
        var (names, page) = Print(f.cmdDefaultPrinterBySize.PerformClick);
        Assert.Equal(new[] { "Default printer 1.png" }, names);
        Assert.Equal(new Size(850, 1100), page.Size);
        // Red at 104 and 295 but not at 95 or 305 bounds the 10 by 10 picture to about 100..300 on
        // the page, 200 pixels across, with a few pixels allowed for blur.
        Assert.True(IsRed(page, 104, 104) && IsRed(page, 295, 295) && !IsRed(page, 95, 95) && !IsRed(page, 305, 305));
    }

    [Fact]
    public void EachPrintGoesToItsPrinterAtItsSize()
    {
        using var f = App.Start(App.Picture(10, 10, Color.Red));
        f.txtServerName.Text = "Server1";
        f.txtPrinterName.Text = "Printer1";
        var (names, page) = Print(f.cmdSelectPrinter.PerformClick);
        Assert.Equal(new[] { "Server1_Printer1 1.png" }, names);
        // Red at 109 but not at 110 means the picture prints unscaled from 100, covering pixels
        // 100 to 109.
        Assert.True(IsRed(page, 109, 109) && !IsRed(page, 110, 110));
        Assert.Equal(new[] { "Server1_Printer1 1.png" }, Print(f.cmdSelectPrinterBySize.PerformClick).names);
        (names, page) = Print(() => App.Answer("OK", f.cmdPrint.PerformClick));
        Assert.Equal(new[] { "Default printer 1.png" }, names);
        Assert.True(IsRed(page, 109, 109) && !IsRed(page, 110, 110));
        // Cancel in the print dialog, and an empty printer name for either select button, must
        // each leave the folder with no pages.
        Assert.Empty(Print(() => App.Answer("Cancel", f.cmdPrintBySize.PerformClick)).names);
        f.txtPrinterName.Text = "";
        Assert.Empty(Print(() => { f.cmdSelectPrinter.PerformClick(); f.cmdSelectPrinterBySize.PerformClick(); }).names);
    }
}
