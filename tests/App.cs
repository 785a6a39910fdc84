using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WindowsApplication1;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Run as a program beside cat.jpg (under the test host, Application.StartupPath is the host's
// folder): starts Form1 as the program does and prints what its boxes and lists hold.
static class StartProgram
{
    [STAThread]
    static void Main()
    {
        var f = new Form1();
        f.Show();
        Application.DoEvents();
        foreach (var t in new[] { f.txtInputFile, f.txtOutputFile, f.txtWidth, f.txtHeight, f.txtCurWidth, f.txtCurHeight, f.txtHResolution, f.txtVResolution })
            Console.WriteLine(t.Text);
        Console.WriteLine(string.Join(" ", new[] { f.cboFormat, f.cboAlign, f.cboBackStyle, f.cboDrawStyle }.Select(c => c.Items.Count + " " + c.Text)));
        Console.WriteLine(string.Join("|", f.cboFont.Items.Cast<string>()));
    }

    public static string[] Run()
    {
        var p = Process.Start(new ProcessStartInfo("mono", '"' + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WindowsApplication1.Tests.exe") + '"')
            { UseShellExecute = false, RedirectStandardOutput = true });
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return output.Split('\n');
    }
}

// Drives Form1 as a user does: shows it, fills its boxes and presses its buttons.
static class App
{
    public const int Red = 255, White = 0xFFFFFF;

    public static string NewFolder() =>
        Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "editor-tests", Guid.NewGuid().ToString("N"))).FullName;

    public static Form1 Start()
    {
        var f = new Form1();
        f.Show();
        Application.DoEvents();
        return f;
    }

    // Original loads the file named in txtInputFile.
    public static Form1 Start(Bitmap picture)
    {
        var f = Start();
        f.txtInputFile.Text = Save(picture);
        f.cmdOriginal.PerformClick();
        return f;
    }

    public static string Save(Bitmap picture)
    {
        string file = Path.Combine(NewFolder(), "picture.png");
        picture.Save(file, ImageFormat.Png);
        return file;
    }

    // A picture in one colour, with red pixels where given.
    public static Bitmap Picture(int w, int h, Color back, params (int x, int y)[] red)
    {
        var b = new Bitmap(w, h);
        using (var g = Graphics.FromImage(b)) g.Clear(back);
        foreach (var (x, y) in red) b.SetPixel(x, y, Color.Red);
        return b;
    }

    public static void AssertPicture(Form1 f, int w, int h, int redX, int redY)
    {
        Assert.Equal((w, h), (f.PictureViewer1.GetCurrentImageWidth(), f.PictureViewer1.GetCurrentImageHeight()));
        Assert.Equal(Red, f.PictureViewer1.GetPixelColor(redX, redY));
    }

    public static int Count(Form1 f, Func<int, int, int, bool> which)
    {
        int n = 0;
        for (int x = 0; x < f.PictureViewer1.GetCurrentImageWidth(); x++)
            for (int y = 0; y < f.PictureViewer1.GetCurrentImageHeight(); y++)
                if (which(x, y, f.PictureViewer1.GetPixelColor(x, y))) n++;
        return n;
    }

    // Raises a mouse event on the picture control, at a point of the control.
    public static void Mouse(Form1 f, string on, int x, int y) =>
        typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(f.PictureViewer1, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });

    // Presses the button of the modal dialog that open shows.
    public static void Answer(string button, Action open)
    {
        var timer = new Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            foreach (var dialog in Application.OpenForms.Cast<Form>().ToList())
                if (!(dialog is Form1) && All(dialog).OfType<Button>().FirstOrDefault(k => k.Text.Replace("&", "") == button) is Button b)
                {
                    timer.Stop();
                    b.PerformClick();
                }
        };
        timer.Start();
        open();
        timer.Stop();
    }

    static Control[] All(Control c) => c.Controls.Cast<Control>().SelectMany(All).Prepend(c).ToArray();
}
