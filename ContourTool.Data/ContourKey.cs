/*
 * Identifies a contour by value, group number and index, giving a total order so keys can be
 * sorted with contours of equal value kept together.
 */
using System;

namespace ContourTool.Data
{
    /// <summary>
    /// 等値線のキーを表す構造体
    /// </summary>
    public struct ContourKey : IComparable<ContourKey>
    {
        /// <summary>
        /// 等値線に対応する値
        /// </summary>
        public double Value;

        /// <summary>
        /// グループ番号
        /// </summary>
        public int GroupNo;

        /// <summary>
        /// インデックス
        /// </summary>
        public int Index;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ContourKey(double value = 0, int groupNo = 0, int index = 0)
        {
            Value = value;
            GroupNo = groupNo;
            Index = index;
        }

        /// <summary>
        /// 比較
        /// </summary>
        public int CompareTo(ContourKey other)
        {
            // Orders by Value, then GroupNo, then Index; double comparison puts NaN before every
            // other value, so NaN keys sort first.
            var ret = Value.CompareTo(other.Value);
            if (ret == 0)
            {
                ret = GroupNo.CompareTo(other.GroupNo);
                if (ret == 0)
                    ret = Index.CompareTo(other.Index);
            }
            return ret;
        }
    }
}
