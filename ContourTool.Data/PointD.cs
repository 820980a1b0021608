using System;

namespace ContourTool.Data
{
    /// <summary>
    /// 倍精度の座標を表す構造体
    /// </summary>
    [Serializable]
    public struct PointD
    {
        /// <summary>
        /// 空の座標（線が持つことのない座標）
        /// </summary>
        public static readonly PointD Empty = new PointD(double.NaN, double.NaN);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PointD(double x, double y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// X座標
        /// </summary>
        public double X { get; set; }

        /// <summary>
        /// Y座標
        /// </summary>
        public double Y { get; set; }

        /// <summary>
        /// 空の座標かどうか
        /// </summary>
        public bool IsEmpty
        {
            get { return double.IsNaN(X) && double.IsNaN(Y); }
        }

        /// <summary>
        /// 指定した座標までの距離
        /// </summary>
        public double Distance(PointD aPoint)
        {
            var dx = aPoint.X - X;
            var dy = aPoint.Y - Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// (x1,y1) から (x2,y2) への方向を +X から反時計回りの角度（度）で返す
        /// </summary>
        public static double GetAngle(double x1, double y1, double x2, double y2)
        {
            return Math.Atan2(y2 - y1, x2 - x1) / Math.PI * 180.0;
        }

        /// <summary>
        /// 加算
        /// </summary>
        public static PointD operator +(PointD a, PointD b)
        {
            return new PointD(a.X + b.X, a.Y + b.Y);
        }

        /// <summary>
        /// 符号反転
        /// </summary>
        public static PointD operator -(PointD a)
        {
            return new PointD(-a.X, -a.Y);
        }

        /// <summary>
        /// 座標が一致するかどうか
        /// </summary>
        public static bool operator ==(PointD a, PointD b)
        {
            return a.X == b.X && a.Y == b.Y;
        }

        /// <summary>
        /// 座標が一致しないかどうか
        /// </summary>
        public static bool operator !=(PointD a, PointD b)
        {
            return !(a == b);
        }

        /// <summary>
        /// 比較
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is PointD && this == (PointD)obj;
        }

        /// <summary>
        /// ハッシュ値
        /// </summary>
        public override int GetHashCode()
        {
            return X.GetHashCode() ^ Y.GetHashCode();
        }
    }
}
