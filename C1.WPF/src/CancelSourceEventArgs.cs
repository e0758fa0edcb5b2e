/*
 * Cancelable event data that also carries one settable object reference.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Dynamic;
using System.Windows.Controls;

namespace C1.WPF
{
    public class CancelSourceEventArgs : System.ComponentModel.CancelEventArgs
    {
        /// <summary>
        /// Starts null and is never validated here.
        /// </summary>
        public Object Source
        {
            get;
            set;
        }
    }
}
