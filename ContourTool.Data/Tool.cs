/*
 * Static geometry helpers on PointD: scaling and rotating about a centre, intersecting two
 * segments, and cutting a point list against a rectangle. Clip runs each segment through
 * ClipSegment, which returns the parameter range [t0,t1] that lies inside the rectangle. PointAt
 * then turns those parameters back into points and returns the exact end points at t 0 and 1. The
 * list overloads of Zoom and RotateAt overwrite the given collection in place.
 */
using System;
using System.Collections.Generic;

namespace ContourTool.Data
{
    /// <summary>
    /// 座標計算の道具
    /// </summary>
    public static class Tool
    {
        /// <summary>
        /// 中心座標から指定倍率で拡大縮小した座標を返す
        /// </summary>
        /// <param name="aRate">倍率</param>
        /// <param name="aCenter">中心座標</param>
        /// <param name="aPoint">座標</param>
        public static PointD Zoom(double aRate, PointD aCenter, PointD aPoint)
        {
            // With rate 2 about (1,1), the point (3,1) moves to (5,1). Rate 1 leaves a point where
            // it is, and rate 0 collapses every point onto the centre.
            return new PointD(aCenter.X + (aPoint.X - aCenter.X) * aRate, aCenter.Y + (aPoint.Y - aCenter.Y) * aRate);
        }

        /// <summary>
        /// 中心座標から指定倍率で点列を拡大縮小する
        /// </summary>
        /// <param name="aRate">倍率</param>
        /// <param name="aCenter">中心座標</param>
        /// <param name="aPoints">点列</param>
        public static void Zoom(double aRate, PointD aCenter, PointDCollection aPoints)
        {
            for (int i = 0; i < aPoints.Count; i++)
            {
                aPoints[i] = Zoom(aRate, aCenter, aPoints[i]);
            }
        }

        /// <summary>
        /// 中心座標の周りに反時計回りに回転した座標を返す
        /// </summary>
        /// <param name="aAngle">回転角度（度）</param>
        /// <param name="aCenter">回転中心座標</param>
        /// <param name="aPoint">座標</param>
        public static PointD RotateAt(double aAngle, PointD aCenter, PointD aPoint)
        {
            // This is the standard rotation in degrees. Because cos(pi/2) is not exactly zero in
            // floating point, rotating (1,0) by 90 degrees about the origin gives approximately
            // (0,1).
            double rad = aAngle / 180.0 * Math.PI;
            double cos = Math.Cos(rad);
            double sin = Math.Sin(rad);
            double dx = aPoint.X - aCenter.X;
            double dy = aPoint.Y - aCenter.Y;
            return new PointD(aCenter.X + dx * cos - dy * sin, aCenter.Y + dx * sin + dy * cos);
        }

        /// <summary>
        /// 中心座標の周りに反時計回りに点列を回転する
        /// </summary>
        /// <param name="aAngle">回転角度（度）</param>
        /// <param name="aCenter">回転中心座標</param>
        /// <param name="aPoints">点列</param>
        public static void RotateAt(double aAngle, PointD aCenter, PointDCollection aPoints)
        {
            for (int i = 0; i < aPoints.Count; i++)
            {
                aPoints[i] = RotateAt(aAngle, aCenter, aPoints[i]);
            }
        }

        /// <summary>
        /// 線分 a1-a2 と線分 b1-b2 の交点を返す（端点を含む）。交わらない時は PointD.Empty
        /// </summary>
        public static PointD CrossPoint(PointD a1, PointD a2, PointD b1, PointD b2)
        {
            double ax = a2.X - a1.X, ay = a2.Y - a1.Y;
            double bx = b2.X - b1.X, by = b2.Y - b1.Y;
            // d is the cross product of the two directions. It is zero when the segments are
            // parallel or when either one has zero length.
            double d = ax * by - ay * bx;
            // 平行（重なる場合も含む）
            if (d == 0) return PointD.Empty;
            double cx = b1.X - a1.X, cy = b1.Y - a1.Y;
            // t is the position along a and u is the position along b, and both must lie in [0,1].
            // For example, with a = (0,0)-(2,0) and b = (1,-1)-(1,1): d = 4, t = 0.5, u = 0.5, and
            // the result is (1,0).
            double t = (cx * by - cy * bx) / d;
            double u = (cx * ay - cy * ax) / d;
            if (t < 0 || t > 1 || u < 0 || u > 1) return PointD.Empty;
            // 端点での交点は端点そのものを返す
            if (u == 0) return b1;
            if (u == 1) return b2;
            return PointAt(a1, a2, t);
        }

