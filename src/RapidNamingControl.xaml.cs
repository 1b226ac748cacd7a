/*
 * Shows a naming question with up to four answer buttons and a countdown that hides the choices
 * when it reaches zero. The constructor starts a one-second timer with two seconds on the clock,
 * and setOptions may replace that count with a "time" value. Clicking a choice reports its button
 * number, and the proceed button that appears after the timeout reports an empty answer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Text.RegularExpressions;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Threading;

namespace SilverlightApplication6
{
    public partial class RapidNamingControl : DA_Control
    {
        private DispatcherTimer myDispatcherTimer = new DispatcherTimer();
        private int countDown;          // Seconds left before the options are hidden.  
                                        // If the user clicks on a button then the timer is destroyed.

        public RapidNamingControl()
        {
            InitializeComponent();

            myDispatcherTimer.Interval = new TimeSpan(0, 0, 0, 1, 0);
            myDispatcherTimer.Tick += new EventHandler(myDispatcherTimer_Tick);
            myDispatcherTimer.Start();

            countDown = 2;
            time1.setDisplay(this.countDown);
        }

        public override void returnFocus()
        {
            base.returnFocus();
        }

         /// <summary>
         /// With countDown 2, the first tick gives 1 and the second gives 0, which hides the
         /// options. No later tick can arrive because the timer is then stopped and released.
         /// </summary>
         private void myDispatcherTimer_Tick(object sender, EventArgs e)
        { 
            if (countDown > 0)
            {
                countDown--;
                if (countDown == 0)
                {
                    label1.Visibility = System.Windows.Visibility.Collapsed;
                    btn1.IsEnabled = false;
                    btn1.Visibility = System.Windows.Visibility.Collapsed;
                    btn2.IsEnabled = false;
                    btn2.Visibility = System.Windows.Visibility.Collapsed;
                    btn3.IsEnabled = false;
                    btn3.Visibility = System.Windows.Visibility.Collapsed;
                    btn4.IsEnabled = false;
                    btn4.Visibility = System.Windows.Visibility.Collapsed;
                    btnProceed.Visibility = System.Windows.Visibility.Visible;
                    returnFocus();
                    dispose_Timer();
                }
            }
            // This runs on every tick, including the one that reaches zero, so time1 ends showing
            // 0.
            time1.setDisplay(this.countDown);
        }

        /// <summary>
        /// Both the timeout and a click call this; the null check turns a repeat call into a no-op.
        /// </summary>
        private void dispose_Timer()
        {
            if (myDispatcherTimer != null)
            {
                myDispatcherTimer.Stop();
                myDispatcherTimer = null;
            }
        }

        // On the click function need to stop the timer and then pass the value of the clicked button to the response
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Keeps only the digits of the clicked button's name, so btn3 answers "3".
            string answer = Regex.Replace(((Button)sender).Name, "[^0-9]", "");
            OnQuestionAnswered(this, new QuestionResponseArgs(answer));
            dispose_Timer();
        }

        private void Proceed_Click(object sender, RoutedEventArgs e)
        {
            // Proceed appears only once the countdown has hidden the choices, so it sends an empty
            // answer.
            OnQuestionAnswered(this, new QuestionResponseArgs(""));
        }

        public override void setQuestion(string Question)
        {
            label1.Text = Question;
        }

        public override void setOptions(IEnumerable<XElement> args)
        {
            int numButtons = 0;
            bool taking_time = false;
            for (int i = 0; i < args.Count(); i++)
            {
                switch (args.ElementAt(i).Name.ToString())
                {
                    case "option":

                        // Count the options and fill the matching button with the details
                        numButtons++;
                        // Options fill btn1, btn2 and so on in document order; the n-th option
                        // goes to the button named btn plus n.
                        Button button = (Button)LayoutRoot.FindName("btn" + numButtons.ToString());
                        button.Content = args.ElementAt(i).Value;
                        break;
                    case "image":
                        // The value is a relative path without extension, so pics/cat becomes
                        // pics/cat.png.
                        img.Source = new BitmapImage(new Uri(args.ElementAt(i).Value + ".png", UriKind.Relative));
                        break;
                    
                    case "time":
                        // Replaces the default of two seconds; the timer is already running, so
                        // this becomes the time left from here on.
                        countDown = Convert.ToInt32(args.ElementAt(i).Value);
                        taking_time = true;
                        
                        break;
                }
                
            }
            // btn4 is only made visible here, when exactly four options were given.
            if (numButtons == 4)
                // Make the extra button visible here
                btn4.Visibility = Visibility.Visible;

            if (taking_time)
            {
                label1.Visibility = System.Windows.Visibility.Collapsed;
                // Row 1 collapses and row 0 is fixed at 325 pixels so the image takes the space of
                // the hidden question text. A NaN height lets the image size to that row.
                LayoutRoot.RowDefinitions[1].Height = new GridLength(0,GridUnitType.Pixel);
                LayoutRoot.RowDefinitions[0].Height = new GridLength(325, GridUnitType.Pixel);
                img.Height = double.NaN;
            }
        }
    }
}
