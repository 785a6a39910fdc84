// Replacement of the ActiveX picture viewer control (AxPICTUREVIEWERLib.AxPictureViewer and the
// PICTUREVIEWERLib enums), which can't be had here: a Windows Forms control that does the picture
// work with System.Drawing, with only the members that Form1 calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using BitMiracle.LibTiff.Classic;

namespace PICTUREVIEWERLib
{
    public enum TiffCompression { TiffCompressionNopt, TiffCompressionCcitt3, TiffCompressionCcitt4, TiffCompressionLzw, TiffCompressionRle }

    // 0 is Solid (BackColor); 1 to 53 are HatchStyle 0 to 52, drawn in ForeColor on BackColor.
    public enum BackStyle { Solid }
}

namespace AxPICTUREVIEWERLib
{
    public class _DPictureViewerEvents_MouseDownEvent { }
    public class _DPictureViewerEvents_MouseMoveEvent { }

    public class AxPictureViewer : Control
    {
        // VFPAlign 0 None, 1 Top, 2 Top Left, 3 Top Right, 4 Center, 5 Bottom, 6 Bottom Left, 7 Bottom Right.
        static readonly float[] AlignX = { 0, .5f, 0, 1, .5f, .5f, 0, 1 }, AlignY = { 0, 0, 0, 0, .5f, 1, 1, 1 };
        Bitmap img = new Bitmap(1, 1);
        readonly Stack<Bitmap> undo = new Stack<Bitmap>();
        int width, height, shownW = 1, shownH = 1, mouseX, mouseY;
        float hres, vres;
        short align;
        bool border;
        Color borderColor = Color.Black;
        double borderWidth = 1;
        PICTUREVIEWERLib.BackStyle backStyle;

        public event EventHandler<_DPictureViewerEvents_MouseDownEvent> MouseDownEvent;
        public event EventHandler<_DPictureViewerEvents_MouseMoveEvent> MouseMoveEvent;

        public AxPictureViewer() { DoubleBuffered = true; ResizeRedraw = true; }

        public double ZoomValue { get; set; } = 1;
        public int JpgQuality { get; set; } = 75;
        public PICTUREVIEWERLib.TiffCompression TiffCompression { get; set; }
        public string TextFont { get; set; } = FontFamily.GenericSansSerif.Name;
        public short TextSize { get; set; } = 12;
        public bool TextBold { get; set; }
        public bool TextItalic { get; set; }
        public Color TextColor { get; set; } = Color.Black;
        public short VFPAlign { get => align; set => Set(ref align, value); }
        public bool ShowBorder { get => border; set => Set(ref border, value); }
        public Color BorderColor { get => borderColor; set => Set(ref borderColor, value); }
        public double BorderWidth { get => borderWidth; set => Set(ref borderWidth, value); }
        public PICTUREVIEWERLib.BackStyle BackStyle { get => backStyle; set => Set(ref backStyle, value); }

        void Set<T>(ref T field, T value) { field = value; Invalidate(); }

        public void LoadImage(string file)
        {
            using (var s = File.OpenRead(file))
            using (var b = new Bitmap(s))
            {
                hres = b.HorizontalResolution;
                vres = b.VerticalResolution;
                SetImage(new Bitmap(b));
            }
            width = img.Width;
            height = img.Height;
            undo.Clear();
        }

        public int GetWidth() => width;
        public int GetHeight() => height;
        public float GetHResolution() => hres;
        public float GetVResolution() => vres;
        public int GetCurrentImageWidth() => shownW;
        public int GetCurrentImageHeight() => shownH;
        public int GetTextFontCount() => FontFamily.Families.Length;
        public string GetTextFont(short index) => FontFamily.Families[index].Name;
        public int GetUndo() => undo.Count;
        public int GetMouseXpos() => mouseX;
        public int GetMouseYpos() => mouseY;

        // Colours are packed as red + green*256 + blue*65536; outside the picture every read gives -1.
        int Pixel(int x, int y, int shift, int mask) =>
            x < 0 || y < 0 || x >= img.Width || y >= img.Height ? -1 : ColorTranslator.ToOle(img.GetPixel(x, y)) >> shift & mask;
        public int GetPixelColor(int x, int y) => Pixel(x, y, 0, 0xFFFFFF);
        public int GetPixelRed(int x, int y) => Pixel(x, y, 0, 255);
        public int GetPixelGreen(int x, int y) => Pixel(x, y, 8, 255);
        public int GetPixelBlue(int x, int y) => Pixel(x, y, 16, 255);

