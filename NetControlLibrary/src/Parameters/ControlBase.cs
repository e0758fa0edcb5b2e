/*
 * Defines ControlBase, the WPF element behind each parameter editor, and ControlBaseDecorator,
 * which holds another ControlBase for subclasses to wrap. ControlBase stores a parameter's name,
 * label, text value, allowed values, error text, access and enabled state, and raises
 * PropertyChanged so bound XAML can follow them. Setting a new Value marks the control as changed.
 * Replace and ReplaceThis rename a control and its tooltip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using static NetControlLibrary.Parameters.MarkupBuilder;


namespace NetControlLibrary.Parameters
{
    internal class ControlBaseDecorator : ControlBase
    {
        protected ControlBase ControlBase;
        public void SetControlBase(ControlBase controlBase)
        {
            // The wrapped control is null until this is called.
            ControlBase = controlBase;
        }
    }

    /// <summary>
    /// Base GUI element for setting and getting parameter values
    /// </summary>
    public class ControlBase : ContentPresenter, System.ComponentModel.INotifyPropertyChanged
    {
        protected void RaisePropertyChanged(string propertyName)
        {
            // Skipped when nobody is subscribed.
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public string Resource { get; set; }

        public string Label { get; set; }

        public String Name { get; set; }

        protected string _value;

        public virtual string Value
        {
            get
            {
                return _value;
            }
            set
            {
                // Setting the same text is ignored, so it neither marks the control changed nor
                // raises Value. Changing "a" to "b" sets IsChanged, which raises its own
                // notification before Value is raised.
                if (_value == value) return;
                
                _value = value;
                IsChanged = true;
                RaisePropertyChanged("Value");
            }
        }

        private string _error;
        private List<string> _availableValues;
        private bool _enabled = true;

        public List<string> AvailableValues
        {
            get
            {
                return _availableValues;
            }
            set
            {
                _availableValues = value;
                RaisePropertyChanged("AvailableValues");
            }
        }

        public bool IsStandAlone { get; set; }

        public List<String> GetList()
        {
            // Copies the keys of _controls into a new list.
            return _controls.Select(pair => pair.Key).ToList();
        }

        public String Error 
        {
            get 
            { 
                return _error; 
            }

            set
            {
                _error = value;
                RaisePropertyChanged("Error");
            }
        }

        public bool Enabled
        {
            get
            {
                return _enabled;
            }

            set
            {
                _enabled = value;
                RaisePropertyChanged("Enabled");
            }
            
        }

        /// <summary>
        /// Indicates whether the control was changed. Changed control will
        /// attempt to override Value property with new value on "Apply" attempt.
        /// </summary>
        protected bool _isChanged;

        public virtual bool IsChanged 
        {
            get
            {
                return _isChanged;
            }
            set
            {
                _isChanged = value;
                // Raised on every set, even when the value does not change.
                RaisePropertyChanged("IsChanged");
            }
        }

        /// <summary>
        /// Control tool-tip
        /// </summary>
        public String Comment { get;set; }

        public bool IsList { get; set; }

        public Access Access { get; set; }

        //Dictionary with controls for multiple editing single parameter
        private readonly Dictionary<String, ControlBase> _controls = new Dictionary<string, ControlBase>();

        public ControlBase()
        {
            // New controls default to read-write access.
            Access = Access.Rw;
        }
        
        public ControlBase Replace(string search, string replace)
        {
            // Requires ToolTip to be a ControlToolTip and Name to be non-null; otherwise the cast
            // or the calls that follow throw.
            var tt = ((ControlToolTip)ToolTip).Dup();
            // Every occurrence is replaced, so name "a1b1" with "1" replaced by "2" becomes
            // "a2b2".
            var name = Name.Replace(search, replace);
            tt.Name = name;
            // The copy shares the same AvailableValues list and Style but takes no Value,
            // IsChanged or Access from the source, so those start at their defaults.
            var c = new ControlBase { Label = Label, Name = name, AvailableValues = AvailableValues,
                ToolTip = tt, Style = Style
            };
            c.Content = c;
            return c;
        }
        public void ReplaceThis(string search, string replace)
        {
            // Same renaming as Replace, applied to this control, with its tooltip swapped for a
            // renamed copy.
            var tt = ((ControlToolTip)ToolTip).Dup();
            var name = Name.Replace(search, replace);
            tt.Name = name;
            Name = name;
            ToolTip = tt;
        }

        public virtual void Apply()
        {}

        public string Condition { get; set; }
        public string ConditionValue { get; set; }

        public virtual List<BraleTra.ServiceTypes.ClientPackElement> ApplyConfiguration()
        {
            // Returns a fresh empty list on each call, so callers may add to it.
            return new List<BraleTra.ServiceTypes.ClientPackElement>();
        }

        public bool ResetRequired { get; set; }
    }
}
