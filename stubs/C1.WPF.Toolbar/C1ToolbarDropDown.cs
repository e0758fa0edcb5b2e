// Stand-in for the vendor library C1.WPF.Toolbar: a toolbar drop-down: a toggle button labelled
// LabelTitle that opens its Menu, when it has one, or else a popup holding its items (toolbar
// buttons); a click on an item closes the popup.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace C1.WPF.Toolbar
{
    public class C1ToolbarDropDown : ItemsControl
    {
        private ToggleButton _toggle;

        public C1ToolbarDropDown()
        {
            var toggle = new FrameworkElementFactory(typeof(ToggleButton), "PART_Toggle");
            toggle.SetBinding(ContentControl.ContentProperty, new Binding("LabelTitle") { RelativeSource = RelativeSource.TemplatedParent });
            var items = new FrameworkElementFactory(typeof(Border));
            items.SetValue(Border.BackgroundProperty, SystemColors.MenuBrush);
            items.SetValue(Border.BorderBrushProperty, SystemColors.ActiveBorderBrush);
            items.SetValue(Border.BorderThicknessProperty, new Thickness(1));
            items.AppendChild(new FrameworkElementFactory(typeof(ItemsPresenter)));
            var popup = new FrameworkElementFactory(typeof(Popup));
            popup.SetValue(Popup.StaysOpenProperty, false);
            popup.SetBinding(Popup.IsOpenProperty, new Binding("IsChecked") { ElementName = "PART_Toggle", Mode = BindingMode.TwoWay });
            popup.AppendChild(items);
            var root = new FrameworkElementFactory(typeof(Grid));
            root.AppendChild(toggle);
            root.AppendChild(popup);
            Template = new ControlTemplate(typeof(C1ToolbarDropDown)) { VisualTree = root };
            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((s, e) =>
            {
                if (e.OriginalSource != _toggle && _toggle != null)
                    _toggle.IsChecked = false;
            }));
        }

        public string LabelTitle { get; set; }

        public ContextMenu Menu { get; set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _toggle = GetTemplateChild("PART_Toggle") as ToggleButton;
            if (_toggle != null)
                _toggle.Checked += (s, e) =>
                {
                    if (Menu == null)
                        return;
                    _toggle.IsChecked = false;
                    Menu.PlacementTarget = _toggle;
                    Menu.Placement = PlacementMode.Bottom;
                    Menu.IsOpen = true;
                };
        }
    }
}
