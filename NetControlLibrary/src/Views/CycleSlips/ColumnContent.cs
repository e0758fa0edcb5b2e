using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;

using BraleTra.ServiceTypes;

namespace NetControlLibrary.Views.CycleSlips {
    /// <summary>
    /// This class represents the selection of columns.
    /// </summary>
    public class ColumnContent : INotifyPropertyChanged {
        #region Class members

		private readonly List<string> _columns;
		private string _expression;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Public properties

        public string Name { get; set; }
        public List<SysSignalWrapper> Signals { get; set; }

        public string Expression {
            get { return _expression; }
            private set {
                _expression = value;
                RaisePropertyChanged("Expression");
            }
        }

		public int Min { get; set; }
		public int Max { get; set; }

        #endregion

        #region Construction region

        /// <summary>
        /// Basic constructor. Takes a list of all columns (available data names).
        /// </summary>
        public ColumnContent(List<string> columns) {
            this._columns = columns;

            Signals = new List<SysSignalWrapper>();

            // One wrapper per known signal, and none are selected until an expression is parsed.
            foreach(var signal in SysSignal.GenerateForAllSignals()) {
                Signals.Add(new SysSignalWrapper {
                    Data = signal
                });
            }
        }

        /// <summary>
        /// Constructor that takes an expression. It also parses it and selects matching signals.
        /// </summary>
        public ColumnContent(List<string> columns, string expression)
            : this (columns) {

            if (string.IsNullOrEmpty(expression))
                return;

            var signals = ParseExpression(expression);
            foreach(var signal in signals) {
                // Only the first wrapper with the same system and signal is selected for each
                // parsed signal.
                foreach(var sysSig in Signals.Where(s => s.Data.Signal == signal.Signal && s.Data.System == signal.System)) {
                    sysSig.IsSelected = true;
                    break;
                }
            }

            // Expression is rebuilt from the selected signals, so it is not the string that was
            // passed in.
            GetExpression();
        }

        /// <summary>
        /// Parses an expression to return a list of signals that have the same quantity as <paramref name="expression"/>
        /// </summary>
        /// <param name="expression">The expression to parse, for example: (CSIPeriod1P+CSIPeriod1L)/2</param>
        /// <returns>A list of <see cref="SysSignal"/>s</returns>
        private static IEnumerable<SysSignal> ParseExpression(string expression) {
            var list = new List<SysSignal>();

            // Only tokens ending in "Aver" are taken as signals. The suffix is stripped before the
            // lookup, so "XAver" is looked up as "X".
            var mc = Regex.Matches(expression, @"\w+Aver");

            if (mc.Count > 0)
                foreach(var item in mc) {
                    list.Add(SysSignal.GetFromString(item.ToString().Replace("Aver", string.Empty)));
                    Console.WriteLine(item);
                }

            return list;
        }

        /// <summary>
        /// Generates an averaging formula from columns that are seleceted.
        /// </summary>
        public void GetExpression() {
            Expression = GetAverFormula(GetColumns());
        }

        /// <summary>
        /// Generates the averaging formula from the collection of passed columns.
        /// </summary>
        public static string GetAverFormula(ICollection<string> columnNames) {
            if (columnNames == null || columnNames.Count == 0)
                return string.Empty;

            // For example, {"a","b","c"} gives "(a+b+c)/3". A null or empty collection gives an
            // empty string instead of "()/0".
            return "(" + string.Join("+", columnNames.ToArray()) + ")/" + columnNames.Count;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Generates a list of column names that were selected.
        /// </summary>
        private List<string> GetColumns() {
            var list = new List<string>();
            foreach(var sysSignal in Signals.Where(s => s.IsSelected)) {
                // A column counts for a selected signal when its name, with "Aver" removed and
                // upper-cased, starts with the system name and ends with the signal name. The
                // original column name is what goes into the list.
                list.AddRange(_columns.ToList().Select(columnName => new { columnName, colName = columnName.Replace("Aver", string.Empty).ToUpper() }).Where(a => a.colName.StartsWith(sysSignal.Data.System.ToString()) && a.colName.EndsWith(sysSignal.Data.Signal.ToString())).Select(a => a.columnName));
            }

            return list;
        }

        #endregion
    }
}
