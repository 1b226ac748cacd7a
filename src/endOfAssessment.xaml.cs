/*
 * A closing screen whose results button calls the hosting page's JavaScript function viewResults
 * through the Silverlight HTML bridge.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Browser;

namespace SilverlightApplication6
{
    public partial class endOfAssessment : UserControl
    {
        public endOfAssessment()
        {
            InitializeComponent();
            results.Click += new RoutedEventHandler(results_Click);
        }

        private void results_Click(object sender, RoutedEventArgs e)
        {
            HtmlPage.Window.Invoke("viewResults");
        }
    }
}
