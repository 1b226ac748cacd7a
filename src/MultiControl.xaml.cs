/*
 * Shows a question with up to four answer buttons and reports the chosen answer as a digit string
 * from "1" to "4" through OnQuestionAnswered. The constructor collapses every button. setOptions
 * then labels and shows only those buttons whose option element appears, so the buttons on screen
 * match the options supplied. A click on any shown button, or digit keys 1 to 3, lead to the same
 * answer strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Xml.Linq;

namespace SilverlightApplication6
{
    public partial class Multi_Control : DA_Control
    {

        #region Construction

        public Multi_Control()
        {
            InitializeComponent();
            // Buttons start hidden so that an option absent from the data leaves no empty button
            // behind; the key handler also checks this visibility before it answers.
            button1.Visibility = System.Windows.Visibility.Collapsed;
            button2.Visibility = System.Windows.Visibility.Collapsed;
            button3.Visibility = System.Windows.Visibility.Collapsed;
            button4.Visibility = System.Windows.Visibility.Collapsed;
            // KeyDown is handled on the control itself, so a key reaches this handler only while
            // focus is on the control or inside it.
            this.KeyDown += new System.Windows.Input.KeyEventHandler(Multi_Control_KeyDown);
        }

        #endregion

        private void Multi_Control_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only keys 1 to 3 answer here, each while its button is shown; answer "4" comes from
            // button4 alone, and any other key is ignored.
            switch (e.Key)
            {
                // D1 to D3 are the main-row digit keys; numeric keypad digits are different Key
                // values and fall to default.
                case Key.D1:
                    if (button1.Visibility == System.Windows.Visibility.Visible)
                        OnQuestionAnswered(sender, new QuestionResponseArgs("1"));
                    break;
                case Key.D2:
                    if (button2.Visibility == System.Windows.Visibility.Visible)
                        OnQuestionAnswered(sender, new QuestionResponseArgs("2"));
                    break;
                case Key.D3:
                    if (button3.Visibility == System.Windows.Visibility.Visible)
                        OnQuestionAnswered(sender, new QuestionResponseArgs("3"));
                    break;

                default:
                    break;
            } 
        }      

        #region implemented functions

        public override void setQuestion(string Question)
        {
            theQuestion.Text = Question;
        }

        public override void setOptions(IEnumerable<XElement> args)
        {
            // Elements are matched by name, so their order does not matter. A name that occurs
            // twice leaves the later value on the button, and unknown names are skipped. Buttons
            // shown by an earlier call stay shown, because nothing here collapses them again.
            for (int i = 0; i < args.Count(); i += 1)
            {
                switch (args.ElementAt(i).Name.ToString())
                {
                    case "option-one":
                        button1.Content = args.ElementAt(i).Value;
                        button1.Visibility = System.Windows.Visibility.Visible;
                        break;
                    case "option-two":
                        button2.Content = args.ElementAt(i).Value;
                        button2.Visibility = System.Windows.Visibility.Visible;
                        break;
                    case "option-three":
                        button3.Content = args.ElementAt(i).Value;
                        button3.Visibility = System.Windows.Visibility.Visible;
                        break;
                    case "option-four":
                        button4.Content = args.ElementAt(i).Value;
                        button4.Visibility = System.Windows.Visibility.Visible;
                        break;
                    // Whichever of this and setQuestion runs last decides the question text shown.
                    case "text":
                        theQuestion.Text = args.ElementAt(i).Value;
                        break;

                }
            }


        }

        #endregion

        #region Form Events

        /// <summary>
        /// The click handlers need no visibility check, since a collapsed button cannot be clicked.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            OnQuestionAnswered(sender, new QuestionResponseArgs("1"));
        }
        private void button2_Click(object sender, RoutedEventArgs e)
        {
            OnQuestionAnswered(sender, new QuestionResponseArgs("2"));
        }
        private void button3_Click(object sender, RoutedEventArgs e)
        {
            OnQuestionAnswered(sender, new QuestionResponseArgs("3"));
        }
        private void button4_Click(object sender, RoutedEventArgs e)
        {
            OnQuestionAnswered(sender, new QuestionResponseArgs("4"));
        }
        #endregion
    }
}
