/*
 * Wraps a ContourBlock with undoable editing commands, and passes read-only selection and geometry
 * queries straight to it. Each editing command follows the same pattern. A public entry hands its
 * Redo method and arguments to the inherited Do. The Redo method records whatever reverses the
 * change with PushUndo, then mutates the block. The Undo method records the forward arguments with
 * PushRedo, then calls the block's matching undo. Arguments travel as positional object arrays, so
 * the order given to PushUndo or PushRedo must match the casts in the receiving method.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using ContourTool.Data;
using System.IO;
using System.Text;

namespace ContourTool.Editor
{
	#region [Editor]
	/// <summary>
	/// Serializable covers instance fields such as Block. The static log path and job list belong
	/// to no instance and are shared by every Editor in the process.
	/// </summary>
	[Serializable()]
	public class Editor : ContourTool.Editor.UndoManager
	{
		#region [property]
		/// <summary>
		/// Path of the text file that EGWAVELogWrite appends to. While it is null or empty, writing
		/// is refused and the method returns false.
		/// </summary>
		private static string _EGWAVELog = "";
		public static string EGWAVELog
		{
			get { return _EGWAVELog; }
			set { _EGWAVELog = value; }
		}
		/// <summary>
		/// Pending log lines. RedoMoveContours2 and RedoRotateContours2 append to it, and their
		/// undo counterparts remove from its end. While it is null, the ?. calls skip logging and
		/// EGWAVELogWrite returns false.
		/// </summary>
		public static List<string> EGWAVEJob
		{
			get; set;
		}

		/// <summary>
		/// The block that every command reads and mutates. Only the constructor sets it, so all
		/// index-based undo and redo data refers to positions in this one block.
		/// </summary>
		private ContourBlock Block = null;

		/// <summary>
		/// Returns false when no path or no list is set, and true without touching the file when
		/// the list is empty. Otherwise it appends every pending line and then clears the list, so
		/// each line reaches the file once. Example: two pending lines produce two appended lines
		/// and leave an empty list.
		/// </summary>
		public static bool EGWAVELogWrite()
		{
			if (string.IsNullOrEmpty(EGWAVELog) || EGWAVEJob == null)
				return false;
			if (EGWAVEJob.Count == 0)
				return true;

			//追記
			using (var f = new StreamWriter(EGWAVELog, true, Encoding.GetEncoding("Shift_JIS")))
			{
				// Lines are written in list order, which is the order the logging operations ran,
				// minus any that an undo has already removed from the end. The writer opens in
				// append mode, so earlier lines in the file are kept.
				for (int i = 0; i < EGWAVEJob.Count; i++)
				{
					f.WriteLine(EGWAVEJob[i]);
				}
			}

			// Clear runs only after the using block has disposed the writer. If writing throws,
			// this step is skipped and the lines stay in the list.
			EGWAVEJob.Clear();
			return true;
		}
		#endregion 

		//[コンストラクタ]
		public Editor(ContourBlock block)
		{
			// There is no null check. A null block is stored as is and fails at the first command
			// or query.
			Block = block;
		}

		//[public]
		//指定した輪郭が閉じているかどうかを判定します。
		public bool IsLoopContour(int aContourIndex)
		{
			return Block.IsLoopContour(aContourIndex);
		}

		//カーソルから指定距離内の選択点（両端点）を検索し、リストにして返します。
		public List<int[]> SelectNearestPoints(PointD aRefPoint, double aValidSelectDist, bool aSelectDisplay)
		{
			// The query methods up to CreateCrossSection only forward to the block and push
			// nothing onto the undo or redo history.
			return Block.SelectNearestPoints(aRefPoint, aValidSelectDist, aSelectDisplay);
		}
		public List<int[]> SelectNearestPoints(PointD aRefPoint, double aValidSelectDist)
		{
			// Same search as the overload above, with aSelectDisplay fixed to true.
			return Block.SelectNearestPoints(aRefPoint, aValidSelectDist, true);
		}
		//カーソルから指定距離内の選択された輪郭の選択点（両端点）を検索し、リストにして返します。
		public List<int[]> SelectNearestPoints(int aContourIndex, PointD aRefPoint, double aValidSelectDist, bool aSelectDisplay)
		{
			return Block.SelectNearestPoints(aContourIndex, aRefPoint, aValidSelectDist, aSelectDisplay);
		}
		public List<int[]> SelectNearestPoints(int aContourIndex, PointD aRefPoint, double aValidSelectDist)
		{
			return Block.SelectNearestPoints(aContourIndex, aRefPoint, aValidSelectDist, true);
		}			
		//カーソルから指定距離内の選択点（両端点）を検索し、リストにして返します。
		public List<int[]> SelectNearestPoints(List<int> aGroupNos, PointD aRefPoint, double aValidSelectDist, bool aSelectDisplay)
		{
			return Block.SelectNearestPoints(aGroupNos, aRefPoint, aValidSelectDist, aSelectDisplay);
		}
		public List<int[]> SelectNearestPoints(List<int> aGroupNos, PointD aRefPoint, double aValidSelectDist)
		{
			return Block.SelectNearestPoints(aGroupNos, aRefPoint, aValidSelectDist, true);
		}
		//与えられた座標位置から指定距離範囲内にある輪郭を探索して選択点を返します。
		public List<int[]> SelectContours(PointD aRefPoint, double aValidSelectDist, bool aSelectDisplay = true, int aSelectPointCount = -1)
		{
			// aSelectDisplay defaults to true and aSelectPointCount to -1. Both go to the block
			// unchanged, so the block decides what -1 selects.
			return Block.SelectContours(aRefPoint, aValidSelectDist, aSelectDisplay, aSelectPointCount);
		}
		//カーソルから指定距離内の選択点を検索し、リストにして返します。
		public List<int[]> SelectPoints(PointD aRefPoint, double aValidSelectDist, bool aSelectDisplay)
		{
			return Block.SelectPoints(aRefPoint, aValidSelectDist, aSelectDisplay);
		}
		public List<int[]> SelectPoints(PointD aRefPoint, double aValidSelectDist)
		{
			return Block.SelectPoints(aRefPoint, aValidSelectDist, true);
		}
		//カーソルから指定距離内の選択された輪郭の選択点を検索し、リストにして返します。
		public List<int[]> SelectPoints(int aContourIndex, PointD aRefPoint, double aValidSelectDist, bool aSelectDisplay)
		{
			return Block.SelectPoints(aContourIndex, aRefPoint, aValidSelectDist, aSelectDisplay);
		}
		public List<int[]> SelectPoints(int aContourIndex, PointD aRefPoint, double aValidSelectDist)
		{
			return Block.SelectPoints(aContourIndex, aRefPoint, aValidSelectDist, true);
		}
		//指定した線上の点に点を挿入できるかを判定します。
		public bool ValidInsertPoint(int aContourIndex, int aPointIndex, PointD aPointL)
		{
			// The validity checks and GetNextInsertPointOnContour change nothing. A caller can
			// test a position here before calling InsertPoint, which is the call that enters the
			// undo history.
			return Block.ValidInsertPoint(aContourIndex, aPointIndex, aPointL);
		}
		//指定した点から輪郭に垂直方向にカーソルを置いた点に挿入できるかを判定します。挿入できる時だけtrueを返します
		public bool ValidNextInsertPointOnContour(int aContourIndex, int aPointIndex, PointD aPointL, double aValidSelectDist)
		{
			return Block.ValidNextInsertPointOnContour(aContourIndex, aPointIndex, aPointL, aValidSelectDist);
		}
		//指定した点から輪郭に垂直方向にカーソルを置いた点の座標を返します。
		public PointD GetNextInsertPointOnContour(int aContourIndex, int aPointIndex, PointD aPointL)
		{
			return Block.GetNextInsertPointOnContour(aContourIndex, aPointIndex, aPointL);
		}
		//輪郭の線上に指定した座標に点を挿入します。（Undoをサポートします）
		public void InsertPoint(int aContourIndex, int aPointIndex, PointD aPointL)
		{
			// Passes RedoInsertPoint and its three arguments to the inherited Do. UndoInsertPoint
			// later stores the same Redo method with PushRedo, so the forward action and its redo
			// share one method.
			this.Do(new MethodInfo.MethodType(RedoInsertPoint), aContourIndex, aPointIndex, aPointL);
		}
		public void RedoInsertPoint(params object[] args)
		{
			// The arguments arrive as object[] in the order they were given to Do or PushRedo.
			// Each unboxing cast must match its position, or an InvalidCastException is thrown.
			int aContourIndex = (int)args[0];
			int aPointIndex = (int)args[1];
			PointD aPointL = (PointD)args[2];

			// The undo entry is pushed before the block changes and carries the same three
			// arguments. Block.UndoInsertPoint is then given only the contour and point index.
			this.PushUndo(new MethodInfo.MethodType(this.UndoInsertPoint), aContourIndex, aPointIndex, aPointL);

			Block.InsertPoint(aContourIndex, aPointIndex, aPointL);
		}
		public void UndoInsertPoint(params object[] args)
		{
			int aContourIndex = (int)args[0];
			int aPointIndex = (int)args[1];
			PointD aPointL = (PointD)args[2];

			this.PushRedo(new MethodInfo.MethodType(this.RedoInsertPoint), aContourIndex, aPointIndex, aPointL);

			// Only the indexes go to the block. The coordinate stays in the redo entry pushed
			// above, so a redo can insert the same point again.
			Block.UndoInsertPoint(aContourIndex, aPointIndex);
		}
		//輪郭を指定方向にシフトします。（Undoをサポートします）
		public void ChangeDistance(int aContourIndex, int aPointIndex, int aNextPointIndex, double aDistance)
		{
			// Passes RedoChangeDistance to the inherited Do. No prior state is captured until the
			// Redo method runs.
			this.Do(new MethodInfo.MethodType(RedoChangeDistance), aContourIndex, aPointIndex, aNextPointIndex, aDistance);
		}
		public void RedoChangeDistance(params object[] args)
		{
			int aContourIndex = (int)args[0];
			int aPointIndex = (int)args[1];
			int aNextPointIndex = (int)args[2];
			double aDistance = (double)args[3];
			// Captures the coordinate at aNextPointIndex before Block.ChangeDistance runs.
			// UndoChangeDistance gives this coordinate back to the block along with that index.
			PointD aNextPointL = Block.Contours[aContourIndex].Points[aNextPointIndex];

			// The entry is pushed before the change, so the captured coordinate is the one from
			// before the edit. Its five values must keep the order that UndoChangeDistance reads.
			this.PushUndo(new MethodInfo.MethodType(this.UndoChangeDistance), aContourIndex, aPointIndex, aNextPointIndex, aDistance, aNextPointL);

			Block.ChangeDistance(aContourIndex, aPointIndex, aNextPointIndex, aDistance);
		}
		public void UndoChangeDistance(params object[] args)
		{
			int aContourIndex = (int)args[0];
			int aPointIndex = (int)args[1];
			int aNextPointIndex = (int)args[2];
			double aDistance = (double)args[3];
			PointD aNextPointL = (PointD)args[4];

			// The redo entry leaves out the saved coordinate, because RedoChangeDistance reads a
			// fresh one each time it runs.
			this.PushRedo(new MethodInfo.MethodType(this.RedoChangeDistance), aContourIndex, aPointIndex, aNextPointIndex, aDistance);

			// The block receives the contour index, aNextPointIndex and the coordinate captured
			// before the change.
			Block.UndoChangeDistance(aContourIndex, aNextPointIndex, aNextPointL);
		}
		//輪郭を指定方向にシフトします。（Undoをサポートします）
		public void ChangeAngle(int aContourIndex, int aPointIndex, int aNextPointIndex, double aAngle)
		{
			this.Do(new MethodInfo.MethodType(RedoChangeAngle), aContourIndex, aPointIndex, aNextPointIndex, aAngle);
		}
		public void RedoChangeAngle(params object[] args)
		{
			int aContourIndex = (int)args[0];
			int aPointIndex = (int)args[1];
			int aNextPointIndex = (int)args[2];
			double aAngle = (double)args[3];
			// This is the point one step beyond aNextPointIndex, continuing the step from
			// aPointIndex. For aPointIndex 3 and aNextPointIndex 4 it is 5; for 4 and 3 it is 2.
			// The result must be a valid index into the contour's points, because the next line
			// reads it.
			int aMoveIndex = aNextPointIndex + (aNextPointIndex - aPointIndex);
			// The coordinate at that index is saved before Block.ChangeAngle runs. UndoChangeAngle
			// later passes it to Block.UndoChangeAngle.
			PointD aMoveIndexL = Block.Contours[aContourIndex].Points[aMoveIndex];

			this.PushUndo(new MethodInfo.MethodType(this.UndoChangeAngle), aContourIndex, aPointIndex, aNextPointIndex, aAngle, aMoveIndexL);

			Block.ChangeAngle(aContourIndex, aPointIndex, aNextPointIndex, aAngle);
		}
		public void UndoChangeAngle(params object[] args)
		{
			int aContourIndex = (int)args[0];
			int aPointIndex = (int)args[1];
			int aNextPointIndex = (int)args[2];
			double aAngle = (double)args[3];
			PointD aMoveIndexL = (PointD)args[4];

			this.PushRedo(new MethodInfo.MethodType(this.RedoChangeAngle), aContourIndex, aPointIndex, aNextPointIndex, aAngle, aMoveIndexL);

			// Unlike the distance and slope undos, this call receives both indexes as well as the
			// coordinate saved before the change.
			Block.UndoChangeAngle(aContourIndex, aPointIndex, aNextPointIndex, aMoveIndexL);
		}
		//輪郭を指定方向にシフトします。（Undoをサポートします）
		public void ChangeSlope(int aContourIndex, int aPointIndex, int aNextPointIndex, double aAngle)
		{
			this.Do(new MethodInfo.MethodType(RedoChangeSlope), aContourIndex, aPointIndex, aNextPointIndex, aAngle);
		}
		public void RedoChangeSlope(params object[] args)
		{
			int aContourIndex = (int)args[0];
			int aPointIndex = (int)args[1];
			int aNextPointIndex = (int)args[2];
			double aAngle = (double)args[3];
			// As in RedoChangeDistance, only the coordinate at aNextPointIndex is captured before
			// the change, and it is handed back on undo.
			PointD aNextPointL = Block.Contours[aContourIndex].Points[aNextPointIndex];

			this.PushUndo(new MethodInfo.MethodType(this.UndoChangeSlope), aContourIndex, aPointIndex, aNextPointIndex, aAngle, aNextPointL);

			Block.ChangeSlope(aContourIndex, aPointIndex, aNextPointIndex, aAngle);
		}
		public void UndoChangeSlope(params object[] args)
		{
			int aContourIndex = (int)args[0];
			int aPointIndex = (int)args[1];
			int aNextPointIndex = (int)args[2];
			double aAngle = (double)args[3];
			PointD aNextPointL = (PointD)args[4];

			this.PushRedo(new MethodInfo.MethodType(this.RedoChangeSlope), aContourIndex, aPointIndex, aNextPointIndex, aAngle, aNextPointL);

			Block.UndoChangeSlope(aContourIndex, aNextPointIndex, aNextPointL);
		}
		//輪郭の交点を挿入します。（Undoをサポートします）
		public void AddCrossPoints(int aContourIndex1, int aContourIndex2)
		{
			this.Do(new MethodInfo.MethodType(RedoAddCrossPoints), aContourIndex1, aContourIndex2);
		}
		public void RedoAddCrossPoints(params object[] args)
		{
			int aContourIndex1 = (int)args[0];
			int aContourIndex2 = (int)args[1];

			// Clones of both contours are taken before the crossing points go in. This gives the
			// undo the state of both contours from before the insertion.
			Contour[] aContours = new Contour[2] {
				(Contour)Block.Contours[aContourIndex1].Clone(), 
				(Contour)Block.Contours[aContourIndex2].Clone(), 
			};

			this.PushUndo(new MethodInfo.MethodType(this.UndoAddCrossPoints), aContourIndex1, aContourIndex2, aContours);

			Block.AddCrossPoints(aContourIndex1, aContourIndex2);
		}
		public void UndoAddCrossPoints(params object[] args)
		{
			int aContourIndex1 = (int)args[0];
			int aContourIndex2 = (int)args[1];
			Contour[] aContours = (Contour[])args[2];

			// The redo entry carries only the two indexes. A redo clones the contours again from
			// whatever state they are in at that moment.
			this.PushRedo(new MethodInfo.MethodType(this.RedoAddCrossPoints), aContourIndex1, aContourIndex2);

			Block.UndoAddCrossPoints(aContourIndex1, aContourIndex2, aContours);
		}
		//小島のシェルプロファイルを作成します（Undoをサポートします）
		public void AddArc(int aGroupNo, double aValue, PointD aPointL, double aHeight, double aWidth, double aStartAngle, double aEndAngle, int aDivideNumber)
		{
			this.Do(new MethodInfo.MethodType(RedoAddArc), aGroupNo, aValue, aPointL, aHeight, aWidth, aStartAngle, aEndAngle, aDivideNumber);
		}
		public void RedoAddArc(params object[] args)
		{
			int aGroupNo = (int)args[0];
			double aValue = (double)args[1];
			PointD aPointL = (PointD)args[2];
			double aHeight = (double)args[3];
			double aWidth = (double)args[4];
			double aStartAngle = (double)args[5];
			double aEndAngle = (double)args[6];
			int aDivideNumber = (int)args[7];

			// All eight arc parameters are stored in both directions, but the block's undo call
			// further down takes none of them.
			this.PushUndo(new MethodInfo.MethodType(this.UndoAddArc), aGroupNo, aValue, aPointL, aHeight, aWidth, aStartAngle, aEndAngle, aDivideNumber);

			Block.AddArc(aGroupNo, aValue, aPointL, aHeight, aWidth, aStartAngle, aEndAngle, aDivideNumber);
		}
		public void UndoAddArc(params object[] args)
		{
			int aGroupNo = (int)args[0];
			double aValue = (double)args[1];
			PointD aPointL = (PointD)args[2];
			double aHeight = (double)args[3];
			double aWidth = (double)args[4];
			double aStartAngle = (double)args[5];
			double aEndAngle = (double)args[6];
			int aDivideNumber = (int)args[7];

			this.PushRedo(new MethodInfo.MethodType(this.RedoAddArc), aGroupNo, aValue, aPointL, aHeight, aWidth, aStartAngle, aEndAngle, aDivideNumber);

			// Block.UndoAddArc gets no arguments, so nothing here tells it which contour the arc
			// added. The redo entry keeps every parameter so the arc can be built again.
			Block.UndoAddArc();
		}
		//一点補助線を追加
		public void AddPointContour(int aGroupNo, double aValue, PointD aPointL)
		{
			this.Do(new MethodInfo.MethodType(RedoAddPointContour), aGroupNo, aValue, aPointL);
		}
		public void RedoAddPointContour(params object[] args)
		{
			int aGroupNo = (int)args[0];
			double aValue = (double)args[1];
			PointD aPoint = (PointD)args[2];

			this.PushUndo(new MethodInfo.MethodType(this.UndoAddPointContour), aGroupNo, aValue, aPoint);

			// Uses the block's AddContour overload that takes group, value and a single point. The
			// undo side calls Block.UndoAddContour, the same call that undoes AddContour(Contour).
			Block.AddContour(aGroupNo, aValue, aPoint);
		}
		public void UndoAddPointContour(params object[] args)
		{
			int aGroupNo = (int)args[0];
			double aValue = (double)args[1];
			PointD aPoint = (PointD)args[2];

			this.PushRedo(new MethodInfo.MethodType(this.RedoAddPointContour), aGroupNo, aValue, aPoint);

			Block.UndoAddContour();
		}
		//指定した輪郭グループIDを持った輪郭線を描画します。（Undoをサポートします）
		public void AddContour(Contour aContour)
		{
			this.Do(new MethodInfo.MethodType(RedoAddContour), aContour);
		}
		public void RedoAddContour(params object[] args)
		{
			Contour aContour = (Contour)args[0];

			// The caller's contour reference is stored as is, with no copy made here, and the redo
			// passes that same object back to Block.AddContour.
			this.PushUndo(new MethodInfo.MethodType(this.UndoAddContour), aContour);

			Block.AddContour(aContour);
		}
		public void UndoAddContour(params object[] args)
		{
			Contour aContour = (Contour)args[0];

			this.PushRedo(new MethodInfo.MethodType(this.RedoAddContour), aContour);

			Block.UndoAddContour();
		}
		//輪郭の終点に座標を追加し、輪郭を延長します。（Undoをサポートします）
		public void AddPoint(int aContourIndex, PointD aPointL)
		{
			this.Do(new MethodInfo.MethodType(RedoAddPoint), aContourIndex, aPointL);
		}
		public void RedoAddPoint(params object[] args)
		{
			int aContourIndex = (int)args[0];
			PointD aPoint = (PointD)args[1];

			// The appended point travels in both entries so that a redo can append it again.
			// Undoing needs only the contour index.
			this.PushUndo(new MethodInfo.MethodType(this.UndoAddPoint), aContourIndex, aPoint);

			Block.AddPoint(aContourIndex, aPoint);
		}
		public void UndoAddPoint(params object[] args)
		{
			int aContourIndex = (int)args[0];
			PointD aPoint = (PointD)args[1];

			this.PushRedo(new MethodInfo.MethodType(this.RedoAddPoint), aContourIndex, aPoint);

			// Block.UndoAddPoint receives just the contour index, with no coordinate.
			Block.UndoAddPoint(aContourIndex);
		}
		//2本の輪郭をつなげます。（Undoをサポートします）
		public void ConnectContour(int aContourIndex1, int[] aContourPointIndex2)
		{
			this.Do(new MethodInfo.MethodType(RedoConnectContour), aContourIndex1, aContourPointIndex2);
		}
		public void RedoConnectContour(params object[] args)
		{
			int aContourIndex1 = (int)args[0];
			// Element 0 of this array is used as the index of the second contour. The full array
			// is passed unchanged to the block and to both history entries.
			int[] aContourPointIndex2 = (int[])args[1];

			// Both contours are cloned before they are joined, which gives the undo their state
			// from before the connection.
			Contour[] aContours = new Contour[2] {
				(Contour)Block.Contours[aContourIndex1].Clone(), 
				(Contour)Block.Contours[aContourPointIndex2[0]].Clone(), 
			};

			this.PushUndo(new MethodInfo.MethodType(this.UndoConnectContour), aContourIndex1, aContourPointIndex2, aContours);

			Block.ConnectContour(aContourIndex1, aContourPointIndex2);
		}
		public void UndoConnectContour(params object[] args)
		{
			int aContourIndex1 = (int)args[0];
			int[] aContourPointIndex2 = (int[])args[1];
			Contour[] aContours = (Contour[])args[2];

			// Only the index arguments go into the redo entry. Cloned state is taken again when
			// the redo runs.
			this.PushRedo(new MethodInfo.MethodType(this.RedoConnectContour), aContourIndex1, aContourPointIndex2);

			Block.UndoConnectContour(aContourIndex1, aContourPointIndex2, aContours);
		}
		//選択された輪郭線を指定した方向へ回転します。（Undoをサポートします）
		public void RotateContour(int aContourIndex, PointD aCenterPointL, double aRotateAngle)
		{
			// The single index is wrapped in a new list, so one Redo and one Undo method serve
			// both the single-contour and the multi-contour forms.
			this.Do(new MethodInfo.MethodType(RedoRotateContours), new List<int>{aContourIndex}, aCenterPointL, aRotateAngle);
		}
		//選択された輪郭線を指定した方向へ回転します。（Undoをサポートします）
		public void RotateContours(List<int> aContourIndexList, PointD aCenterPointL, double aRotateAngle)
		{
			this.Do(new MethodInfo.MethodType(RedoRotateContours), aContourIndexList, aCenterPointL, aRotateAngle);
		}
		public void RedoRotateContours(params object[] args)
		{
			List<int> aContourIndexList = (List<int>)args[0];
			PointD aCenterPointL = (PointD)args[1];
			double aRotateAngle = (double)args[2];

			// The undo entry stores the centre and angle, not coordinates. Reversing the rotation
			// is left to Block.UndoRotateContours with those same values.
			this.PushUndo(new MethodInfo.MethodType(this.UndoRotateContours), aContourIndexList, aCenterPointL, aRotateAngle);

			Block.RotateContours(aContourIndexList, aCenterPointL, aRotateAngle);
		}
		public void UndoRotateContours(params object[] args)
		{
			List<int> aContourIndexList = (List<int>)args[0];
			PointD aCenterPointL = (PointD)args[1];
			double aRotateAngle = (double)args[2];

			this.PushRedo(new MethodInfo.MethodType(this.RedoRotateContours), aContourIndexList, aCenterPointL, aRotateAngle);

			Block.UndoRotateContours(aContourIndexList, aCenterPointL, aRotateAngle);
		}



		//選択された輪郭線を指定した方向へ回転します。（Undoをサポートします）
		public void RotateContour2(int aContourIndex, PointD aCenterPointL, double aRotateAngle)
		{
			// These variants rotate in the same way as RotateContours. They also keep the block's
			// NorthAngle and the EGWAVEJob log in step with each rotation.
			this.Do(new MethodInfo.MethodType(RedoRotateContours2), new List<int> { aContourIndex }, aCenterPointL, aRotateAngle);
		}
		//選択された輪郭線を指定した方向へ回転します。（Undoをサポートします）
		public void RotateContours2(List<int> aContourIndexList, PointD aCenterPointL, double aRotateAngle)
		{
			this.Do(new MethodInfo.MethodType(RedoRotateContours2), aContourIndexList, aCenterPointL, aRotateAngle);
		}
		public void RedoRotateContours2(params object[] args)
		{
			List<int> aContourIndexList = (List<int>)args[0];
			PointD aCenterPointL = (PointD)args[1];
			double aRotateAngle = (double)args[2];

			// Adds one log line per rotation: the literal tag, then centre X, centre Y and the
			// angle, separated by commas. The contour list is not written. When EGWAVEJob is null,
			// the ?. skips the call.
			EGWAVEJob?.Add(string.Format("RedoRotateContours,{0},{1},{2}", aCenterPointL.X, aCenterPointL.Y, aRotateAngle));

			this.PushUndo(new MethodInfo.MethodType(this.UndoRotateContours2), aContourIndexList, aCenterPointL, aRotateAngle);

			Block.RotateContours(aContourIndexList, aCenterPointL, aRotateAngle);
			// NorthAngle moves against the rotation. Starting at 0, a rotation of 30 leaves it at
			// -30, and the undo below adds 30 to bring it back to 0.
			Block.NorthAngle -= aRotateAngle;
		}
		public void UndoRotateContours2(params object[] args)
		{
			List<int> aContourIndexList = (List<int>)args[0];
			PointD aCenterPointL = (PointD)args[1];
			double aRotateAngle = (double)args[2];

			// Removes the last pending line, which matches the line added by the matching redo
			// when undos run in reverse order. With a null list the lifted comparison is false, so
			// nothing is removed.
			if (EGWAVEJob?.Count > 0)
				EGWAVEJob.RemoveAt(EGWAVEJob.Count - 1);

			this.PushRedo(new MethodInfo.MethodType(this.RedoRotateContours2), aContourIndexList, aCenterPointL, aRotateAngle);

			Block.UndoRotateContours(aContourIndexList, aCenterPointL, aRotateAngle);
			// Adds back the angle that RedoRotateContours2 subtracted, after the contours have
			// been rotated back.
			Block.NorthAngle += aRotateAngle;
		}




		//指定したIDの輪郭の属性を変更します。（Undoをサポートします）
		public void ChangeAttribute(int aContourIndex, int aNewGroupNo, double aNewValue)
		{
			// The block's current view-group lists are passed along with the new attributes.
			// RedoChangeAttribute copies them before it calls Block.ChangeAttribute, so the
			// history holds their state from before the edit.
			this.Do(new MethodInfo.MethodType(RedoChangeAttribute), aContourIndex, aNewGroupNo, aNewValue, 
				Block.ViewGroups, Block.ViewGroups2);
		}
		private void RedoChangeAttribute(params object[] args)
		{
			int aContourIndex = (int)args[0];
			int aNewGroupNo = (int)args[1];
			double aNewValue = (double)args[2];
			// The copies keep later changes to the block's view groups from altering what the
			// history stores.
			SortedList<int, bool> aNewViewGroups = new SortedList<int, bool>((SortedList<int, bool>)args[3]);
			SortedList<int, bool> aNewViewGroups2 = new SortedList<int, bool>((SortedList<int, bool>)args[4]);
			Contour aContour = Block.Contours[aContourIndex];

			// The undo entry records the contour's group and value as they were before the change.
			// They are read from the live contour object fetched on the line above.
			this.PushUndo(new MethodInfo.MethodType(this.UndoChangeAttribute), aContourIndex, aContour.GroupNo, 
				aContour.Value, aNewViewGroups,aNewViewGroups2);

			Block.ChangeAttribute(aContourIndex, aNewGroupNo, aNewValue);
		}
		private void UndoChangeAttribute(params object[] args)
		{
			int aContourIndex = (int)args[0];
			int aOldGroupNo = (int)args[1];
			double aOldValue = (double)args[2];
			SortedList<int, bool> aNewViewGroups = new SortedList<int, bool>((SortedList<int, bool>)args[3]);
			SortedList<int, bool> aNewViewGroups2 = new SortedList<int, bool>((SortedList<int, bool>)args[4]);
			// At undo time the live contour still holds the new attributes, so reading its GroupNo
			// and Value gives what the redo must apply again. Example: changing group 2 to 5
			// stores 2 for undo, and this read later stores 5 for redo.
			Contour aContour = Block.Contours[aContourIndex];

			this.PushRedo(new MethodInfo.MethodType(this.RedoChangeAttribute), aContourIndex, aContour.GroupNo, 
				aContour.Value, aNewViewGroups, aNewViewGroups2);

			// The old group and value are passed along with the view-group copies taken before the
			// change.
			Block.UndoChangeAttribute(aContourIndex, aOldGroupNo, aOldValue, aNewViewGroups, aNewViewGroups2);
		}
		//指定した複数の輪郭の属性を変更します。（Undoをサポートします）
		public void ChangeAttribute2(List<int> aContourIndexList, int aNewGroupNo, double aNewValue, bool aChangeGroupNo, bool aChangeValue)
		{
			// When neither flag is set, the method returns before any Do call, so no history entry
			// is created.
			if(!aChangeGroupNo && !aChangeValue) return;

			this.Do(new MethodInfo.MethodType(RedoChangeAttribute2), aContourIndexList, aNewGroupNo, aNewValue, 
				aChangeGroupNo, aChangeValue, Block.ViewGroups, Block.ViewGroups2);
		}
		private void RedoChangeAttribute2(params object[] args)
		{
			List<int> aContourIndexList = (List<int>)args[0];
			int aNewGroupNo = (int)args[1];
			double aNewValue = (double)args[2];
			bool aChangeGroupNo = (bool)args[3];
			bool aChangeValue = (bool)args[4];
			SortedList<int, bool> aNewViewGroups = new SortedList<int, bool>((SortedList<int, bool>)args[5]);
			SortedList<int, bool> aNewViewGroups2 = new SortedList<int, bool>((SortedList<int, bool>)args[6]);
			SortedList<int, object[]> aSortedList = new SortedList<int, object[]>();
			// Records each listed contour's old group and value, keyed by contour index.
			// SortedList.Add throws ArgumentException on a repeated index, so the list must be
			// free of duplicates. The throw comes before anything is pushed or changed.
			for(int i=0; i<aContourIndexList.Count; i++) {
				int aContourIndex = aContourIndexList[i];
				Contour aContour = Block.Contours[aContourIndex];
				aSortedList.Add(aContourIndex, new object[2]{aContour.GroupNo, aContour.Value});
			}

			this.PushUndo(new MethodInfo.MethodType(this.UndoChangeAttribute2), 
				aSortedList, aNewGroupNo, aNewValue, aChangeGroupNo, aChangeValue, aNewViewGroups, aNewViewGroups2);

			Block.ChangeAttribute2(aContourIndexList, aNewGroupNo, aNewValue, aChangeGroupNo, aChangeValue);
		}
		private void UndoChangeAttribute2(params object[] args)
		{
			SortedList<int, object[]> aSortedList = (SortedList<int, object[]>)args[0];
			int aNewGroupNo = (int)args[1];
			double aNewValue = (double)args[2];
			bool aChangeGroupNo = (bool)args[3];
			bool aChangeValue = (bool)args[4];
			SortedList<int, bool> aNewViewGroups = new SortedList<int, bool>((SortedList<int, bool>)args[5]);
			SortedList<int, bool> aNewViewGroups2 = new SortedList<int, bool>((SortedList<int, bool>)args[6]);
			// The redo index list is rebuilt from the sorted keys, so it comes out in ascending
			// order. Example: a caller's [7, 2] comes back as [2, 7].
			List<int> aContourIndexList = new List<int>(aSortedList.Keys);

			this.PushRedo(new MethodInfo.MethodType(this.RedoChangeAttribute2),  
				aContourIndexList, aNewGroupNo, aNewValue, aChangeGroupNo, aChangeValue, aNewViewGroups, aNewViewGroups2);

			// The block restores from the per-contour old values. The new group, value and flags
			// are kept only in the redo entry.
			Block.UndoChangeAttribute2(aSortedList, aNewViewGroups, aNewViewGroups2);
		}
		//輪郭を複製します（Undoをサポートします）
		public void InsertClonedContour(int aContourIndex)
		{
			this.Do(new MethodInfo.MethodType(RedoInsertClonedContour), aContourIndex);
		}
		public void RedoInsertClonedContour(params object[] args)
		{
			int aContourIndex = (int)args[0];

			// Only the source index is stored, and Block.UndoInsertClonedContour receives that
			// same index.
			this.PushUndo(new MethodInfo.MethodType(this.UndoInsertClonedContour), aContourIndex);

			Block.InsertClonedContour(aContourIndex);
		}
		public void UndoInsertClonedContour(params object[] args)
		{
			int aContourIndex = (int)args[0];

			this.PushRedo(new MethodInfo.MethodType(this.RedoInsertClonedContour), aContourIndex);

			Block.UndoInsertClonedContour(aContourIndex);
		}
		//輪郭オブジェクトを２つに分割します（Undoをサポートします）
		public void InsertDividedContour1(int[] aContourPointIndex)
		{
			this.Do(new MethodInfo.MethodType(RedoInsertDividedContour1), aContourPointIndex);
		}
		public void RedoInsertDividedContour1(params object[] args)
		{
			int[] aContourPointIndex = (int[])args[0];

			// Both divide variants store only the index array and pass it unchanged to the block's
			// undo. No contour state is captured here.
			this.PushUndo(new MethodInfo.MethodType(this.UndoInsertDividedContour1), aContourPointIndex);

			Block.InsertDividedContour1(aContourPointIndex);
		}
		public void UndoInsertDividedContour1(params object[] args)
		{
			int[] aContourPointIndex = (int[])args[0];

			this.PushRedo(new MethodInfo.MethodType(this.RedoInsertDividedContour1), aContourPointIndex);

			Block.UndoInsertDividedContour1(aContourPointIndex);
		}
		//輪郭オブジェクトをに分割します（Undoをサポートします）
		public void InsertDividedContour2(int[] aContourPointIndex)
		{
			this.Do(new MethodInfo.MethodType(RedoInsertDividedContour2), aContourPointIndex);
		}
		public void RedoInsertDividedContour2(params object[] args)
		{
			int[] aContourPointIndex = (int[])args[0];

			this.PushUndo(new MethodInfo.MethodType(this.UndoInsertDividedContour2), aContourPointIndex);

			Block.InsertDividedContour2(aContourPointIndex);
		}
		public void UndoInsertDividedContour2(params object[] args)
		{
			int[] aContourPointIndex = (int[])args[0];

			this.PushRedo(new MethodInfo.MethodType(this.RedoInsertDividedContour2), aContourPointIndex);

			Block.UndoInsertDividedContour2(aContourPointIndex);
		}
		//輪郭の始点と終点をつなげます
		public void AddPointStartToEnd(int aContourIndex)
		{
			this.Do(new MethodInfo.MethodType(RedoAddPointStartToEnd), aContourIndex);
		}
		public void RedoAddPointStartToEnd(params object[] args)
		{
			int aContourIndex = (int)args[0];

			// No coordinate is saved; the undo passes just the contour index to the block.
			this.PushUndo(new MethodInfo.MethodType(this.UndoAddPointStartToEnd), aContourIndex);

			Block.AddPointStartToEnd(aContourIndex);
		}
		public void UndoAddPointStartToEnd(params object[] args)
		{
			int aContourIndex = (int)args[0];

			this.PushRedo(new MethodInfo.MethodType(this.RedoAddPointStartToEnd), aContourIndex);

			Block.UndoAddPointStartToEnd(aContourIndex);
		}
		//終点を始点に入れ替えます（Undoをサポートします）
		public void MovePointEndToStart(int aContourIndex)
		{
			this.Do(new MethodInfo.MethodType(RedoMovePointEndToStart), aContourIndex);
		}
		public void RedoMovePointEndToStart(params object[] args)
		{
			int aContourIndex = (int)args[0];
			// Reads the last point before the block moves it. The contour must hold at least one
			// point, since Count - 1 is used as an index.
			Contour aContour = Block.Contours[aContourIndex];
			PointD aPoint = aContour.Points[aContour.Points.Count - 1];

			// The saved coordinate goes into the undo entry, which hands it to
			// Block.UndoMovePointEndToStart.
			this.PushUndo(new MethodInfo.MethodType(this.UndoMovePointEndToStart), aContourIndex, aPoint);

			Block.MovePointEndToStart(aContourIndex);
		}
		public void UndoMovePointEndToStart(params object[] args)
		{
			int aContourIndex = (int)args[0];
			PointD aPoint = (PointD)args[1];
		
			// The redo entry needs only the index, because RedoMovePointEndToStart reads the last
			// point again when it runs.
			this.PushRedo(new MethodInfo.MethodType(this.RedoMovePointEndToStart), aContourIndex);

			Block.UndoMovePointEndToStart(aContourIndex, aPoint);
		}
		//断面線座標を作成します
		public PointDCollection CreateCrossSection(int aContourIndex)
		{
			// A read-only query that pushes nothing onto the history.
			return Block.CreateCrossSection(aContourIndex);
		}
		//指定された輪郭内の点の順序を反転します（Undoをサポートします）
		public void ReversePoints(int aContourIndex)
		{
			this.Do(new MethodInfo.MethodType(RedoReversePoints), aContourIndex);
		}
		public void RedoReversePoints(params object[] args)
		{
			int aContourIndex = (int)args[0];

			// Only the contour index is stored, and undo goes through the block's own
			// UndoReversePoints rather than reversing a second time.
			this.PushUndo(new MethodInfo.MethodType(this.UndoReversePoints), aContourIndex);

			Block.ReversePoints(aContourIndex);
		}
		public void UndoReversePoints(params object[] args)
		{
			int aContourIndex = (int)args[0];

			this.PushRedo(new MethodInfo.MethodType(this.RedoReversePoints), aContourIndex);

			Block.UndoReversePoints(aContourIndex);
		}
		//輪郭点座標の順序を入れ替えます（Undoをサポートします）
		public void MoveStartPoint(int[] aContourPointIndex)
		{
			this.Do(new MethodInfo.MethodType(RedoMoveStartPoint), aContourPointIndex);
		}
		public void RedoMoveStartPoint(params object[] args)
		{
			int[] aContourPointIndex = (int[])args[0];

			// Only the index array is kept, and Block.UndoMoveStartPoint receives it unchanged.
			this.PushUndo(new MethodInfo.MethodType(this.UndoMoveStartPoint), aContourPointIndex);

			Block.MoveStartPoint(aContourPointIndex);
		}
		public void UndoMoveStartPoint(params object[] args)
		{
			int[] aContourPointIndex = (int[])args[0];

			this.PushRedo(new MethodInfo.MethodType(this.RedoMoveStartPoint), aContourPointIndex);

			Block.UndoMoveStartPoint(aContourPointIndex);
		}
		//すべての輪郭線の番号を変更します。（Undoをサポートします）
		public void ChangeGroupNo(int newNo)
		{
			// Passes -1 as the old number, which RedoChangeGroupNo treats as matching every
			// contour.
			this.Do(new MethodInfo.MethodType(RedoChangeGroupNo), -1, newNo, 
				Block.ViewGroups, Block.ViewGroups2);
		}
		//指定されたグループの輪郭線の番号を変更します。（Undoをサポートします）
		public void ChangeGroupNo(int oldNo, int newNo)
		{
			this.Do(new MethodInfo.MethodType(RedoChangeGroupNo), oldNo, newNo,
				Block.ViewGroups, Block.ViewGroups2);
		}
		private void RedoChangeGroupNo(params object[] args)
		{
			int oldNo = (int)args[0];
			int newNo = (int)args[1];
			SortedList<int, bool> aNewViewGroups = new SortedList<int, bool>((SortedList<int, bool>)args[2]);
			SortedList<int, bool> aNewViewGroups2 = new SortedList<int, bool>((SortedList<int, bool>)args[3]);
			SortedList<int, int> aSortedList = new SortedList<int, int>();
			// Records the current group of each contour that will change, keyed by index. Example:
			// with oldNo 5, contours 1 and 4 in group 5 give {1:5, 4:5}. With -1, every contour is
			// recorded.
			for(int i=0; i<Block.Contours.Count; i++) {
				Contour aContour = Block.Contours[i];
				//指定グループなら
				if(oldNo == -1 || aContour.GroupNo == oldNo) {
					aSortedList.Add(i, aContour.GroupNo);
				}
			}

			this.PushUndo(new MethodInfo.MethodType(this.UndoChangeGroupNo), oldNo, newNo, 
				aSortedList, aNewViewGroups, aNewViewGroups2);

			Block.ChangeGroupNo(oldNo, newNo);
		}
		private void UndoChangeGroupNo(params object[] args)
		{
			int oldNo = (int)args[0];
			int newNo = (int)args[1];
			SortedList<int, int> aSortedList = (SortedList<int, int>)args[2];
			SortedList<int, bool> aNewViewGroups = new SortedList<int, bool>((SortedList<int, bool>)args[3]);
			SortedList<int, bool> aNewViewGroups2 = new SortedList<int, bool>((SortedList<int, bool>)args[4]);

			// The redo entry keeps oldNo and newNo as given, so a redo selects contours by group
			// again rather than by the recorded indexes.
			this.PushRedo(new MethodInfo.MethodType(this.RedoChangeGroupNo), oldNo, newNo, 
				aNewViewGroups, aNewViewGroups2);

			Block.UndoChangeGroupNo(oldNo, newNo, aSortedList, aNewViewGroups, aNewViewGroups2);
		}
		//輪郭線上の点の座標を移動します。（Undoをサポートします）
		public void MovePoint(int[] aContourPointIndex, PointD aOffset)
		{
			// The single index pair is wrapped in a list, so MovePoint and MovePoints share
			// RedoMovePoints and UndoMovePoints.
			this.Do(new MethodInfo.MethodType(RedoMovePoints), new List<int[]>{aContourPointIndex}, aOffset);
		}
		//輪郭線上の点の座標を移動します。（Undoをサポートします）
		public void MovePoints(List<int[]> aContourPointIndexList, PointD aOffset)
		{
			this.Do(new MethodInfo.MethodType(RedoMovePoints), aContourPointIndexList, aOffset);
		}
		public void RedoMovePoints(params object[] args)
		{
			List<int[]> aContourPointIndexList = (List<int[]>)args[0];
			PointD aOffset = (PointD)args[1];

			// Only the offset is stored, and the undo passes the same offset back to
			// Block.UndoMovePoints.
			this.PushUndo(new MethodInfo.MethodType(this.UndoMovePoints), aContourPointIndexList, aOffset);

			Block.MovePoints(aContourPointIndexList, aOffset);
		}
		public void UndoMovePoints(params object[] args)
		{
			List<int[]> aContourPointIndexList = (List<int[]>)args[0];
			PointD aOffset = (PointD)args[1];

			this.PushRedo(new MethodInfo.MethodType(this.RedoMovePoints), aContourPointIndexList, aOffset);

			Block.UndoMovePoints(aContourPointIndexList, aOffset);
		}
		//輪郭線上の点を削除します。（Undoをサポートします）
		public void DeletePoint(int[] aContourPointIndex)
		{
			this.Do(new MethodInfo.MethodType(RedoDeletePoints), new List<int[]>{aContourPointIndex});
		}
		//輪郭線上の点を削除します。（Undoをサポートします）
		public void DeletePoints(List<int[]> aContourPointIndexList)
		{
			this.Do(new MethodInfo.MethodType(RedoDeletePoints), aContourPointIndexList);
		}
		private void RedoDeletePoints(params object[] args)
		{
			List<int[]> aContourPointIndexList = (List<int[]>)args[0];
			// Keyed with ContourBlock.ContourPointComparer, so entries are ordered by that
			// comparer. Two pairs that it counts as equal make Add throw.
			SortedList<int[], PointD> aIndexPointList = new SortedList<int[], PointD>(ContourBlock.ContourPointComparer);
			for(int i=0; i<aContourPointIndexList.Count; i++) {
				int[] w = aContourPointIndexList[i];
				// Element 0 selects the contour and element 1 the point in it. The point's
				// coordinate from before deletion is kept for the undo.
				aIndexPointList.Add(w, Block.Contours[w[0]].Points[w[1]]);
			}

			this.PushUndo(new MethodInfo.MethodType(this.UndoDeletePoints), aIndexPointList);

			Block.DeletePoints(aContourPointIndexList);
		}
		private void UndoDeletePoints(params object[] args)
		{
			SortedList<int[], PointD> aIndexPointList = (SortedList<int[], PointD>)args[0];
			// The redo list is built from the keys in comparer order, not in the caller's original
			// order.
			List<int[]> aContourPointIndexList = new List<int[]>(aIndexPointList.Keys);

			this.PushRedo(new MethodInfo.MethodType(this.RedoDeletePoints), aContourPointIndexList);

			Block.UndoDeletePoints(aIndexPointList);
		}
		//選択された輪郭線を指定された位置で削除します。（Undoをサポートします）
		public void DeleteInsideContours(RectangleD aRect)
		{
			this.Do(new MethodInfo.MethodType(RedoDeleteInsideContours), aRect);
		}
		public void RedoDeleteInsideContours(params object[] args)
		{
			RectangleD aRect = (RectangleD)args[0];
			// Saves the contour count from before deletion, so the undo can pass it to the block.
			int aBeforeCount = Block.Contours.Count;
			// Returns the removed contours keyed by index. An empty result means nothing was
			// removed.
			SortedList<int, Contour> aSortedList = Block.DeleteClipContours(aRect, true);
			// An undo entry is pushed only when something was removed. A rectangle that clips no
			// contour leaves no history step for this call.
			if(aSortedList.Count > 0) {
				this.PushUndo(new MethodInfo.MethodType(this.UndoDeleteInsideContours), aRect, aBeforeCount, aSortedList);
			}
		}
		public void UndoDeleteInsideContours(params object[] args)
		{
			RectangleD aRect = (RectangleD)args[0];
			int aBeforeCount = (int)args[1];
			SortedList<int, Contour> aSortedList = (SortedList<int, Contour>)args[2];

			// Redo keeps just the rectangle and clips again against whatever the block holds at
			// that time.
			this.PushRedo(new MethodInfo.MethodType(this.RedoDeleteInsideContours), aRect);

			Block.UndoDeleteInsideContours(aBeforeCount, aSortedList);
		}
		//選択された輪郭線を指定された位置で削除します。（Undoをサポートします）
		public void DeleteOutsideContours(RectangleD aRect)
		{
			this.Do(new MethodInfo.MethodType(RedoDeleteOutsideContours), aRect);
		}
		public void RedoDeleteOutsideContours(params object[] args)
		{
			RectangleD aRect = (RectangleD)args[0];
			int aBeforeCount = Block.Contours.Count;
			// Same pattern as the inside variant, but using Block.DeleteOutsideContours.
			SortedList<int, Contour> aSortedList = Block.DeleteOutsideContours(aRect);
			if(aSortedList.Count > 0) {
				this.PushUndo(new MethodInfo.MethodType(this.UndoDeleteOutsideContours), aRect, aBeforeCount, aSortedList);
			}
		}
		public void UndoDeleteOutsideContours(params object[] args)
		{
			RectangleD aRect = (RectangleD)args[0];
			int aBeforeCount = (int)args[1];
			SortedList<int, Contour> aSortedList = (SortedList<int, Contour>)args[2];

			this.PushRedo(new MethodInfo.MethodType(this.RedoDeleteOutsideContours), aRect);

			Block.UndoDeleteOutsideContours(aBeforeCount, aSortedList);
		}
		//指定された輪郭オブジェクトを削除します。（Undoをサポートします）
		public void DeleteContour(int aContourIndex)
		{
			this.Do(new MethodInfo.MethodType(RedoDeleteContours), new List<int>{aContourIndex});
		}
		//指定された輪郭オブジェクトを削除します。（Undoをサポートします）
		public void DeleteContours(List<int> aContourIndexList)
		{
			this.Do(new MethodInfo.MethodType(RedoDeleteContours), aContourIndexList);
		}
		private void RedoDeleteContours(params object[] args)
		{
			List<int> aContourIndexList = (List<int>)args[0];
			SortedList<int, Contour> aSortedList = new SortedList<int, Contour>();
			// Each contour is cloned before deletion and keyed by its index. A repeated index
			// makes SortedList.Add throw before anything is pushed or deleted.
			for(int i=0; i<aContourIndexList.Count; i++) {
				int w = aContourIndexList[i];
				aSortedList.Add(w, (Contour)Block.Contours[w].Clone());
			}

			this.PushUndo(new MethodInfo.MethodType(this.UndoDeleteContours), aSortedList);

			Block.DeleteContours(aContourIndexList);
		}
		private void UndoDeleteContours(params object[] args)
		{
			SortedList<int, Contour> aSortedList = (SortedList<int, Contour>)args[0];
			// The redo list is rebuilt from the keys in ascending order.
			List<int> aContourIndexList = new List<int>(aSortedList.Keys);

			this.PushRedo(new MethodInfo.MethodType(this.RedoDeleteContours), aContourIndexList);

			Block.UndoDeleteContours(aSortedList);
		}
		//選択輪郭線のZ値換算演算を行います。（Undoをサポートします）
		public void ConvertContourValues(double aConversionFactorA, double aConversionFactorB, List<int> aContourIndexList)
		{
			this.Do(new MethodInfo.MethodType(RedoConvertContourValues), aConversionFactorA, aConversionFactorB, aContourIndexList);
		}
		private void RedoConvertContourValues(params object[] args)
		{
			double aConversionFactorA = (double)args[0];
			double aConversionFactorB = (double)args[1];
			List<int> aContourIndexList = (List<int>)args[2];
			SortedList<int, double> aSortedList = new SortedList<int, double>();
			for(int i=0; i<aContourIndexList.Count; i++) {
				int w = aContourIndexList[i];
				// Keeps each contour's Value from before conversion. The factors are stored as
				// well, but the block's undo receives only these saved values.
				aSortedList.Add(w, Block.Contours[w].Value);
			}

			this.PushUndo(new MethodInfo.MethodType(this.UndoConvertContourValues), aConversionFactorA, aConversionFactorB, aSortedList);

			Block.ConvertContourValues(aConversionFactorA, aConversionFactorB, aContourIndexList);
		}
		private void UndoConvertContourValues(params object[] args)
		{
			double aConversionFactorA = (double)args[0];
			double aConversionFactorB = (double)args[1];
			SortedList<int, double> aSortedList = (SortedList<int, double>)args[2];
			List<int> aIndexList = new List<int>(aSortedList.Keys);

			this.PushRedo(new MethodInfo.MethodType(this.RedoConvertContourValues), aConversionFactorA, aConversionFactorB, aIndexList);

			Block.UndoConvertContourValues(aSortedList);
		}
		//輪郭線上の直線部の点を間引きます。（省略可能）
		public void DecimatePointsOnLines(double aDecimateAngle, double aDecimateLength, List<int> aContourIndexList)
		{
			this.Do(new MethodInfo.MethodType(RedoDecimatePointsOnLines), aDecimateAngle, aDecimateLength, aContourIndexList);
		}
		private void RedoDecimatePointsOnLines(params object[] args)
		{
			double aDecimateAngle = (double)args[0];
			double aDecimateLength = (double)args[1];
			List<int> aContourIndexList = (List<int>)args[2];
			SortedList<int, PointDCollection> aContourPointsList = new SortedList<int, PointDCollection>();
			for(int i=0; i<aContourIndexList.Count; i++) {
				int w = aContourIndexList[i];
				// A new PointDCollection is built from each contour's points before thinning, and
				// the undo hands these collections back to the block.
				aContourPointsList.Add(w, new PointDCollection(Block.Contours[w].Points));
			}

			this.PushUndo(new MethodInfo.MethodType(this.UndoDecimatePointsOnLines), 
				aDecimateAngle, aDecimateLength, aContourPointsList);

			Block.DecimatePointsOnLines(aDecimateAngle, aDecimateLength, aContourIndexList);
		}
		private void UndoDecimatePointsOnLines(params object[] args)
		{
			double aDecimateAngle = (double)args[0];
			double aDecimateLength = (double)args[1];
			SortedList<int, PointDCollection> aContourPointsList = (SortedList<int, PointDCollection>)args[2];
			List<int> aContourIndexList = new List<int>(aContourPointsList.Keys);

			this.PushRedo(new MethodInfo.MethodType(this.RedoDecimatePointsOnLines), 
				aDecimateAngle, aDecimateLength, aContourIndexList);

			Block.UndoDecimatePointsOnLines(aContourPointsList);
		}
		//指定された輪郭線の拡大を行います（回転する際の代替メソッド）（Undoをサポートします）
		public void ZoomContours(List<int> aContourIndexList, double aXFactor, double aYFactor)
		{
			this.Do(new MethodInfo.MethodType(RedoZoomContours), aContourIndexList, aXFactor, aYFactor);
		}
		private void RedoZoomContours(params object[] args)
		{
			List<int> aContourIndexList = (List<int>)args[0];
			double aXFactor = (double)args[1];
			double aYFactor = (double)args[2];

			// Only the factors are stored, and the undo passes the same factors to
			// Block.UndoZoomContours.
			this.PushUndo(new MethodInfo.MethodType(this.UndoZoomContours), aContourIndexList, aXFactor, aYFactor);

			Block.ZoomContours(aContourIndexList, aXFactor, aYFactor);
		}
		private void UndoZoomContours(params object[] args)
		{
			List<int> aContourIndexList = (List<int>)args[0];
			double aXFactor = (double)args[1];
			double aYFactor = (double)args[2];

			this.PushRedo(new MethodInfo.MethodType(this.RedoZoomContours), aContourIndexList, aXFactor, aYFactor);

			Block.UndoZoomContours(aContourIndexList, aXFactor, aYFactor);
		}
		//指定された輪郭線を移動します。（Undoをサポートします）
		public void MoveContour(int aContourIndex, PointD aOffset)
		{
			this.Do(new MethodInfo.MethodType(RedoMoveContours), new List<int>{aContourIndex}, aOffset);
		}
		//指定された輪郭線を移動します。（Undoをサポートします）
		public void MoveContours(List<int> aContourIndexList, PointD aOffset)
		{
			this.Do(new MethodInfo.MethodType(RedoMoveContours), aContourIndexList, aOffset);
		}
		private void RedoMoveContours(params object[] args)
		{
			List<int> aContourIndexList = (List<int>)args[0];
			PointD aOffset = (PointD)args[1];

			// Only the offset is stored, and the undo passes it back unchanged to
			// Block.UndoMoveContours.
			this.PushUndo(new MethodInfo.MethodType(this.UndoMoveContours), aContourIndexList, aOffset);

			Block.MoveContours(aContourIndexList, aOffset);
		}
		private void UndoMoveContours(params object[] args)
		{
			List<int> aContourIndexList = (List<int>)args[0];
			PointD aOffset = (PointD)args[1];

			this.PushRedo(new MethodInfo.MethodType(this.RedoMoveContours), aContourIndexList, aOffset);

			Block.UndoMoveContours(aContourIndexList, aOffset);
		}


		//指定された輪郭線を移動します。（Undoをサポートします）
		public void MoveContour2(int aContourIndex, PointD aOffset)
		{
			// These variants move contours in the same way as MoveContours and also log each move
			// to EGWAVEJob.
			this.Do(new MethodInfo.MethodType(RedoMoveContours2), new List<int> { aContourIndex }, aOffset);
		}
		//指定された輪郭線を移動します。（Undoをサポートします）
		public void MoveContours2(List<int> aContourIndexList, PointD aOffset)
		{
			this.Do(new MethodInfo.MethodType(RedoMoveContours2), aContourIndexList, aOffset);
		}
		private void RedoMoveContours2(params object[] args)
		{
			List<int> aContourIndexList = (List<int>)args[0];
			PointD aOffset = (PointD)args[1];

			// Logs the tag followed by offset X and Y; the contour list is not written. The call
			// is skipped when EGWAVEJob is null.
			EGWAVEJob?.Add(string.Format("RedoMoveContours,{0},{1}", aOffset.X, aOffset.Y));

			this.PushUndo(new MethodInfo.MethodType(this.UndoMoveContours2), aContourIndexList, aOffset);

			Block.MoveContours(aContourIndexList, aOffset);
		}
		private void UndoMoveContours2(params object[] args)
		{
			List<int> aContourIndexList = (List<int>)args[0];
			PointD aOffset = (PointD)args[1];

			// Removes the last pending line, matching the one this move's redo added when undos
			// run in reverse order. Nothing is removed when the list is null or empty.
			if (EGWAVEJob?.Count > 0)
				EGWAVEJob.RemoveAt(EGWAVEJob.Count - 1);

			this.PushRedo(new MethodInfo.MethodType(this.RedoMoveContours2), aContourIndexList, aOffset);

			Block.UndoMoveContours(aContourIndexList, aOffset);
		}






		//指定された輪郭線を移動、回転、ズームします（Undoをサポートします）
		public void AdjustContour(int aContourIndex, PointD aCenterPointL, PointD aOffset, double aRotateAngle, double aZoom)
		{
			// The single index is wrapped in a list, so both forms share RedoAdjustContours and
			// UndoAdjustContours.
			this.Do(new MethodInfo.MethodType(RedoAdjustContours), new List<int>{aContourIndex}, aCenterPointL, aOffset, aRotateAngle, aZoom);
		}
		//指定された輪郭線を移動、回転、ズームします（Undoをサポートします）
		public void AdjustContours(List<int> aContourIndexList, PointD aCenterPointL, PointD aOffset, double aRotateAngle, double aZoom)
		{
			this.Do(new MethodInfo.MethodType(RedoAdjustContours), aContourIndexList, aCenterPointL, aOffset, aRotateAngle, aZoom);
		}
		public void RedoAdjustContours(params object[] args)
		{
			List<int> aContourIndexList = (List<int>)args[0];
			PointD aCenterPointL = (PointD)args[1];
			PointD aOffset = (PointD)args[2];
			double aRotateAngle = (double)args[3];
			double aXYZoom = (double)args[4];
			SortedList<int, Contour> aSortedList = new SortedList<int, Contour>();
			for(int i=0; i<aContourIndexList.Count; i++) {
				int w = aContourIndexList[i];
				// Clones every target contour before the combined move, rotate and zoom. The undo
				// hands these clones to Block.UndoAdjustContours, which receives no transform
				// parameters.
				aSortedList.Add(w, (Contour)Block.Contours[w].Clone());
			}

			this.PushUndo(new MethodInfo.MethodType(this.UndoAdjustContours), aSortedList, aCenterPointL, aOffset, aRotateAngle, aXYZoom);

			Block.AdjustContours(aContourIndexList, aCenterPointL, aOffset, aRotateAngle, aXYZoom);
		}
		public void UndoAdjustContours(params object[] args)
		{
			SortedList<int, Contour> aSortedList = (SortedList<int, Contour>)args[0];
			PointD aCenterPointL = (PointD)args[1];
			PointD aOffset = (PointD)args[2];
			double aRotateAngle = (double)args[3];
			double aXYZoom = (double)args[4];
			// The redo list comes from the keys in ascending order, and it carries the original
			// centre, offset, angle and zoom.
			List<int> aContourIndexList = new List<int>(aSortedList.Keys);

			this.PushRedo(new MethodInfo.MethodType(this.RedoAdjustContours), aContourIndexList, aCenterPointL, aOffset, aRotateAngle, aXYZoom);

			Block.UndoAdjustContours(aSortedList);
		}
		//指定地点を中心に全輪郭線を移動します（Undoをサポートします）
		public void AdjustAllContours(PointD aCenterPointL, PointD aOffset, double aRotateAngle, double aZoom)
		{
			this.Do(new MethodInfo.MethodType(RedoAdjustAllContours), aCenterPointL, aOffset, aRotateAngle, aZoom);
		}
		public void RedoAdjustAllContours(params object[] args)
		{
			PointD aCenterPointL = (PointD)args[0];
			PointD aOffset = (PointD)args[1];
			double aRotateAngle = (double)args[2];
			double aXYZoom = (double)args[3];

			// Unlike AdjustContours, no contour state is saved. The undo passes the same centre,
			// offset, angle and zoom to Block.UndoAdjustAllContours.
			this.PushUndo(new MethodInfo.MethodType(this.UndoAdjustAllContours), aCenterPointL, aOffset, aRotateAngle, aXYZoom);

			Block.AdjustAllContours(aCenterPointL, aOffset, aRotateAngle, aXYZoom);
		}
		public void UndoAdjustAllContours(params object[] args)
		{
			PointD aCenterPointL = (PointD)args[0];
			PointD aOffset = (PointD)args[1];
			double aRotateAngle = (double)args[2];
			double aXYZoom = (double)args[3];

			this.PushRedo(new MethodInfo.MethodType(this.RedoAdjustAllContours), aCenterPointL, aOffset, aRotateAngle, aXYZoom);

			Block.UndoAdjustAllContours(aCenterPointL, aOffset, aRotateAngle, aXYZoom);
		}
	}
	#endregion
}
