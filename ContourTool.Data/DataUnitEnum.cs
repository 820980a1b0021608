namespace ContourTool.Data
{
    /// <summary>
    /// データの単位
    /// </summary>
    public enum DataUnitEnum
    {
        /// <summary>センチメートル</summary>
        cm,
    }
}
