using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace SilverlightApplication6
{
    public partial class Bool_Control : DA_Control
    {
        /// <summary>
        /// Asks a yes or no question. The answers are the letters declarationControl uses: "T"
        /// for yes and "F" for no.
        /// </summary>
        public Bool_Control()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A "text" element sets the question; other elements are ignored.
        /// </summary>
        public override void setOptions(IEnumerable<XElement> args)
        {
            for (int i = 0; i < args.Count(); i++)
            {
                switch (args.ElementAt(i).Name.ToString())
                {
                    case "text":
                        theQuestion.Text = args.ElementAt(i).Value;
                        break;
                }
            }
        }

        private void Yes_Click(object sender, RoutedEventArgs e)
        {
            OnQuestionAnswered(sender, new QuestionResponseArgs("T"));
        }

        private void No_Click(object sender, RoutedEventArgs e)
        {
            OnQuestionAnswered(sender, new QuestionResponseArgs("F"));
        }
    }
}
