/*
 * EditContour のメインウィンドウのうち、断面図編集ウィンドウを開く部分だけを行う例：
 * 値の異なる等値線と、それらを横切る断面線を Editor で追加し、断面線の交点から断面図を作成して表示する。
 */
using System;
using System.Windows.Forms;

using ContourTool.Data;
using ContourTool.Editor;
using EditContour_NS;

namespace CrossSectionExample
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイント
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The Editor wraps the block and adds lines to it, while sectionIndex below is read
            // from the block directly.
            var block = new ContourBlock();
            var editor = new Editor(block);

            // 原点を囲む等値線（半径が大きいほど値が小さい）
            double[] values = { 30, 25, 20, 15, 10 };
            for (int i = 0; i < values.Length; i++)
            {
                // r grows as 10, 20, ..., 50 while the value falls from 30 to 10, so the outer
                // lines carry the lower values.
                double r = 10 * (i + 1);
                editor.AddArc(1, values[i], new PointD(0, 0), r, r * 1.5, 0, 360, 36);
            }

            // 等値線を横切る断面線
            var section = new Contour(2, 999, new[] { new PointD(-80, -20), new PointD(80, 20) });
            editor.AddContour(section);
            // The section line was added last, so its index is Count - 1.
            int sectionIndex = block.Contours.Count - 1;

            Application.EnableVisualStyles();
            var form = new CreateCrossSection();
            // Points is set before ShowDialog so the form already has the section data when it
            // loads.
            form.Points = editor.CreateCrossSection(sectionIndex);
            // 終了ボタンは DialogResult で閉じるため、メインウィンドウと同じくモーダルで表示する
            form.ShowDialog();
        }
    }
}
