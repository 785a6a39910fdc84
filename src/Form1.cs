/*
 * Runs a form that drives the PictureViewer1 control: it loads an image at startup and from a file
 * dialog, passes button clicks on to the control's edit, zoom, print and save calls, and copies
 * the control's sizes and pixel values back into text boxes. Several values pass between handlers
 * through the controls on the form. txtInputFile and cboFormat feed SetOutFileName, which writes
 * txtOutputFile, and cmdSave_Click later reads that name. txtCurWidth and txtCurHeight are
 * refreshed after each size change and are read back by cmdResize_Click. Each handler that edits
 * the image calls CheckUndo afterwards, so cmdUndo's Enabled state follows GetUndo.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsApplication1
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Sets cmdUndo.Enabled from GetUndo: a result of zero disables the button, and any other
        /// value, negative ones included, enables it. It must run after every edit and after Undo
        /// itself, or the button keeps a stale state.
        /// </summary>
        public void CheckUndo()
        {
            if (PictureViewer1.GetUndo() == 0)
                cmdUndo.Enabled = false;
            else
            {
                cmdUndo.Enabled = true;
            }
        }

        /// <summary>
        /// Builds the output file name in txtOutputFile from the input path in txtInputFile and the format chosen
        /// in cboFormat. The new extension is always lowercase.
        /// </summary>
        public void SetOutFileName()
        {
            string FileName;
            int NameLength, DotPos;


            FileName = txtInputFile.Text;
            NameLength = FileName.Length;

            // Names shorter than two characters leave txtOutputFile as it was.
            if (NameLength < 2)
            {
                return;
            }

            // The split is at the last dot, so a path with dots in folder names still divides at
            // the extension. For example, "C:\pics\cat.jpg" with format JPG becomes
            // "C:\pics\cat_copy.jpg", and with format PNG it becomes "C:\pics\cat.png". A name
            // with no dot after its last folder separator has no extension: "C:\my.pics\cat"
            // becomes "C:\my.pics\cat.png".
            DotPos = ExtensionDot(FileName);

            // BodyName keeps everything before the extension dot, folders included. With no dot,
            // DotPos equals the length, so the whole path is kept.
            string BodyName = FileName.Substring(0, DotPos);

            // The guard on DotPos < NameLength keeps Substring(DotPos + 1) from being called past
            // the end of the string when there is no extension.
            string Extension = DotPos < NameLength ? FileName.Substring(DotPos + 1) : "";

            // Both sides are lowercased, so the case of the extension does not matter:
            // "C:\pics\cat.JPG" with format JPG still becomes "C:\pics\cat_copy.jpg". Keeping the
            // input name unchanged would let a save overwrite the source file.
            if (Extension.ToLower() == cboFormat.Text.ToLower())
                txtOutputFile.Text = BodyName + "_copy." + cboFormat.Text.ToLower();
            else
            {
                txtOutputFile.Text = BodyName + "." + cboFormat.Text.ToLower();
            }
        }

        /// <summary>
        /// The position of the dot that starts the extension: the last dot, when it lies after the
        /// last folder separator ('\' or '/'). A name without one has no extension, and this gives
        /// its length.
        /// </summary>
        static int ExtensionDot(string name)
        {
            // LastIndexOf gives -1 when there is no dot, and LastIndexOfAny gives -1 when there is
            // no separator.
            int dot = name.LastIndexOf(".");
            // For "cat.jpg", dot 3 > -1 gives 3. For "C:\my.pics\cat", dot 5 is not greater than
            // separator 10, so the result is the length, 14. For a bare "cat", -1 > -1 is false
            // and the result is 3. For ".png", dot 0 > -1 gives 0, so the body is empty.
            return dot > name.LastIndexOfAny(new char[] { '\\', '/' }) ? dot : name.Length;
        }

        private void Form1_Load(object sender, System.EventArgs e)
        {
            int i;

            // These texts are compared exactly in cmdSave_Click, and SetOutFileName lowercases
            // them into the extension, so "TIFF" produces ".tiff". Renaming an entry here breaks
            // both.
            cboFormat.Items.Add("BMP");
            cboFormat.Items.Add("EMF");
            cboFormat.Items.Add("GIF");
            cboFormat.Items.Add("JPG");
            cboFormat.Items.Add("PNG");
            cboFormat.Items.Add("TIFF");
            cboFormat.Items.Add("WMF");
            cboFormat.SelectedIndex = 0;

            // The handlers pass SelectedIndex as VFPAlign, so the position of each entry must
            // equal the number in its label. Index 4 selects "4 - Center".
            cboAlign.Items.Add("0 - None");
            cboAlign.Items.Add("1 - Top");
            cboAlign.Items.Add("2 - Top Left");
            cboAlign.Items.Add("3 - Top Right");
            cboAlign.Items.Add("4 - Center");
            cboAlign.Items.Add("5 - Bottom");
            cboAlign.Items.Add("6 - Bottom Left");
            cboAlign.Items.Add("7 - Bottom Right");
            cboAlign.SelectedIndex = 4;

            // cboBackStyle_SelectedIndexChanged casts SelectedIndex straight to
            // PICTUREVIEWERLib.BackStyle. The number in each label equals its position, 0 to 53,
            // so inserting or reordering entries changes which style a label selects.
            cboBackStyle.Items.Add("0 - Solid");
            cboBackStyle.Items.Add("1 - Horizontal");
            cboBackStyle.Items.Add("2 - Vertical");
            cboBackStyle.Items.Add("3 - Forward Diagonal");
            cboBackStyle.Items.Add("4 - Backward Diagonal");
            cboBackStyle.Items.Add("5 - Cross");
            cboBackStyle.Items.Add("6 - Diagonal Cross");
            cboBackStyle.Items.Add("7 - 5 Percent");
            cboBackStyle.Items.Add("8 - 10 Percent");
            cboBackStyle.Items.Add("9 - 20 Percent");
            cboBackStyle.Items.Add("10 - 25 Percent");
            cboBackStyle.Items.Add("11 - 30 Percent");
            cboBackStyle.Items.Add("12 - 40 Percent");
            cboBackStyle.Items.Add("13 - 50 Percent");
            cboBackStyle.Items.Add("14 - 60 Percent");
            cboBackStyle.Items.Add("15 - 70 Percent");
            cboBackStyle.Items.Add("16 - 75 Percent");
            cboBackStyle.Items.Add("17 - 80 Percent");
            cboBackStyle.Items.Add("18 - 90 Percent");
            cboBackStyle.Items.Add("19 - Light Downward Diagonal");
            cboBackStyle.Items.Add("20 - Light Upward Diagonal");
            cboBackStyle.Items.Add("21 - Dark Downward Diagonal");
            cboBackStyle.Items.Add("22 - Dark Upward Diagonal");
            cboBackStyle.Items.Add("23 - Wide Downward Diagonal");
            cboBackStyle.Items.Add("24 - Wide Upward Diagonal");
            cboBackStyle.Items.Add("25 - Light Vertical");
            cboBackStyle.Items.Add("26 - Light Horizontal");
            cboBackStyle.Items.Add("27 - Narrow Vertical");
            cboBackStyle.Items.Add("28 - Narrow Horizontal");
            cboBackStyle.Items.Add("29 - Dark Vertical");
            cboBackStyle.Items.Add("30 - Dark Horizontal");
            cboBackStyle.Items.Add("31 - Dashed Downward Diagonal");
            cboBackStyle.Items.Add("32 - Dashed Upward Diagonal");
            cboBackStyle.Items.Add("33 - Dashed Horizontal");
            cboBackStyle.Items.Add("34 - Dashed Vertical");
            cboBackStyle.Items.Add("35 - Small Confetti");
            cboBackStyle.Items.Add("36 - Large Confetti");
            cboBackStyle.Items.Add("37 - Zig Zag");
            cboBackStyle.Items.Add("38 - Wave");
            cboBackStyle.Items.Add("39 - Diagonal Brick");
            cboBackStyle.Items.Add("40 - Horizontal Brick");
            cboBackStyle.Items.Add("41 - Weave");
            cboBackStyle.Items.Add("42 - Plaid");
            cboBackStyle.Items.Add("43 - Divot");
            cboBackStyle.Items.Add("44 - Dotted Grid");
            cboBackStyle.Items.Add("45 - Dotted Diamond");
            cboBackStyle.Items.Add("46 - Shingle");
            cboBackStyle.Items.Add("47 - Trellis");
            cboBackStyle.Items.Add("48 - Sphere");
            cboBackStyle.Items.Add("49 - Small Grid");
            cboBackStyle.Items.Add("50 - Small Checker Board");
            cboBackStyle.Items.Add("51 - Large Checker Board");
            cboBackStyle.Items.Add("52 - Outlined Diamond");
            cboBackStyle.Items.Add("53 - Solid Diamond");
            cboBackStyle.SelectedIndex = 0;

            // The loop runs from 0 to GetTextFontCount() - 1, and each index is converted to Int16
            // for GetTextFont. A count of zero adds nothing, and then setting SelectedIndex to 0
            // throws ArgumentOutOfRangeException.
            for (i = 0; i <= PictureViewer1.GetTextFontCount() - 1; i++)
                cboFont.Items.Add(PictureViewer1.GetTextFont(Convert.ToInt16(i)));
            cboFont.SelectedIndex = 0;

            // The order of these entries is the case number in the switch of cmdDrawText_Click: 0
            // is fill-outline and 5 is watermark. Index 1, "Normal Text", is the default.
            cboDrawStyle.Items.Add("FillOutline Text");
            cboDrawStyle.Items.Add("Normal Text");
            cboDrawStyle.Items.Add("Outline Text");
            cboDrawStyle.Items.Add("Rotate Text");
            cboDrawStyle.Items.Add("Shadow Text");
            cboDrawStyle.Items.Add("WaterMark Text");
            cboDrawStyle.SelectedIndex = 1;

            // The start image is cat.jpg in the folder the program runs from. txtInputFile is assigned
            // before SetOutFileName runs, because that method reads it.
            txtInputFile.Text = System.Windows.Forms.Application.StartupPath + "\\cat.jpg";
            PictureViewer1.LoadImage(txtInputFile.Text);

            // Two sets of sizes are shown. txtWidth and txtHeight come from GetWidth and
            // GetHeight, and txtCurWidth and txtCurHeight come from the current-image getters. The
            // current pair is also the input read by cmdResize_Click.
            txtWidth.Text = PictureViewer1.GetWidth().ToString();
            txtHeight.Text = PictureViewer1.GetHeight().ToString();
            txtCurWidth.Text = PictureViewer1.GetCurrentImageWidth().ToString();
            txtCurHeight.Text = PictureViewer1.GetCurrentImageHeight().ToString();
            txtHResolution.Text = PictureViewer1.GetHResolution().ToString();
            txtVResolution.Text = PictureViewer1.GetVResolution().ToString();

            SetOutFileName();

            // The chosen alignment and border setting are applied again after each load.
            // cmdBrowse_Click and cmdOriginal_Click repeat the same sequence.
            PictureViewer1.VFPAlign = Convert.ToInt16(cboAlign.SelectedIndex);
            PictureViewer1.ShowBorder = chkShowBorder.Checked;
        }

        private void cmdBrowse_Click(object sender, System.EventArgs e)
        {
            // The filter is written as description|pattern pairs. Since FilterIndex is not set,
            // the dialog starts on the first pair, "All Picture Types".
            OpenFileDialog1.Filter = "All Picture Types|*.bmp;*.dib;*.gif;*.png;*.jpg;*.jpe;*.jpeg;*.tif;*.tiff;*.wmf;*.emf|Bitmaps (*.bmp;*.dib)|*.bmp;*.dib|GIF Images (*.gif)|*.gif|PNG Images (*.png)|*.png|JPEG Images (*.jpg;*jpe;*.jpeg)|*.jpg;*.jpe;*.jpeg|TIFF Images(*.tif,*.tiff)|*.tif;*.tiff|Metafiles (*.wmf;*emf)|*.wmf;*emf|All Files (*.*)|*.*";

            // Any result other than OK, such as Cancel, leaves the input name, output name and
            // image as they were.
            if (OpenFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // An empty file name ends the handler before txtInputFile or the output name is changed.
                if (Microsoft.VisualBasic.Strings.Len(OpenFileDialog1.FileName) == 0)
                {
                    return;
                }

                txtInputFile.Text = OpenFileDialog1.FileName;
                // The output name is rebuilt before loading, so txtOutputFile follows the newly chosen
                // file.
                SetOutFileName();
                PictureViewer1.LoadImage(txtInputFile.Text);

                // These fields are refreshed as in Form1_Load, because the newly loaded image has
                // its own size and resolution.
                txtWidth.Text = PictureViewer1.GetWidth().ToString();
                txtHeight.Text = PictureViewer1.GetHeight().ToString();
                txtCurWidth.Text = PictureViewer1.GetCurrentImageWidth().ToString();
                txtCurHeight.Text = PictureViewer1.GetCurrentImageHeight().ToString();
                txtHResolution.Text = PictureViewer1.GetHResolution().ToString();
                txtVResolution.Text = PictureViewer1.GetVResolution().ToString();

                PictureViewer1.VFPAlign = Convert.ToInt16(cboAlign.SelectedIndex);
                PictureViewer1.ShowBorder = chkShowBorder.Checked;
            }
        }

        private void cmdZoomIn_Click(object sender, System.EventArgs e)
        {
            // Zoom takes no argument, so ZoomValue has to be set first. Zoom out uses 0.75 in the
            // same way.
            PictureViewer1.ZoomValue = 1.25;
            PictureViewer1.Zoom();
            // The current size boxes are re-read after the zoom. Zoom handlers do not call
            // CheckUndo.
            txtCurWidth.Text = PictureViewer1.GetCurrentImageWidth().ToString();
            txtCurHeight.Text = PictureViewer1.GetCurrentImageHeight().ToString();
        }

        private void cmdZoomOut_Click(object sender, System.EventArgs e)
        {
            PictureViewer1.ZoomValue = 0.75;
            PictureViewer1.Zoom();
            txtCurWidth.Text = PictureViewer1.GetCurrentImageWidth().ToString();
            txtCurHeight.Text = PictureViewer1.GetCurrentImageHeight().ToString();
        }

        private void cmdZoomToFit_Click(object sender, System.EventArgs e)
        {
            PictureViewer1.ZoomToFit();
            txtCurWidth.Text = PictureViewer1.GetCurrentImageWidth().ToString();
            txtCurHeight.Text = PictureViewer1.GetCurrentImageHeight().ToString();
        }

        private void cmdZoomByWidth_Click(object sender, System.EventArgs e)
        {
            PictureViewer1.ZoomToFitByWidth();
            txtCurWidth.Text = PictureViewer1.GetCurrentImageWidth().ToString();
            txtCurHeight.Text = PictureViewer1.GetCurrentImageHeight().ToString();
        }

        private void cmdZoomByHeight_Click(object sender, System.EventArgs e)
        {
            PictureViewer1.ZoomToFitByHeight();
            txtCurWidth.Text = PictureViewer1.GetCurrentImageWidth().ToString();
            txtCurHeight.Text = PictureViewer1.GetCurrentImageHeight().ToString();
        }

        private void cmdRotate90_Click(object sender, System.EventArgs e)
        {
            // The rotate, flip, paste, resize, crop and draw handlers all follow the edit with
            // CheckUndo.
            PictureViewer1.Rotate90();
            CheckUndo();
        }

        private void cmdRotate180_Click(object sender, System.EventArgs e)
        {
            PictureViewer1.Rotate180();
            CheckUndo();
        }

        private void cmdRotate270_Click(object sender, System.EventArgs e)
        {
            PictureViewer1.Rotate270();
            CheckUndo();
        }

        private void cmdHFlip_Click(object sender, System.EventArgs e)
        {
            // Flip(false) serves the H button and Flip(true) serves the V button.
            PictureViewer1.Flip(false);
            CheckUndo();
        }

        private void cmdVFlip_Click(object sender, System.EventArgs e)
        {
            PictureViewer1.Flip(true);
            CheckUndo();
        }

        private void cmdRotateByAngle_Click(object sender, System.EventArgs e)
        {
            // Convert.ToInt32 throws FormatException for non-numeric txtAngle text before
            // RotateByAngle runs, so nothing is rotated and CheckUndo is not reached.
            PictureViewer1.RotateByAngle(Convert.ToInt32(txtAngle.Text));
            CheckUndo();
        }

        private void cmdCopy_Click(object sender, System.EventArgs e)
        {
            PictureViewer1.CopyToClipboard();
        }

        private void cmdPaste_Click(object sender, System.EventArgs e)
        {
            PictureViewer1.PasteFromClipboard();
            CheckUndo();
        }

        private void cboFormat_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The output name is rebuilt from txtInputFile each time, not from the previous
            // output. With input "cat.jpg", switching from JPG to PNG and back gives "cat.png" and
            // then "cat_copy.jpg" again.
            SetOutFileName();
        }

        private void cmdUndo_Click(object sender, System.EventArgs e)
        {
            // CheckUndo runs after Undo, so the button turns off once GetUndo returns zero. The
            // size boxes are re-read afterwards.
            PictureViewer1.Undo();
            CheckUndo();
            txtCurWidth.Text = PictureViewer1.GetCurrentImageWidth().ToString();
            txtCurHeight.Text = PictureViewer1.GetCurrentImageHeight().ToString();
        }

        private void cmdSave_Click(object sender, System.EventArgs e)
        {
            // txtOutputFile holds the full output name built by SetOutFileName. The extension after the
            // last dot is removed, and only the body name is passed to the SaveAs methods. A name
            // with no dot after its last folder separator is passed whole.
            var LastDot = ExtensionDot(txtOutputFile.Text);
            var BodyName = txtOutputFile.Text.Substring(0, LastDot);

            // The comparisons are exact and case sensitive. They rely on cboFormat.Text being one
            // of the seven entries added in Form1_Load.
            string Format = cboFormat.Text;
            if (Format == "BMP")
                PictureViewer1.SaveAsBmp(BodyName);
            else if (Format == "EMF")
                PictureViewer1.SaveAsEmf(BodyName);
            else if (Format == "GIF")
                PictureViewer1.SaveAsGif(BodyName);
            else if (Format == "JPG")
            {
                // JpgQuality is assigned before SaveAsJpg. Non-numeric quality text throws
                // FormatException here, so no save takes place.
                PictureViewer1.JpgQuality = Convert.ToInt32(txtJPGQuality.Text);
                PictureViewer1.SaveAsJpg(BodyName);
            }
            else if (Format == "PNG")
                PictureViewer1.SaveAsPng(BodyName);
            else if (Format == "TIFF")
            {
                // Each checked option overwrites TiffCompression, so if more than one were
                // checked, the later test would win. If none is checked, the control keeps
                // whatever value it already had.
                if (optTiffNone.Checked)
                    PictureViewer1.TiffCompression = PICTUREVIEWERLib.TiffCompression.TiffCompressionNopt;
                if (optTiffCcitt3.Checked)
                    PictureViewer1.TiffCompression = PICTUREVIEWERLib.TiffCompression.TiffCompressionCcitt3;
                if (optTiffCcitt4.Checked)
                    PictureViewer1.TiffCompression = PICTUREVIEWERLib.TiffCompression.TiffCompressionCcitt4;
                if (optTiffLzw.Checked)
                    PictureViewer1.TiffCompression = PICTUREVIEWERLib.TiffCompression.TiffCompressionLzw;
                if (optTiffRle.Checked)
                    PictureViewer1.TiffCompression = PICTUREVIEWERLib.TiffCompression.TiffCompressionRle;

                PictureViewer1.SaveAsTif(BodyName);
            }
            else if (Format == "WMF")
                PictureViewer1.SaveAsWmf(BodyName);


            // The message shows the full name, such as "C:\pics\cat_copy.jpg", while the SaveAs
            // call received "C:\pics\cat_copy".
            Microsoft.VisualBasic.Interaction.MsgBox("Save " + txtOutputFile.Text + " is completed!", Microsoft.VisualBasic.MsgBoxStyle.OkOnly, null);
        }

        private void cboAlign_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The index doubles as the alignment code, as described for the list in Form1_Load.
            PictureViewer1.VFPAlign = Convert.ToInt16(cboAlign.SelectedIndex);
        }

        private void cmdFitToWindow_Click(object sender, System.EventArgs e)
        {
            PictureViewer1.FitToWindow();
            // The size boxes are refreshed so that a later Resize starts from the fitted size.
            txtCurWidth.Text = PictureViewer1.GetCurrentImageWidth().ToString();
            txtCurHeight.Text = PictureViewer1.GetCurrentImageHeight().ToString();
        }

        private void cmdResize_Click(object sender, System.EventArgs e)
        {
            // The new size comes from txtCurWidth and txtCurHeight. Clicking without editing them
            // passes the size that the other handlers last wrote, for example 640 and 480 after
            // loading a 640x480 image at its natural size.
            PictureViewer1.VFPResize(Convert.ToInt32(txtCurWidth.Text), Convert.ToInt32(txtCurHeight.Text));
            CheckUndo();
        }

        private void cmdCrop_Click(object sender, System.EventArgs e)
        {
            // The four boxes are passed in the order left, top, width, height. Text that fails to
            // parse throws before Crop, and the handler stops there.
            PictureViewer1.Crop(Convert.ToInt32(txtCropLeft.Text), Convert.ToInt32(txtCropTop.Text),
                Convert.ToInt32(txtCropWidth.Text), Convert.ToInt32(txtCropHeight.Text));
            CheckUndo();
            txtCurWidth.Text = PictureViewer1.GetCurrentImageWidth().ToString();
            txtCurHeight.Text = PictureViewer1.GetCurrentImageHeight().ToString();
        }

        private void cmdOriginal_Click(object sender, System.EventArgs e)
        {
            // Reloading the file from txtInputFile restores the image as it was first loaded.
            PictureViewer1.LoadImage(txtInputFile.Text);

            // CheckUndo is not called after the reload, so cmdUndo keeps whatever state it had.
            txtWidth.Text = PictureViewer1.GetWidth().ToString();
            txtHeight.Text = PictureViewer1.GetHeight().ToString();
            txtCurWidth.Text = PictureViewer1.GetCurrentImageWidth().ToString();
            txtCurHeight.Text = PictureViewer1.GetCurrentImageHeight().ToString();
            txtHResolution.Text = PictureViewer1.GetHResolution().ToString();
            txtVResolution.Text = PictureViewer1.GetVResolution().ToString();

            PictureViewer1.VFPAlign = Convert.ToInt16(cboAlign.SelectedIndex);
            PictureViewer1.ShowBorder = chkShowBorder.Checked;
        }

        private void cmdBorderColor_Click(object sender, System.EventArgs e)
        {
            // All four color buttons share ColorDialog1, whose Color keeps the last choice between
            // calls. Cancel leaves the control's color unchanged.
            if (ColorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                PictureViewer1.BorderColor = ColorDialog1.Color;
        }

        private void cmdForeColor_Click(object sender, System.EventArgs e)
        {
            if (ColorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                PictureViewer1.ForeColor = ColorDialog1.Color;
        }

        private void cmdBackColor_Click(object sender, System.EventArgs e)
        {
            if (ColorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                PictureViewer1.BackColor = ColorDialog1.Color;
        }

        private void chkShowBorder_CheckedChanged(object sender, System.EventArgs e)
        {
            // ShowBorder mirrors the check box. Load and Original also reapply it after each image
            // load.
            if (chkShowBorder.Checked)
                PictureViewer1.ShowBorder = true;
            else
            {
                PictureViewer1.ShowBorder = false;
            }
        }

        private void cmdTextColor_Click(object sender, System.EventArgs e)
        {
            if (ColorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                PictureViewer1.TextColor = ColorDialog1.Color;
        }

        private void cmdDrawText_Click(object sender, System.EventArgs e)
        {
            // The font, size, bold and italic settings are assigned before the switch, so every
            // drawing style uses them. Text in txtFontSize that does not fit Int16 throws
            // OverflowException.
            PictureViewer1.TextFont = cboFont.Text;
            PictureViewer1.TextSize = Convert.ToInt16(txtFontSize.Text);
            PictureViewer1.TextBold = chkBold.Checked;
            PictureViewer1.TextItalic = chkItalic.Checked;

            // A SelectedIndex of -1 matches no case, so nothing is drawn, but CheckUndo still
            // runs.
            switch (cboDrawStyle.SelectedIndex)
            {
                case 0:
                    // The two text boxes are joined with "\n" into two lines. RGB(0, 128, 255) is
                    // computed as R + G*256 + B*65536, which is 0 + 32768 + 16711680 = 16744448.
                    PictureViewer1.DrawFillOutlineText(Convert.ToInt32(txtDrawPosX.Text), Convert.ToInt32(txtDrawPosY.Text),
                        txtDrawText.Text + "\n" + txtDrawText2.Text, Microsoft.VisualBasic.Information.RGB(0, 128, 255));
                    break;

                case 1:
                    // This case and the rotate case convert the position to Int16, so values above
                    // 32767 throw OverflowException. The other cases use Int32.
                    PictureViewer1.DrawText(Convert.ToInt16(txtDrawPosX.Text), Convert.ToInt16(txtDrawPosY.Text),
                        txtDrawText.Text + "\n" + txtDrawText2.Text);
                    break;

                case 2:
                    PictureViewer1.DrawOutlineText(Convert.ToInt32(txtDrawPosX.Text), Convert.ToInt32(txtDrawPosY.Text),
                        txtDrawText.Text + "\n" + txtDrawText2.Text);
                    break;

                case 3:
                    // The angle comes from txtTextAngle, converted to Int16.
                    PictureViewer1.DrawRotateText(Convert.ToInt16(txtDrawPosX.Text), Convert.ToInt16(txtDrawPosY.Text),
                        txtDrawText.Text + "\n" + txtDrawText2.Text, Convert.ToInt16(txtTextAngle.Text), true);
                    break;

                case 4:
                    // RGB(255, 255, 255) is 255 + 65280 + 16711680 = 16777215.
                    PictureViewer1.DrawShadowText(Convert.ToInt32(txtDrawPosX.Text), Convert.ToInt32(txtDrawPosY.Text), 
                        txtDrawText.Text + "\n" + txtDrawText2.Text, Microsoft.VisualBasic.Information.RGB(255, 255, 255));
                    break;

                case 5:
                    PictureViewer1.DrawWaterMarkText(Convert.ToInt32(txtDrawPosX.Text), Convert.ToInt32(txtDrawPosY.Text), 
                        txtDrawText.Text + "\n" + txtDrawText2.Text);
                    break;
            }

            CheckUndo();
        }

        private void cmdPrint_Click(object sender, System.EventArgs e)
        {
            PictureViewer1.PrintImage();
        }

        private void cmdDefaultPrinter_Click(object sender, System.EventArgs e)
        {
            PictureViewer1.PrintToDefaultPrinter();
        }

        private void cmdPrintBySize_Click(object sender, System.EventArgs e)
        {
            // The size-based print handlers pass a fixed 200, 200, whatever the image size.
            PictureViewer1.PrintImageBySize(200, 200);
        }

        private void cmdDefaultPrinterBySize_Click(object sender, System.EventArgs e)
        {
            PictureViewer1.PrintToDefaultPrinterBySize(200, 200);
        }
    
        private void cmdSelectPrinter_Click(object sender, System.EventArgs e)
        {
            // An empty printer name returns without printing. The server name is not checked and
            // is passed on as it is.
            if (txtPrinterName.Text.Length == 0)
            {
                return;
            }

            PictureViewer1.PrintToPrintServer(txtServerName.Text, txtPrinterName.Text);
        }

        private void cmdSelectPrinterBySize_Click(object sender, System.EventArgs e)
        {
            if (txtPrinterName.Text.Length == 0)
            {
                return;
            }

            PictureViewer1.PrintToPrintServerBySize(txtServerName.Text, txtPrinterName.Text, 200, 200);
        }

        private void cboBackStyle_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The index is cast to the enum without a range check, so the list order decides the
            // style.
            PictureViewer1.BackStyle = (PICTUREVIEWERLib.BackStyle)cboBackStyle.SelectedIndex;
        }

        private void txtBorderWidth_Validated(object sender, System.EventArgs e)
        {
            PictureViewer1.BorderWidth = Convert.ToDouble(txtBorderWidth.Text);
        }

        private void PictureViewer1_MouseDownEvent(object sender, AxPICTUREVIEWERLib._DPictureViewerEvents_MouseDownEvent e)
        {
            // The position comes from txtMousePosX and txtMousePosY, which the mouse-move handler
            // fills, not from the event arguments e. The color values are for the last reported
            // move position.
            txtPixelColor.Text = PictureViewer1.GetPixelColor(Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(txtMousePosX.Text), 
                Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(txtMousePosY.Text)).ToString();

            txtR.Text = PictureViewer1.GetPixelRed(Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(txtMousePosX.Text), 
                Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(txtMousePosY.Text)).ToString();

            txtG.Text = PictureViewer1.GetPixelGreen(Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(txtMousePosX.Text), 
                Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(txtMousePosY.Text)).ToString();

            txtB.Text = PictureViewer1.GetPixelBlue(Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(txtMousePosX.Text), 
                Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(txtMousePosY.Text)).ToString();
        }

        private void PictureViewer1_MouseMoveEvent(object sender, AxPICTUREVIEWERLib._DPictureViewerEvents_MouseMoveEvent e)
        {
            // The position is written to the text boxes first, and the four getters below parse it
            // back. That way the color and the red, green and blue values all use the same
            // coordinates.
            txtMousePosX.Text = PictureViewer1.GetMouseXpos().ToString();
            txtMousePosY.Text = PictureViewer1.GetMouseYpos().ToString();
            txtPixelColor.Text = PictureViewer1.GetPixelColor(Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(txtMousePosX.Text), 
                Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(txtMousePosY.Text)).ToString();

            txtR.Text = PictureViewer1.GetPixelRed(Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(txtMousePosX.Text), 
                Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(txtMousePosY.Text)).ToString();

            txtG.Text = PictureViewer1.GetPixelGreen(Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(txtMousePosX.Text), 
                Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(txtMousePosY.Text)).ToString();

            txtB.Text = PictureViewer1.GetPixelBlue(Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(txtMousePosX.Text), 
                Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(txtMousePosY.Text)).ToString();
        }
    }
}
