/*
 * Defines the handler signature and event-argument type the question controls use to report an
 * answer as a read-only string.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace SilverlightApplication6
{
    public delegate void QuestionResponseHandler(object sender, QuestionResponseArgs e);

    public class QuestionResponseArgs : RoutedEventArgs
    {
        private String response = null;
        public QuestionResponseArgs(String _response)
        {
            this.response = _response;
        }

        public String Response
        {
            get { return this.response; }
        }
    }
}
