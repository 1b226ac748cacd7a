/*
 * Shows the end-of-test screen. Its confirm button calls the hosting web page's JavaScript
 * function viewResults through the Silverlight HTML bridge.
 */
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace SilverlightApplication6
{
    public partial class CompletedControl : DA_Control
    {
        public CompletedControl()
        {
            InitializeComponent();

            confirmTest.Click += new RoutedEventHandler(confirmTest_Click);
        }

        void confirmTest_Click(object sender, RoutedEventArgs e)
        {
            HtmlPage.Window.Invoke("viewResults");
        }
    }
}