        // Zooming changes only the size the picture is shown at.
        void Show(double w, double h) { shownW = Math.Max(1, (int)Math.Round(w)); shownH = Math.Max(1, (int)Math.Round(h)); Invalidate(); }
        public void Zoom() => Show(shownW * ZoomValue, shownH * ZoomValue);
        public void ZoomToFit()
        {
            double f = Math.Min((double)ClientSize.Width / img.Width, (double)ClientSize.Height / img.Height);
            Show(img.Width * f, img.Height * f);
        }
        public void ZoomToFitByWidth() => Show(ClientSize.Width, (double)img.Height * ClientSize.Width / img.Width);
        public void ZoomToFitByHeight() => Show((double)img.Width * ClientSize.Height / img.Height, ClientSize.Height);
        public void FitToWindow() => Show(ClientSize.Width, ClientSize.Height);

        Rectangle Shown() => new Rectangle((int)((ClientSize.Width - shownW) * AlignX[align]),
            (int)((ClientSize.Height - shownH) * AlignY[align]), shownW, shownH);

        protected override void OnPaint(PaintEventArgs e)
        {
            using (var back = backStyle == PICTUREVIEWERLib.BackStyle.Solid ? new SolidBrush(BackColor) : (Brush)new HatchBrush((HatchStyle)(backStyle - 1), ForeColor, BackColor))
                e.Graphics.FillRectangle(back, ClientRectangle);
            var r = Shown();
            e.Graphics.DrawImage(img, r);
            float w = (float)borderWidth;
            if (border)
                using (var pen = new Pen(borderColor, w))
                    e.Graphics.DrawRectangle(pen, r.X - w / 2, r.Y - w / 2, r.Width + w, r.Height + w);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            var r = Shown();
            mouseX = (int)Math.Floor((e.X - r.X) * (double)img.Width / r.Width);
            mouseY = (int)Math.Floor((e.Y - r.Y) * (double)img.Height / r.Height);
            base.OnMouseMove(e);
            MouseMoveEvent?.Invoke(this, new _DPictureViewerEvents_MouseMoveEvent());
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            MouseDownEvent?.Invoke(this, new _DPictureViewerEvents_MouseDownEvent());
        }

        // Every edit keeps the picture as it was for Undo, and shows the new one at its own size.
        void SetImage(Bitmap b) { img = b; Show(b.Width, b.Height); }
        void Edit(Bitmap b) { undo.Push(img); SetImage(b); }
        public void Undo() { if (undo.Count > 0) SetImage(undo.Pop()); }

        // libgdiplus flips a copy made by new Bitmap(image) wrongly, and a clone rightly.
        void Turn(RotateFlipType type) { var b = (Bitmap)img.Clone(); b.RotateFlip(type); Edit(b); }
        public void Rotate90() => Turn(RotateFlipType.Rotate90FlipNone);
        public void Rotate180() => Turn(RotateFlipType.Rotate180FlipNone);
        public void Rotate270() => Turn(RotateFlipType.Rotate270FlipNone);
        public void Flip(bool vertical) => Turn(vertical ? RotateFlipType.RotateNoneFlipY : RotateFlipType.RotateNoneFlipX);

        public void RotateByAngle(int degrees)
        {
            double a = degrees * Math.PI / 180, c = Math.Abs(Math.Cos(a)), s = Math.Abs(Math.Sin(a));
            var b = new Bitmap((int)Math.Round(img.Width * c + img.Height * s), (int)Math.Round(img.Width * s + img.Height * c));
            using (var g = Graphics.FromImage(b))
            {
                g.Clear(BackColor);
                g.TranslateTransform(b.Width / 2f, b.Height / 2f);
                g.RotateTransform(degrees);
                g.DrawImage(img, -img.Width / 2f, -img.Height / 2f, img.Width, img.Height);
            }
            Edit(b);
        }

        public void VFPResize(int w, int h) => Edit(new Bitmap(img, w, h));

        public void Crop(int left, int top, int w, int h) =>
            Edit(img.Clone(Rectangle.Intersect(new Rectangle(left, top, w, h), new Rectangle(Point.Empty, img.Size)), img.PixelFormat));

        // Text is drawn into a copy of the picture, at (x, y) in its pixels, in TextColor.
        void Draw(Action<Graphics, Font, Brush> draw)
        {
            var b = new Bitmap(img);
            using (var g = Graphics.FromImage(b))
            using (var f = new Font(TextFont, TextSize, (TextBold ? FontStyle.Bold : 0) | (TextItalic ? FontStyle.Italic : 0)))
            using (var brush = new SolidBrush(TextColor))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                draw(g, f, brush);
            }
            Edit(b);
        }

