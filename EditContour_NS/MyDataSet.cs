/*
 * Typed DataSet holding one table of X and Y doubles. The nested table overrides NewRowFromBuilder
 * and GetRowType so that every row it creates is a PointDataTableRow. This lets
 * NewPointDataTableRow cast the result of NewRow, and it gives typed X and Y accessors over the
 * named columns.
 */
using System;
using System.Data;

namespace EditContour_NS
{
    /// <summary>
    /// 断面図の点の表を持つ型付きデータセット
    /// </summary>
    public class MyDataSet : DataSet
    {
        ///<summary>
        ///コンストラクタ
        ///</summary>
        public MyDataSet()
        {
            DataSetName = "MyDataSet";
            PointDataTable = new PointDataTableDataTable();
            // Adding the table here is what makes PointDataTable one of the set's Tables from the
            // moment the set is constructed.
            Tables.Add(PointDataTable);
        }

        ///<summary>
        ///点の表
        ///</summary>
        public PointDataTableDataTable PointDataTable { get; private set; }

        /// <summary>
        /// 点の表（X, Y）
        /// </summary>
        public class PointDataTableDataTable : DataTable
        {
            ///<summary>
            ///コンストラクタ
            ///</summary>
            public PointDataTableDataTable() : base("PointDataTable")
            {
                Columns.Add("X", typeof(double));
                Columns.Add("Y", typeof(double));
            }

            ///<summary>
            ///新しい行を作成
            ///</summary>
            public PointDataTableRow NewPointDataTableRow()
            {
                // The cast holds because NewRowFromBuilder below always returns a
                // PointDataTableRow.
                return (PointDataTableRow)NewRow();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PointDataTableRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(PointDataTableRow);
            }
        }

        /// <summary>
        /// 点の行
        /// </summary>
        public class PointDataTableRow : DataRow
        {
            /// <summary>
            /// Rows are created through the table's DataRowBuilder rather than constructed
            /// directly.
            /// </summary>
            internal PointDataTableRow(DataRowBuilder builder) : base(builder)
            {
            }

            ///<summary>
            ///X取得・設定
            ///</summary>
            public double X
            {
                // A DBNull cell makes this cast to double throw.
                get { return (double)this["X"]; }
                set { this["X"] = value; }
            }

            ///<summary>
            ///Y取得・設定
            ///</summary>
            public double Y
            {
                get { return (double)this["Y"]; }
                set { this["Y"] = value; }
            }
        }
    }
}
