/*
 * Tests for saving, loading and selecting contour value colors, and for the cross-section point
 * window and its add-point dialog. The color tests write to a temporary file, load into a new
 * instance and compare the value rules and every Color-typed property. The window tests drive real
 * WinForms forms: ShowDialog blocks the test until the dialog closes, so a Timer polls for the
 * modal dialog and fills it in and confirms it. Private fields are read by reflection to measure
 * the drawn graph and to reach the parts of the file dialog.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ContourTool.Data;
using EditContour_NS;
using Xunit;

namespace ContourTool.Tests
{
    public class ContourColorsTests
    {
        [Fact]
        public void SavedColorsLoadBack()
        {
            // GetTempFileName creates an empty file, and the finally block deletes it even when an
            // assertion fails.
            var path = Path.GetTempFileName();
            try
            {
                var c = new ContourColors { ColorFilePath = path };
                // The four rules use one of each flag seen in these tests, and include a
                // fractional value and a negative value, so the round trip must keep all of these.
                c.ValueColors.Add(new ContourColor(12.5, FlagEnum.Equal, Color.FromArgb(255, 0, 0)));
                c.ValueColors.Add(new ContourColor(-3, FlagEnum.Above, Color.FromArgb(0, 128, 0)));
                c.ValueColors.Add(new ContourColor(100, FlagEnum.Multiple, Color.FromArgb(1, 2, 3)));
                c.ValueColors.Add(new ContourColor(0, FlagEnum.Other, Color.FromArgb(200, 200, 200)));
                // Each public Color property gets a distinct value, so a property that is not
                // saved or is swapped with another shows up in the comparison. For example, i=0
                // gives (0,255,0) and i=1 gives (20,235,1).
                var marked = typeof(ContourColors).GetProperties().Where(p => p.PropertyType == typeof(Color)).ToList();
                for (int i = 0; i < marked.Count; i++) marked[i].SetValue(c, Color.FromArgb(i * 20, 255 - i * 20, i));
                c.SaveColor();

                var d = new ContourColors { ColorFilePath = path };
                d.LoadColor();
                // Colors are compared through ToArgb because Color equality also compares the
                // color's name, so a loaded Color.Red would differ from FromArgb(255,0,0).
                Assert.Equal(c.ValueColors.Select(x => Tuple.Create(x.Value, x.Flag, x.Color.ToArgb())),
                    d.ValueColors.Select(x => Tuple.Create(x.Value, x.Flag, x.Color.ToArgb())));
                Assert.Equal(marked.Select(p => ((Color)p.GetValue(c)).ToArgb()), marked.Select(p => ((Color)p.GetValue(d)).ToArgb()));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void SelectValueColorTakesTheFirstMatch()
        {
            var c = new ContourColors();
            // Rules are checked in list order, and the first one that matches wins. 10 matches
            // Equal 10, giving Red. 150 is above 100, giving Blue. 15 is a multiple of 5, giving
            // Green. 7 reaches Other first and gets Gray, even though a later rule is Equal 7.
            c.ValueColors.Add(new ContourColor(10, FlagEnum.Equal, Color.Red));
            c.ValueColors.Add(new ContourColor(100, FlagEnum.Above, Color.Blue));
            c.ValueColors.Add(new ContourColor(5, FlagEnum.Multiple, Color.Green));
            c.ValueColors.Add(new ContourColor(0, FlagEnum.Other, Color.Gray));
            c.ValueColors.Add(new ContourColor(7, FlagEnum.Equal, Color.Pink));
            Assert.Equal(Color.Red, c.SelectValueColor(10));
            Assert.Equal(Color.Blue, c.SelectValueColor(150));
            Assert.Equal(Color.Green, c.SelectValueColor(15));
            Assert.Equal(Color.Gray, c.SelectValueColor(7));
            // Removing the Other rule at index 3 leaves nothing to catch 8, so the result must be
            // Color.Empty.
            c.ValueColors.RemoveAt(3);
            Assert.Equal(Color.Empty, c.SelectValueColor(8));
        }

        [Fact]
        public void LoadingAMissingFileThrowsAndLeavesOneOtherColor()
        {
            // A new Guid gives a path that surely does not exist.
            var c = new ContourColors { ColorFilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".col") };
            c.ValueColors.Add(new ContourColor(1, FlagEnum.Equal, Color.Red));
            Assert.ThrowsAny<IOException>(() => c.LoadColor());
            // The test expects that, after the failed load, the earlier Red rule is gone and
            // exactly one Other rule remains.
            Assert.Equal(FlagEnum.Other, Assert.Single(c.ValueColors).Flag);
        }
    }

    public class CrossSectionWindowTests
    {
        static T Find<T>(Control aParent, string aName) where T : Control
        {
            // Find searches all nested children. Indexing [0] throws when no control of that name
            // exists, which fails the test.
            return (T)aParent.Controls.Find(aName, true)[0];
        }

        /// <summary>グラフに描いた点の高さ（ピクセル）</summary>
        static int GraphHeight(CreateCrossSection aForm)
        {
            // DrawPoints holds the plotted points in pixels, so the spread of their Y values is
            // the graph's drawn height.
            var d = (Point[])typeof(CreateCrossSection).GetField("DrawPoints", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(aForm);
            return d.Max(p => p.Y) - d.Min(p => p.Y);
        }

        /// <summary>ダイアログが表示されたらタイマーから一度だけ答える</summary>
        static Timer WhenShown(Func<Form> aDialog, Action<Form> aAnswer)
        {
            // A WinForms Timer ticks through the message loop, and a modal ShowDialog loop keeps
            // that loop running. This lets the tick handler work on the dialog while the test is
            // blocked. The timer is returned so callers can dispose it when no dialog ever opens.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var d = aDialog();
                // The dialog may not exist or be visible yet, so the timer keeps polling until it
                // is.
                if (d == null || !d.Visible) return;
                // The timer is stopped before answering, so a later tick cannot answer the same
                // dialog twice.
                timer.Stop();
                aAnswer(d);
            };
            timer.Start();
            return timer;
        }

        /// <summary>開いた追加ダイアログにタイマーから答える（位置、行数を入れてOK）</summary>
        static Timer Answer(int aPosition, string aCount)
        {
            return WhenShown(() => Application.OpenForms.OfType<AddCrossPoint>().FirstOrDefault(f => f.Visible), d =>
            {
                // Position 0 picks the above radio button, and any other value picks the below
                // one.
                Find<RadioButton>(d, aPosition == 0 ? "aAddRowAboveRadioButton" : "aAddRowBelowRadioButton").Checked = true;
                Find<TextBox>(d, "aRowCountTextBox").Text = aCount;
                Find<Button>(d, "aOKButton").PerformClick();
            });
        }

        /// <summary>フォームのファイルダイアログが開いたらタイマーからファイル名を入れて開く（Mono のダイアログ）</summary>
        static Timer AnswerOpen(Form aForm, string aPath)
        {
            var dialog = (FileDialog)typeof(CreateCrossSection).GetField("aOpenFileDialog", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(aForm);
            // Mono が覚えているフォルダはもう無いことがあるので、開くファイルのフォルダから始める
            dialog.InitialDirectory = Path.GetDirectoryName(aPath);
            // The part helper reads a private field of the FileDialog by name. These are the form
            // and controls of the dialog implementation the existing comments refer to.
            Func<string, object> part = aName => typeof(FileDialog).GetField(aName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            return WhenShown(() => (Form)part("form"), d =>
            {
                ((ComboBox)part("fileNameComboBox")).Text = aPath;
                ((Button)part("openSaveButton")).PerformClick();
            });
        }

        [Fact]
        public void AddCrossPointClosesWithOkAndKeepsTheChoice()
        {
            // The dialog starts at position 0 with a count of 2, so the assertions prove that the
            // values typed by the timer were kept.
            using (var d = new AddCrossPoint { Position = 0, AddRowCount = 2 })
            {
                Answer(1, "3");
                Assert.Equal(DialogResult.OK, d.ShowDialog());
                Assert.Equal(1, d.Position);
                Assert.Equal(3, d.AddRowCount);
            }
        }

        [Fact]
        public void CrossSectionWindowEditsUndoesAndRedoes()
        {
            using (var f = new CreateCrossSection())
            {
                // Make.Pts takes x,y pairs, giving the points (0,-10), (20,-20), (40,-30) and
                // (60,-20).
                var points = Make.Pts(0, -10, 20, -20, 40, -30, 60, -20);
                f.Points = points;
                f.Show();
                Application.DoEvents();
                var grid = Find<DataGridView>(f, "aPointDataGridView");
                var undo = Find<Button>(f, "aEditUndoButton");
                var redo = Find<Button>(f, "aEditRedoButton");
                // The add helper selects the target row and arms the timer before clicking Add,
                // because the click opens the modal dialog.
                Action<int, int, int> add = (row, position, count) =>
                {
                    grid.CurrentCell = grid.Rows[row].Cells[0];
                    Answer(position, count.ToString());
                    Find<Button>(f, "aEditAddCrossPointButton").PerformClick();
                };
                // The shown helper reads the same list object that the window edits, so it
                // reflects every change made through the window.
                Func<string> shown = () => string.Join(" ", points.Select(p => p.X.ToString("F2") + "," + p.Y.ToString("F2")));
                Assert.Equal(4, grid.Rows.Count);
                Assert.False(undo.Enabled);

                // 間に補間し、先頭の上と末尾の下には外挿する
                add(1, 0, 1);
                // Each added point is spaced by the gap divided by count+1. Adding one point above
                // row 1 gives (10,-15). Adding two points below x=20 toward x=40 gives 26.67 and
                // 33.33. Adding one point above row 0 extrapolates the 0→10 gap by 5, giving
                // (-5,-7.5). Adding one point below x=60 extrapolates the 40→60 gap by 10, giving
                // (70,-15).
                add(2, 1, 2);
                add(0, 0, 1);
                add(7, 1, 1);
                var added = "-5.00,-7.50 0.00,-10.00 10.00,-15.00 20.00,-20.00 26.67,-23.33 33.33,-26.67 40.00,-30.00 60.00,-20.00 70.00,-15.00";
                Assert.Equal(added, shown());
                Assert.Equal(9, grid.Rows.Count);

                // This deletes the last row, (70,-15), so row 7 then holds x=60.
                grid.CurrentCell = grid.Rows[8].Cells[0];
                Find<Button>(f, "aEditDeleteCrossPointButton").PerformClick();
                Assert.Equal(8, grid.Rows.Count);
                Assert.Equal(60, (double)grid.Rows[7].Cells[0].Value);
                Assert.True(undo.Enabled);
                Assert.False(redo.Enabled);

                undo.PerformClick();
                Assert.Equal(added, shown());
                Assert.Equal(9, grid.Rows.Count);
                Assert.True(redo.Enabled);
                // Five clicks go past the four remaining add steps, and the result must still be
                // the original four points with Undo disabled.
                for (int i = 0; i < 5; i++) undo.PerformClick();
                Assert.Equal("0.00,-10.00 20.00,-20.00 40.00,-30.00 60.00,-20.00", shown());
                Assert.False(undo.Enabled);
                // Redo reapplies only the first add, bringing back the point at x=10 as row 1.
                redo.PerformClick();
                Assert.Equal(5, grid.Rows.Count);
                Assert.Equal(10, (double)grid.Rows[1].Cells[0].Value);
                Assert.True(undo.Enabled);
                // The window edits the caller's list in place rather than replacing it.
                Assert.Same(points, f.Points);

                // 表のセルを編集すると点が変わり、元に戻せる
                grid.CurrentCell = grid.Rows[1].Cells[1];
                // Row 1 is the point at (10,-15). Typing -12 into its Y cell and committing it
                // changes the list, and Undo returns it to -15.
                grid.BeginEdit(true);
                grid.EditingControl.Text = "-12";
                grid.EndEdit();
                Application.DoEvents();
                Assert.Equal(-12, points[1].Y);
                Assert.Equal(-12, (double)grid.Rows[1].Cells[1].Value);
                undo.PerformClick();
                Assert.Equal(-15, points[1].Y);

                // Y倍率を入れてReturnで適用するとグラフの高さが変わる
                var box = Find<TextBox>(f, "aYScaleTextBox");
                var before = GraphHeight(f);
                Assert.Equal("2", box.Text);
                box.Text = "1";
                // OnKeyDown is protected, so it is invoked by reflection to simulate pressing
                // Return in the box. Changing the scale from 2 to 1 should halve the height, with
                // one pixel allowed either way for rounding.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(box, new object[] { new KeyEventArgs(Keys.Return) });
                Assert.InRange(GraphHeight(f), before / 2 - 1, before / 2 + 1);
            }
        }

        [Fact]
        public void CrossSectionWindowOpensEmptyLoadsAFileAndUndoesIt()
        {
            var path = Path.GetTempFileName();
            // The file has 40 lines of the form "i,i*10": X runs from 0 to 39 and Y from 0 to 390,
            // so the Y range is ten times the X range.
            File.WriteAllLines(path, Enumerable.Range(0, 40).Select(i => i + "," + i * 10));
            try
            {
                using (var f = new CreateCrossSection())
                {
                    // 点なしで開き、ファイルを読み込む
                    f.Show();
                    Application.DoEvents();
                    var grid = Find<DataGridView>(f, "aPointDataGridView");
                    var box = Find<TextBox>(f, "aYScaleTextBox");
                    var graph = Find<PictureBox>(f, "aGraphPictureBox");
                    // 点が2つないと補間できないので追加しない
                    using (Answer(0, "1")) Find<Button>(f, "aEditAddCrossPointButton").PerformClick();
                    Assert.Empty(f.Points);
                    using (AnswerOpen(f, path)) Find<Button>(f, "aFileOpenButton").PerformClick();
                    Assert.Equal(40, f.Points.Count);
                    Assert.Equal(40, grid.Rows.Count);

                    // Y の幅が X より大きくても倍率は 0 にならず、グラフは枠の高さに収まる
                    Assert.NotEqual("0", box.Text);
                    // The graph height is expected to be the picture box's client height minus
                    // about 20 pixels, give or take one.
                    Assert.InRange(GraphHeight(f), graph.ClientSize.Height - 21, graph.ClientSize.Height - 19);

                    // 下までスクロールしてから読み込みを元に戻す
                    grid.FirstDisplayedScrollingRowIndex = 39;
                    Find<Button>(f, "aEditUndoButton").PerformClick();
                    // Undoing the load empties the grid even while it is scrolled to its last row.
                    Assert.Equal(0, grid.Rows.Count);
                    Find<Button>(f, "aEditRedoButton").PerformClick();
                    Assert.Equal(40, grid.Rows.Count);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
