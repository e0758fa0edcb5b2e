/*
 * Guards a parameter control against values its condition forbids. On each Value change it reads a
 * main parameter from the receiver and compares that parameter and the new value with the
 * condition item. If the check fails, it shows an error and reverts the control. The first value
 * it sees is stored as the baseline without a check.
 */
namespace NetControlLibrary.Parameters
{
    using System.ComponentModel;
    using System.Linq;
    using AuxControls;
    using BraleTra.ServiceTypes;
    using LocalResources.Properties;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Windows;
    using NetClient;
    using NetFwBase;

    internal class ConditionControlBase : ValueEventControlBase
    {
        private readonly ConditionItem _conditionItem;
        private string _currentValue;
        private readonly Client _client;
        private readonly UUID _receiverUuid;

        public ConditionControlBase(ConditionItem conditionItem, Client client, UUID receiverUuid)
        {
            _conditionItem = conditionItem;
            _client = client;
            _receiverUuid = receiverUuid;
        }

        public override void OwnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "Value")
                return;

            var control = sender as ControlBase;
            if (control == null || ControlBase == null)
                return;

            if (String.IsNullOrEmpty(_currentValue))
            {
                _currentValue = control.Value;
                return;
            }

            if (_currentValue == control.Value)
            {
                return;
            }
            var clientDataPacket = new ClientDataPacket
            {
                PackId = UUID.Random(),
                Elements = new List<ClientPackElement>
                {
                    new ClientPackElement
                    {
                        Control = "main",
                        Service = PackElementService.raw,
                        inputValue = "print,"+_conditionItem.MainItem
                    }
                }
            };
            var mainValue = false;
            if (_client != null)
            {
                ClientDataPacket dataPack;
                dataPack = _client.ReceiverSendPack(_receiverUuid, clientDataPacket);
                // Takes the first reply element, trims whitespace and double quotes, and compares
                // it with MainValue; with no client or no reply elements, mainValue stays false.
                mainValue =
                    dataPack.Elements.Select(element => element.OutValue.Trim().Trim(new[] { '"' }))
                    .Select(outValue => outValue.Equals(_conditionItem.MainValue)).FirstOrDefault();
            }

            // Runs on the UI thread. By default it passes if either the own value or the main
            // value matches; Condition.AND requires both. For example, with OwnValue "on" and the
            // main value not matching, "on" passes by default but fails under AND.
            Dispatcher.Invoke(new Action(
                () =>
                {
                    bool isOk = control.Value == _conditionItem.OwnValue || mainValue;
                    if (_conditionItem.Condition == NetFwBase.Condition.AND) isOk = control.Value == _conditionItem.OwnValue && mainValue;
                    if (!isOk)
                    {
                        UIUtilities.ShowErrorMessageBox(
                            String.Format(CultureInfo.CurrentUICulture, LocalResources.Properties.Resources.BlockConditionString, control.Label, _conditionItem.OwnValue.ToUpper()));

                        // If reverting Value raises another change, that nested call returns early
                        // because the value now equals _currentValue.
                        control.Value = _currentValue;
                        control.IsChanged = false;
                    }
                    else
                    {
                        _currentValue = control.Value;
                    }
                }));
        }
    }
}
