/*
 * Shows an error message: the constructor builds the layout, then puts the given string into the
 * theError text element.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace SilverlightApplication6
{
    public partial class ErrorControl : UserControl
    {
        public ErrorControl(String e)
        {
            InitializeComponent();
            theError.Text = e;
        }
    }
}
