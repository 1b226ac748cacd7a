/*
 * Shows a question with up to three answer buttons and reports the pick as "1", "2" or "3" through
 * OnQuestionAnswered. All buttons begin collapsed. setOptions labels and shows each button whose
 * option element is present, and it can also replace the question text. A click and the matching
 * digit key give the same answer. A key counts only while its button is visible, so the key for an
 * option the data left out does nothing.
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


using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Linq;

namespace SilverlightApplication6
{
    public partial class WordReadingControl : DA_Control
    {

        #region Construction

        public WordReadingControl()
        {
            InitializeComponent();
            // Buttons stay hidden until setOptions names them; the key handler relies on this
            // visibility to ignore keys for absent options.
            button1.Visibility = System.Windows.Visibility.Collapsed;
            button2.Visibility = System.Windows.Visibility.Collapsed;
            button3.Visibility = System.Windows.Visibility.Collapsed;
            this.KeyDown += new System.Windows.Input.KeyEventHandler(WordReadingControl_KeyDown);
        }

        #endregion

        private void WordReadingControl_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Keys 1 to 3 give the same answers as buttons 1 to 3, each while its button is
            // shown; any other key is ignored.
            switch (e.Key)
            {
                // Only main-row digit keys match here; keypad digits are other Key values and go
                // to default.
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
            // Matching is by element name, not position. For example, elements option-three and
            // text alone show only button3 and set the question, leaving buttons 1 and 2 hidden.
            // An "option-four" element has no case here and is ignored, as is any other unknown
            // name.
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
                    // Whichever of this and setQuestion runs last decides the text shown.
                    case "text":
                        theQuestion.Text = args.ElementAt(i).Value;
                        break;
                        
                }
            }


        }

        #endregion

        #region Form Events

        /// <summary>
        /// Sends the same string as key 1, so both ways of answering give the same result.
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
        #endregion
    }
}
