/*
 * Draws bold text at x 100 on a 260 by 200 grey picture, then counts pixels by colour with
 * App.Count and compares each drawing style with the normal one. Undo must bring back the plain
 * grey picture.
 */
using System.Drawing;
using System.Linq;
using WindowsApplication1;
using Xunit;

public class TextTests
{
    /// <summary>
    /// Grey matches Color.Gray's 128, 128, 128. Blue is read in the same packing, with red in the
    /// low byte.
    /// </summary>
    const int Grey = 0x808080, Black = 0, Blue = 0xFF8000;

    static Form1 Start()
    {
        var f = App.Start(App.Picture(260, 200, Color.Gray));
        f.cboFont.SelectedItem = "DejaVu Sans";
        f.chkBold.Checked = true;
        f.txtDrawPosX.Text = "100";
        return f;
    }

    [Fact]
    public void DrawTextInTheChosenColourIsAnUndoStep()
    {
        using var f = Start();
        f.ColorDialog1.Color = Color.Red;
        App.Answer("OK", f.cmdTextColor.PerformClick);
        f.cmdDrawText.PerformClick();
        Assert.True(App.Count(f, (x, y, c) => c == App.Red) > 500);
        Assert.True(f.cmdUndo.Enabled);
        f.cmdUndo.PerformClick();
        // After undo, every pixel must be grey again.
        Assert.Equal(0, App.Count(f, (x, y, c) => c != Grey));
    }

    [Fact]
    public void EachStyleReachesItsOwnDrawing()
    {
        using var f = Start();
        f.txtTextAngle.Text = "90";
        var drawn = Enumerable.Range(0, 6).Select(style =>
        {
            f.cboDrawStyle.SelectedIndex = style;
            f.cmdDrawText.PerformClick();
            // "right" counts changed pixels past x 102, just right of the draw position 100.
            var n = (changed: App.Count(f, (x, y, c) => c != Grey), black: App.Count(f, (x, y, c) => c == Black),
                white: App.Count(f, (x, y, c) => c == App.White), blue: App.Count(f, (x, y, c) => c == Blue),
                right: App.Count(f, (x, y, c) => c != Grey && x > 102));
            f.cmdUndo.PerformClick();
            return n;
        }).ToArray();
        // Style 1 is the reference: black text that reaches right of x 102, with no white or blue.
        var normal = drawn[1];
        Assert.True(normal.black > 500 && normal.right > 500 && normal.white + normal.blue == 0);
        Assert.True(drawn[0].black > 0 && drawn[0].blue > 0);
        // Style 2 must change under three quarters as many pixels as normal, and under a quarter
        // as many black ones.
        Assert.True(drawn[2].changed < normal.changed * 3 / 4 && drawn[2].black < normal.black / 4);
        Assert.True(drawn[3].black > 500 && drawn[3].right == 0);
        Assert.True(drawn[4].black > 500 && drawn[4].white > 0);
        Assert.True(drawn[5].changed > 500 && drawn[5].black == 0);
    }
}
