/*
 * Event arguments that carry a countdown value, which is set once in the constructor and read
 * through Remaining.
 */
using System.Windows;
namespace SilverlightApplication6
{
    public class CountDownTickArgs : RoutedEventArgs
    {
        private int remaining = 0;

        public CountDownTickArgs(int countDown)
        {
            this.remaining = countDown;
        }
        public int Remaining
        {
            get { return remaining; }
        }
    }
}
