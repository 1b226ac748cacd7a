/*
 * Shows a prompt for a two-second countdown, then hides it and reveals instructions and four
 * choice buttons. The countdown starts in the constructor, and setOptions fills the prompt and
 * button captions by element name. The answer is reported as '1' to '4', either from a button
 * click or from the matching top-row digit key. Key answers are accepted only after the countdown
 * reaches zero; a click also stops the timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using System.Windows.Threading;

namespace SilverlightApplication6
{
    public partial class visDiscriminationControl : DA_Control
    {
        public visDiscriminationControl()
        {
            InitializeComponent();
            // The countdown and its display start at construction, before setOptions has supplied
            // the prompt or the captions.
            myDispatcherTimer.Interval = new TimeSpan(0, 0, 0, 1, 0);
            myDispatcherTimer.Tick += new EventHandler(myDispatcherTimer_Tick);
            myDispatcherTimer.Start();
            time1.setDisplay(countDown);

            this.button1.Click += new RoutedEventHandler(button1_Click);
            this.button2.Click += new RoutedEventHandler(button2_Click);
            this.button3.Click += new RoutedEventHandler(button3_Click);
            this.button4.Click += new RoutedEventHandler(button4_Click);
            this.KeyDown += new KeyEventHandler(visDiscriminationControl_KeyDown);
        }

        /// <summary>
        /// Only the top-row digit keys 1 to 4 are matched, not the number pad. They answer only
        /// once the countdown has shown the buttons and stopped the timer.
        /// </summary>
        private void visDiscriminationControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (countDown > 0)
                return;
            switch (e.Key)
            {
                case Key.D1:
                    OnQuestionAnswered(sender, new QuestionResponseArgs("1"));
                    break;
                case Key.D2:
                    OnQuestionAnswered(sender, new QuestionResponseArgs("2"));
                    break;
                case Key.D3:
                    OnQuestionAnswered(sender, new QuestionResponseArgs("3"));
                    break;
                case Key.D4:
                    OnQuestionAnswered(sender, new QuestionResponseArgs("4"));
                    break;
            }
        }

        /// <summary>
        /// The tick reveals the buttons at zero and disposes the timer then, so if a click comes
        /// after that, dispose_Timer finds it null and does nothing.
        /// </summary>
        private void button4_Click(object sender, RoutedEventArgs e)
        {
            OnQuestionAnswered(sender, new QuestionResponseArgs("4"));
            dispose_Timer();
        }

        private void button3_Click(object sender, RoutedEventArgs e)
        {
            OnQuestionAnswered(sender, new QuestionResponseArgs("3"));
            dispose_Timer();
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            OnQuestionAnswered(sender, new QuestionResponseArgs("2"));
            dispose_Timer();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            OnQuestionAnswered(sender, new QuestionResponseArgs("1"));
            dispose_Timer();
        }

        /// <summary>
        /// Adds nothing to the base behaviour; the tick calls it when the buttons are revealed.
        /// </summary>
        public override void returnFocus()
        {
            base.returnFocus();
        }

        /// <summary>
        /// Seconds the prompt stays shown; reaching 0 also unlocks the digit keys.
        /// </summary>
        private int countDown = 2;
        private DispatcherTimer myDispatcherTimer = new DispatcherTimer();

        /// <summary>
        /// Tick one lowers 2 to 1; tick two lowers it to 0, swaps the prompt for the instructions
        /// and buttons, and stops the timer; the display updates on both.
        /// </summary>
        private void myDispatcherTimer_Tick(object sender, EventArgs e)
        {
            if (countDown > 0)
            {
                countDown--;
                if (countDown == 0)
                {
                    label1.Visibility = Visibility.Collapsed;
                    instructions.Visibility = Visibility.Visible;
                    button1.Visibility = Visibility.Visible;
                    button2.Visibility = Visibility.Visible;
                    button3.Visibility = Visibility.Visible;
                    button4.Visibility = Visibility.Visible;
                    returnFocus();

                    dispose_Timer();
                }
            }

            time1.setDisplay(countDown);
        }

        /// <summary>
        /// The null check lets the tick and every button handler call this safely more than once.
        /// </summary>
        private void dispose_Timer()
        {
            if (myDispatcherTimer != null)
            {
                myDispatcherTimer.Stop();
                myDispatcherTimer = null;
            }
        }

        public override void setOptions(IEnumerable<XElement> args)
        {
            // Options are matched by name, so their order does not matter; unknown names are
            // ignored and a missing option leaves that button unchanged.
            for (int i = 0; i < args.Count(); i++)
            {
                switch (args.ElementAt(i).Name.ToString())
                {
                    case "option-one":
                        button1.Content = args.ElementAt(i).Value;
                        break;

                    case "option-two":
                        button2.Content = args.ElementAt(i).Value;
                        break;

                    case "option-three":
                        button3.Content = args.ElementAt(i).Value;
                        break;

                    case "option-four":
                        button4.Content = args.ElementAt(i).Value;
                        break;

                    //<text>Put the numbers in ascending order (from smallest to bigger)</text>
                    case "text":
                        label1.Text = args.ElementAt(i).Value;
                        break;
                }
            }
        }
    }
}
