// Stand-in printer: there is no printer or print server here. A page sent to a printer is written
// as a PNG file named after that printer ("Default printer" for the default one), numbered from 1,
// in the folder that STANDIN_PRINTER_DIR names (standin-printer in the temp folder when it is not set).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace AxPICTUREVIEWERLib
{
    static class StandInPrinter
    {
        public static void Receive(string printer, Image page)
        {
            string dir = Environment.GetEnvironmentVariable("STANDIN_PRINTER_DIR") ?? Path.Combine(Path.GetTempPath(), "standin-printer"), file;
            Directory.CreateDirectory(dir);
            printer = (printer.Length == 0 ? "Default printer" : printer).Replace('/', '_').Replace('\\', '_');
            int n = 1;
            while (File.Exists(file = Path.Combine(dir, printer + " " + n + ".png"))) n++;
            using (var s = File.Create(file)) page.Save(s, ImageFormat.Png);
        }
    }
}
