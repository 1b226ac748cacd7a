/*
 * Shows a prompt with a fifteen-second countdown beside a text box, and sends the number typed
 * into that box. setOptions starts a one-second DispatcherTimer. Each tick lowers countDown and
 * updates time1, and at zero the prompt is hidden and the box is disabled and turned red. Pressing
 * Enter or the button sends the typed text, reduced to its digits, through OnQuestionAnswered and
 * stops the timer.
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
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Threading;



namespace SilverlightApplication6
{
    public partial class visDiscrimination2Control : DA_Control
    {

        #region Construction

        public visDiscrimination2Control()
        {
            InitializeComponent();
            
            // Pressing enter is the same as OK'ing
            KeyDown += new System.Windows.Input.KeyEventHandler(Num_Control_KeyDown);

            myDispatcherTimer.Interval = new System.TimeSpan(0, 0, 0, 1, 0); // 1 second
            myDispatcherTimer.Tick += new EventHandler(myDispatcherTimer_Tick);
        }

        #endregion

        public override void returnFocus()
        {
            base.returnFocus();
            textBox1.Focus();
        }


        /* This timer counts down the seconds remaining. At the end, the field converts
         * to red */
        DispatcherTimer myDispatcherTimer = new DispatcherTimer();

        int countDown = 15;      

        /// <summary>
        /// Starting from 15, the fifteenth tick brings countDown to 0, hides the label, locks the
        /// text box and stops the timer, leaving 0 on the display. The countDown &gt; 0 guard keeps
        /// the value from going below zero.
        /// </summary>
        void myDispatcherTimer_Tick(object sender, EventArgs e)
        {
            if (countDown > 0)
            {
                countDown--;
                if (countDown == 0)
                {
                    this.label1.Visibility = System.Windows.Visibility.Collapsed;
                    this.textBox1.Background = new SolidColorBrush(Colors.White);
                    this.textBox1.IsEnabled = false;
                    this.textBox1.Background = new SolidColorBrush(Colors.Red);
                    returnFocus();
                    dispose_Timer();
                }
            }
            time1.setDisplay(countDown);
        }

        /// <summary>
        /// Stops the timer and drops it. The null check lets Enter, the button and the end of the
        /// countdown call this in any order, and more than once.
        /// </summary>
        private void dispose_Timer()
        {
            if (myDispatcherTimer != null)
            {
                myDispatcherTimer.Stop();
                myDispatcherTimer = null;
            }
        }


        private void Num_Control_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Pressing enter is the same as OK'ing
            if (e.Key == Key.Enter)
            {
                // Every non-digit is removed, so "12 a3" is sent as "123", and text with no digits
                // is sent as an empty string.
                string numeralOut = Regex.Replace(textBox1.Text, "[^0-9]", "");
                OnQuestionAnswered(this, new QuestionResponseArgs(numeralOut));
                dispose_Timer();
            }
        }        
        #region Form Events

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            string numeralOut = Regex.Replace(textBox1.Text, "[^0-9]", "");
            OnQuestionAnswered(this, new QuestionResponseArgs(numeralOut));            
            dispose_Timer();
        }

        #endregion

        #region implemented functions

        public override void setQuestion(string Question)
        {
            this.label1.Text = Question;
        }

        public override void setOptions(IEnumerable<XElement> args)
        {
            // Only the first element is read. A non-empty value becomes the prompt and starts the
            // countdown, and the display shows countDown at once (15 on a new control). An empty
            // value hides the box and the display and starts no timer. An empty sequence makes
            // ElementAt(0) throw.
            if (args.ElementAt(0).Value != "")
            {
                this.label1.Text = args.ElementAt(0).Value;
                myDispatcherTimer.Start();
                time1.setDisplay(countDown);
            }
            else
            {
                this.label1.Text = "";
                this.textBox1.Visibility = System.Windows.Visibility.Collapsed;
                this.time1.Visibility = System.Windows.Visibility.Collapsed;
                
            }
            
        }

        #endregion
    }
}
