using System.Drawing;

namespace EditContour_NS
{
    /// <summary>
    /// 等値色（値、条件、色）
    /// </summary>
    public class ContourColor
    {
        ///<summary>
        ///コンストラクタ
        ///</summary>
        public ContourColor(double value, FlagEnum flag, Color color)
        {
            Value = value;
            Flag = flag;
            Color = color;
        }

        ///<summary>
        ///値取得・設定
        ///</summary>
        public double Value { get; set; }

        ///<summary>
        ///条件取得・設定
        ///</summary>
        public FlagEnum Flag { get; set; }

        ///<summary>
        ///色取得・設定
        ///</summary>
        public Color Color { get; set; }
    }
}
