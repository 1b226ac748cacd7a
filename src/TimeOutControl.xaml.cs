using System.Windows;
using System.Windows.Controls;

namespace SilverlightApplication6
{
    /// <summary>
    /// WordsPerMinuteControl shows this in place of the passage when the typing time runs out.
    /// </summary>
    public partial class TimeOutControl : UserControl
    {
        public TimeOutControl()
        {
            InitializeComponent();
        }
    }
}
