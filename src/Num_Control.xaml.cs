/*
 * Shows a number in a text prompt for a few seconds, then hides it and opens a text box for the
 * answer. setOptions sets the prompt and derives the countdown length from how many digits it
 * contains, then starts a one-second timer. Each tick lowers the countdown and updates the time1
 * display. At zero, the prompt is hidden, the box is enabled, white and focused, and the timer is
 * stopped. Pressing Enter or clicking the button reports only the digits typed and stops the
 * timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using System.Windows.Threading;

namespace SilverlightApplication6
{
    public partial class Num_Control : DA_Control
    {
        /// <summary>
        /// Seconds left before the prompt is hidden; it is set in setOptions and lowered by one on
        /// each tick.
        /// </summary>
        private int countDown;
        private DispatcherTimer myDispatcherTimer = new DispatcherTimer();

        public Num_Control()
        {
            InitializeComponent();
            this.KeyDown += new KeyEventHandler(Num_Control_KeyDown);
            myDispatcherTimer.Interval = new TimeSpan(0, 0, 0, 1, 0);
            myDispatcherTimer.Tick += new EventHandler(myDispatcherTimer_Tick);
        }

        public override void returnFocus()
        {
            base.returnFocus();
            textBox1.Focus();
        }

        private void myDispatcherTimer_Tick(object sender, EventArgs e)
        {
            // The display is refreshed on every tick, so the final tick shows 0 after the input
            // has been enabled.
            if (countDown > 0)
            {
                countDown--;
                if (countDown == 0)
                {
                    label1.Visibility = Visibility.Collapsed;
                    textBox1.Background = new SolidColorBrush(Colors.White);
                    textBox1.IsEnabled = true;
                    returnFocus();

                    dispose_Timer();
                }
            }

            time1.setDisplay(countDown);
        }

        /// <summary>
        /// Stops the timer and drops it; the null check lets the tick and both answer paths call
        /// this any number of times.
        /// </summary>
        private void dispose_Timer()
        {
            if (myDispatcherTimer != null)
            {
                myDispatcherTimer.Stop();
                myDispatcherTimer = null;
            }
        }

        private void Num_Control_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Non-digits are removed, e.g. '12 34a' becomes '1234'; if no digits were typed,
                // an empty string is reported.
                String resp = Regex.Replace(textBox1.Text, "[^0-9]", "");
                OnQuestionAnswered(this, new QuestionResponseArgs(resp));
                dispose_Timer();
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            String resp = Regex.Replace(textBox1.Text, "[^0-9]", "");
            OnQuestionAnswered(this, new QuestionResponseArgs(resp));
            dispose_Timer();
        }

        public override void setQuestion(string Question)
        {
            label1.Text = Question;
        }

        public override void setOptions(IEnumerable<XElement> args)
        {
            label1.Text = args.ElementAt(0).Value;

            // Only digits are counted, so a prompt of '12-345' gives 5 and a three-second
            // countdown.
            int length = Regex.Replace(args.ElementAt(0).Value, "[^0-9]", "").Length;

            // Fewer than 5 digits give 2 seconds, 5 or 6 digits give 3, and 7 or more give 4.
            if (length < 5)
            {
                countDown = 2;
            }
            else if (length < 7)
            {
                countDown = 3;
            }
            else
            {
                countDown = 4;
            }

            myDispatcherTimer.Start();
            time1.setDisplay(countDown);
        }
    }
}