        static GraphicsPath TextPath(Graphics g, Font f, string text, int x, int y)
        {
            var p = new GraphicsPath();
            p.AddString(text, f.FontFamily, (int)f.Style, f.SizeInPoints * g.DpiY / 72, new Point(x, y), StringFormat.GenericDefault);
            return p;
        }

        public void DrawText(short x, short y, string text) => Draw((g, f, b) => g.DrawString(text, f, b, x, y));
        public void DrawOutlineText(int x, int y, string text) => Draw((g, f, b) =>
        {
            using (var p = TextPath(g, f, text, x, y)) using (var pen = new Pen(b)) g.DrawPath(pen, p);
        });
        public void DrawFillOutlineText(int x, int y, string text, int color) => Draw((g, f, b) =>
        {
            using (var p = TextPath(g, f, text, x, y))
            using (var pen = new Pen(ColorTranslator.FromOle(color), 2))
            {
                g.FillPath(b, p);
                g.DrawPath(pen, p);
            }
        });
        // The flag has no meaning that Form1 shows; it is accepted and ignored.
        public void DrawRotateText(short x, short y, string text, short angle, bool flag) => Draw((g, f, b) =>
        {
            g.TranslateTransform(x, y);
            g.RotateTransform(angle);
            g.DrawString(text, f, b, 0, 0);
        });
        public void DrawShadowText(int x, int y, string text, int color) => Draw((g, f, b) =>
        {
            int d = Math.Max(2, TextSize / 8);
            using (var shadow = new SolidBrush(ColorTranslator.FromOle(color))) g.DrawString(text, f, shadow, x + d, y + d);
            g.DrawString(text, f, b, x, y);
        });
        public void DrawWaterMarkText(int x, int y, string text) =>
            Draw((g, f, b) => { using (var seeThrough = new SolidBrush(Color.FromArgb(96, TextColor))) g.DrawString(text, f, seeThrough, x, y); });

