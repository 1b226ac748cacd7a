/*
 * Shows the remaining time as plain number text, set by the caller through setDisplay.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace SilverlightApplication6
{
    public partial class Time : UserControl
    {
        public Time()
        {
            InitializeComponent();
        }
        public void setDisplay(int timeRemaining)
        {

            time.Content = timeRemaining.ToString();
            
        }
    }
}
