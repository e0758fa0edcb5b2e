/*
 * Shows a read-only grid whose rows are tagged with a UUID and whose columns each carry a
 * DataTable expression in their Tag. A hidden one-row DataTable holds one column per EpochInfo
 * property ending in "Aver", plus one computed column per grid expression column. To fill a grid
 * row, the averages are written into that table row, and the computed results are copied into grid
 * cells whose column expression matches. Any change to the set of columns rebuilds the table
 * through CreateBackendTable. Min and max limits are kept per column name alongside the grid.
 */
using AuxControls;
using C1.WPF.FlexGrid;
using BraleTra.ServiceTypes;
using LocalResources.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media;

namespace NetControlLibrary.Views.CycleSlips
{
    public class ExpressionFlexGrid : C1FlexGrid, INotifyPropertyChanged
    {
        /// <summary>
        /// Scratch table that is recreated on every column change; it always holds exactly one row,
        /// which every computation reads.
        /// </summary>
        protected DataTable Table;
        /// <summary>
        /// Names of the "Aver" source columns only, captured before the computed columns are added.
        /// </summary>
        List<string> _columns = new List<string>();
        /// <summary>
        /// Keyed by column name, so renames and deletes must move or remove entries here as well,
        /// as the edit and delete methods do.
        /// </summary>
        public Dictionary<string, int> ColumnMin = new Dictionary<string, int>();
        public Dictionary<string, int> ColumnMax = new Dictionary<string, int>();
        /// <summary>
        /// Static, so one instance of each style is shared by every grid.
        /// </summary>
        public static CellStyle DisabledStyle = new CellStyle { Foreground = Brushes.LightGray };
        public static CellStyle BlueStyle = new CellStyle { Foreground = Brushes.SlateBlue };

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Counts rows whose IsVisible is true; the RowSetVisibility overload taking an index
        /// raises PropertyChanged for this name.
        /// </summary>
        public int VisibleRows
        {
            get { return Rows.Where(r => r.IsVisible).Count(); }
        }

        public virtual void Init(List<GridColumn> columns, CellFactory cellFactory)
        {
            // The factory is set before the table is built and the rows are styled.
            CellFactory = cellFactory;
            CreateBackendTable();
            RenderTable();
        }

