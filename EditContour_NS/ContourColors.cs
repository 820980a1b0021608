using System;
using System.Collections.Generic;
using System.Drawing;
using ComTool;
using System.IO;
using System.Text;
namespace EditContour_NS
{
    public class ContourColors
    {
        #region -- stored property --
        ///<summary>
        ///カラー値ファイルのパス取得・設定
        ///</summary>
        public string ColorFilePath { get; set; } = "";

        ///<summary>
        ///等値色リスト取得・設定
        ///</summary>
        public List<ContourColor> ValueColors { get; set; } = new List<ContourColor>();

        ///<summary>
        ///ラスタのバックグラウンド色取得・設定
        ///</summary>
        public Color BackColor { get; set; } = Color.Black;

        ///<summary>
        ///ラスタのフォアグラウンド色取得・設定
        ///</summary>
        public Color ForeColor { get; set; } = Color.White;

        ///<summary>
        ///ビットマップ線の色取得・設定
        ///</summary>
        public Color BitmapForeColor { get; set; } = Color.DeepSkyBlue;

        ///<summary>
        ///ラスタのグリッド線の色取得・設定
        ///</summary>
        public Color GridColor { get; set; } = Color.DarkGreen;


        ///<summary>
        ///等値線の選択時の色取得・設定
        ///</summary>
        public Color SelectLineColor { get; set; } = Color.Magenta;

        ///<summary>
        ///等値線の次に選択できる色色取得・設定
        ///</summary>
        public Color NextSelectLineColor { get; set; } = Color.Yellow;

        ///<summary>
        ///等値線の非選択時の色取得・設定
        ///</summary>
        public Color NotSelectLineColor { get; set; } = Color.DarkGray;

        /// <summary>
        /// 選択チェック点の色取得・設定
        /// </summary>
        public Color CrossCheckColor { get; set; } = Color.Red;

        /// <summary>
        /// 原点の色取得・設定
        /// </summary>
        public Color OriginColor { get; set; } = Color.Red;

        /// <summary>
        /// 北の色取得・設定
        /// </summary>
        public Color NdirColor { get; set; } = Color.Red;


        /// <summary>
        /// ファイル読み込み時に使用するエンコード
        /// </summary>
        private readonly Encoding Encoding = Encoding.GetEncoding("Shift_JIS");
        #endregion

        #region -- method --
        private Color ToColor(string r, string g, string b)
        {
            // Each text component goes through MyConvert.ToInt, and the three-argument
            // Color.FromArgb gives an opaque color (alpha 255).
            return Color.FromArgb(MyConvert.ToInt(r), MyConvert.ToInt(g), MyConvert.ToInt(b));
        }

        private Color ReadColor(string line)
        {
            // Column 0 holds the mark, columns 1-7 hold the value or filler, and R, G and B are
            // three characters each at 8, 11 and 14. For example, "=   10.0255  0  0" yields
            // "255", "  0" and "  0". A line shorter than 17 characters makes Substring throw.
            return ToColor(line.Substring(8, 3), line.Substring(11, 3), line.Substring(14, 3));
        }

        private ContourColor ReadContourColor(string line)
        {
            // This starting value of 0.0, Equal and Color.Empty is returned only for a mark
            // outside the four cases. LoadColor calls this method only with those four marks.
            ContourColor result = new ContourColor(0.0, FlagEnum.Equal, default);
            switch (line.Substring(0, 1))
            {
                case "=":
                    // The four cases differ only in the flag they set. The value always comes from
                    // columns 1-7, for example "   10.0" in "=   10.0255  0  0".
                    result.Value = MyConvert.ToDouble(line.Substring(1, 7));
                    result.Flag = FlagEnum.Equal;
                    result.Color = ReadColor(line);
                    break;
                case ">":
                    result.Value = MyConvert.ToDouble(line.Substring(1, 7));
                    result.Flag = FlagEnum.Above;
                    result.Color = ReadColor(line);
                    break;
                case "M":
                    result.Value = MyConvert.ToDouble(line.Substring(1, 7));
                    result.Flag = FlagEnum.Multiple;
                    result.Color = ReadColor(line);
                    break;
                case " ":
                    result.Value = MyConvert.ToDouble(line.Substring(1, 7));
                    result.Flag = FlagEnum.Other;
                    result.Color = ReadColor(line);
                    break;
            }
            return result;
        }

