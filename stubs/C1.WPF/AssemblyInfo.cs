// Stand-in for the vendor library C1.WPF: maps the vendor's XAML namespace URI onto C1.WPF, so
// that XAML which names "http://schemas.componentone.com/winfx/2006/xaml" finds C1NumericBox and
// C1ComboBox here.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.componentone.com/winfx/2006/xaml", "C1.WPF")]
