/*
 * Sends the typed text as the answer when Proceed is clicked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Text.RegularExpressions;

namespace SilverlightApplication6
{
    public partial class DeclarationTextControl : DA_Control
    {
        public DeclarationTextControl()
        {
            InitializeComponent();
        }
        
        private void Proceed_Click(object sender, RoutedEventArgs e)
        {
            // Each character that is not an ASCII letter or digit becomes one space, so length is
            // kept: "don't!" becomes "don t ".
            string output = Regex.Replace(input.Text,"[^a-zA-Z0-9]"," ");
            OnQuestionAnswered(sender, new QuestionResponseArgs(output));
        }
    }
    
}
