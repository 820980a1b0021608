/*
 * Holds one contour line as a group number, a value and a point collection, with constructors that
 * fill those three and a clone that goes through the copy constructor. ZOrder maps the value to a
 * drawing order, and Decimate thins the points in place by dropping interior points where the line
 * barely bends, replacing Points only when at least one point was removed.
 */
using System;
using System.Collections.Generic;

namespace ContourTool.Data
{
    /// <summary>
    /// 等値線データを扱うクラス
    /// </summary>
    [Serializable]
    public class Contour : ICloneable
    {
        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        public Contour(Contour source)
        {
            GroupNo = source.GroupNo;
            Value = source.Value;
            // Builds a new collection from the source points, so the copy and the source never
            // share one collection object.
            Points = new PointDCollection(source.Points);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Contour(int capacity = 0)
        {
            // GroupNo and Value keep their default of 0 here, as in the constructor that takes
            // only a point sequence.
            Points = new PointDCollection(capacity);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Contour(int groupNo, double value, int capacity = 0)
        {
            GroupNo = groupNo;
            Value = value;
            Points = new PointDCollection(capacity);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Contour(IEnumerable<PointD> collection)
        {
            Points = new PointDCollection(collection);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Contour(int groupNo, double value, IEnumerable<PointD> collection)
        {
            GroupNo = groupNo;
            Value = value;
            Points = new PointDCollection(collection);
        }

        /// <summary>
        /// 複製
        /// </summary>
        public object Clone()
        {
            // Going through the copy constructor gives the clone its own Points collection instead
            // of the same reference.
            return new Contour(this);
        }

        /// <summary>
        /// グループ番号
        /// </summary>
        public int GroupNo { get; set; }

        /// <summary>
        /// 等値線に対応する値
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// PointD コレクション
        /// </summary>
        public PointDCollection Points { get; set; }

        /// <summary>
        /// 描画のZ順で利用する値
        /// </summary>
        public int ZOrder
        {
            get
            {
                // Value 0 gives 1, values above 800 give 2, and every other value, negatives
                // included, gives 0.
                if (Value == 0.0) return 1;
                if (Value > 800.0) return 2;
                return 0;
            }
        }

        /// <summary>
        /// 点列を間引き
        /// </summary>
        public int Decimate(double aDecimateAngle, double aDecimateLength)
        {
            var result = 0;
            var xn = Points.Count;

            // 最初の点と最後の点は間引かない
            if (xn <= 2)
                return result;

            // 角度のしきい値（度）を cos 値へ
            var lCosValue = Math.Cos((180.0 - aDecimateAngle) / 180.0 * Math.PI);

            // 出力点リスト
            var ret = new List<PointD>();

            // 最初の点を格納
            ret.Add(Points[0]);

            // Set after each deleted point so the following point is always kept; two neighbouring
            // points are never removed in the same pass.
            var lIsPrevDelete = false;
            for (var i = 1; i < xn - 1; i++)
            {
                var del = false;

                if (!lIsPrevDelete)
                {
                    // 現在の点
                    var x1 = Points[i - 1].X - Points[i].X;
                    // Both vectors point away from the current point toward its original
                    // neighbours, not toward the last kept point.
                    var y1 = Points[i - 1].Y - Points[i].Y;
                    var x2 = Points[i + 1].X - Points[i].X;
                    var y2 = Points[i + 1].Y - Points[i].Y;
                    var len1 = x1 * x1 + y1 * y1;
                    if (len1 > 0.0) len1 = Math.Sqrt(len1);
                    // A length of 0 or less turns the length check off; otherwise both segments
                    // beside the point must be no longer than aDecimateLength before it can be
                    // removed.
                    if (aDecimateLength <= 0.0 || len1 <= aDecimateLength)
                    {
                        var len2 = x2 * x2 + y2 * y2;
                        if (len2 > 0.0) len2 = Math.Sqrt(len2);
                        if (aDecimateLength <= 0.0 || len2 <= aDecimateLength)
                        {
                            // The quotient is the cosine of the angle at the point, -1 on a
                            // straight run; with aDecimateAngle 10, lCosValue is cos(170°) ≈
                            // -0.985, so the point goes when the line turns by 10 degrees or less
                            // there.
                            if ((x1 * x2 + y1 * y2) / (len1 * len2) <= lCosValue)
                                del = true;
                        }
                    }
                }

                if (del)
                    result++;
                else
                    ret.Add(Points[i]);

                lIsPrevDelete = del;
            }

            // When nothing was removed Points stays untouched; otherwise the last point is
            // appended and Points is replaced by a new collection.
            if (result > 0)
            {
                // 最後の点を格納
                ret.Add(Points[xn - 1]);
                Points = new PointDCollection(ret);
            }

            // The count of removed points, which is 0 for two points or fewer.
            return result;
        }
    }
}
