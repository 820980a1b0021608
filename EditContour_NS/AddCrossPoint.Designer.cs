namespace EditContour_NS
{
	partial class AddCrossPoint
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナーで生成されたコード

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( AddCrossPoint ) );
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.aAddRowBelowRadioButton = new System.Windows.Forms.RadioButton();
			this.aAddRowAboveRadioButton = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.aRowCountTextBox = new System.Windows.Forms.TextBox();
			this.aOKButton = new System.Windows.Forms.Button();
			this.aCancelButton = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add( this.aAddRowBelowRadioButton );
			this.groupBox1.Controls.Add( this.aAddRowAboveRadioButton );
			resources.ApplyResources( this.groupBox1 , "groupBox1" );
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// aAddRowBelowRadioButton
			// 
			resources.ApplyResources( this.aAddRowBelowRadioButton , "aAddRowBelowRadioButton" );
			this.aAddRowBelowRadioButton.Name = "aAddRowBelowRadioButton";
			this.aAddRowBelowRadioButton.UseVisualStyleBackColor = true;
			// 
			// aAddRowAboveRadioButton
			// 
			resources.ApplyResources( this.aAddRowAboveRadioButton , "aAddRowAboveRadioButton" );
			this.aAddRowAboveRadioButton.Checked = true;
			this.aAddRowAboveRadioButton.Name = "aAddRowAboveRadioButton";
			this.aAddRowAboveRadioButton.TabStop = true;
			this.aAddRowAboveRadioButton.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			resources.ApplyResources( this.label1 , "label1" );
			this.label1.Name = "label1";
			// 
			// aRowCountTextBox
			// 
			resources.ApplyResources( this.aRowCountTextBox , "aRowCountTextBox" );
			this.aRowCountTextBox.Name = "aRowCountTextBox";
			// 
			// aOKButton
			// 
			resources.ApplyResources( this.aOKButton , "aOKButton" );
			this.aOKButton.Name = "aOKButton";
			this.aOKButton.UseVisualStyleBackColor = true;
			this.aOKButton.Click += new System.EventHandler( this.aOKButton_Click );
			// 
			// aCancelButton
			// 
			this.aCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources( this.aCancelButton , "aCancelButton" );
			this.aCancelButton.Name = "aCancelButton";
			this.aCancelButton.UseVisualStyleBackColor = true;
			// 
			// AddCrossPoint
			// 
			resources.ApplyResources( this , "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.aCancelButton );
			this.Controls.Add( this.aOKButton );
			this.Controls.Add( this.aRowCountTextBox );
			this.Controls.Add( this.label1 );
			this.Controls.Add( this.groupBox1 );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "AddCrossPoint";
			this.Load += new System.EventHandler( this.AddCrossPoint_Load );
			this.groupBox1.ResumeLayout( false );
			this.groupBox1.PerformLayout();
			this.ResumeLayout( false );
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton aAddRowBelowRadioButton;
		private System.Windows.Forms.RadioButton aAddRowAboveRadioButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox aRowCountTextBox;
		private System.Windows.Forms.Button aOKButton;
		private System.Windows.Forms.Button aCancelButton;
	}
}
