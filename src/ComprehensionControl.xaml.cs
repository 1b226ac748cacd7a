/*
 * Shows a passage, a question and a set of numbered answer buttons that are filled from XML and
 * report which one was clicked. setOptions walks the given elements in order: "text" goes to
 * Detail, "question" to theQuestion, and each "option" fills the next button btn1, btn2 and so on
 * and makes it visible. Each button's click handler raises OnQuestionAnswered with that button's
 * number as a string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace SilverlightApplication6
{
    public partial class ComprehensionControl : DA_Control
    {
        /// <summary>
        /// Counts the options placed so far, so it also names the next button to fill.
        /// </summary>
        private int numBtns;
        public ComprehensionControl()
        {
            InitializeComponent();
        }
        public override void setQuestion(string Question)
        {
            theQuestion.Text = Question;
        }
        public override void setOptions(IEnumerable<XElement> args) 
        {   
            // Reset so that a repeated call starts again at btn1; buttons shown by an earlier call
            // are not hidden here.
            this.numBtns = 0;
            for (int i = 0; i < args.Count(); i++)
            {
                switch (args.ElementAt(i).Name.ToString())
                {
                    case "option":
                        numBtns += 1;
                        // For example, the third "option" element gives numBtns 3 and looks up
                        // "btn3".
                        Button temp = (Button)LayoutRoot.FindName("btn" + numBtns.ToString());
                        // The option text is put in a wrapping TextBlock so long answers break
                        // across lines within the button.
                        TextBlock t = new TextBlock();
                        t.Text = args.ElementAt(i).Value;
                        t.Width = 460;
                        t.Margin = new Thickness(10, 10, 10, 10);
                        t.FontSize = 15;
                        t.TextAlignment = TextAlignment.Center;
                        t.TextWrapping = TextWrapping.Wrap;
                        temp.Content = t;
                        temp.Visibility = Visibility.Visible;
                        break;
                    case "text":
                        Detail.Text = args.ElementAt(i).Value;
                        break;
                    case "question":
                        theQuestion.Text = args.ElementAt(i).Value;
                        break;
                    default:
                        break;
                }
            }
        }

        private void btn1_Click(object sender, RoutedEventArgs e)
        {
            // The answer sent is the button's number, not the option text it shows.
            OnQuestionAnswered(sender, new QuestionResponseArgs("1"));
        }

        private void btn2_Click(object sender, RoutedEventArgs e)
        {
            OnQuestionAnswered(sender, new QuestionResponseArgs("2"));
        }

        private void btn3_Click(object sender, RoutedEventArgs e)
        {
            OnQuestionAnswered(sender, new QuestionResponseArgs("3"));
        }

        private void btn4_Click(object sender, RoutedEventArgs e)
        {
            OnQuestionAnswered(sender, new QuestionResponseArgs("4"));
        }
        
    }
}
