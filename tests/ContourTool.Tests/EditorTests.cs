/*
 * Tests undo and redo for each editing operation of Editor on a block built by Make.Block, as well
 * as the job log and PointDEditor. Snap turns a block into a string holding each contour's group,
 * value and points, plus ViewGroups2 and NorthAngle, so whole states compare with one equality
 * check. Apply maps an operation name to a single Editor call with fixed arguments. CheckUndoRedo
 * uses Apply to check that the edit changes the snapshot, that Undo restores it and that Redo
 * reproduces it. EGWAVEJob and EGWAVELog are static, so the log test resets them in finally to
 * keep other tests unaffected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ContourTool.Data;
using ContourTool.Editor;
using Xunit;

namespace ContourTool.Tests
{
    using Editor = ContourTool.Editor.Editor;

    public class EditorTests
    {
        /// <summary>ブロックの等値線、表示グループ、北角を文字列にする（座標は1e-6で丸める）</summary>
        static string Snap(ContourBlock b)
        {
            // Coordinates are scaled by 1e6, rounded and cast to long, so floating error from an
            // undo or redo round trip does not break string equality. For example, 4.9999999998
            // and 5.0000000001 both become 5000000.
            return string.Join(";", b.Contours.Select(l => l.GroupNo + ":" + l.Value + ":" + string.Join(" ",
                l.Points.Select(p => (long)Math.Round(p.X * 1e6) + "," + (long)Math.Round(p.Y * 1e6)))))
                + "|" + string.Join(",", b.ViewGroups2) + "|" + b.NorthAngle;
        }

        static void Apply(Editor e, string aEdit)
        {
            // Every case's fixed arguments must change the block from Make.Block, or the NotEqual
            // check in CheckUndoRedo fails for that name.
            switch (aEdit)
            {
                case "InsertPoint": e.InsertPoint(0, 1, new PointD(5, 1)); break;
                case "MovePoints": e.MovePoints(new List<int[]> { new[] { 0, 1 }, new[] { 1, 2 } }, new PointD(1, 2)); break;
                case "DeletePoints": e.DeletePoints(new List<int[]> { new[] { 0, 2 }, new[] { 1, 0 }, new[] { 0, 1 } }); break;
                case "ChangeDistance": e.ChangeDistance(0, 0, 1, 5); break;
                case "ChangeSlope": e.ChangeSlope(0, 0, 1, 45); break;
                case "ChangeAngle": e.ChangeAngle(0, 0, 1, 90); break;
                case "AddPoint": e.AddPoint(0, new PointD(40, 0)); break;
                case "AddPointStartToEnd": e.AddPointStartToEnd(0); break;
                case "MovePointEndToStart": e.MovePointEndToStart(0); break;
                case "ReversePoints": e.ReversePoints(0); break;
                case "MoveStartPoint": e.MoveStartPoint(new[] { 3, 2 }); break;
                case "DecimatePointsOnLines": e.DecimatePointsOnLines(10, 0, new List<int> { 0 }); break;
                case "AddContour": e.AddContour(new Contour(3, 50, Make.Pts(1, 1, 2, 2))); break;
                case "AddPointContour": e.AddPointContour(3, 50, new PointD(1, 1)); break;
                case "AddArc": e.AddArc(3, 50, new PointD(0, 0), 5, 5, 0, 90, 3); break;
                case "InsertClonedContour": e.InsertClonedContour(1); break;
                case "InsertDividedContour1": e.InsertDividedContour1(new[] { 0, 2 }); break;
                case "InsertDividedContour2": e.InsertDividedContour2(new[] { 0, 2 }); break;
                case "ConnectContour": e.ConnectContour(0, new[] { 1, 0 }); break;
                case "AddCrossPoints": e.AddCrossPoints(0, 2); break;
                case "RotateContours": e.RotateContours(new List<int> { 0, 1 }, new PointD(0, 0), 30); break;
                case "ZoomContours": e.ZoomContours(new List<int> { 0 }, 2, 3); break;
                case "MoveContours": e.MoveContours(new List<int> { 0, 2 }, new PointD(3, 4)); break;
                case "AdjustContours": e.AdjustContours(new List<int> { 0 }, new PointD(0, 0), new PointD(1, 1), 45, 2); break;
                case "AdjustAllContours": e.AdjustAllContours(new PointD(0, 0), new PointD(1, 1), 45, 2); break;
                case "ChangeAttribute": e.ChangeAttribute(0, 5, 15); break;
                case "ChangeAttribute2": e.ChangeAttribute2(new List<int> { 0, 1 }, 7, 77, true, true); break;
                case "ChangeGroupNo": e.ChangeGroupNo(1, 9); break;
                case "ConvertContourValues": e.ConvertContourValues(2, 1, new List<int> { 0, 1 }); break;
                case "DeleteContours": e.DeleteContours(new List<int> { 2, 0 }); break;
                case "DeleteInsideContours": e.DeleteInsideContours(new RectangleD(-1, -1, 8, 8)); break;
                case "DeleteOutsideContours": e.DeleteOutsideContours(new RectangleD(-1, -1, 12, 12)); break;
                // An unknown name fails at once, instead of later at the NotEqual check with a
                // less clear message.
                default: throw new ArgumentException(aEdit);
            }
        }

        /// <summary>編集でブロックが変わり、Undoで元に戻り、Redoで再び編集後になる</summary>
        static void CheckUndoRedo(string aEdit)
        {
            // Each case starts from a fresh block and editor, so no history carries over between
            // cases.
            var b = Make.Block();
            var e = new Editor(b);
            var before = Snap(b);
            Apply(e, aEdit);
            var after = Snap(b);
            // This guards against an edit that changes nothing, which would pass the undo and redo
            // checks trivially.
            Assert.NotEqual(before, after);
            e.Undo();
            Assert.Equal(before, Snap(b));
            e.Redo();
            Assert.Equal(after, Snap(b));
        }

        [Theory]
        [InlineData("InsertPoint"), InlineData("MovePoints"), InlineData("DeletePoints"), InlineData("ChangeDistance")]
        [InlineData("ChangeSlope"), InlineData("ChangeAngle"), InlineData("AddPoint"), InlineData("AddPointStartToEnd")]
        [InlineData("MovePointEndToStart"), InlineData("ReversePoints"), InlineData("MoveStartPoint"), InlineData("DecimatePointsOnLines")]
        public void PointEditsUndoAndRedo(string aEdit)
        {
            CheckUndoRedo(aEdit);
        }

        [Theory]
        [InlineData("AddContour"), InlineData("AddPointContour"), InlineData("AddArc"), InlineData("InsertClonedContour")]
        [InlineData("InsertDividedContour1"), InlineData("InsertDividedContour2"), InlineData("ConnectContour"), InlineData("AddCrossPoints")]
        public void LineEditsUndoAndRedo(string aEdit)
        {
            CheckUndoRedo(aEdit);
        }

        [Theory]
        [InlineData("RotateContours"), InlineData("ZoomContours"), InlineData("MoveContours"), InlineData("AdjustContours"), InlineData("AdjustAllContours")]
        public void TransformsUndoAndRedo(string aEdit)
        {
            CheckUndoRedo(aEdit);
        }

        [Theory]
        [InlineData("ChangeAttribute"), InlineData("ChangeAttribute2"), InlineData("ChangeGroupNo"), InlineData("ConvertContourValues")]
        public void AttributeEditsUndoAndRedo(string aEdit)
        {
            CheckUndoRedo(aEdit);
        }

        [Theory]
        [InlineData("DeleteContours"), InlineData("DeleteInsideContours"), InlineData("DeleteOutsideContours")]
        public void DeletesUndoAndRedo(string aEdit)
        {
            CheckUndoRedo(aEdit);
        }

        [Fact]
        public void NewEditAfterUndoDropsRedo()
        {
            var b = Make.Block();
            var e = new Editor(b);
            e.ReversePoints(0);
            e.Undo();
            Assert.True(e.CanRedo);
            // A new edit after Undo clears the redo history, so the following Redo must leave the
            // block as it is.
            e.ReversePoints(1);
            Assert.False(e.CanRedo);
            var s = Snap(b);
            e.Redo();
            Assert.Equal(s, Snap(b));
        }

        [Fact]
        public void JobLogRecordsMovesAndRotationsAndAppendsThem()
        {
            var path = Path.GetTempFileName();
            var sjis = Encoding.GetEncoding("Shift_JIS");
            // An existing Shift_JIS line is written first, so the test can check that the log is
            // appended to and decoded with that encoding.
            File.WriteAllText(path, "既存" + Environment.NewLine, sjis);
            try
            {
                // Setting EGWAVEJob to a list makes the second-variant methods record their job
                // lines into it.
                Editor.EGWAVEJob = new List<string>();
                Editor.EGWAVELog = path;
                var b = Make.Block();
                var e = new Editor(b);
                e.MoveContours2(new List<int> { 0 }, new PointD(1, 2));
                e.RotateContours2(new List<int> { 0 }, new PointD(0, 0), 30);
                Assert.Equal(new[] { "RedoMoveContours,1,2", "RedoRotateContours,0,0,30" }, Editor.EGWAVEJob);
                // Rotating by 30 is expected to set NorthAngle to -30.
                Assert.Equal(-30, b.NorthAngle);
                // Undo removes the last job line along with the rotation, and NorthAngle returns
                // to 0.
                e.Undo();
                Assert.Equal(new[] { "RedoMoveContours,1,2" }, Editor.EGWAVEJob);
                Assert.Equal(0, b.NorthAngle);

                // The write is expected to report success, empty the job list, and append the
                // remaining line after the existing one.
                Assert.True(Editor.EGWAVELogWrite());
                Assert.Empty(Editor.EGWAVEJob);
                Assert.Equal(new[] { "既存", "RedoMoveContours,1,2" }, File.ReadAllLines(path, sjis));
            }
            finally
            {
                // The statics are restored, so tests that run later do not record jobs or write to
                // a deleted file.
                Editor.EGWAVEJob = null;
                Editor.EGWAVELog = "";
                File.Delete(path);
            }
        }

        [Fact]
        public void PointDEditorUndoesStepsOnTheSameCollection()
        {
            var points = Make.Pts(0, 0, 1, 1);
            var editor = new PointDEditor(points);
            int undoEvents = 0, redoEvents = 0;
            editor.CanUndoChange += (s, a) => undoEvents++;
            editor.CanRedoChange += (s, a) => redoEvents++;

            // Each DoBegin/DoEnd pair around a change to the same list becomes one undo step. Here
            // the first step adds (2,2) and the second replaces point 0.
            editor.DoBegin();
            points.Add(new PointD(2, 2));
            editor.DoEnd();
            editor.DoBegin();
            points[0] = new PointD(9, 9);
            editor.DoEnd();
            Assert.True(editor.CanUndo);
            Assert.True(undoEvents > 0);

            // Two undos remove both steps, bringing back the original two points and disabling
            // Undo.
            editor.Undo();
            editor.Undo();
            Assert.Equal(Make.Pts(0, 0, 1, 1), points);
            Assert.False(editor.CanUndo);
            Assert.True(editor.CanRedo);
            Assert.True(redoEvents > 0);

            // Redo reapplies only the add step. Redo stays enabled because the replacement of
            // point 0 is still waiting.
            editor.Redo();
            Assert.Equal(Make.Pts(0, 0, 1, 1, 2, 2), points);
            Assert.True(editor.CanUndo);
            Assert.True(editor.CanRedo);
        }
    }
}
