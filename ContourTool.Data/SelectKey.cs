/*
 * Sort key for one selection hit. It orders hits by distance from the reference point, then by
 * contour index, then by point index, so hits at equal distance always come out in a fixed order.
 * IndexArray returns the {contour, point} pair that identifies the hit.
 */
using System;

namespace ContourTool.Data
{
    /// <summary>
    /// 選択結果のキー（距離、等値線、ポイントの順に並ぶ）
    /// </summary>
    [Serializable]
    public class SelectKey : IComparable<SelectKey>
    {
        /// <summary>
        /// ポイントのインデックス
        /// </summary>
        private readonly int PointIndex;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SelectKey(double distance, int contourIndex, int pointIndex)
        {
            Distance = distance;
            ContourIndex = contourIndex;
            PointIndex = pointIndex;
        }

        /// <summary>
        /// 参照ポイントからの距離
        /// </summary>
        public double Distance { get; private set; }

        /// <summary>
        /// 等値線のインデックス
        /// </summary>
        public int ContourIndex { get; private set; }

        /// <summary>
        /// { 等値線, ポイント } のインデックス配列
        /// </summary>
        public int[] IndexArray
        {
            // A new array is built on each read, so a caller can change it without affecting the
            // key.
            get { return new int[] { ContourIndex, PointIndex }; }
        }

        /// <summary>
        /// 比較
        /// </summary>
        public int CompareTo(SelectKey other)
        {
            // Ties fall through to the next field. For example, (2.0, 1, 5) sorts before (2.0, 3,
            // 0) because the distances are equal and contour 1 comes before contour 3.
            var ret = Distance.CompareTo(other.Distance);
            if (ret == 0)
            {
                ret = ContourIndex.CompareTo(other.ContourIndex);
                if (ret == 0)
                    ret = PointIndex.CompareTo(other.PointIndex);
            }
            return ret;
        }
    }
}
