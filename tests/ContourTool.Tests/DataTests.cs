using System.Collections.Generic;
using System.Linq;
using ContourTool.Data;
using Xunit;

namespace ContourTool.Tests
{
    /// <summary>
    /// テスト用のデータを作る
    /// </summary>
    internal static class Make
    {
        /// <summary>x,y の並びから点列を作る</summary>
        public static PointDCollection Pts(params double[] xy)
        {
            var points = new PointDCollection(0);
            // Each pair of arguments becomes one point, so Pts(0,0,1,0) gives two points.
            for (int i = 0; i < xy.Length; i += 2) points.Add(new PointD(xy[i], xy[i + 1]));
            return points;
        }

        /// <summary>4本の等値線（3本目は1本目と2本目を横切り、4本目は閉じている）</summary>
        public static ContourBlock Block()
        {
            return new ContourBlock(new[] {
                new Contour(1, 10, Pts(0, 0, 10, 0, 20, 0, 30, 0)),
                new Contour(1, 20, Pts(0, 10, 10, 10, 20, 10)),
                new Contour(2, 30, Pts(5, -5, 5, 15)),
                new Contour(2, 40, Pts(0, 20, 10, 20, 10, 30, 0, 30, 0, 20)),
            });
        }
    }

    public class DataTests
    {
        [Fact]
        public void DecimateKeepsEndsNeighboursCornersAndLongSegments()
        {
            var l = new Contour(Make.Pts(0, 0, 1, 0, 2, 0, 3, 0, 4, 0));
            // The test expects two of the five collinear points to be dropped, leaving the ends
            // and every other point: (0,0), (2,0) and (4,0).
            Assert.Equal(2, l.Decimate(10, 0));
            Assert.Equal(Make.Pts(0, 0, 2, 0, 4, 0), l.Points);

            var corner = new Contour(Make.Pts(0, 0, 1, 0, 1, 1));
            // A right-angle corner keeps all three of its points.
            Assert.Equal(0, corner.Decimate(10, 0));
            var longSegment = new Contour(Make.Pts(0, 0, 1, 0, 5, 0));
            var before = longSegment.Points;
            // With the second argument 2, the 4-unit segment from (1,0) to (5,0) keeps the middle
            // point. When nothing is removed, the same list instance must remain.
            Assert.Equal(0, longSegment.Decimate(10, 2));
            Assert.Same(before, longSegment.Points);
        }

        [Fact]
        public void ViewFlagsHideValuesAndGroups()
        {
            var b = Make.Block();
            b.ViewValues = new SortedList<double, bool> { { 20, false }, { 99, false } };
            // After ViewValues is assigned, the expected keys are exactly the block's values 10 to
            // 40; the 99 entry is dropped, and a value with no contour is not reported as shown.
            Assert.Equal(new[] { 10.0, 20, 30, 40 }, b.ViewValues.Keys);
            Assert.False(b.ViewValues[20]);
            Assert.False(b.IsValueShowed(99));
            b.ChangeContourShowed(20, true);
            Assert.True(b.ViewValues[20]);

            // 非表示のグループは落ち、残るグループは前の表示フラグを保つ
            b.ViewGroups2[1] = false;
            b.ViewGroups = new SortedList<int, bool> { { 2, false } };
            b.MergeViewGroups2();
            Assert.Equal(new[] { new KeyValuePair<int, bool>(1, false) }, b.ViewGroups2);

            b.IsViewGroupMethod = g => g != 1;
            Assert.Empty(b.SelectPoints(new PointD(0, 0), 1, true));
            Assert.Equal(new[] { 0, 0 }, Assert.Single(b.SelectPoints(new PointD(0, 0), 1, false)));
        }

        [Fact]
        public void SortOrdersByValueGroupThenPosition()
        {
            var b = new ContourBlock(new[] {
                new Contour(1, 20, Make.Pts(0, 0)), new Contour(2, 10, Make.Pts(1, 0)),
                new Contour(1, 10, Make.Pts(2, 0)), new Contour(1, 10, Make.Pts(3, 0)),
            });
            b.Sort();
            // Value comes first (10 before 20), then group (1 before 2), then the X of the first
            // point. That gives X 2 and 3 for value 10 in group 1, then X 1 for group 2, then X 0
            // for value 20.
            Assert.Equal(new[] { 2.0, 3, 1, 0 }, b.Contours.Select(l => l.Points[0].X));
        }

        [Fact]
        public void CloneIsDeepWhileShallowCopyShares()
        {
            var b = Make.Block();
            b.ChangeContourShowed(10, false);
            var c = (ContourBlock)b.Clone();
            // Changes to the clone's points and view flags must not reach b.
            c.Contours[0].Points[0] = new PointD(9, 9);
            c.ChangeContourShowed(10, true);
            Assert.Equal(new PointD(0, 0), b.Contours[0].Points[0]);
            Assert.False(b.IsValueShowed(10));

            var s = new ContourBlock();
            s.ShallowCopy(b);
            // ShallowCopy is expected to share both the Contours list and the value flags, so
            // showing value 10 on s also shows it on b.
            Assert.Same(b.Contours, s.Contours);
            s.ChangeContourShowed(10, true);
            Assert.True(b.IsValueShowed(10));
        }

