/*
 * Shows two buttons, continue and restart. Each click reports a fixed answer string, CONTINUE or
 * RESTART, through OnQuestionAnswered and leaves the next step to whatever receives it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace SilverlightApplication6
{
    public partial class PartialControl : DA_Control
    {
        public PartialControl()
        {            
            InitializeComponent();

            continueTest.Click += new RoutedEventHandler(continueTest_Click);
            restartTest.Click += new RoutedEventHandler(restartTest_Click);
        }

        void restartTest_Click(object sender, RoutedEventArgs e)
        {
            // The clicked button is passed as sender, whereas RapidNamingControl passes the
            // control itself.
            OnQuestionAnswered(sender, new QuestionResponseArgs("RESTART"));
            // Reset the test to beginning
        }

        void continueTest_Click(object sender, RoutedEventArgs e)
        {
            OnQuestionAnswered(sender, new QuestionResponseArgs("CONTINUE"));
            // Continue The Test
        }
    }
}
