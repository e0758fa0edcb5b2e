/*
 * Decides whether a dependent parameter may be applied. It compares the current value of the
 * controlling control with the value that a condition item requires, and when they do not match it
 * shows the user a message whose handling depends on the condition's level.
 */
using System.Globalization;
using System.Windows;
using AuxControls;
using NetFwBase;

namespace NetControlLibrary.Parameters {
    public class ConditionController {
        private readonly ConditionItem _conditionItem;
        private readonly ControlBase _conditionControl;

        public ConditionController(ConditionItem dependentItem, ControlBase conditionControl) {
			_conditionItem = dependentItem;
			_conditionControl = conditionControl;
        }

        /// <summary>
        /// Returns true at once when the condition holds; otherwise the result depends on the
        /// level, and title names the dependent parameter in the message.
        /// </summary>
        public bool CheckCondition(string title) {
            bool ok = false;
            string eq = string.Empty;
            // Quotes and surrounding spaces are removed from both sides before comparing, so a
            // value stored with quotes as "on" equals a required on.
            var singleValue = _conditionControl.Value.Replace("\"", "").Trim();
            var checkValue = _conditionItem.MainValue.Replace("\"", "").Trim();
            // A condition other than Equal or NotEqual leaves ok false and eq empty, so the
            // message path is always taken for it.
            switch(_conditionItem.Condition)
            {
                case NetFwBase.Condition.Equal:
                    ok = singleValue == checkValue;
                    eq = "=";
                    break;
                case NetFwBase.Condition.NotEqual:
                    eq = "ǂ";
                    ok = singleValue != checkValue;
                    break;
            }
            if (ok)
                return true;
            string message = string.Format(CultureInfo.CurrentUICulture, "Parameter {0} will not apply so {1}{2}{3}", title, _conditionControl.Label, eq, _conditionItem.MainValue);
            // Block refuses, Confirmation applies only on Yes, and any other level applies without
            // asking.
            switch (_conditionItem.Level) {
                case ConditionLevel.Block:
                    UIUtilities.ShowErrorMessageBox(message);
                    return false;
                case ConditionLevel.Confirmation:
                    return UIUtilities.ShowConfirmationMessageBox(message) == MessageBoxResult.Yes;
                default:
                    return true;
            }
        }
    }
}
