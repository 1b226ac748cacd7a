/*
 * Carries the XML text of a finished assessment to handlers of AssessmentCompleteHandler, which
 * read it back through the read-only Xml property.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace SilverlightApplication6 {
    public delegate void AssessmentCompleteHandler(object sender, AssessmentCompleteArgs e);

    public class AssessmentCompleteArgs{

        /// <summary>
        /// Set once by the constructor and never changed; a null passed in is stored as given.
        /// </summary>
        private string AssessmentXml = null;   

        public AssessmentCompleteArgs(string _xml) {
            AssessmentXml = _xml;
        }

        public string Xml {
            get { return AssessmentXml; }
        }
    }
}
