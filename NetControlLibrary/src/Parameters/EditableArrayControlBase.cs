/*
 * Edits an array parameter whose Value is text shaped like "{5,7,0}". Setting Value while
 * IsChanged is false parses it into Values and checks one entry. AddNew, Delete and CheckFreq edit
 * that list and IsChanged. Apply writes Values back into the same number of slots in Value.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;

namespace NetControlLibrary.Parameters
{
    public class EditableArrayControlBase : ControlBase,IEditableArrayControl
    {
        private ObservableCollection<StringObject> _values = new ObservableCollection<StringObject>();

        public ObservableCollection<StringObject> Values
        {
            get { return _values; }
            set
            {
                _values = value;
                RaisePropertyChanged("Values");
            }
        }

        private int _index;
        public int Index
        {
            get { return _index; }
            set
            {
                _index = value;
                RaisePropertyChanged("Index");
            }
        }

        private int _min;
        public int Min
        {
            get { return _min; }
            set
            {
                _min = value;
                RaisePropertyChanged("Min");
            }
        }

        private int _max;
        public int Max
        {
            get { return _max; }
            set
            {
                _max = value;
                RaisePropertyChanged("Max");
            }
        }

        public override string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                // Parsing is skipped while edits are pending, so assigning Value then leaves the
                // edited Values list as it is.
                if(!IsChanged)
                GetValues();
            }
        }

        public EditableArrayControlBase(ControlBase controlBase)
        {
            Label = controlBase.Label;
            Name = controlBase.Name;
            AvailableValues = controlBase.AvailableValues;
            ToolTip = controlBase.ToolTip;
            IsList = true;

            // Only the collection created with the field is subscribed. Collections that GetValues
            // assigns later do not reach this handler.
            Values.CollectionChanged += ValuesChanged;
        }

        private void ValuesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            IsChanged = true;
        }

        private void GetValues()
        {
            string[] vals = Value.Trim(new[] { '{', '}', '\r', '\n' }).Split(',');
            // TakeWhile keeps the entries before the first one that is not positive. For example,
            // "{5,7,0,3}" yields 5 and 7. int.Parse throws on text that is not an integer.
            Values= new ObservableCollection<StringObject>(vals.TakeWhile((f) => int.Parse(f) > 0).Select((s) => new StringObject {Value = s}));
            // An Index past the new list falls back to entry 0. Passing false leaves IsChanged
            // false after a load.
            CheckFreq(Index >= Values.Count ? 0 : Index,false);
        }

        public override void Apply()
        {
            foreach (var stringObject in Values)
            {
                stringObject.Editing = false;
            }
            // The number of slots comes from the current Value, not from Values.
            var s = Value.Trim(new[] {'{', '}'}).Replace("\r\n", string.Empty);

            string[] arr = s.Split(',');

            //if we have deleted some
            for (int i = 0; i < arr.Length; i++)
            {
                // With Value "{5,7,9}" and Values 5,8, the result is "{5,8,0}". Freed slots become
                // "0", and Values beyond the slot count are dropped.
                if (i < Values.Count)
                    arr[i] = Values[i].Value;
                else
                    arr[i] = 0.ToString(CultureInfo.InvariantCulture);
            }

            // This assignment goes through the Value setter, which reparses only if IsChanged is
            // false.
            Value = string.Format(CultureInfo.InvariantCulture, "{{{0}}}", string.Join(",", arr.ToArray()));
        }

        public void AddNew()
        {
            // Prevents a second trailing "0" entry from being added when the last entry is already
            // "0".
            if (Values.Count==0 || Values.Last().Value!=0.ToString(CultureInfo.InvariantCulture))
            {
                Values.Add(new StringObject { Value = 0.ToString(CultureInfo.InvariantCulture) });
            }
            IsChanged = true;
           
        }

        public void Delete()
        {
            // SingleOrDefault gives null when no entry is flagged Deleted and throws when more
            // than one is.
            var obj2Delete = Values.SingleOrDefault(s => s.Deleted);
            if(obj2Delete!=null && obj2Delete.IsChecked)
            {
                // When the entry being removed is checked, the check moves to the first entry
                // before the removal.
                CheckFreq(0,true);   
            }
            Values.Remove(obj2Delete);
            SetIndex();
            IsChanged = true;
        }

        public void ClearEditing()
        {
            foreach (var stringObject in Values)
            {
                stringObject.Editing = false;
            }
        }

        /// <summary>
        /// If several entries are checked, the last one wins. If none is checked, Index keeps its
        /// old value.
        /// </summary>
        public void SetIndex()
        {
            int i = 0;
            foreach (var value in Values)
            {
                if (value.IsChecked)
                {
                    Index = i;
                }
                i++;
            }
        }

        /// <summary>
        /// An ind outside the list unchecks every entry.
        /// </summary>
        public void CheckFreq(int ind, bool changed)
        {
            for (int i = 0; i < Values.Count; i++)
            {
                Values[i].IsChecked = i == ind;
            }
            IsChanged = changed;
        }
    }
}
