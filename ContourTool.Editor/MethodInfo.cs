using System;

namespace ContourTool.Editor
{
	/// <summary>
	/// 記録したメソッド呼び出し（メソッドと引数）
	/// </summary>
	[Serializable()]
	public class MethodInfo
	{
		/// <summary>
		/// 記録するメソッドの型
		/// </summary>
		public delegate void MethodType(params object[] args);

		//[コンストラクタ]
		public MethodInfo(MethodType method, object[] args)
		{
			Method = method;
			Args = args;
		}

		/// <summary>
		/// メソッド
		/// </summary>
		public MethodType Method { get; private set; }

		/// <summary>
		/// 引数
		/// </summary>
		public object[] Args { get; private set; }

		/// <summary>
		/// 記録した引数でメソッドを呼び出します
		/// </summary>
		public void Invoke()
		{
			Method(Args);
		}
	}
}
