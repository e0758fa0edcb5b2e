/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
using System.Windows;
using System.Windows.Controls;
namespace NetControlLibrary.Parameters
{
    class MarkupLoader
    {
        public MarkupLoader()
        {
        }
    }
}
