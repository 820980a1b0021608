/*
 * Keeps a list of X/Y points in Points, mirrors it into a bound data table for the grid, and draws
 * it as a line graph in a bitmap. Every change to Points goes between myEditor.DoBegin and DoEnd,
 * and is then followed by RebuildGrid, which refills the table and calls RedrawGraph. RedrawGraph
 * calls SetScale, paints the line and points, and then calls UpdateGraph to mark the rows last
 * left and entered. Load must run before any handler, because it creates myEditor over the same
 * Points collection and sets the first Y exaggeration. Files are read and written as lines of
 * "x,y".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using ContourTool.Data;
using ContourTool.Editor;
namespace EditContour_NS {
    /// <summary>
    /// 断面図編集
    /// </summary>
    public partial class CreateCrossSection : Form {

        /// <summary>
        /// リソースマネージャを取得
        /// </summary>
        private System.Resources.ResourceManager Resource { get { return EditContour.Resource; } }

        /// <summary>
        /// テキストエンコーディング
        /// </summary>
        private readonly System.Text.Encoding Encoding = System.Text.Encoding.GetEncoding("Shift_JIS");
        
        /// <summary>
        /// 点のリストを格納
        /// </summary>
        public PointDCollection Points { get; set; } = new PointDCollection(0);
        
        /// <summary>
        /// グラフ描画用
        /// </summary>
        Point[] DrawPoints;
        
        /// <summary>
        /// 編集
        /// </summary>
        private PointDEditor myEditor;
        
        /// <summary>
        /// 外形線追加ダイアログ
        /// </summary>
        AddCrossPoint AddCrossPointForm = new AddCrossPoint();
        
        /// <summary>
        /// XMin
        /// </summary>
        double XMin;

        /// <summary>
        /// XMax
        /// </summary>
        double XMax;
        
        /// <summary>
        /// YMin
        /// </summary>
        double YMin;
        
        /// <summary>
        /// YMax
        /// </summary>
        double YMax;
        
        /// <summary>
        /// X倍率
        /// </summary>
        double XScale = 1;
        
        /// <summary>
        /// Y倍率
        /// </summary>
        double YScale = 1;
        
        /// <summary>
        /// Y倍率
        /// </summary>
        double YRatio = 1;
        
        /// <summary>
        /// 現在行
        /// </summary>
        int[] CurrentRows = new int[2];
        
        /// <summary>
        /// グラフ余白
        /// </summary>
        const int GraphMarginPixels = 10;

        /// <summary>
        /// ポイントの大きさ
        /// </summary>
        const int PointCircleRPixels = 3;
        
        /// <summary>
        /// ポイント色リスト
        /// </summary>
        System.Drawing.Brush[] PointFillBrushes = new System.Drawing.Brush[] {
            System.Drawing.Brushes.Black,
            System.Drawing.Brushes.Magenta
        };

        /// <summary>
        /// データテーブル取得
        /// </summary>
        private System.Data.DataTable PointDatatable { get { return this.aMyDataSet.PointDataTable; } }
        

        /// <summary>
        /// 高さに収まるY倍率（1 以上は整数に切り捨て、1 未満は切り捨てると 0 になるのでそのまま）
        /// </summary>
        private double FittedYRatio { get { double r = this.YScale / this.XScale; return r < 1 ? r : (int)r; } }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CreateCrossSection() {
            InitializeComponent();
        }
        
        /// <summary>
        /// グラフスケールを設定
        /// </summary>
        void SetScale() {
            
            // MinMax取得
            this.XMin = double.MaxValue;
            this.XMax = double.MinValue;
            this.YMin = double.MaxValue;
            this.YMax = double.MinValue;
            for(int i = 0; i < Points.Count; i++) {
                this.XMin = Math.Min(this.XMin, Points[i].X);
                this.XMax = Math.Max(this.XMax, Points[i].X);
                this.YMin = Math.Min(this.YMin, Points[i].Y);
                this.YMax = Math.Max(this.YMax, Points[i].Y);
            }

            // グラフ倍率（点がないときは範囲が負になるので、幅がないときと同じく 1）
            this.XScale = this.XMax - this.XMin <= 0 ? 1 : (this.aGraphPictureBox.ClientRectangle.Width - GraphMarginPixels * 2) / (XMax - XMin);
            this.YScale = this.YMax - this.YMin <= 0 ? 1 : (this.aGraphPictureBox.ClientRectangle.Height - GraphMarginPixels * 2) / (YMax - YMin);

            // This is the largest whole exaggeration (below 1, the exact one) that still fits the
            // Y range into the height.
            // Example: height 220, Y from 10 to 30 and XScale 4 give YScale 200/20 = 10, and 10/4
            // = 2.5 truncates to 2. YRatio is only ever lowered here, never raised.
            double newYratio = this.FittedYRatio;
            if(this.YRatio > newYratio) {
                this.YRatio = newYratio;
                this.aYScaleTextBox.Text = string.Format("{0}", this.YRatio);
            }
        }

        /// <summary>
        /// グラフを更新
        /// </summary>
        void UpdateGraph() {
            // No bitmap exists until RedrawGraph has made one.
            if(this.aGraphPictureBox.Image == null) return;

            //グラフに現在行を書き込む
            using (Graphics g = Graphics.FromImage(this.aGraphPictureBox.Image)) {
                // Slot 0 is the row last left and is painted black, the normal point colour, so it
                // clears an earlier highlight. Slot 1 is the entered row and is painted magenta
                // after it, so magenta wins when both are the same row. A value of -1, or a row
                // past the last point (left before a delete or an undo), means there is no row.
                for(int i = 0; i < this.CurrentRows.Length; i++) {
                    int r = this.CurrentRows[i];
                    if(r == -1 || r >= this.DrawPoints.Length) continue;
                    // Draws a 6-pixel circle centred on the drawn point.
                    g.FillEllipse(PointFillBrushes[i], DrawPoints[r].X - PointCircleRPixels, DrawPoints[r].Y - PointCircleRPixels, 2 * PointCircleRPixels, 2 * PointCircleRPixels);

                }
            }
            
            //再描画
            this.aGraphPictureBox.Refresh();
        }

        /// <summary>
        /// グラフを再描画
        /// </summary>
        void RedrawGraph() {
            // SetScale may lower YRatio, so it must run before YRatio is used below.
            SetScale();

            //上下は倍率をかける
            // YScale is overwritten here, so vertical pixels per unit become the horizontal scale
            // times the exaggeration. Example: XScale 4 and YRatio 2 give 8 pixels per Y unit.
            YScale = XScale * this.YRatio;

            //イメージを捨てる
            if(this.aGraphPictureBox.Image != null) {
                // The image is detached before it is disposed, so the PictureBox never holds a
                // disposed image.
                var image = aGraphPictureBox.Image;
                this.aGraphPictureBox.Image = null;
                image.Dispose();
            }
            
            //グラフ全体の大きさ
            Rectangle rect = this.aGraphPictureBox.ClientRectangle;
            
            //グラフイメージ作成（Mono の PictureBox は 24bpp の画像を表示しないため 32bpp）
            Bitmap bmp = new System.Drawing.Bitmap(rect.Width, rect.Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            using (Graphics g = Graphics.FromImage(bmp)) {
                g.FillRectangle(Brushes.White, rect);

                //外形線作成
                Pen pen = Pens.Black;
                this.DrawPoints = new Point[Points.Count];
                for(int i = 0; i < Points.Count; i++) {
                    // The centre of the data range maps to the centre of the box, and Y is
                    // subtracted below because screen Y grows downward. Example: width 420, X from
                    // 0 to 100 and scale 4 place X=100 at 210 + (100-50)*4 = 410, which leaves the
                    // 10-pixel margin.
                    double x = (Points[i].X - (XMin + XMax) / 2) * XScale;
                    double y = (Points[i].Y - (YMin + YMax) / 2) * YScale;
                    this.DrawPoints[i].X = (int)(Math.Round(rect.Width / 2 + x));
                    this.DrawPoints[i].Y = (int)(Math.Round(rect.Height / 2 - y));
                }
                //線は2点以上のときに引く
                if(this.DrawPoints.Length >= 2) g.DrawLines(pen, this.DrawPoints);
                
                //点を描く
                for(int i = 0; i < Points.Count; i++) {
                    // Every point is drawn black here, and UpdateGraph then overlays the highlight
                    // for the current rows.
                    g.FillEllipse(PointFillBrushes[0], this.DrawPoints[i].X - PointCircleRPixels, this.DrawPoints[i].Y - PointCircleRPixels, 2 * PointCircleRPixels, 2 * PointCircleRPixels);
                }
            }
            
            //表示
            this.aGraphPictureBox.Image = bmp;
            UpdateGraph();
        }

        /// <summary>
        /// グリッドを出る
        /// </summary>
        private void aPointDataGridView_RowLeave(object sender, DataGridViewCellEventArgs e) {
            //行の記憶
            CurrentRows[0] = e.RowIndex;
        }

        /// <summary>
        /// グリッドに入る
        /// </summary>
        private void aPointDataGridView_RowEnter(object sender, DataGridViewCellEventArgs e) {
            //行の記憶
            CurrentRows[1] = e.RowIndex;
            //グラフ変更
            UpdateGraph();
        }
        
        /// <summary>
        /// グリッドを再構築
        /// </summary>
        void RebuildGrid() {
            // Clearing the table resets scrolling, so the first visible row is saved here and
            // restored afterwards when that row still exists. It is -1 when no rows are shown.
            int firstDisplayedRowIndex = this.aPointDataGridView.FirstDisplayedScrollingRowIndex;
            this.PointDatatable.Rows.Clear();
            for(var i = 0; i < Points.Count; i++) {
                // One table row is built for each point in order, so a table row index always
                // equals its Points index. The edit, insert and delete handlers rely on this.
                MyDataSet.PointDataTableRow row = this.aMyDataSet.PointDataTable.NewPointDataTableRow();
                row.X = Points[i].X;
                row.Y = Points[i].Y;
                this.PointDatatable.Rows.Add(row);
            }
            if(firstDisplayedRowIndex >= 0 && firstDisplayedRowIndex < this.aPointDataGridView.Rows.Count) this.aPointDataGridView.FirstDisplayedScrollingRowIndex = firstDisplayedRowIndex;
            
            RedrawGraph();
        }
        
        /// <summary>
        /// UNDOできる状況が変わった
        /// </summary>
        private void myEditor_CanUndoChange(object sender, EventArgs e) {
            // The chained assignment gives both the menu item and the button the editor's CanUndo
            // state.
            this.aEditUndoMenuItem.Enabled
                    = this.aEditUndoButton.Enabled
                    = this.myEditor.CanUndo;
        }

        /// <summary>
        /// REDOできる状況が変わった
        /// </summary>
        private void myEditor_CanRedoChange(object sender, EventArgs e) {
            this.aEditRedoMenuItem.Enabled
                    = this.aEditRedoButton.Enabled
                    = this.myEditor.CanRedo;
        }

        /// <summary>
        /// フォームのロード
        /// </summary>
        private void CreateCrossSection_Load(object sender, EventArgs e) {
            
            // The editor gets the same Points collection that the handlers later change between
            // DoBegin and DoEnd, so Points must be set before the form loads.
            this.myEditor = new PointDEditor(this.Points);
            myEditor.CanUndoChange += new System.EventHandler(this.myEditor_CanUndoChange);
            myEditor.CanRedoChange += new System.EventHandler(this.myEditor_CanRedoChange);
            // Both handlers are called once so the buttons and menu items start in the editor's
            // current state.
            myEditor_CanUndoChange(this, EventArgs.Empty);
            myEditor_CanRedoChange(this, EventArgs.Empty);

            SetScale();
            // The start value is the full fitted ratio, not the clamp from SetScale, which only
            // lowers the value from its initial 1.
            this.YRatio = this.FittedYRatio;
            this.aYScaleTextBox.Text = string.Format("{0}", this.YRatio);

            // Fills the table and draws the first graph.
            RebuildGrid();
        }
                
        /// <summary>
        /// Y倍率の変更
        /// </summary>
        void ChangeYScale() {
            double yr;
            // When parsing fails, yr stays 0. So empty, non-numeric, zero or negative input all
            // fall into the reset branch, which puts the fitted ratio back into the box.
            double.TryParse(this.aYScaleTextBox.Text.Trim(), out yr);
            if(yr <= 0) {
                SetScale();
                yr = this.FittedYRatio;
                this.aYScaleTextBox.Text = string.Format("{0}", yr);
            }

            //求められた倍率が想定内であれば再描画
            if(this.YRatio != yr) {
                this.YRatio = yr;
                RedrawGraph();
            }
        }
        
        /// <summary>
        /// Y倍率の変更
        /// </summary>
        private void aYScaleTextBox_KeyDown(object sender, KeyEventArgs e) {
            // Only Return applies the value; other keys edit the text as usual.
            switch(e.KeyCode) {
                case Keys.Return:
                    ChangeYScale();
                    break;
            }
        }
        
        /// <summary>
        /// Y倍率の変更
        /// </summary>
        private void aYScaleTextBox_Leave(object sender, EventArgs e) {
            ChangeYScale();
        }

        /// <summary>
        /// 編集
        /// </summary>
        private void aPointDataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e) {
            // By this point the bound row already holds the typed value. Column 0 is X and column
            // 1 is Y, following the grid's column order. An unchanged value makes no undo step and
            // no rebuild. A changed point is stored back through the indexer between DoBegin and
            // DoEnd.
            // 表の再構築はイベントの後に行う（Mono の DataGridView は CellEndEdit の後も現在のセルを使う）
            int iColumn = e.ColumnIndex;
            int iRow = e.RowIndex;
            MyDataSet.PointDataTableRow row = (MyDataSet.PointDataTableRow)this.PointDatatable.Rows[iRow];
            PointD p = this.Points[iRow];
            switch(iColumn) {
                case 0: {
                        if(p.X != row.X) {
                            p.X = row.X;
                            this.myEditor.DoBegin();
                            this.Points[iRow] = p;
                            this.myEditor.DoEnd();
                            this.BeginInvoke(new Action(RebuildGrid));
                        }
                    }
                    break;
                case 1: {
                        if(p.Y != row.Y) {
                            p.Y = row.Y;
                            this.myEditor.DoBegin();
                            this.Points[iRow] = p;
                            this.myEditor.DoEnd();
                            this.BeginInvoke(new Action(RebuildGrid));
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 外形線を追加
        /// </summary>
        private void aEditAddCrossPointButton_Click(object sender, EventArgs e) {
            // 補間と外挿には2点が要るので、2点未満では何もしない
            if (this.Points.Count < 2) return;
            // Cancelling the count dialog changes nothing.
            if(AddCrossPointForm.ShowDialog() != DialogResult.OK) {
                return;
            }
            // The Y of the current cell address is the selected row, and it equals the Points
            // index.
            Point selectedCellPoint = this.aPointDataGridView.CurrentCellAddress;
            PointD[] basePoints = new PointD[Points.Count];
            // This snapshot keeps the interpolation end points fixed while the inserts below shift
            // the indices of Points.
            this.Points.CopyTo(basePoints, 0);

            for (int i = 0; i < AddCrossPointForm.AddRowCount; i++) {
                // Position 0 inserts before the selected row; any other value inserts after it.
                if (AddCrossPointForm.Position == 0) {
                    // 選択行が先頭行の場合は表示範囲を１行分だけ外挿
                    double xpoint0;
                    double ypoint0;
                    double xpoint1;
                    double ypoint1;
                    double xp;
                    // On the first row there is no previous point, so the span from row 0 to row 1
                    // is moved back by its own length. Example: X values 10 and 20, Y values 100
                    // and 110, and a count of 1 give xp = 10 - 10 + 10/2 = 5 and yp = 95.
                    if (selectedCellPoint.Y <= 0) {
                        xpoint0 = basePoints[selectedCellPoint.Y].X;
                        ypoint0 = basePoints[selectedCellPoint.Y].Y;
                        xpoint1 = basePoints[selectedCellPoint.Y + 1].X;
                        ypoint1 = basePoints[selectedCellPoint.Y + 1].Y;
                        xp = xpoint0 - (xpoint1 - xpoint0) + (xpoint1 - xpoint0) * (i + 1) / (AddCrossPointForm.AddRowCount + 1);
                    } else {
                        xpoint0 = basePoints[selectedCellPoint.Y - 1].X;
                        ypoint0 = basePoints[selectedCellPoint.Y - 1].Y;
                        xpoint1 = basePoints[selectedCellPoint.Y].X;
                        ypoint1 = basePoints[selectedCellPoint.Y].Y;
                        // N new points split the span from the previous row to the selected row
                        // into N+1 equal steps. Example: X values 0 and 30 with a count of 2 give
                        // 10 and 20.
                        xp = xpoint0 + (xpoint1 - xpoint0) * (i + 1) / (AddCrossPointForm.AddRowCount + 1);
                    }
                    // Y is read off the straight line through the two base points at the new X.
                    double yp = (xp - xpoint0) * ((ypoint1 - ypoint0) / (xpoint1 - xpoint0)) + ypoint0;

                    // Inserting at Y+i places each new point after the one before it, and the
                    // selected row moves down one place each time. Each point is its own
                    // DoBegin/DoEnd pair.
                    this.myEditor.DoBegin();
                    // 表の行追加
                    this.Points.Insert(selectedCellPoint.Y + i, new PointD(xp, yp));
                    this.myEditor.DoEnd();
                } else
                {
                    // 選択行が末尾行の場合は表示範囲を１行分だけ外挿
                    double xpoint0;
                    double ypoint0;
                    double xpoint1;
                    double ypoint1;
                    double xp;
                    // On the last grid row there is no next point, so the previous span is carried
                    // forward past the last point. Example: X values 40 and 50 with a count of 1
                    // give 55.
                    if (selectedCellPoint.Y >= this.aPointDataGridView.Rows.Count - 1)
                    {
                        xpoint0 = basePoints[selectedCellPoint.Y - 1].X;
                        ypoint0 = basePoints[selectedCellPoint.Y - 1].Y;
                        xpoint1 = basePoints[selectedCellPoint.Y].X;
                        ypoint1 = basePoints[selectedCellPoint.Y].Y;
                        xp = xpoint1 + (xpoint1 - xpoint0) * (i + 1) / (AddCrossPointForm.AddRowCount + 1);
                    }
                    else
                    {
                        xpoint0 = basePoints[selectedCellPoint.Y].X;
                        ypoint0 = basePoints[selectedCellPoint.Y].Y;
                        xpoint1 = basePoints[selectedCellPoint.Y + 1].X;
                        ypoint1 = basePoints[selectedCellPoint.Y + 1].Y;
                        // Spaces the new points evenly between the selected row and the next one.
                        xp = xpoint0 + (xpoint1 - xpoint0) * (i + 1) / (AddCrossPointForm.AddRowCount + 1);
                    }
                    double yp = (xp - xpoint0) * ((ypoint1 - ypoint0) / (xpoint1 - xpoint0)) + ypoint0;
                    this.myEditor.DoBegin();
                    // The index Y+i+1 keeps the new points after the selected row and in ascending
                    // order.
                    this.Points.Insert(selectedCellPoint.Y + i + 1, new PointD(xp, yp));
                    this.myEditor.DoEnd();
                }
            }
            // The grid and graph are rebuilt once, after all inserts are done.
            RebuildGrid();
        }

        /// <summary>
        /// 外形線を削除
        /// </summary>
        private void aEditDeleteCrossPointButton_Click(object sender, EventArgs e) {
            // 現在の行位置
            Point selectedCellPoint = this.aPointDataGridView.CurrentCellAddress;
            // A value of -1 means no cell is current, so nothing is deleted.
            if (selectedCellPoint.Y < 0) return;

            // 表の行を削除
            myEditor.DoBegin();
            this.Points.RemoveAt(selectedCellPoint.Y);
            myEditor.DoEnd();

            RebuildGrid();
        }

        /// <summary>
        /// Undoをクリック
        /// </summary>
        private void aEditUndoButton_Click(object sender, EventArgs e) {
            // The editor changes only Points, so the table and graph must be rebuilt afterwards.
            myEditor.Undo();
            RebuildGrid();
        }

        /// <summary>
        /// Redoをクリック
        /// </summary>
        private void aEditRedoButton_Click(object sender, EventArgs e) {
            myEditor.Redo();
            RebuildGrid();
        }

        /// <summary>
        /// 開くをクリック
        /// </summary>
        private void aFileOpenButton_Click(object sender, EventArgs e) {
            if(this.aOpenFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
            this.Cursor = Cursors.WaitCursor;
            
            try {
                // Reading into a separate collection leaves Points unchanged if the read throws.
                PointDCollection readPoints = new PointDCollection(0);
                using (System.IO.FileStream fs = new System.IO.FileStream(aOpenFileDialog.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read)) {
                    //デフォルトテキストエンコーディングでストリームリーダを開く
                    using (System.IO.StreamReader r = new System.IO.StreamReader(fs, Encoding)) {

                        //点を結果に格納
                        string line;
                        // Each line is split on commas, and only the first two fields are used. A
                        // missing or unparsable field becomes 0, so a blank line adds (0,0).
                        while((line = r.ReadLine()) != null) {
                            string[] xy = line.Split(new char[] { ',' });
                            double x = 0;
                            double y = 0;
                            if(xy.Length >= 1) double.TryParse(xy[0].Trim(), out x);
                            if(xy.Length >= 2) double.TryParse(xy[1].Trim(), out y);
                            readPoints.Add(new PointD(x, y));
                        }
                    }
                }
                // Replacing the whole list inside one DoBegin/DoEnd pair makes loading a file a
                // single undo step.
                myEditor.DoBegin();
                this.Points.Clear();
                this.Points.AddRange(readPoints);
                myEditor.DoEnd();

                RebuildGrid();
            } catch(Exception ex) {
                // Any failure to open or read the file shows its name and the error text, and the
                // current points stay as they were.
                MessageBox.Show(string.Format("{0}\n{1}", this.aOpenFileDialog.FileName, ex.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            } finally {
                // The cursor is restored on both the success path and the error path.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 名前をつけて保存ボタンをクリック
        /// </summary>
        private void aFileSaveAsButton_Click(object sender, EventArgs e) {
            if(this.aSaveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
            this.Cursor = Cursors.WaitCursor;
            
            try {
                // FileMode.Create overwrites an existing file.
                using (System.IO.FileStream fs = new System.IO.FileStream(aSaveFileDialog.FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None)) {
                    //デフォルトテキストエンコーディングでライタを開く
                    using (System.IO.StreamWriter w = new System.IO.StreamWriter(fs, Encoding)) {
                        for (int i = 0; i < Points.Count; i++) {
                            // Values are written with two decimals, the same F2 format the grid
                            // shows, so a saved and reloaded file is rounded to 0.01.
                            w.WriteLine("{0:F2},{1:F2}", Points[i].X, Points[i].Y);
                        }
                    }
                }

            } catch(Exception ex) {
                MessageBox.Show(string.Format("{0}\n{1}", this.aSaveFileDialog.FileName, ex.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            } finally {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 終了ボタンをクリック
        /// </summary>
        private void aFileExitButton_Click(object sender, EventArgs e) {
            // When the form is shown with ShowDialog, setting DialogResult closes it. The caller
            // sees Cancel while Points keeps any edits made.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
    }
}