        [Fact]
        public void SelectNearestReturnsTiesOfVisibleOrHiddenLines()
        {
            var b = Make.Block();
            var at = new PointD(5, 5);
            Assert.Equal(new[] { new[] { 0, 0 }, new[] { 1, 0 } }, b.SelectNearestPoints(at, 10, true));
            Assert.Equal(new[] { 1, 0 }, Assert.Single(b.SelectContours(at, 10, true, 3)));

            b.ChangeContourShowed(10, false);
            Assert.Equal(new[] { 1, 0 }, Assert.Single(b.SelectNearestPoints(at, 10, true)));
            Assert.Equal(new[] { new[] { 0, 0 }, new[] { 0, 1 } }, b.SelectNearestPoints(at, 10, false));
        }

        [Fact]
        public void InsertChecksRejectNearDuplicatesAndFarPoints()
        {
            var b = Make.Block();
            // (10.005,0) is 0.005 from the existing point (10,0), so inserting it at index 1 is
            // expected to be refused.
            Assert.False(b.ValidInsertPoint(0, 1, new PointD(10.005, 0)));
            Assert.True(b.ValidInsertPoint(0, 0, new PointD(20, 0)));

            Assert.True(b.ValidNextInsertPointOnContour(0, 0, new PointD(4, 0.5), 1));
            Assert.False(b.ValidNextInsertPointOnContour(0, 0, new PointD(4, 3), 1));
            Assert.False(b.ValidNextInsertPointOnContour(0, 0, new PointD(0.005, 0.001), 1));
            Assert.False(b.ValidNextInsertPointOnContour(0, 0, new PointD(12, 0), 5));
            Assert.Equal(new PointD(5, 0), b.GetNextInsertPointOnContour(0, 0, new PointD(3, 4)));
        }

        [Fact]
        public void ChangeSlopeAndAngleTurnTheNextPoint()
        {
            var b = Make.Block();
            // Turning 90 degrees at point 0 is expected to move point 1 from (10,0) to (0,10),
            // keeping its distance of 10.
            b.ChangeSlope(0, 0, 1, 90);
            Assert.Equal(0, b.Contours[0].Points[1].X, 9);
            Assert.Equal(10, b.Contours[0].Points[1].Y, 9);

            // 前向きでも後ろ向きでも3点目だけが回る
            b = Make.Block();
            b.ChangeAngle(0, 0, 1, 90);
            // Working forward or backward, the expected neighbour is turned 90 degrees clockwise
            // about point 1: (20,0) goes to (10,-10), and (0,0) goes to (10,10).
            Assert.Equal(10, b.Contours[0].Points[2].X, 9);
            Assert.Equal(-10, b.Contours[0].Points[2].Y, 9);
            b = Make.Block();
            b.ChangeAngle(0, 2, 1, 90);
            Assert.Equal(10, b.Contours[0].Points[0].X, 9);
            Assert.Equal(10, b.Contours[0].Points[0].Y, 9);
        }

        [Fact]
        public void DeleteClipContoursCutsAtTheEdgeBothWays()
        {
            var rect = new RectangleD(0, 0, 10, 10);
            var crossing = new Contour(3, 50, Make.Pts(-5, 5, 5, 5));
            var outside = new Contour(3, 50, Make.Pts(20, 0, 30, 0));
            var inside = new Contour(3, 50, Make.Pts(2, 2, 8, 8));

            var b = new ContourBlock(new[] { crossing, outside, inside });
            // With true, the part inside the rectangle is removed. The crossing line keeps
            // (-5,5)-(0,5), the outside line is untouched and moves to index 0, and the inside
            // line disappears. The keys are the original indexes 0 and 2 of the lines that
            // changed.
            Assert.Equal(new[] { 0, 2 }, b.DeleteClipContours(rect, true).Keys);
            Assert.Same(outside, b.Contours[0]);
            Assert.Equal(Make.Pts(-5, 5, 0, 5), b.Contours[1].Points);
            Assert.Equal(50, b.Contours[1].Value);
            Assert.Equal(2, b.Contours.Count);

            b = new ContourBlock(new[] { crossing, outside, inside });
            // With false, the part outside is removed. The outside line drops, the inside line
            // moves to index 0, and the crossing line's inner piece (0,5)-(5,5) is appended after
            // it.
            Assert.Equal(new[] { 0, 1 }, b.DeleteClipContours(rect, false).Keys);
            Assert.Same(inside, b.Contours[0]);
            Assert.Equal(Make.Pts(0, 5, 5, 5), b.Contours[1].Points);
            Assert.Equal(2, b.Contours.Count);
        }

        [Fact]
        public void CreateCrossSectionListsDistanceAndNegatedValue()
        {
            var b = new ContourBlock(new[] {
                new Contour(1, 999, Make.Pts(0, 0, 10, 0)),
                new Contour(1, 10, Make.Pts(5, -1, 5, 1)),
                new Contour(1, 20, Make.Pts(0, -1, 0, 1)),
                new Contour(1, 900, Make.Pts(3, -1, 3, 1)),
                new Contour(1, 30, Make.Pts(8, -1, 8, 1)),
                new Contour(1, 40, Make.Pts(2, 0, 4, 0)),
                new Contour(1, 50, Make.Pts(6, 1, 6, 2)),
            });
            Assert.Equal(Make.Pts(0, -20, 5, -10, 8, -30), b.CreateCrossSection(0));
        }
    }
}
