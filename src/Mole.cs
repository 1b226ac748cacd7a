/*
 * Plays showMole when beginAnimation is called and flash when the layout root gets a left click.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace SilverlightApplication6
{
    public partial class Mole : UserControl
    {
        public Mole()
        {
            // Builds the markup-defined parts, including showMole and flash, before any animation
            // call.
            InitializeComponent();
        }

        public void beginAnimation()
        {
            showMole.Begin();
        }

        private void LayoutRoot_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            flash.Begin();
        }
    }
}
