/*
 * Keeps two stacks of recorded calls, one for undo and one for redo. Each operation records its
 * own inverse: Do runs a method that calls PushUndo, and an undo entry calls PushRedo when it is
 * invoked, so entries move back and forth between the stacks. CanUndoChange and CanRedoChange are
 * raised when a stack changes, and their handlers are not serialized with the manager.
 */
using System;
using System.Collections.Generic;

namespace ContourTool.Editor
{
	/// <summary>
	/// 元に戻す／やり直しの記録を管理するクラス
	/// </summary>
	[Serializable()]
	public class UndoManager
	{
		private Stack<MethodInfo> UndoStack = new Stack<MethodInfo>();
		private Stack<MethodInfo> RedoStack = new Stack<MethodInfo>();

		/// <summary>
		/// 元に戻せる状況が変わった
		/// </summary>
		[field: NonSerialized]
		public event EventHandler CanUndoChange;

		/// <summary>
		/// やり直せる状況が変わった
		/// </summary>
		[field: NonSerialized]
		public event EventHandler CanRedoChange;

		/// <summary>
		/// 元に戻せるかどうか
		/// </summary>
		public bool CanUndo
		{
			get { return UndoStack.Count > 0; }
		}

		/// <summary>
		/// やり直せるかどうか
		/// </summary>
		public bool CanRedo
		{
			get { return RedoStack.Count > 0; }
		}

		/// <summary>
		/// 操作を実行します（メソッドは自身の取消をPushUndoで記録します）。やり直しの記録は消えます
		/// </summary>
		public void Do(MethodInfo.MethodType method, params object[] args)
		{
			// The redo history is cleared only after the method has run, so a new edit ends the
			// redo chain. Any PushUndo made inside the method has already raised CanUndoChange.
			method(args);
			if (RedoStack.Count > 0)
			{
				RedoStack.Clear();
				CanRedoChange?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// 元に戻す操作を記録します
		/// </summary>
		public void PushUndo(MethodInfo.MethodType method, params object[] args)
		{
			UndoStack.Push(new MethodInfo(method, args));
			CanUndoChange?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// やり直す操作を記録します
		/// </summary>
		public void PushRedo(MethodInfo.MethodType method, params object[] args)
		{
			RedoStack.Push(new MethodInfo(method, args));
			CanRedoChange?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// 最後の操作を元に戻します（Undo*メソッドはやり直しをPushRedoで記録します）
		/// </summary>
		public void Undo()
		{
			if (UndoStack.Count == 0) return;
			// The entry is popped before Invoke, so a PushRedo made by the invoked method lands on
			// the redo stack and not back on the undo stack.
			UndoStack.Pop().Invoke();
			CanUndoChange?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// 最後に元に戻した操作をやり直します（Redo*メソッドは元に戻す操作を再びPushUndoで記録します）
		/// </summary>
		public void Redo()
		{
			if (RedoStack.Count == 0) return;
			// Likewise, the popped redo entry's PushUndo goes onto the undo stack while the redo
			// stack shrinks.
			RedoStack.Pop().Invoke();
			CanRedoChange?.Invoke(this, EventArgs.Empty);
		}
	}
}
