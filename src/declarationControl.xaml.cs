/*
 * Collects five yes/no ticks and, when the button is pressed, sends them through
 * OnQuestionAnswered as one string of T and F letters. Handlers named for five checkboxes set and
 * clear matching flags. Button_Click reads only those flags, not the checkboxes themselves.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace SilverlightApplication6
{
    public partial class declarationControl : DA_Control
    {

        public declarationControl()
        {
            InitializeComponent();
        }

        #region Variables

        /// <summary>
        /// There is one flag per checkbox. All start false, so a box never ticked reads as F, the
        /// same as one ticked and then cleared.
        /// </summary>
        private bool chk1 = false;
        private bool chk2 = false;
        private bool chk3 = false;
        private bool chk4 = false;
        private bool chk5 = false;

        #endregion
        #region Form Events

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Letters are appended in box order 1 to 5, so the string is always five characters
            // long; for example, with only boxes 1 and 4 ticked the result is "TFFTF".
            string output = "";

            if (chk1)
            {
                output += "T";
            }
            else
            {
                output += "F";
            }

            if (chk2)
            {
                output += "T";
            }
            else
            {
                output += "F";
            }

            if (chk3)
            {
                output += "T";
            }
            else
            {
                output += "F";
            }

            if (chk4)
            {
                output += "T";
            }
            else
            {
                output += "F";
            }

            if (chk5)
            {
                output += "T";
            }
            else
            {
                output += "F";
            }
            
            
          
            // Nothing is reset after sending, so pressing the button again sends the same string
            // unless a box has changed.
            OnQuestionAnswered(sender, new QuestionResponseArgs(output));

        }

        /// <summary>
        /// Each box has a Checked and an Unchecked handler, so its flag follows the box in both
        /// directions.
        /// </summary>
        private void chkbox1_Checked(object sender, RoutedEventArgs e)
        {
            chk1 = true;
        }

        private void chkbox1_Unchecked(object sender, RoutedEventArgs e)
        {
            chk1 = false;
        }

        private void chkbox2_Checked(object sender, RoutedEventArgs e)
        {
            chk2 = true;
        }

        private void chkbox2_Unchecked(object sender, RoutedEventArgs e)
        {
            chk2 = false;
        }

        private void chkbox3_Checked(object sender, RoutedEventArgs e)
        {
            chk3 = true;
        }

        private void chkbox3_Unchecked(object sender, RoutedEventArgs e)
        {
            chk3 = false;
        }

        private void chkbox4_Checked(object sender, RoutedEventArgs e)
        {
            chk4 = true;
        }

        private void chkbox4_Unchecked(object sender, RoutedEventArgs e)
        {
            chk4 = false;
        }

        private void chkbox5_Checked(object sender, RoutedEventArgs e)
        {
            chk5 = true;
        }

        private void chkbox5_Unchecked(object sender, RoutedEventArgs e)
        {
            chk5 = false;
        }
        #endregion
    }
}
