/*
 * Shows intro text taken from the first option element, and reports the fixed answer "PROCEED"
 * when the button is clicked.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Xml.Linq;

namespace SilverlightApplication6
{
    public partial class assessmentIntroControl : DA_Control
    {
        public assessmentIntroControl()
        {
            InitializeComponent();
            Proceed.Click += new RoutedEventHandler(Proceed_Click);
        }

        void Proceed_Click(object sender, RoutedEventArgs e)
        {
            OnQuestionAnswered(sender, new QuestionResponseArgs("PROCEED"));
        }

        public override void setOptions(IEnumerable<XElement> args)
        {
            // Only the first element is read, whatever its name; an empty sequence makes ElementAt
            // throw.
            Text.Text = args.ElementAt(0).Value;
        }
    }
}
