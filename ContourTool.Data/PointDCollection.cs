using System;
using System.Collections.Generic;

namespace ContourTool.Data
{
    /// <summary>
    /// PointD コレクション
    /// </summary>
    [Serializable]
    public class PointDCollection : List<PointD>
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PointDCollection(int capacity) : base(capacity)
        {
        }

        /// <summary>
        /// コンストラクタ（コピー）
        /// </summary>
        public PointDCollection(IEnumerable<PointD> collection) : base(collection)
        {
        }

        /// <summary>
        /// 閉じた線（終点が始点と同じ）かどうか
        /// </summary>
        public bool IsLoop
        {
            get { return Count > 1 && this[0] == this[Count - 1]; }
        }

        /// <summary>
        /// 指定位置から点を上書きする
        /// </summary>
        /// <param name="aIndex">上書きを始める位置</param>
        /// <param name="aCollection">上書きする点</param>
        public void SetRange(int aIndex, IEnumerable<PointD> aCollection)
        {
            foreach (PointD p in aCollection)
            {
                this[aIndex++] = p;
            }
        }

        /// <summary>
        /// 原点を中心に拡大縮小する
        /// </summary>
        /// <param name="aXFactor">X 倍率</param>
        /// <param name="aYFactor">Y 倍率</param>
        public void Zoom(double aXFactor, double aYFactor)
        {
            for (int i = 0; i < Count; i++)
            {
                this[i] = new PointD(this[i].X * aXFactor, this[i].Y * aYFactor);
            }
        }

        /// <summary>
        /// すべての点を移動する
        /// </summary>
        /// <param name="aOffset">移動量</param>
        public void Move(PointD aOffset)
        {
            for (int i = 0; i < Count; i++)
            {
                this[i] += aOffset;
            }
        }
    }
}
