/*
 * Records edits to one PointDCollection as undoable steps. The caller calls DoBegin to snapshot
 * the points, edits the collection directly, and then calls DoEnd, which passes the before and
 * after snapshots to RedoSetPoints through Do. RedoSetPoints and UndoSetPoints each push the other
 * with the same pair and rewrite the shared collection in place, so references held elsewhere see
 * the change.
 */
using System;

using ContourTool.Data;

namespace ContourTool.Editor
{
	/// <summary>
	/// 点列の編集を元に戻す／やり直すクラス
	/// </summary>
	[Serializable()]
	public class PointDEditor : UndoManager
	{
		private PointDCollection Points = null;
		private PointDCollection BeginPoints = null;

		//[コンストラクタ]
		public PointDEditor(PointDCollection points)
		{
			Points = points;
		}

		/// <summary>
		/// 編集を開始します（編集前の点列を記憶します）
		/// </summary>
		public void DoBegin()
		{
			BeginPoints = new PointDCollection(Points);
		}

		/// <summary>
		/// 編集を終了します（DoBegin以降の変更を一つの操作として記録します）
		/// </summary>
		public void DoEnd()
		{
			// The after state is copied here so that later edits to Points do not alter the
			// recorded step.
			this.Do(new MethodInfo.MethodType(RedoSetPoints), BeginPoints, new PointDCollection(Points));
		}
		public void RedoSetPoints(params object[] args)
		{
			PointDCollection aBeforePoints = (PointDCollection)args[0];
			PointDCollection aAfterPoints = (PointDCollection)args[1];

			this.PushUndo(new MethodInfo.MethodType(this.UndoSetPoints), aBeforePoints, aAfterPoints);

			SetPoints(aAfterPoints);
		}
		public void UndoSetPoints(params object[] args)
		{
			PointDCollection aBeforePoints = (PointDCollection)args[0];
			PointDCollection aAfterPoints = (PointDCollection)args[1];

			this.PushRedo(new MethodInfo.MethodType(this.RedoSetPoints), aBeforePoints, aAfterPoints);

			SetPoints(aBeforePoints);
		}

		//同じ点列のインスタンスに点を戻します
		private void SetPoints(PointDCollection aPoints)
		{
			// Clear followed by AddRange keeps the same collection instance rather than replacing
			// it.
			Points.Clear();
			Points.AddRange(aPoints);
		}
	}
}
