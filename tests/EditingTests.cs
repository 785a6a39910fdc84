/*
 * Checks Form1's editing buttons end to end: each test loads a small picture through App.Start,
 * presses buttons as a user would, and reads the result back through the picture control's size
 * and pixel getters. Marked pictures carry one red pixel, so its new place shows how an edit moved
 * the content.
 */
using System.Drawing;
using WindowsApplication1;
using Xunit;

public class EditingTests
{
    static Form1 Marked() => App.Start(App.Picture(4, 2, Color.White, (0, 0)));

    [Fact]
    public void RotateAndFlipMoveThePixels()
    {
        using var f = Marked();
        // Each tuple is the button, the expected size and the red pixel's new place. For example,
        // a 4x2 picture turned 90 degrees becomes 2x4, and its red pixel moves from (0,0) to
        // (1,0).
        foreach (var (button, w, h, x, y) in new[] { (f.cmdRotate90, 2, 4, 1, 0), (f.cmdRotate180, 4, 2, 3, 1),
            (f.cmdRotate270, 2, 4, 0, 3), (f.cmdHFlip, 4, 2, 3, 0), (f.cmdVFlip, 4, 2, 0, 1) })
        {
            button.PerformClick();
            App.AssertPicture(f, w, h, x, y);
            f.cmdOriginal.PerformClick();
        }
    }

    [Fact]
    public void RotateByAngleGrowsAndFillsCornersWithBackColor()
    {
        using var f = App.Start(App.Picture(10, 10, Color.Blue));
        f.txtAngle.Text = "45";
        f.cmdRotateByAngle.PerformClick();
        // A 10x10 square turned 45 degrees needs 10·cos45 + 10·sin45 ≈ 14.1 pixels each way, which
        // rounds to 14.
        Assert.Equal((14, 14), (f.PictureViewer1.GetCurrentImageWidth(), f.PictureViewer1.GetCurrentImageHeight()));
        Assert.Equal(ColorTranslator.ToOle(f.PictureViewer1.BackColor), f.PictureViewer1.GetPixelColor(0, 0));
        Assert.Equal(ColorTranslator.ToOle(Color.Blue), f.PictureViewer1.GetPixelColor(7, 7));
    }

    [Fact]
    public void ResizeTakesTheCurrentSizeBoxes()
    {
        using var f = Marked();
        f.txtCurWidth.Text = "40";
        f.txtCurHeight.Text = "20";
        f.cmdResize.PerformClick();
        Assert.Equal((40, 20), (f.PictureViewer1.GetCurrentImageWidth(), f.PictureViewer1.GetCurrentImageHeight()));
        // A packed colour between 240 and 255 has zero green and blue, and red of at least 240.
        // Scaling by ten spreads the red pixel at (0,0) over about 0 to 9.
        Assert.InRange(f.PictureViewer1.GetPixelColor(3, 3), 240, App.Red);
        Assert.InRange(f.PictureViewer1.GetPixelGreen(30, 15), 240, 255);
    }

    [Fact]
    public void CropKeepsThePartInsideThePicture()
    {
        using var f = App.Start(App.Picture(20, 20, Color.White, (12, 13), (17, 17)));
        f.cmdCrop.PerformClick();
        // The default crop boxes, 10, 10, 100, 100, hold only 10x10 of the 20x20 picture, so red
        // (12,13) lands at (2,3). The second crop, 5, 5, 100, 100, moves red (17,17), now at
        // (7,7), to (2,2).
        App.AssertPicture(f, 10, 10, 2, 3);
        Assert.Equal(("10", "10"), (f.txtCurWidth.Text, f.txtCurHeight.Text));
        f.txtCropLeft.Text = f.txtCropTop.Text = "5";
        f.cmdCrop.PerformClick();
        App.AssertPicture(f, 5, 5, 2, 2);
    }

    [Fact]
    public void UndoTakesBackEachEditInTurnAndFollowsTheButton()
    {
        using var f = Marked();
        Assert.False(f.cmdUndo.Enabled);
        f.cmdRotate90.PerformClick();
        Assert.True(f.cmdUndo.Enabled);
        f.cmdHFlip.PerformClick();
        f.cmdUndo.PerformClick();
        App.AssertPicture(f, 2, 4, 1, 0);
        Assert.True(f.cmdUndo.Enabled);
        f.cmdUndo.PerformClick();
        App.AssertPicture(f, 4, 2, 0, 0);
        Assert.False(f.cmdUndo.Enabled);
        Assert.Equal(("4", "2"), (f.txtCurWidth.Text, f.txtCurHeight.Text));
    }

    [Fact]
    public void OriginalReloadsThePictureAsLoaded()
    {
        using var f = Marked();
        f.cmdRotate90.PerformClick();
        f.cmdZoomIn.PerformClick();
        f.cmdOriginal.PerformClick();
        App.AssertPicture(f, 4, 2, 0, 0);
        Assert.Equal(("4", "2", "4", "2"), (f.txtWidth.Text, f.txtHeight.Text, f.txtCurWidth.Text, f.txtCurHeight.Text));
        Assert.Equal(0, f.PictureViewer1.GetUndo());
    }
}