        /// <summary>
        /// 矩形でクリップして残る点列のリストを返す
        /// </summary>
        /// <param name="inside">true：矩形内を削除，false：矩形外を削除</param>
        /// <param name="aRect">クリップ範囲</param>
        /// <param name="aPoints">点列</param>
        public static List<List<PointD>> Clip(bool inside, RectangleD aRect, PointDCollection aPoints)
        {
            var result = new List<List<PointD>>();
            // A single point has no segments, so it is kept as a one-point list only when it lies
            // on the side being kept. An empty list skips the loop below and returns an empty
            // result.
            if (aPoints.Count == 1)
            {
                PointD p = aPoints[0];
                bool pin = aRect.Left <= p.X && p.X <= aRect.Right && aRect.Top <= p.Y && p.Y <= aRect.Bottom;
                if (pin != inside) result.Add(new List<PointD> { p });
                return result;
            }

            // run is the piece currently being built. It carries over between segments so that
            // consecutive kept pieces join into one list; setting it to null forces the next kept
            // piece to start a new list.
            List<PointD> run = null;
            for (int i = 0; i < aPoints.Count - 1; i++)
            {
                PointD a = aPoints[i];
                PointD b = aPoints[i + 1];
                // 線分を矩形内の区間 [t0,t1] で区切る
                double t0, t1;
                bool cross = ClipSegment(aRect, a, b, out t0, out t1);
                // Each piece is {start t, end t, 1 if inside the rectangle else 0}.
                var pieces = new List<double[]>();
                if (!cross)
                {
                    pieces.Add(new double[] { 0, 1, 0 });
                }
                else
                {
                    // For the segment (-5,5)-(5,5) against the 0..10 box, t0 is 0.5 and t1 is 1.
                    // That gives the pieces {0,0.5,out} and {0.5,1,in}, with no third piece
                    // because t1 is not below 1.
                    if (t0 > 0) pieces.Add(new double[] { 0, t0, 0 });
                    pieces.Add(new double[] { t0, t1, 1 });
                    if (t1 < 1) pieces.Add(new double[] { t1, 1, 0 });
                }
                foreach (double[] piece in pieces)
                {
                    bool pin = piece[2] == 1;
                    if (pin == inside)
                    {
                        // 削除する区間で線を切る
                        run = null;
                        continue;
                    }
                    if (run == null)
                    {
                        // A run starts at its first piece's start. Later pieces begin where the
                        // previous one ended, at the shared vertex, so only their end point is
                        // appended.
                        run = new List<PointD> { PointAt(a, b, piece[0]) };
                        result.Add(run);
                    }
                    run.Add(PointAt(a, b, piece[1]));
                }
            }
            return result;
        }

        /// <summary>
        /// 線分 a-b のうち矩形内にある区間 [t0,t1] を求める（長さの無い接触は交差としない）
        /// </summary>
        private static bool ClipSegment(RectangleD aRect, PointD a, PointD b, out double t0, out double t1)
        {
            // For each rectangle edge, p is the segment's direction component against that edge
            // and q is how far a lies inside it. When p is 0 the segment is parallel to the edge,
            // and a negative q means it lies wholly outside. For example, (-5,5)-(5,5) against
            // 0..10 gives p {-10,10,0,0} and q {-5,15,5,5}, so t0 becomes 0.5 and t1 stays 1.
            t0 = 0;
            t1 = 1;
            double dx = b.X - a.X, dy = b.Y - a.Y;
            double[] p = { -dx, dx, -dy, dy };
            double[] q = { a.X - aRect.Left, aRect.Right - a.X, a.Y - aRect.Top, aRect.Bottom - a.Y };
            for (int k = 0; k < 4; k++)
            {
                if (p[k] == 0)
                {
                    if (q[k] < 0) return false;
                }
                else
                {
                    // A negative p marks an entering edge, which can only raise t0. A positive p
                    // marks a leaving edge, which can only lower t1.
                    double r = q[k] / p[k];
                    if (p[k] < 0)
                        t0 = Math.Max(t0, r);
                    else
                        t1 = Math.Min(t1, r);
                }
            }
            // The strict < makes a contact at a single parameter count as no crossing, so a
            // segment that only grazes a corner is treated as entirely outside.
            return t0 < t1;
        }

        /// <summary>
        /// 線分 a-b 上の比率 t の座標（両端は端点そのもの）
        /// </summary>
        private static PointD PointAt(PointD a, PointD b, double t)
        {
            // Returning the end points unchanged avoids rounding, so the clipped pieces share
            // vertices exactly with the input.
            if (t == 0) return a;
            if (t == 1) return b;
            return new PointD(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t);
        }
    }
}
