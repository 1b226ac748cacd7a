/*
 * Fills in a question with up to three answer buttons from XML elements, then reports which button
 * was clicked. setOptions sets the question text and makes visible each button whose option
 * element is given. Each click handler raises OnQuestionAnswered with that button's position as a
 * string.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;

namespace SilverlightApplication6
{
    public partial class LateralityControl : DA_Control
    {

        public LateralityControl()
        {
            InitializeComponent();
        }

        public override void setOptions(IEnumerable<XElement> args)
        {
            // Each pass calls Count and ElementAt, which walk args again, so args must yield the
            // same elements in the same order every time it is enumerated.
            for (int i = 0; i < args.Count(); ++i)
            {
                // Unrecognized element names are skipped, and a repeated name overwrites the
                // earlier value, so the last one wins.
                switch (args.ElementAt(i).Name.ToString())
                {   
                    case "text":
                        this.Question.Text = args.ElementAt(i).Value;
                        break;
                    case "option-one":
                        this.Button1.Content = args.ElementAt(i).Value;
                        this.Button1.Visibility = System.Windows.Visibility.Visible;
                        break;
                    case "option-two":
                        this.Button2.Content = args.ElementAt(i).Value;
                        this.Button2.Visibility = System.Windows.Visibility.Visible;
                        break;
                    case "option-three":
                        this.Button3.Content = args.ElementAt(i).Value;
                        this.Button3.Visibility = System.Windows.Visibility.Visible;
                        break;
                }
            }

        }

        private void Button1_Click(object sender, RoutedEventArgs e)
        {
            // The answer is the button's position ("1"), not the option text shown on it.
            OnQuestionAnswered(sender, new QuestionResponseArgs("1"));
        }

        private void Button2_Click(object sender, RoutedEventArgs e)
        {
            OnQuestionAnswered(sender, new QuestionResponseArgs("2"));
        }

        private void Button3_Click(object sender, RoutedEventArgs e)
        {
            OnQuestionAnswered(sender, new QuestionResponseArgs("3"));
        }

    }
}
