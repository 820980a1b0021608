using System;

namespace ContourTool.Data
{
    /// <summary>
    /// 倍精度の矩形を表す構造体
    /// </summary>
    [Serializable]
    public struct RectangleD
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RectangleD(double x, double y, double width, double height)
        {
            Left = x;
            Top = y;
            Right = x + width;
            Bottom = y + height;
        }

        /// <summary>
        /// 左端（X の最小値）
        /// </summary>
        public double Left { get; private set; }

        /// <summary>
        /// 上端（Y の最小値）
        /// </summary>
        public double Top { get; private set; }

        /// <summary>
        /// 右端（X の最大値）
        /// </summary>
        public double Right { get; private set; }

        /// <summary>
        /// 下端（Y の最大値）
        /// </summary>
        public double Bottom { get; private set; }

        /// <summary>
        /// 範囲 { Left, Top, Right, Bottom }
        /// </summary>
        public double[] Range
        {
            get { return new double[] { Left, Top, Right, Bottom }; }
        }
    }
}
