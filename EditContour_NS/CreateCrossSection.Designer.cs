namespace EditContour_NS {
    partial class CreateCrossSection {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateCrossSection));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.aPointDataGridView = new System.Windows.Forms.DataGridView();
            this.xDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.yDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.aMyDataSet = new MyDataSet();
            this.aEditAddCrossPointButton = new System.Windows.Forms.Button();
            this.aEditDeleteCrossPointButton = new System.Windows.Forms.Button();
            this.aEditRedoButton = new System.Windows.Forms.Button();
            this.aEditUndoButton = new System.Windows.Forms.Button();
            this.aFileSaveAsButton = new System.Windows.Forms.Button();
            this.aYScaleTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.aGraphPictureBox = new System.Windows.Forms.PictureBox();
            this.aFileOpenButton = new System.Windows.Forms.Button();
            this.aMainMenu = new System.Windows.Forms.MenuStrip();
            this.aFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aFileOpenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.aFileSaveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.aFileExitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aEditMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aEditUndoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aEditRedoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.aEditAddCrossPointMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aEditDeleteCrossPointMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.aSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.aFileExitButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.aPointDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.aMyDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.aGraphPictureBox)).BeginInit();
            this.aMainMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // aPointDataGridView
            // 
            resources.ApplyResources(this.aPointDataGridView, "aPointDataGridView");
            this.aPointDataGridView.AllowUserToAddRows = false;
            this.aPointDataGridView.AllowUserToDeleteRows = false;
            this.aPointDataGridView.AutoGenerateColumns = false;
            this.aPointDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.aPointDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.aPointDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.aPointDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.xDataGridViewTextBoxColumn,
            this.yDataGridViewTextBoxColumn});
            this.aPointDataGridView.DataMember = "PointDataTable";
            this.aPointDataGridView.DataSource = this.aMyDataSet;
            this.aPointDataGridView.MultiSelect = false;
            this.aPointDataGridView.Name = "aPointDataGridView";
            this.aPointDataGridView.RowTemplate.Height = 21;
            this.aPointDataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.aPointDataGridView_CellEndEdit);
            this.aPointDataGridView.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.aPointDataGridView_RowEnter);
            this.aPointDataGridView.RowLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.aPointDataGridView_RowLeave);
            // 
            // xDataGridViewTextBoxColumn
            // 
            this.xDataGridViewTextBoxColumn.DataPropertyName = "X";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.Format = "F2";
            dataGridViewCellStyle2.NullValue = null;
            this.xDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.xDataGridViewTextBoxColumn, "xDataGridViewTextBoxColumn");
            this.xDataGridViewTextBoxColumn.Name = "xDataGridViewTextBoxColumn";
            this.xDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // yDataGridViewTextBoxColumn
            // 
            this.yDataGridViewTextBoxColumn.DataPropertyName = "Y";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.Format = "F2";
            dataGridViewCellStyle3.NullValue = null;
            this.yDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.yDataGridViewTextBoxColumn, "yDataGridViewTextBoxColumn");
            this.yDataGridViewTextBoxColumn.Name = "yDataGridViewTextBoxColumn";
            this.yDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // aMyDataSet
            // 
            this.aMyDataSet.DataSetName = "MyDataSet";
            this.aMyDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // aEditAddCrossPointButton
            // 
            resources.ApplyResources(this.aEditAddCrossPointButton, "aEditAddCrossPointButton");
            this.aEditAddCrossPointButton.Name = "aEditAddCrossPointButton";
            this.aEditAddCrossPointButton.UseVisualStyleBackColor = true;
            this.aEditAddCrossPointButton.Click += new System.EventHandler(this.aEditAddCrossPointButton_Click);
            // 
            // aEditDeleteCrossPointButton
            // 
            resources.ApplyResources(this.aEditDeleteCrossPointButton, "aEditDeleteCrossPointButton");
            this.aEditDeleteCrossPointButton.Name = "aEditDeleteCrossPointButton";
            this.aEditDeleteCrossPointButton.UseVisualStyleBackColor = true;
            this.aEditDeleteCrossPointButton.Click += new System.EventHandler(this.aEditDeleteCrossPointButton_Click);
            // 
            // aEditRedoButton
            // 
            resources.ApplyResources(this.aEditRedoButton, "aEditRedoButton");
            this.aEditRedoButton.Name = "aEditRedoButton";
            this.aEditRedoButton.UseVisualStyleBackColor = true;
            this.aEditRedoButton.Click += new System.EventHandler(this.aEditRedoButton_Click);
            // 
            // aEditUndoButton
            // 
            resources.ApplyResources(this.aEditUndoButton, "aEditUndoButton");
            this.aEditUndoButton.Name = "aEditUndoButton";
            this.aEditUndoButton.UseVisualStyleBackColor = true;
            this.aEditUndoButton.Click += new System.EventHandler(this.aEditUndoButton_Click);
            // 
            // aFileSaveAsButton
            // 
            resources.ApplyResources(this.aFileSaveAsButton, "aFileSaveAsButton");
            this.aFileSaveAsButton.Name = "aFileSaveAsButton";
            this.aFileSaveAsButton.UseVisualStyleBackColor = true;
            this.aFileSaveAsButton.Click += new System.EventHandler(this.aFileSaveAsButton_Click);
            // 
            // aYScaleTextBox
            // 
            resources.ApplyResources(this.aYScaleTextBox, "aYScaleTextBox");
            this.aYScaleTextBox.Name = "aYScaleTextBox";
            this.aYScaleTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.aYScaleTextBox_KeyDown);
            this.aYScaleTextBox.Leave += new System.EventHandler(this.aYScaleTextBox_Leave);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // aGraphPictureBox
            // 
            resources.ApplyResources(this.aGraphPictureBox, "aGraphPictureBox");
            this.aGraphPictureBox.BackColor = System.Drawing.Color.White;
            this.aGraphPictureBox.Name = "aGraphPictureBox";
            this.aGraphPictureBox.TabStop = false;
            // 
            // aFileOpenButton
            // 
            resources.ApplyResources(this.aFileOpenButton, "aFileOpenButton");
            this.aFileOpenButton.Name = "aFileOpenButton";
            this.aFileOpenButton.UseVisualStyleBackColor = true;
            this.aFileOpenButton.Click += new System.EventHandler(this.aFileOpenButton_Click);
            // 
            // aMainMenu
            // 
            resources.ApplyResources(this.aMainMenu, "aMainMenu");
            this.aMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aFileMenuItem,
            this.aEditMenuItem});
            this.aMainMenu.Name = "aMainMenu";
            // 
            // aFileMenuItem
            // 
            resources.ApplyResources(this.aFileMenuItem, "aFileMenuItem");
            this.aFileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aFileOpenMenuItem,
            this.toolStripSeparator1,
            this.aFileSaveAsMenuItem,
            this.toolStripSeparator2,
            this.aFileExitMenuItem});
            this.aFileMenuItem.Name = "aFileMenuItem";
            // 
            // aFileOpenMenuItem
            // 
            resources.ApplyResources(this.aFileOpenMenuItem, "aFileOpenMenuItem");
            this.aFileOpenMenuItem.Name = "aFileOpenMenuItem";
            this.aFileOpenMenuItem.Click += new System.EventHandler(this.aFileOpenButton_Click);
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // aFileSaveAsMenuItem
            // 
            resources.ApplyResources(this.aFileSaveAsMenuItem, "aFileSaveAsMenuItem");
            this.aFileSaveAsMenuItem.Name = "aFileSaveAsMenuItem";
            this.aFileSaveAsMenuItem.Click += new System.EventHandler(this.aFileSaveAsButton_Click);
            // 
            // toolStripSeparator2
            // 
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // aFileExitMenuItem
            // 
            resources.ApplyResources(this.aFileExitMenuItem, "aFileExitMenuItem");
            this.aFileExitMenuItem.Name = "aFileExitMenuItem";
            this.aFileExitMenuItem.Click += new System.EventHandler(this.aFileExitButton_Click);
            // 
            // aEditMenuItem
            // 
            resources.ApplyResources(this.aEditMenuItem, "aEditMenuItem");
            this.aEditMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aEditUndoMenuItem,
            this.aEditRedoMenuItem,
            this.toolStripSeparator3,
            this.aEditAddCrossPointMenuItem,
            this.aEditDeleteCrossPointMenuItem});
            this.aEditMenuItem.Name = "aEditMenuItem";
            // 
            // aEditUndoMenuItem
            // 
            resources.ApplyResources(this.aEditUndoMenuItem, "aEditUndoMenuItem");
            this.aEditUndoMenuItem.Name = "aEditUndoMenuItem";
            this.aEditUndoMenuItem.Click += new System.EventHandler(this.aEditUndoButton_Click);
            // 
            // aEditRedoMenuItem
            // 
            resources.ApplyResources(this.aEditRedoMenuItem, "aEditRedoMenuItem");
            this.aEditRedoMenuItem.Name = "aEditRedoMenuItem";
            this.aEditRedoMenuItem.Click += new System.EventHandler(this.aEditRedoButton_Click);
            // 
            // toolStripSeparator3
            // 
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // aEditAddCrossPointMenuItem
            // 
            resources.ApplyResources(this.aEditAddCrossPointMenuItem, "aEditAddCrossPointMenuItem");
            this.aEditAddCrossPointMenuItem.Name = "aEditAddCrossPointMenuItem";
            this.aEditAddCrossPointMenuItem.Click += new System.EventHandler(this.aEditAddCrossPointButton_Click);
            // 
            // aEditDeleteCrossPointMenuItem
            // 
            resources.ApplyResources(this.aEditDeleteCrossPointMenuItem, "aEditDeleteCrossPointMenuItem");
            this.aEditDeleteCrossPointMenuItem.Name = "aEditDeleteCrossPointMenuItem";
            this.aEditDeleteCrossPointMenuItem.Click += new System.EventHandler(this.aEditDeleteCrossPointButton_Click);
            // 
            // aOpenFileDialog
            // 
            resources.ApplyResources(this.aOpenFileDialog, "aOpenFileDialog");
            this.aOpenFileDialog.RestoreDirectory = true;
            // 
            // aSaveFileDialog
            // 
            resources.ApplyResources(this.aSaveFileDialog, "aSaveFileDialog");
            this.aSaveFileDialog.RestoreDirectory = true;
            // 
            // aFileExitButton
            // 
            resources.ApplyResources(this.aFileExitButton, "aFileExitButton");
            this.aFileExitButton.Name = "aFileExitButton";
            this.aFileExitButton.UseVisualStyleBackColor = true;
            this.aFileExitButton.Click += new System.EventHandler(this.aFileExitButton_Click);
            // 
            // CreateCrossSection
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.aFileExitButton);
            this.Controls.Add(this.aFileOpenButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.aYScaleTextBox);
            this.Controls.Add(this.aFileSaveAsButton);
            this.Controls.Add(this.aEditRedoButton);
            this.Controls.Add(this.aEditUndoButton);
            this.Controls.Add(this.aEditDeleteCrossPointButton);
            this.Controls.Add(this.aEditAddCrossPointButton);
            this.Controls.Add(this.aGraphPictureBox);
            this.Controls.Add(this.aPointDataGridView);
            this.Controls.Add(this.aMainMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MainMenuStrip = this.aMainMenu;
            this.MaximizeBox = false;
            this.Name = "CreateCrossSection";
            this.Load += new System.EventHandler(this.CreateCrossSection_Load);
            ((System.ComponentModel.ISupportInitialize)(this.aPointDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.aMyDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.aGraphPictureBox)).EndInit();
            this.aMainMenu.ResumeLayout(false);
            this.aMainMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.DataGridView aPointDataGridView;
        private System.Windows.Forms.PictureBox aGraphPictureBox;
        private System.Windows.Forms.Button aEditAddCrossPointButton;
        private System.Windows.Forms.Button aEditDeleteCrossPointButton;
        private System.Windows.Forms.Button aEditRedoButton;
        private System.Windows.Forms.Button aEditUndoButton;
        private System.Windows.Forms.Button aFileSaveAsButton;
        private System.Windows.Forms.TextBox aYScaleTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button aFileOpenButton;
        private System.Windows.Forms.MenuStrip aMainMenu;
        private System.Windows.Forms.OpenFileDialog aOpenFileDialog;
        private System.Windows.Forms.ToolStripMenuItem aFileMenuItem;
        private System.Windows.Forms.SaveFileDialog aSaveFileDialog;
        private System.Windows.Forms.ToolStripMenuItem aFileOpenMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem aFileSaveAsMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem aFileExitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aEditMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aEditUndoMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aEditRedoMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem aEditAddCrossPointMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aEditDeleteCrossPointMenuItem;
        private System.Windows.Forms.Button aFileExitButton;
        private MyDataSet aMyDataSet;
        private System.Windows.Forms.DataGridViewTextBoxColumn xDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn yDataGridViewTextBoxColumn;
    }
}