        /// <summary>
        /// ファイルから等値色リスト、選択値色、選択マーク色、
        /// バックグラウンド色、フォアグラウンド色読み込み
        /// </summary>
        public void LoadColor()
        {
            // Clearing first makes the file's entries replace the list instead of adding to it.
            // The single-color properties are not reset, so any color missing from the file keeps
            // its current value.
            ValueColors.Clear();
            // There is no catch, so a missing file or a malformed line propagates to the caller.
            // The finally block still runs, which means entries read before a failure stay in the
            // list.
            try
            {
                using (FileStream fs = new FileStream(ColorFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (StreamReader reader = new StreamReader(fs, Encoding))
                    {
                        // The first two lines are the version and count that SaveColor writes.
                        // Both are discarded, and the entries are counted from the lines actually
                        // present.
                        string line = reader.ReadLine();
                        line = reader.ReadLine();
                        while ((line = reader.ReadLine()) != null)
                        {
                            // An empty line makes Substring throw. A line with an unknown first
                            // character is ignored.
                            switch (line.Substring(0, 1))
                            {
                                case "=":
                                    ValueColors.Add(ReadContourColor(line));
                                    break;
                                case ">":
                                    ValueColors.Add(ReadContourColor(line));
                                    break;
                                case "M":
                                    ValueColors.Add(ReadContourColor(line));
                                    break;
                                case " ":
                                    ValueColors.Add(ReadContourColor(line));
                                    break;
                                case "B":
                                    BackColor = ReadColor(line);
                                    break;
                                case "F":
                                    ForeColor = ReadColor(line);
                                    break;
                                case "G":
                                    GridColor = ReadColor(line);
                                    break;
                                case "S":
                                    SelectLineColor = ReadColor(line);
                                    break;
                                case "N":
                                    NotSelectLineColor = ReadColor(line);
                                    break;
                                case "C":
                                    CrossCheckColor = ReadColor(line);
                                    break;
                                case "O":
                                    OriginColor = ReadColor(line);
                                    break;
                                case "X":
                                    NextSelectLineColor = ReadColor(line);
                                    break;
                                case "D":
                                    NdirColor = ReadColor(line);
                                    break;
                                case "I":
                                    BitmapForeColor = ReadColor(line);
                                    break;
                            }
                        }
                    }
                }
            }
            finally
            {
                // 等値色のリストが空になることが有るため
                if (ValueColors.Count == 0)
                {
                    // An Other entry matches every value in SelectValueColor, so with this
                    // fallback every value is drawn in cyan.
                    ValueColors.Add(new ContourColor(0.0, FlagEnum.Other, Color.Cyan));
                }
            }
        }

        private void WriteColor(StreamWriter writer, ContourColor aContourColor)
        {
            // Other, and any flag not listed below, is written as a space, which ReadContourColor
            // maps back to Other.
            string aMark = " ";
            switch (aContourColor.Flag)
            {
                case FlagEnum.Equal:
                    aMark = "=";
                    break;
                case FlagEnum.Above:
                    aMark = ">";
                    break;
                case FlagEnum.Multiple:
                    aMark = "M";
                    break;
            }
            // The value is right-aligned in 7 characters with one decimal, so a reload returns the
            // rounded value. For example, Above 10 with (255,0,0) writes ">   10.0255  0  0",
            // which matches the columns ReadColor reads.
            writer.WriteLine("{0}{1,7:f1}{2,3:d}{3,3:d}{4,3:d}",
                aMark, aContourColor.Value, aContourColor.Color.R,
                aContourColor.Color.G, aContourColor.Color.B);
        }

        private void WriteColor(StreamWriter writer, string aMark, Color aColor)
        {
            // Six spaces and "=" fill columns 1-7 so that R starts at column 8. For example, black
            // under "B" writes "B      =  0  0  0".
            writer.WriteLine("{0}      ={1,3:d}{2,3:d}{3,3:d}", aMark, aColor.R, aColor.G, aColor.B);
        }

        /// <summary>
        /// ファイルに等値色リスト、選択値色、選択マーク色、
        /// バックグラウンド色、フォアグラウンド色等を書き込みます
        /// </summary>
        public void SaveColor()
        {
            // ファイルが開いていたら自動的に閉じられる
            using (FileStream fs = new FileStream(ColorFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                // FileMode.Create truncates an existing file, so the file ends up holding exactly
                // what this method writes.
                using (StreamWriter writer = new StreamWriter(fs, Encoding))
                {
                    // バージョン
                    writer.WriteLine("Ver.4");
                    // 等値色の数
                    writer.WriteLine(ValueColors.Count);
                    // 等値色データ
                    foreach (ContourColor aContourColor in ValueColors)
                    {
                        WriteColor(writer, aContourColor);
                    }
                    // The order of these lines does not matter to LoadColor, because it dispatches
                    // on each line's mark.
                    WriteColor(writer, "B", BackColor);
                    WriteColor(writer, "F", ForeColor);
                    WriteColor(writer, "G", GridColor);
                    WriteColor(writer, "S", SelectLineColor);
                    WriteColor(writer, "N", NotSelectLineColor);
                    WriteColor(writer, "C", CrossCheckColor);
                    WriteColor(writer, "O", OriginColor);
                    WriteColor(writer, "X", NextSelectLineColor);
                    WriteColor(writer, "D", NdirColor);
                    WriteColor(writer, "I", BitmapForeColor);
                }
            }
        }
        #endregion

        #region -- method --

        /// <summary>
        /// 値を表示色に変換
        /// </summary>
        /// <param name="aValue">値</param>
        /// <returns></returns>
        public Color SelectValueColor(double aValue)
        {
            // The first entry that matches wins, so an earlier Above entry hides any later entries
            // that the same value would also match.
            foreach (ContourColor aContourColor in ValueColors)
            {
                switch (aContourColor.Flag)
                {
                    case FlagEnum.Above:
                        // Above is a strict test: with Value 10.0, the value 10.0 does not match
                        // but 10.5 does.
                        if (aValue > aContourColor.Value)
                        {
                            return aContourColor.Color;
                        }
                        break;
                    case FlagEnum.Equal:
                        // This is exact double equality, so a computed value that differs slightly
                        // from the stored one does not match.
                        if (aValue == aContourColor.Value)
                        {
                            return aContourColor.Color;
                        }
                        break;
                    case FlagEnum.Multiple:
                        // A value matches when the remainder is zero: 15 % 5 is 0 and matches,
                        // while 15 % 4 is 3 and does not. With Value 0.0 the remainder is NaN, so
                        // that entry never matches.
                        if (aValue % aContourColor.Value == 0.0)
                        {
                            return aContourColor.Color;
                        }
                        break;
                    case FlagEnum.Other:
                        // Other returns without any test, so entries after the first Other entry
                        // are never reached.
                        return aContourColor.Color;
                }
            }
            // Color.Empty is returned only when the list has no Other entry and no other entry
            // matched.
            return Color.Empty;
        }
        #endregion
    }
}
