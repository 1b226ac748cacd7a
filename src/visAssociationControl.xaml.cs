/*
 * Multiple-choice question with up to four answer buttons. All buttons start hidden. setOptions
 * shows only those whose option element is present and sets their labels, while a text element
 * sets the question. A click sends the button's position, "1" to "4", through OnQuestionAnswered,
 * which also disables the control.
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
    public partial class visAssociationControl : DA_Control
    {
        public visAssociationControl()
        {
            InitializeComponent();
            // Buttons stay hidden until setOptions supplies their option, so a question with two
            // option elements shows exactly two buttons.
            button1.Visibility = Visibility.Collapsed;
            button2.Visibility = Visibility.Collapsed;
            button3.Visibility = Visibility.Collapsed;
            button4.Visibility = Visibility.Collapsed;
            // Key presses arrive only while this control or a child has focus. MainPage calls
            // returnFocus after adding it.
            KeyDown += new KeyEventHandler(visAssociationControl_KeyDown);
        }

        /// <summary>
        /// Only the main-row keys 1 and 2 answer, the same way as buttons 1 and 2 and while they
        /// are shown. There are no keys for choices 3 and 4, and number-pad keys are not handled.
        /// </summary>
        void visAssociationControl_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.D1:
                    if (button1.Visibility == Visibility.Visible)
                        OnQuestionAnswered(sender, new QuestionResponseArgs("1"));
                    break;
                case Key.D2:
                    if (button2.Visibility == Visibility.Visible)
                        OnQuestionAnswered(sender, new QuestionResponseArgs("2"));
                    break;

            }
        }

        /// <summary>
        /// Writes the same text block as the text element in setOptions, so whichever runs last
        /// wins.
        /// </summary>
        public override void setQuestion(String Question)
        {
           theQuestion.Text = Question;       
        }

        /// <summary>
        /// Element names are matched exactly, and unknown names are skipped. A button's label is
        /// the element's Value, so any nested markup is reduced to its text.
        /// </summary>
        public override void setOptions(IEnumerable<XElement> args)
        {
            for (int i = 0; i < args.Count(); i++)
            {
                switch (args.ElementAt(i).Name.ToString())
                {
                    case "option-one":
                        button1.Content = args.ElementAt(i).Value;
                        button1.Visibility = Visibility.Visible;
                        break;
                    case "option-two":
                        button2.Content = args.ElementAt(i).Value;
                        button2.Visibility = Visibility.Visible;
                        break;
                    case "option-three":
                        button3.Content = args.ElementAt(i).Value;
                        button3.Visibility = Visibility.Visible;
                        break;
                    case "option-four":
                        button4.Content = args.ElementAt(i).Value;
                        button4.Visibility = Visibility.Visible;
                        break;
                    case "text":
                        this.theQuestion.Text = args.ElementAt(i).Value;
                        break;

                }
            
            }
        }
        #region Button Click Functions

        /// <summary>
        /// The response is the button's position as a string, whatever its label says. The key
        /// handler sends the same strings for keys 1 and 2.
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
