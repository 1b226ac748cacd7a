/*
 * Base class for the question controls. A subclass calls OnQuestionAnswered, which passes the
 * response to the QuestionAnsweredEvent listener and then dims and disables the control so it
 * takes no more input. Subclasses override setQuestion and setOptions, which do nothing here.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Xml.Linq;

namespace SilverlightApplication6
{
    public class DA_Control : UserControl
    {

        public event QuestionResponseHandler QuestionAnsweredEvent;

        public void OnQuestionAnswered(object sender, QuestionResponseArgs e)
        {
            // A subscriber must be attached before any answer is given. MainPage attaches one to
            // each control it builds.
            QuestionAnsweredEvent(this, e);
            DeActivate();
        }
        public DA_Control()
        { }

        public virtual void setQuestion(string Question) { }
        public virtual void setOptions(IEnumerable<XElement> args) { }

        private void DeActivate()
        {
            this.Opacity = 0.4;          
            this.IsEnabled = false;
        }
        public virtual void returnFocus()
        { 
            this.Focus(); 
        }


        

    }
}
