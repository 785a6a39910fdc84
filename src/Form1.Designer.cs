using System;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsApplication1
{
    partial class Form1
    {
        internal AxPICTUREVIEWERLib.AxPictureViewer PictureViewer1;
        internal Button cmdBrowse, cmdZoomIn, cmdZoomOut, cmdZoomToFit, cmdZoomByWidth, cmdZoomByHeight, cmdFitToWindow,
            cmdRotate90, cmdRotate180, cmdRotate270, cmdHFlip, cmdVFlip, cmdRotateByAngle, cmdUndo, cmdResize, cmdCrop,
            cmdOriginal, cmdCopy, cmdPaste, cmdSave, cmdBorderColor, cmdForeColor, cmdBackColor, cmdTextColor, cmdDrawText,
            cmdPrint, cmdDefaultPrinter, cmdPrintBySize, cmdDefaultPrinterBySize, cmdSelectPrinter, cmdSelectPrinterBySize;
        internal TextBox txtInputFile, txtOutputFile, txtWidth, txtHeight, txtCurWidth, txtCurHeight, txtHResolution, txtVResolution,
            txtAngle, txtJPGQuality, txtCropLeft, txtCropTop, txtCropWidth, txtCropHeight, txtFontSize, txtDrawPosX,
            txtDrawPosY, txtDrawText, txtDrawText2, txtTextAngle, txtBorderWidth, txtPrinterName, txtServerName,
            txtMousePosX, txtMousePosY, txtPixelColor, txtR, txtG, txtB;
        internal ComboBox cboFormat, cboAlign, cboBackStyle, cboFont, cboDrawStyle;
        internal CheckBox chkShowBorder, chkBold, chkItalic;
        internal RadioButton optTiffNone, optTiffCcitt3, optTiffCcitt4, optTiffLzw, optTiffRle;
        internal OpenFileDialog OpenFileDialog1 = new OpenFileDialog();
        internal ColorDialog ColorDialog1 = new ColorDialog();
        FlowLayoutPanel panel;

        public Form1()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Text = "Picture Editor";
            ClientSize = new Size(1220, 600);
            PictureViewer1 = new AxPICTUREVIEWERLib.AxPictureViewer { Bounds = new Rectangle(8, 8, 600, 584), BackColor = Color.DarkGray };
            PictureViewer1.MouseDownEvent += PictureViewer1_MouseDownEvent;
            PictureViewer1.MouseMoveEvent += PictureViewer1_MouseMoveEvent;
            panel = new FlowLayoutPanel { Bounds = new Rectangle(616, 4, 600, 592) };
            Controls.Add(PictureViewer1);
            Controls.Add(panel);
            Load += Form1_Load;

            txtInputFile = T("Input file", "", 420); cmdBrowse = B("Browse...", cmdBrowse_Click); Row();
            txtOutputFile = T("Output file", "", 420); Row();
            cboFormat = C("Format", 70, cboFormat_SelectedIndexChanged); txtJPGQuality = T("JPG quality", "75");
            cmdSave = B("Save", cmdSave_Click); Row();
            L("TIFF compression");
            optTiffNone = R("None"); optTiffCcitt3 = R("CCITT3"); optTiffCcitt4 = R("CCITT4"); optTiffLzw = R("LZW"); optTiffRle = R("RLE"); Row();
            optTiffNone.Checked = true;
            txtWidth = T("Size", ""); txtHeight = T("x", ""); txtCurWidth = T("Current size", ""); txtCurHeight = T("x", "");
            txtHResolution = T("DPI", ""); txtVResolution = T("x", ""); Row();
            cmdZoomIn = B("Zoom In", cmdZoomIn_Click); cmdZoomOut = B("Zoom Out", cmdZoomOut_Click);
            cmdZoomToFit = B("Zoom to Fit", cmdZoomToFit_Click); cmdZoomByWidth = B("Fit Width", cmdZoomByWidth_Click);
            cmdZoomByHeight = B("Fit Height", cmdZoomByHeight_Click); cmdFitToWindow = B("Fit to Window", cmdFitToWindow_Click); Row();
            cmdRotate90 = B("Rotate 90", cmdRotate90_Click); cmdRotate180 = B("Rotate 180", cmdRotate180_Click);
            cmdRotate270 = B("Rotate 270", cmdRotate270_Click); cmdHFlip = B("Flip H", cmdHFlip_Click); cmdVFlip = B("Flip V", cmdVFlip_Click); Row();
            txtAngle = T("Angle", "45"); cmdRotateByAngle = B("Rotate by Angle", cmdRotateByAngle_Click);
            cmdResize = B("Resize to Current Size", cmdResize_Click); Row();
            txtCropLeft = T("Crop left", "10"); txtCropTop = T("top", "10"); txtCropWidth = T("width", "100");
            txtCropHeight = T("height", "100"); cmdCrop = B("Crop", cmdCrop_Click); Row();
            cmdUndo = B("Undo", cmdUndo_Click); cmdUndo.Enabled = false; cmdOriginal = B("Original", cmdOriginal_Click);
            cmdCopy = B("Copy to Clipboard", cmdCopy_Click); cmdPaste = B("Paste from Clipboard", cmdPaste_Click); Row();
            cboAlign = C("Align", 120, cboAlign_SelectedIndexChanged); cboBackStyle = C("Back style", 200, cboBackStyle_SelectedIndexChanged); Row();
            chkShowBorder = K("Show border"); chkShowBorder.CheckedChanged += chkShowBorder_CheckedChanged;
            txtBorderWidth = T("Border width", "2"); txtBorderWidth.Validated += txtBorderWidth_Validated; Row();
            cmdBorderColor = B("Border Color...", cmdBorderColor_Click); cmdForeColor = B("Fore Color...", cmdForeColor_Click);
            cmdBackColor = B("Back Color...", cmdBackColor_Click); Row();
            cboFont = C("Font", 180, null); txtFontSize = T("Size", "24"); chkBold = K("Bold"); chkItalic = K("Italic");
            cmdTextColor = B("Text Color...", cmdTextColor_Click); Row();
            cboDrawStyle = C("Style", 130, null); txtDrawPosX = T("X", "10"); txtDrawPosY = T("Y", "10"); txtTextAngle = T("Text angle", "30"); Row();
            txtDrawText = T("Text", "Hello", 150); txtDrawText2 = T("Line 2", "World", 150); cmdDrawText = B("Draw Text", cmdDrawText_Click); Row();
            cmdPrint = B("Print...", cmdPrint_Click); cmdDefaultPrinter = B("Print to Default", cmdDefaultPrinter_Click);
            cmdPrintBySize = B("Print 200x200...", cmdPrintBySize_Click); cmdDefaultPrinterBySize = B("Default 200x200", cmdDefaultPrinterBySize_Click); Row();
            txtServerName = T("Server", "PrintServer", 100); txtPrinterName = T("Printer", "Printer1", 100);
            cmdSelectPrinter = B("Print", cmdSelectPrinter_Click); cmdSelectPrinterBySize = B("Print 200x200", cmdSelectPrinterBySize_Click); Row();
            txtMousePosX = T("Pointer X", "0"); txtMousePosY = T("Y", "0"); txtPixelColor = T("Color", "", 70);
            txtR = T("R", "", 35); txtG = T("G", "", 35); txtB = T("B", "", 35);
        }

        T Add<T>(T control) where T : Control
        {
            panel.Controls.Add(control);
            return control;
        }

        void L(string text) => Add(new Label { Text = text, AutoSize = true, Margin = new Padding(3, 7, 0, 0) });
        void Row() => panel.SetFlowBreak(panel.Controls[panel.Controls.Count - 1], true);

        Button B(string text, EventHandler click)
        {
            var b = Add(new Button { Text = text, AutoSize = true });
            b.Click += click;
            return b;
        }

        TextBox T(string label, string text, int width = 45)
        {
            L(label);
            return Add(new TextBox { Text = text, Width = width });
        }

        ComboBox C(string label, int width, EventHandler changed)
        {
            L(label);
            var c = Add(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = width });
            if (changed != null) c.SelectedIndexChanged += changed;
            return c;
        }

        CheckBox K(string text) => Add(new CheckBox { Text = text, AutoSize = true });
        RadioButton R(string text) => Add(new RadioButton { Text = text, AutoSize = true });
    }
}
