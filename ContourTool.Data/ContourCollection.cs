/*
 * Holds a list of contours and works out the box around all their points. The IEnumerable
 * constructor shares the given Contour objects. The ContourCollection copy constructor stores a
 * Clone of each one instead, so edits made through the copy's own Contour objects leave the source
 * list's objects alone. Bounds scans every point of every contour for the extremes.
 */
using System;
using System.Collections.Generic;

namespace ContourTool.Data
{
    /// <summary>
    /// 等値線コレクション
    /// </summary>
    [Serializable]
    public class ContourCollection : List<Contour>
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ContourCollection(int capacity) : base(capacity)
        {
        }

        /// <summary>
        /// コンストラクタ（等値線は共有する）
        /// </summary>
        public ContourCollection(IEnumerable<Contour> collection) : base(collection)
        {
        }

        /// <summary>
        /// コピーコンストラクタ（等値線を複製する）
        /// </summary>
        public ContourCollection(ContourCollection source) : base(source.Count)
        {
            foreach (Contour l in source)
            {
                Add((Contour)l.Clone());
            }
        }

        /// <summary>
        /// すべての等値線の点を囲む範囲
        /// </summary>
        public RectangleD Bounds
        {
            get
            {
                // Starting from the opposite extremes lets the first point set all four edges. For
                // example, points (1,2) and (4,-3) give left 1, top -3, right 4 and bottom 2,
                // which is a 3 by 5 rectangle at (1,-3).
                double left = double.MaxValue, top = double.MaxValue;
                double right = double.MinValue, bottom = double.MinValue;
                foreach (Contour l in this)
                {
                    foreach (PointD p in l.Points)
                    {
                        left = Math.Min(left, p.X);
                        top = Math.Min(top, p.Y);
                        right = Math.Max(right, p.X);
                        bottom = Math.Max(bottom, p.Y);
                    }
                }
                // 点が無い場合は空の範囲
                if (left > right)
                {
                    return new RectangleD(0, 0, 0, 0);
                }
                return new RectangleD(left, top, right - left, bottom - top);
            }
        }
    }
}
