/*
 * Timed typing task. Start enables the text box and starts a one-second timer. Once time runs out,
 * the box and prompt are hidden, a TimeOutControl is shown and Proceed appears. Proceed sends the
 * typed text as the answer, with every character other than an ASCII letter or digit replaced by a
 * space.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using System.Windows.Threading;
using System.Text.RegularExpressions;


namespace SilverlightApplication6
{
    public partial class WordsPerMinuteControl : DA_Control
    {
        private DispatcherTimer dispatcherTimer = new DispatcherTimer();
        /// <summary>
        /// The constructor shows 120. Each tick shows countDown and then decrements it, so tick k
        /// shows 120 minus k. The time-out comes on tick 120, which shows 0, about 120 seconds
        /// after Start.
        /// </summary>
        private int countDown = 119;

        public WordsPerMinuteControl()
        {            
            InitializeComponent();
            dispatcherTimer.Tick += dispatcherTimer_Tick;
            dispatcherTimer.Interval = new TimeSpan(0, 0, 1);
            time1.setDisplay(120);
            
        }
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            time1.setDisplay(countDown);
            countDown--;

            if (countDown == -1)
            {
                textBox1.Visibility = Visibility.Collapsed;
                Proceed.Visibility = Visibility.Visible;
                dispatcherTimer.Stop();
                QuestionText.Visibility = Visibility.Collapsed;
                TimeOutControl tc = new TimeOutControl();
                tc.SetValue(Grid.RowProperty, 1);
                tc.SetValue(Grid.MarginProperty, new Thickness(10));
                tc.SetValue(Grid.HeightProperty, 90.0);
                LayoutRoot.Children.Add(tc);
            }
        }
        /// <summary>
        /// Only an answer element is used, and its value becomes QuestionText. Other elements are
        /// ignored, and a later answer element overwrites an earlier one.
        /// </summary>
        public override void setOptions(IEnumerable<XElement> args)
        {
            for (int i = 0; i < args.Count(); i++)
            {
                switch (args.ElementAt(i).Name.ToString())
                {
                    case "answer":
                        QuestionText.Text = args.ElementAt(i).Value;
                        break;
                    

                }
            }
        }

        private void Start_Click(object sender, RoutedEventArgs e)
        {
            Start.Visibility = Visibility.Collapsed;
            textBox1.IsEnabled = true;
            textBox1.Background = new SolidColorBrush(Colors.White);
            textBox1.Focus();
            dispatcherTimer.Start();
        }

        private void Proceed_Click(object sender, RoutedEventArgs e)
        {
            // For example, "don't stop!" becomes "don t stop ". The length and word gaps are kept,
            // but punctuation is not.
            string reply = Regex.Replace(textBox1.Text, @"[^a-zA-Z0-9]", " ");
            OnQuestionAnswered(sender, new QuestionResponseArgs(reply));
        }
    }
}