        void Write(string file, Action<Stream> write) { using (var s = File.Create(file)) write(s); }
        public void SaveAsBmp(string name) => Write(name + ".bmp", s => img.Save(s, ImageFormat.Bmp));
        public void SaveAsGif(string name) => Write(name + ".gif", s => img.Save(s, ImageFormat.Gif));
        public void SaveAsPng(string name) => Write(name + ".png", s => img.Save(s, ImageFormat.Png));
        public void SaveAsJpg(string name)
        {
            var p = new EncoderParameters(1);
            p.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)JpgQuality);
            Write(name + ".jpg", s => img.Save(s, Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid), p));
        }

        // libgdiplus ignores TIFF compression, so LibTiff writes the file. The CCITT schemes hold
        // black and white only.
        public void SaveAsTif(string name) => Write(name + ".tiff", s =>
        {
            var k = TiffCompression;
            int w = img.Width, h = img.Height;
            bool bw = k == PICTUREVIEWERLib.TiffCompression.TiffCompressionCcitt3 || k == PICTUREVIEWERLib.TiffCompression.TiffCompressionCcitt4
                || k == PICTUREVIEWERLib.TiffCompression.TiffCompressionRle;
            using (var t = Tiff.ClientOpen(name, "w", s, new TiffStream()))
            {
                t.SetField(TiffTag.IMAGEWIDTH, w);
                t.SetField(TiffTag.IMAGELENGTH, h);
                t.SetField(TiffTag.BITSPERSAMPLE, bw ? 1 : 8);
                t.SetField(TiffTag.SAMPLESPERPIXEL, bw ? 1 : 3);
                t.SetField(TiffTag.PHOTOMETRIC, bw ? Photometric.MINISWHITE : Photometric.RGB);
                t.SetField(TiffTag.COMPRESSION, new[] { Compression.NONE, Compression.CCITTFAX3, Compression.CCITTFAX4, Compression.LZW, Compression.CCITTRLE }[(int)k]);
                t.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
                t.SetField(TiffTag.ROWSPERSTRIP, h);
                for (int y = 0; y < h; y++)
                {
                    var row = new byte[bw ? (w + 7) / 8 : w * 3];
                    for (int x = 0; x < w; x++)
                    {
                        Color c = img.GetPixel(x, y);
                        if (!bw) { row[3 * x] = c.R; row[3 * x + 1] = c.G; row[3 * x + 2] = c.B; }
                        else if (c.GetBrightness() < .5f) row[x / 8] |= (byte)(0x80 >> x % 8);
                    }
                    t.WriteScanline(row, y);
                }
            }
        });

        // libgdiplus can't write metafiles: these write a header, one record that stretches the
        // picture as a 24-bit device-independent bitmap, and an end-of-file record.
        byte[] Dib()
        {
            int w = img.Width, h = img.Height, stride = (w * 3 + 3) & ~3;
            var m = new MemoryStream();
            var o = new BinaryWriter(m);
            o.Write(40); o.Write(w); o.Write(h); o.Write((short)1); o.Write((short)24); o.Write(0); o.Write(stride * h); o.Write(0L); o.Write(0L);
            for (int y = h - 1; y >= 0; y--)
            {
                for (int x = 0; x < w; x++)
                {
                    Color c = img.GetPixel(x, y);
                    o.Write(c.B); o.Write(c.G); o.Write(c.R);
                }
                o.Write(new byte[stride - w * 3]);
            }
            return m.ToArray();
        }

        static void Ints(BinaryWriter o, params int[] values) { foreach (var v in values) o.Write(v); }

        public void SaveAsEmf(string name) => Write(name + ".emf", s =>
        {
            byte[] d = Dib();
            int w = img.Width, h = img.Height, size = 80 + d.Length;
            var o = new BinaryWriter(s);
            // EMR_HEADER: bounds, frame in 0.01 mm at 96 dpi (both inclusive), signature, version, bytes, records,
            // handles, description and palette, then a 96 dpi reference device in pixels and mm.
            Ints(o, 1, 88, 0, 0, w - 1, h - 1, 0, 0, (w - 1) * 2540 / 96, (h - 1) * 2540 / 96, 0x464D4520, 0x10000, 88 + size + 20, 3, 1, 0, 0, 0, 1920, 1080, 508, 286);
            // EMR_STRETCHDIBITS: bounds, destination and source, where the DIB lies, DIB_RGB_COLORS, SRCCOPY, destination size.
            Ints(o, 81, size, 0, 0, w - 1, h - 1, 0, 0, 0, 0, w, h, 80, 40, 120, d.Length - 40, 0, 0xCC0020, w, h);
            o.Write(d);
            Ints(o, 14, 20, 0, 16, 20);
        });

        public void SaveAsWmf(string name) => Write(name + ".wmf", s =>
        {
            byte[] d = Dib();
            int w = img.Width, h = img.Height, words = 14 + d.Length / 2;
            var o = new BinaryWriter(s);
            // Placeable header: key, bounding box in 96ths of an inch, checksum of its first ten words.
            short sum = 0;
            foreach (short v in new[] { unchecked((short)0xCDD7), unchecked((short)0x9AC6), 0, 0, 0, (short)w, (short)h, 96, 0, 0 }) { o.Write(v); sum ^= v; }
            o.Write(sum);
            // META_HEADER (sizes in words), META_STRETCHDIB with SRCCOPY, then META_EOF.
            foreach (short v in new short[] { 1, 9, 0x300 }) o.Write(v);
            o.Write(9 + words + 3); o.Write((short)0); o.Write(words); o.Write((short)0);
            o.Write(words); o.Write((short)0xF43); o.Write(0xCC0020);
            foreach (int v in new[] { 0, h, w, 0, 0, h, w, 0, 0 }) o.Write((short)v);
            o.Write(d);
            o.Write(3); o.Write((short)0);
        });

        // Under Mono an image put on the clipboard as a bitmap comes back empty: it travels as PNG.
        public void CopyToClipboard()
        {
            var m = new MemoryStream();
            img.Save(m, ImageFormat.Png);
            Clipboard.SetDataObject(new DataObject("PNG", m), true);
        }

        public void PasteFromClipboard()
        {
            if (Clipboard.GetData("PNG") is Stream s)
                using (var b = new Bitmap(s)) Edit(new Bitmap(b));
        }

        // A page is 8.5 x 11 inches at 100 dpi, with the picture at the one-inch margin.
        void Print(string printer, int w, int h)
        {
            using (var page = new Bitmap(850, 1100))
            {
                using (var g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    g.DrawImage(img, 100, 100, w, h);
                }
                StandInPrinter.Receive(printer, page);
            }
        }

        void PrintWithDialog(int w, int h)
        {
            using (var d = new PrintDialog())
                if (d.ShowDialog() == DialogResult.OK) Print(d.PrinterSettings.PrinterName, w, h);
        }

        public void PrintImage() => PrintWithDialog(img.Width, img.Height);
        public void PrintImageBySize(int w, int h) => PrintWithDialog(w, h);
        public void PrintToDefaultPrinter() => Print("", img.Width, img.Height);
        public void PrintToDefaultPrinterBySize(int w, int h) => Print("", w, h);
        public void PrintToPrintServer(string server, string printer) => PrintToPrintServerBySize(server, printer, img.Width, img.Height);
        public void PrintToPrintServerBySize(string server, string printer, int w, int h) => Print(server.Length > 0 ? server + "_" + printer : printer, w, h);
    }
}
