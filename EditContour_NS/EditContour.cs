using System.Resources;

namespace EditContour_NS
{
    /// <summary>
    /// EditContour プログラムのうち、ダイアログが参照するリソースだけを持つクラス
    /// </summary>
    public static class EditContour
    {
        ///<summary>
        ///メッセージのリソース
        ///</summary>
        public static ResourceManager Resource { get; } = new ResourceManager(typeof(EditContour));
    }
}
