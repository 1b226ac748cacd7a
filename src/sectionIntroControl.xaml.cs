/*
 * Shows a section title and body from the first two option elements, and reports the fixed answer
 * "PROCEED" when the button is clicked.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Xml.Linq;

namespace SilverlightApplication6
{
    public partial class sectionIntroControl : DA_Control
    {
        public sectionIntroControl()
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
            // Elements are read by position, not by name: the first is the title and the second
            // the text; fewer than two makes ElementAt throw.
            Title.Text = args.ElementAt(0).Value;
            Text.Text = args.ElementAt(1).Value;
        }
    }
}