        public void AddRow(UUID uuid, string name)
        {
            try
            {
                // A UUID already present leaves the grid unchanged, so repeated adds are harmless.
                if (Rows.Any(r => r.Tag != null && (UUID)r.Tag == uuid))
                {
                    return;
                }
                Rows.Add(new Row { Tag = uuid });
                // The new row is last, so its header cell is at index Rows.Count - 1.
                RowHeaders[Rows.Count - 1, 0] = name;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        public void InsertRow(UUID uuid, string name)
        {
            if (Rows.Any(r => r.Tag != null && (UUID)r.Tag == uuid))
            {
                return;
            }
            // Unlike AddRow, the row goes to the top and starts hidden.
            Rows.Insert(0,new Row { Tag = uuid });
            RowHeaders[0, 0] = name;
            RowSetVisibility(0, false);
        }

        public void AddEmptyRow()
        {
            Rows.Add(new Row ());
        }

        public void RemoveRow(UUID uuid)
        {
            foreach (Row row in Rows.Where(row => row.Tag != null && (UUID)row.Tag == uuid))
            {
                // The break leaves the loop right after the removal, so at most one matching row
                // goes and the collection is not enumerated after it changes.
                Rows.Remove(row);
                break;
            }
        }

        /// <summary>
        /// Only updates the header text of an existing row; an unknown UUID is ignored rather than
        /// added.
        /// </summary>
        public void CheckRow(UUID uuid, string name)
        {
            try
            {
                if (!Rows.Any(r => r.Tag != null && (UUID)r.Tag == uuid))
                {
                    return;
                }
                Row row = Rows.Where(r => r.Tag != null && (UUID)r.Tag == uuid).FirstOrDefault();
                if (row != null)
                {
                    RowHeaders[row.Index, 0] = name;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        protected override void OnLoadedRows(EventArgs e)
        {
            base.OnLoadedRows(e);
            HeadersVisibility = HeadersVisibility.All;
            // The sizing runs in the Loaded handler because it needs the control to be loaded
            // first.
            Loaded += (s1, e1) =>
            {
                AutoSizeRows(0, Rows.Count - 1, 20);
                AutoSizeFixedColumn(0, 100);
                AutoSizeFixedRow(0, 20);
                AutoSizeColumns(0, Columns.Count - 1, 20);
            };
        }

        public void AddAggregateColumn(string colName, string expression, string format, string dataType, int min, int max)
        {
            // A duplicate name shows an error and returns before the limits or the table are
            // touched.
            if (Columns.Contains(colName))
            {
                UIUtilities.ShowErrorMessageBox(LocalResources.Properties.Resources.ColumnExistsString);
                return;
            }

            Type type = typeof (double);
            // Only "System.Decimal" maps to decimal; any other string, including "System.Double",
            // leaves double.
            switch (dataType)
            {
                case "System.Decimal":
                    type = typeof (decimal);
                    break;
            }

            ColumnMax.Add(colName, max);
            ColumnMin.Add(colName, min);

            // When the last column is named "Add" the new column is inserted in front of it, so
            // "Add" stays the final column; otherwise it is appended.
            if (Columns.Count == 0 || Columns.Last().ColumnName != "Add")
            {
                Columns.Add(new Column
                {
                    ColumnName = colName,
                    DataType = type,
                    Format = format,
                    Tag = expression
                });
            }
            else
            {
                Columns.Insert(Columns.Count - 1, new Column
                {
                    ColumnName = colName,
                    DataType = type,
                    Format = format,
                    Tag = expression
                });
            }          

            // Rebuilding makes the new expression part of the backend table; an expression that
            // DataTable cannot parse throws from here.
            CreateBackendTable();
        }

        public virtual void CreateBackendTable()
        {
            // Starts from a fresh table, so values from an earlier fill are not carried over.
            Table = GetAverFromEpochInfo();
            _columns = Table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToList();
            // The single row that FillBackEndTable writes into and FillDataRow reads from.
            Table.Rows.Add(Table.NewRow());

            // Columns without a Tag and the "Add" column get no computed column; the grid column's
            // Tag string becomes the DataColumn expression.
            foreach (Column c in Columns.Where(c => c.Tag != null && c.ColumnName != "Add"))
            {
                Table.Columns.Add(c.ColumnName, c.DataType, c.Tag.ToString());
            }
        }

        protected virtual void RenderTable()
        {
            foreach (Row row in Rows)
            {
                row.HeaderCellStyle = BlueStyle;
            }
            RowHeaders.Columns[0].Width = new GridLength(80);
            IsReadOnly = true;
        }

        /// <summary>
        /// A disabled row gets the gray style on cells and header; an enabled row clears its cell
        /// style and gets the blue header back.
        /// </summary>
        public virtual void RenderRow(UUID uuid, bool enabled)
        {
            if (!Rows.Any(r => r.Tag != null && (UUID)r.Tag == uuid))
            {
                return;
            }
            try
            {
                Row row = Rows.Where(r => r.Tag != null && (UUID)r.Tag == uuid).FirstOrDefault();
                if (row == null)
                {
                    return;
                }
                if (!enabled)
                {
                    row.CellStyle = DisabledStyle;
                    row.HeaderCellStyle = DisabledStyle;
                }
                else
                {
                    row.CellStyle = null;
                    row.HeaderCellStyle = BlueStyle;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        public void RowSetVisibility(UUID uuid, bool visible)
        {
            // Looks up the row by UUID and delegates to the index overload; an unknown UUID does
            // nothing.
            Row row = Rows.Where(r => (UUID)r.Tag == uuid).FirstOrDefault();
            if (row == null)
            {
                return;
            }
            RowSetVisibility(row.Index, visible);
        }

        public void RowSetVisibility(int row, bool visible)
        {
            Rows[row].Visible = visible;
            RaisePropertyChanged ( "VisibleRows" );
        }

        /// <summary>
        /// Tagged rows are shown only if their UUID is in the list; rows without a tag keep their
        /// visibility.
        /// </summary>
        public void RowsSetVisible(List<UUID> receivers)
        {
            foreach (Row row in Rows.Where(row => row.Tag != null))
            {
                RowSetVisibility(row.Index, receivers.Contains((UUID) row.Tag));
            }
        }

        /// <summary>
        /// Renames the column and replaces its expression without touching ColumnMin or ColumnMax;
        /// the private overload below moves those entries first.
        /// </summary>
        public void EditAggregateColumn(int index, string name, string expression)
        {
            Columns[index].ColumnName = name;
            Columns[index].Tag = expression;
            CreateBackendTable();
        }

        /// <summary>
        /// The name is read before removal so the matching limits can be dropped.
        /// </summary>
        public void DeleteColumn(int index)
        {
            string oldColumnName = Columns[index].ColumnName;
            Columns.RemoveAt(index);
            ColumnMax.Remove(oldColumnName);
            ColumnMin.Remove(oldColumnName);
            CreateBackendTable();
        }

        public void DeleteRow(int row)
        {
            Rows.RemoveAt(row);
        }

        public string NextVisibleColumnName
        {
            // Numbered from Columns.Count - 1, e.g. with four columns the name proposed is "Col3".
            get { return string.Format(System.Globalization.CultureInfo.CurrentCulture, "Col{0}", Columns.Count - 1); }
        }

        public IEnumerable<string> TableColumns
        {
            get { return _columns; }
        }

        /// <summary>
        /// A literal 0 binds to the int overload, so these two-argument forms always fill grid row
        /// 0.
        /// </summary>
        public void FillDataRow(EpochInfo info, int epochs)
        {
            FillDataRow(info, epochs, 0);
        }

        public void FillDataRow(Dictionary<string, double> avers, int epochs)
        {
            FillDataRow(avers, epochs, 0);
        }

        public void FillDataRow(EpochInfo info, int epochs, object rowTag)
        {
            try
            {
                for (int i = 0; i < Rows.Count; i++)
                {
                    // Tags are compared by their ToString text; only the first matching row is
                    // filled.
                    if (Rows[i].Tag == null || Rows[i].Tag.ToString() != rowTag.ToString())
                    {
                        continue;
                    }
                    FillDataRow(info, epochs, i);
                    break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        public void FillDataRow(Dictionary<string, double> avers, int epochs, object rowTag)
        {
            try
            {
                for (int i = 0; i < Rows.Count; i++)
                {
                    if (Rows[i].Tag == null || Rows[i].Tag.ToString() != rowTag.ToString())
                    {
                        continue;
                    }
                    FillDataRow(avers, epochs, i);
                    break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        public void FillDataRow(EpochInfo info, int epochs, int row)
        {
            try
            {
                // The table row is loaded first so the computed columns read the new averages.
                FillBackEndTable(info);
                FillDataRow(epochs, row);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        public void FillDataRow(Dictionary<string, double> avers, int epochs, int row)
        {
            try 
            {
                FillBackEndTable(avers);
                FillDataRow(epochs, row);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        public void FillBackEndTable(Dictionary<string, double> avers)
        {   
            foreach (KeyValuePair<string, double> k in avers)
            {
                // Each key must name a column in the backend table; the values overwrite that
                // table row's entries.
                Table.Rows[0][k.Key] = k.Value;
            }
        }

        public void FillBackEndTable(EpochInfo info)
        {
            PropertyInfo[] propertyInfos = typeof(EpochInfo).GetProperties();
            // Only properties whose names end in "Aver" are copied, matching the columns built by
            // GetAverFromEpochInfo.
            var allAvers = propertyInfos.Where(pI => pI.Name.EndsWith("Aver"));
            foreach (PropertyInfo p in allAvers)
            {
                // The cast needs each such property to hold a double; otherwise it throws, and the
                // FillDataRow callers catch and log it.
                double aver = (double)p.GetValue(info, null);
                Table.Rows[0][p.Name] =  aver;
            }
        }

        /// <summary>
        /// Writes the epoch count into the "Epochs" column, then fills the expression columns.
        /// </summary>
        public void FillDataRow(int epochs, int row)
        {
            Rows[row]["Epochs"] = epochs;
            // Column 0 and the last column are left out; each column in between takes its value
            // from the backend column with the same expression.
            for (int i = 1; i < Columns.Count - 1; i++)
            {
                // A local copy of the loop index for the local function to use.
                int i1 = i;
                bool MatchesColumnTag(DataColumn dataColumn)
                {
                    // Matches by expression text rather than name, so the renamed grid column
                    // still finds its computed DataColumn.
                    return dataColumn != null && Columns[i1].Tag.ToString() == dataColumn.Expression;
                }

                // Cast<object> plus the as-cast yields null for any non-DataColumn, which
                // MatchesColumnTag rejects.
                foreach (DataColumn dataColumn in Table.Columns.Cast<object>().Select(column => column as DataColumn).Where(MatchesColumnTag))
                {
                    Rows[row][i] = Table.Rows[0][dataColumn.ColumnName];
                }
            }
        }

        static DataTable GetAverFromEpochInfo()
        {
            DataTable dt = new DataTable();
            try
            {
                PropertyInfo[] propertyInfos = typeof(EpochInfo).GetProperties();
                var allAvers = propertyInfos.Where(pI => pI.Name.EndsWith("Aver"));
                foreach (PropertyInfo p in allAvers)
                {
                    // One column per "Aver" property, typed like the property; the Hidden mapping
                    // affects only how the table is written as XML.
                    dt.Columns.Add(new DataColumn(p.Name, p.PropertyType) { ColumnMapping = MappingType.Hidden });
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            return dt;
        }

        /// <summary>
        /// Both limit dictionaries are indexed by the column's name, so a column with no entries
        /// throws KeyNotFoundException.
        /// </summary>
        public ColumnContent GetColumnContent(int column)
        {
            return new ColumnContent(_columns, Columns[column].Tag.ToString())
            {
                Name = Columns[column].ColumnName,
                Max = ColumnMax[Columns[column].ColumnName],
                Min =  ColumnMin[Columns[column].ColumnName]
            };
        }

        public void EditColumn(int index)
        {
            SignalColumn sc = new SignalColumn ();
            ColumnContent cc = GetColumnContent(index);
            sc.Init(cc);
            sc.ShowDialog();
            // Any result other than true, including a dialog closed without one, leaves the column
            // unchanged.
            if (!sc.DialogResult.HasValue || !sc.DialogResult.Value)
                return;
            ColumnContent editedColumn = sc.GetColumnContent();
            if (editedColumn == null)
                return;
            EditAggregateColumn(index, editedColumn);
        }

        /// <summary>
        /// Limits move from the old name to the new one before the rename; the indexer assignment
        /// also overwrites existing entries, unlike Add.
        /// </summary>
        private void EditAggregateColumn(int index, ColumnContent column)
        {
            string oldColumnName = Columns[index].ColumnName;
            ColumnMax.Remove(oldColumnName);
            ColumnMin.Remove(oldColumnName);
            ColumnMax[column.Name] = column.Max;
            ColumnMin[column.Name] = column.Min;
            EditAggregateColumn(index, column.Name, column.Expression);
        }

        public void DeleteAllColumns()
        {
            // Clears every column, including any "Add" column, then rebuilds a table holding only
            // the "Aver" columns.
            Columns.Clear();
            ColumnMax.Clear();
            ColumnMin.Clear();
            CreateBackendTable();
        }

        public void AddAggregateColumns(List<GridColumn> columns)
        {
            foreach (GridColumn c in columns)
            {
                AddAggregateColumn(c.ColumnName, c.Tag, c.Format, c.DataType, c.Min, c.Max);
            }
        }

        public void AddAggregateColumn(ColumnContent column)
        {
            // Columns from the dialog always get the "n1" format and a double data type.
            AddAggregateColumn(column.Name, column.Expression, "n1", typeof(double).FullName, column.Min, column.Max);
        }

        public void AddColumn()
        {
            SignalColumn sc = new SignalColumn();
            // The dialog gets the proposed column name and the "Aver" source names it can use.
            sc.Init(NextVisibleColumnName, TableColumns);
            sc.ShowDialog();
            if (!sc.DialogResult.HasValue || !sc.DialogResult.Value)
                return;
            ColumnContent editedColumn = sc.GetColumnContent();
            if (editedColumn == null)
                return;
            AddAggregateColumn(editedColumn);
        }
    }
}
