/*
 * Edits where and how many cross-point rows to insert: the caller sets Position and AddRowCount
 * before showing the dialog, Load copies them into the controls, and OK writes them back, closing
 * with DialogResult.OK only for a positive integer count.
 */
using System;
using System.Windows.Forms;

namespace EditContour_NS
{
	public partial class AddCrossPoint : Form
	{
		#region リソース
		private System.Resources.ResourceManager Resource =>EditContour.Resource ;
#endregion

		/// <summary>
		/// 0 means above; any other value selects below on load, and OK stores 0 or 1.
		/// </summary>
		public int Position { get; set; }
		public int AddRowCount { get; set; } = 1;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AddCrossPoint()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 画面初期化
		/// </summary>
		private void AddCrossPoint_Load( object sender , EventArgs e )
		{
			// 追加位置
			this.aAddRowAboveRadioButton.Checked = ( this.Position == 0 );
			this.aAddRowBelowRadioButton.Checked = ( this.Position != 0 );
			// 追加行数
			this.aRowCountTextBox.Text = this.AddRowCount.ToString();
		}

		/// <summary>
		/// OKボタンクリック
		/// </summary>
		private void aOKButton_Click( object sender , EventArgs e )
		{
			// 追加位置
			this.Position = this.aAddRowAboveRadioButton.Checked ? 0 : 1;

			// 追加行数
			var count = 0;
			if( int.TryParse( this.aRowCountTextBox.Text.Trim() , out count ) )
			{
				// Zero and negatives are rejected; AddRowCount keeps its earlier value and the
				// dialog stays open.
				if( 0 < count )
				{
					this.AddRowCount = count;
					this.DialogResult = DialogResult.OK;
				}
				else
				{
					MessageBox.Show( this.Resource.GetString( "追加行数を指定範囲で入力してください" ) , this.Text , MessageBoxButtons.OK , MessageBoxIcon.Warning );
				}
			}
			else
			{
				MessageBox.Show( this.Resource.GetString( "追加行数には整数を入力してください" ) , this.Text , MessageBoxButtons.OK , MessageBoxIcon.Warning );
			}
		}
	}
}
