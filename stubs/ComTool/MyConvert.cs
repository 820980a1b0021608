/*
 * ComTool の代替（stub）: 作者の補助ライブラリ ComTool は入手できないため、
 * EditContour が呼ぶ MyConvert.ToInt と MyConvert.ToDouble だけをここで実装する。
 * カラーファイルの固定幅の欄（前後の空白付き）を不変カルチャで数値にし、数値でなければ 0 を返す。
 */
using System.Globalization;

namespace ComTool
{
	/// <summary>
	/// 文字列を数値に変換する
	/// </summary>
	public static class MyConvert
	{
		/// <summary>
		/// 整数に変換（数値でなければ 0）
		/// </summary>
		public static int ToInt(string aText)
		{
			int result;
			int.TryParse(aText.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
			return result;
		}

		/// <summary>
		/// 実数に変換（数値でなければ 0）
		/// </summary>
		public static double ToDouble(string aText)
		{
			double result;
			double.TryParse(aText.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result);
			return result;
		}
	}
}
