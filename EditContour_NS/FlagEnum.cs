namespace EditContour_NS
{
    /// <summary>
    /// 等値色の条件
    /// </summary>
    public enum FlagEnum
    {
        /// <summary>値と等しい</summary>
        Equal,
        /// <summary>値より大きい</summary>
        Above,
        /// <summary>値の倍数</summary>
        Multiple,
        /// <summary>その他すべて</summary>
        Other,
    }
}
