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

            txtInputFile = AddTextBox("Input file", "", 420); cmdBrowse = AddButton("Browse...", cmdBrowse_Click); EndRow();
            txtOutputFile = AddTextBox("Output file", "", 420); EndRow();
            cboFormat = AddComboBox("Format", 70, cboFormat_SelectedIndexChanged); txtJPGQuality = AddTextBox("JPG quality", "75");
            cmdSave = AddButton("Save", cmdSave_Click); EndRow();
            AddLabel("TIFF compression");
            optTiffNone = AddRadioButton("None"); optTiffCcitt3 = AddRadioButton("CCITT3"); optTiffCcitt4 = AddRadioButton("CCITT4");
            optTiffLzw = AddRadioButton("LZW"); optTiffRle = AddRadioButton("RLE"); EndRow();
            optTiffNone.Checked = true;
            txtWidth = AddTextBox("Size", ""); txtHeight = AddTextBox("x", ""); txtCurWidth = AddTextBox("Current size", ""); txtCurHeight = AddTextBox("x", "");
            txtHResolution = AddTextBox("DPI", ""); txtVResolution = AddTextBox("x", ""); EndRow();
            cmdZoomIn = AddButton("Zoom In", cmdZoomIn_Click); cmdZoomOut = AddButton("Zoom Out", cmdZoomOut_Click);
            cmdZoomToFit = AddButton("Zoom to Fit", cmdZoomToFit_Click); cmdZoomByWidth = AddButton("Fit Width", cmdZoomByWidth_Click);
            cmdZoomByHeight = AddButton("Fit Height", cmdZoomByHeight_Click); cmdFitToWindow = AddButton("Fit to Window", cmdFitToWindow_Click); EndRow();
            cmdRotate90 = AddButton("Rotate 90", cmdRotate90_Click); cmdRotate180 = AddButton("Rotate 180", cmdRotate180_Click);
            cmdRotate270 = AddButton("Rotate 270", cmdRotate270_Click); cmdHFlip = AddButton("Flip H", cmdHFlip_Click); cmdVFlip = AddButton("Flip V", cmdVFlip_Click); EndRow();
            txtAngle = AddTextBox("Angle", "45"); cmdRotateByAngle = AddButton("Rotate by Angle", cmdRotateByAngle_Click);
            cmdResize = AddButton("Resize to Current Size", cmdResize_Click); EndRow();
            txtCropLeft = AddTextBox("Crop left", "10"); txtCropTop = AddTextBox("top", "10"); txtCropWidth = AddTextBox("width", "100");
            txtCropHeight = AddTextBox("height", "100"); cmdCrop = AddButton("Crop", cmdCrop_Click); EndRow();
            cmdUndo = AddButton("Undo", cmdUndo_Click); cmdUndo.Enabled = false; cmdOriginal = AddButton("Original", cmdOriginal_Click);
            cmdCopy = AddButton("Copy to Clipboard", cmdCopy_Click); cmdPaste = AddButton("Paste from Clipboard", cmdPaste_Click); EndRow();
            cboAlign = AddComboBox("Align", 120, cboAlign_SelectedIndexChanged); cboBackStyle = AddComboBox("Back style", 200, cboBackStyle_SelectedIndexChanged); EndRow();
            chkShowBorder = AddCheckBox("Show border"); chkShowBorder.CheckedChanged += chkShowBorder_CheckedChanged;
            txtBorderWidth = AddTextBox("Border width", "2"); txtBorderWidth.Validated += txtBorderWidth_Validated; EndRow();
            cmdBorderColor = AddButton("Border Color...", cmdBorderColor_Click); cmdForeColor = AddButton("Fore Color...", cmdForeColor_Click);
            cmdBackColor = AddButton("Back Color...", cmdBackColor_Click); EndRow();
            cboFont = AddComboBox("Font", 180, null); txtFontSize = AddTextBox("Size", "24"); chkBold = AddCheckBox("Bold"); chkItalic = AddCheckBox("Italic");
            cmdTextColor = AddButton("Text Color...", cmdTextColor_Click); EndRow();
            cboDrawStyle = AddComboBox("Style", 130, null); txtDrawPosX = AddTextBox("X", "10"); txtDrawPosY = AddTextBox("Y", "10");
            txtTextAngle = AddTextBox("Text angle", "30"); EndRow();
            txtDrawText = AddTextBox("Text", "Hello", 150); txtDrawText2 = AddTextBox("Line 2", "World", 150); cmdDrawText = AddButton("Draw Text", cmdDrawText_Click); EndRow();
            cmdPrint = AddButton("Print...", cmdPrint_Click); cmdDefaultPrinter = AddButton("Print to Default", cmdDefaultPrinter_Click);
            cmdPrintBySize = AddButton("Print 200x200...", cmdPrintBySize_Click); cmdDefaultPrinterBySize = AddButton("Default 200x200", cmdDefaultPrinterBySize_Click); EndRow();
            txtServerName = AddTextBox("Server", "PrintServer", 100); txtPrinterName = AddTextBox("Printer", "Printer1", 100);
            cmdSelectPrinter = AddButton("Print", cmdSelectPrinter_Click); cmdSelectPrinterBySize = AddButton("Print 200x200", cmdSelectPrinterBySize_Click); EndRow();
            txtMousePosX = AddTextBox("Pointer X", "0"); txtMousePosY = AddTextBox("Y", "0"); txtPixelColor = AddTextBox("Color", "", 70);
            txtR = AddTextBox("R", "", 35); txtG = AddTextBox("G", "", 35); txtB = AddTextBox("B", "", 35);
        }

        T Add<T>(T control) where T : Control
        {
            panel.Controls.Add(control);
            return control;
        }

        void AddLabel(string text) => Add(new Label { Text = text, AutoSize = true, Margin = new Padding(3, 7, 0, 0) });
        void EndRow() => panel.SetFlowBreak(panel.Controls[panel.Controls.Count - 1], true);

        Button AddButton(string text, EventHandler click)
        {
            var b = Add(new Button { Text = text, AutoSize = true });
            b.Click += click;
            return b;
        }

        TextBox AddTextBox(string label, string text, int width = 45)
        {
            AddLabel(label);
            return Add(new TextBox { Text = text, Width = width });
        }

        ComboBox AddComboBox(string label, int width, EventHandler changed)
        {
            AddLabel(label);
            var c = Add(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = width });
            if (changed != null) c.SelectedIndexChanged += changed;
            return c;
        }

        CheckBox AddCheckBox(string text) => Add(new CheckBox { Text = text, AutoSize = true });
        RadioButton AddRadioButton(string text) => Add(new RadioButton { Text = text, AutoSize = true });
    }
}
