/*
 * Runs an assessment inside the page. When the page loads, it downloads XML from the address in
 * the application's xmlUrl resource, has QDispatch sort that XML into status 0 to 3, and puts a
 * matching control in grid row 3. A question control reports its answer through
 * QuestionAnsweredEvent. The page passes the response to QDispatch, swaps in the control for the
 * next element, and updates the section label and progress bar. When the section label changes,
 * and again at the end, it posts the assessment XML back to the same address through a chain of
 * asynchronous request callbacks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Net;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Xml.Linq;

namespace SilverlightApplication6
{
    public partial class MainPage : UserControl
    {
        /// <summary>
        /// Address read from the application resources on load. The later POST goes to the same
        /// address, which send_Response reads again into a local variable.
        /// </summary>
        private string xmlUrl;
        /// <summary>
        /// The question control now shown in row 3, which each answer handler removes before adding
        /// the next. It is null when setup_Control built nothing, as at the end of the assessment.
        /// </summary>
        private UIElement ui_Element = null;
        /// <summary>
        /// The downloaded XML is kept so the continue and restart paths can reload the questions
        /// from it without a second download.
        /// </summary>
        private string xmlResult;
        /// <summary>
        /// Questions are loaded into this object and responses passed to it. Section names,
        /// progress and the XML to post are read back from it.
        /// </summary>
        private QDispatch assessment = new QDispatch();
        /// <summary>
        /// Passed to getXML with each post. It is set true only on the path where no further
        /// control comes back.
        /// </summary>
        private bool testComplete = false;

        public event AssessmentCompleteHandler AssessmentCompleteEvent;
        
        // Constructor
        public MainPage()
        {
            InitializeComponent();
            this.Loaded  += MainPage_Loaded;
            // The constructor subscribes this empty handler, so OnAssessmentComplete can raise the
            // event even when no other listener is attached.
            AssessmentCompleteEvent += new AssessmentCompleteHandler(MainPage_AssessmentCompleteEvent);
        }
        
        private void MainPage_AssessmentCompleteEvent(object sender, AssessmentCompleteArgs e)
        {           
        }

        /// <summary>
        /// Raises AssessmentCompleteEvent with the page as sender, whatever sender it was given.
        /// </summary>
        public void OnAssessmentComplete(Object sender, AssessmentCompleteArgs e)
        {
            AssessmentCompleteEvent(this, e);
        }
        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            // The value must be an absolute URL. The Uri below is built with UriKind.Absolute, so
            // a relative value throws.
            xmlUrl = ((App)Application.Current).Resources["xmlUrl"].ToString();
            WebClient wc = new WebClient(); /// lets get the text file - download the file using asynch
            wc.DownloadStringCompleted += wc_DownloadStringCompleted;
            // The download is asynchronous. In Silverlight, WebClient raises
            // DownloadStringCompleted back on the UI thread, so the handler may touch page
            // elements directly.
            wc.DownloadStringAsync(new Uri(xmlUrl, UriKind.Absolute));
        }

        private void wc_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {

            // e.Result may be read only when Error is null. Otherwise the else branch reports the
            // error and nothing is shown.
            if (e.Error == null)
            {
                xmlResult = e.Result;
                
                // The status picks the first screen. 0 loads the questions and shows the first
                // element, 1 offers to continue a partial test, 2 reports a completed one, and 3
                // shows an ordering error. Any other value adds nothing.
                switch (assessment.testForCompletion(xmlResult))
                {
                    case 0:
                        // Questions must be loaded before nextElement is called.
                        assessment.loadQuestions(xmlResult);
                        ui_Element = setup_Control(assessment.nextElement());
                        LayoutRoot.Children.Add(ui_Element);
                        break;
                    case 1:
                        // The questions are not loaded on this path. Loading waits for the user's
                        // choice, which CustomControl_CompletionAnsweredEvent handles.
                        ui_Element = setup_PartialControl(assessment.getInitialPercentage());
                        currentSection.Text = "Partially completed test found!";
                        LayoutRoot.Children.Add(ui_Element);
                        break;
                    case 2:
                        ui_Element = setup_CompletedControl();
                        currentSection.Text = "Completed test found!";
                        LayoutRoot.Children.Add(ui_Element);
                        break;
                    case 3:
                        currentSection.Text = null;
                        // The error control is not kept in ui_Element and has no answer handler,
                        // so the page stays on this message.
                        ErrorControl cc = new ErrorControl("Error!\nOrdering of sections is incorrect");
                        cc.SetValue(Grid.RowProperty, 3);
                        LayoutRoot.Children.Add(cc);
                        this.UpdateLayout();
                        break;
                }
                


            }
            else
            {
                /// an error occured when trying to download the file
                MessageBox.Show("ERROR LOADING XML: " + e.Error.ToString());
            }
        }

        /// <summary>
        /// Puts the stored percentage on the progress bar and builds the choice screen. Its answer
        /// goes to CustomControl_CompletionAnsweredEvent instead of the question handler.
        /// </summary>
        private UIElement setup_PartialControl(int percentage)
        {
            sectionProgress.Value = percentage;
            PartialControl pCustomControl = new PartialControl();
            pCustomControl.SetValue(Grid.RowProperty, 3);
            pCustomControl.QuestionAnsweredEvent += new QuestionResponseHandler(CustomControl_CompletionAnsweredEvent);
            pCustomControl.Focus();
            return pCustomControl;
        }
        /// <summary>
        /// Same as the partial case, but the bar is set to full.
        /// </summary>
        private UIElement setup_CompletedControl()
        {
            sectionProgress.Value = 100;
            CompletedControl pCustomControl = new CompletedControl();
            pCustomControl.SetValue(Grid.RowProperty, 3);
            pCustomControl.QuestionAnsweredEvent += new QuestionResponseHandler(CustomControl_CompletionAnsweredEvent);
            pCustomControl.Focus();
            return pCustomControl;

        }
        /// <summary>
        /// Maps an element's Type string to the builder for that control. Matching is exact and
        /// case-sensitive, and spellingControl is built as a Multi_Control. A null element or an
        /// unknown type yields null, which CustomControl_QuestionAnsweredEvent treats as the end of
        /// the assessment.
        /// </summary>
        private UIElement setup_Control(Element e)
        {
            UIElement ui = null;
            if (e != null)
            {
                switch (e.Type)
                {
                    case "boolControl":
                        ui = setup_BoolControl(e);
                        break;
                    case "comprehensionControl":
                        ui = setup_ComprehensionControl(e);
                        break;
                    case "rapidNamingControl":
                        ui = setup_RapidNamingControl(e);
                        break;
                    case "visDiscriminationControl":
                        ui = setup_visDiscriminationControl(e);
                        break;
                    case "visDiscrimination2Control":
                        ui = setup_visDiscrimination2Control(e);
                        break;
                    case "visAssociationControl":
                        ui = setup_visAssociationControl(e);
                        break;
                    case "spellingControl":
                        ui = setup_MultiControl(e);
                        break;
                    case "numberMemoryControl":
                        ui = setup_NumControl(e);
                        break;
                    case "numeracyControl":
                        ui = setup_NumeracyControl(e);
                        break;
                    case "sectionIntroduction":
                        ui = setup_Section_Intro_Control(e);
                        break;
                    case "testIntroduction":
                        ui = setup_Assessment_Intro_Control(e);
                        break;
                    case "whackAMoleControl":
                        ui = setup_Whack_A_Mole_Control(e);
                        break;
                    case "WordsPerMinuteControl":
                        ui = setup_Words_Per_Minute_Control(e);
                        break;
                    case "LateralityControl":
                        ui = setup_Laterality_Control(e);
                        break;
                    case "declarationControl":
                        ui = setup_declaration_Control(e);
                        break;
                    case "declarationTextControl":
                        ui = setup_declaration_Text_Control(e);
                        break;
                    case "WordReadingControl":
                        ui = setup_WordReadingControl(e);
                        break;
                }
                return ui;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Each builder below follows one pattern: create the control, put it in grid row 3 where
        /// the current question is shown, pass the element's Args to setOptions, and send its
        /// answer to CustomControl_QuestionAnsweredEvent.
        /// </summary>
        private UIElement setup_declaration_Text_Control(Element e)
        {
            DeclarationTextControl CustomControl = new DeclarationTextControl();
            CustomControl.SetValue(Grid.RowProperty, 3);
            CustomControl.setOptions(e.Args);
            CustomControl.QuestionAnsweredEvent += new QuestionResponseHandler(CustomControl_QuestionAnsweredEvent);
            CustomControl.Focus();
            return CustomControl;
        }
        private UIElement setup_ComprehensionControl(Element e)
        {
            ComprehensionControl CustomControl = new ComprehensionControl();
            CustomControl.SetValue(Grid.RowProperty, 3);
            CustomControl.setOptions(e.Args);
            CustomControl.QuestionAnsweredEvent += new QuestionResponseHandler(CustomControl_QuestionAnsweredEvent);
            CustomControl.Focus();
            return CustomControl;
        }
        private UIElement setup_RapidNamingControl(Element e)
        {
            RapidNamingControl CustomControl = new RapidNamingControl();
            CustomControl.SetValue(Grid.RowProperty, 3);
            CustomControl.setOptions(e.Args);
            CustomControl.QuestionAnsweredEvent += new QuestionResponseHandler(CustomControl_QuestionAnsweredEvent);
            CustomControl.Focus();
            return CustomControl;
        }
        private UIElement setup_declaration_Control(Element e)
        {
            declarationControl CustomControl = new declarationControl();
            CustomControl.SetValue(Grid.RowProperty, 3);
            CustomControl.setOptions(e.Args);
            CustomControl.QuestionAnsweredEvent += new QuestionResponseHandler(CustomControl_QuestionAnsweredEvent);
            CustomControl.Focus();
            return CustomControl;
        }
        private UIElement setup_Laterality_Control(Element e)
        {
            LateralityControl CustomControl = new LateralityControl();
            CustomControl.SetValue(Grid.RowProperty, 3);
            CustomControl.setOptions(e.Args);
            CustomControl.QuestionAnsweredEvent += new QuestionResponseHandler(CustomControl_QuestionAnsweredEvent);
            CustomControl.Focus();
            return CustomControl;
        }

        private UIElement setup_Words_Per_Minute_Control(Element e)
        {
            WordsPerMinuteControl CustomControl = new WordsPerMinuteControl();
            CustomControl.SetValue(Grid.RowProperty, 3);
            CustomControl.setOptions(e.Args);
            CustomControl.QuestionAnsweredEvent += new QuestionResponseHandler(CustomControl_QuestionAnsweredEvent);
            CustomControl.Focus();
            return CustomControl;
        }
        private UIElement setup_Whack_A_Mole_Control(Element e)
        {
            WhackAMoleControl CustomControl = new WhackAMoleControl();
            CustomControl.SetValue(Grid.RowProperty, 3);
            CustomControl.setOptions(e.Args);
            CustomControl.QuestionAnsweredEvent += new QuestionResponseHandler(CustomControl_QuestionAnsweredEvent);
            CustomControl.Focus();
            return CustomControl;
        }
        private UIElement setup_visAssociationControl(Element e)
        {
            visAssociationControl CustomControl = new visAssociationControl();
            CustomControl.SetValue(Grid.RowProperty, 3);
            CustomControl.setOptions(e.Args);
            CustomControl.QuestionAnsweredEvent += new QuestionResponseHandler(CustomControl_QuestionAnsweredEvent);
            CustomControl.Focus();
            return CustomControl;
        }
        private UIElement setup_visDiscriminationControl(Element e)
        {
            visDiscriminationControl CustomControl = new visDiscriminationControl();
            CustomControl.SetValue(Grid.RowProperty, 3);
            CustomControl.setOptions(e.Args);
            CustomControl.QuestionAnsweredEvent += new QuestionResponseHandler(CustomControl_QuestionAnsweredEvent);
            CustomControl.Focus();
            return CustomControl;
        }
        private UIElement setup_visDiscrimination2Control(Element e)
        {
            visDiscrimination2Control CustomControl = new visDiscrimination2Control();
            CustomControl.SetValue(Grid.RowProperty, 3);
            CustomControl.setOptions(e.Args);
            CustomControl.QuestionAnsweredEvent += new QuestionResponseHandler(CustomControl_QuestionAnsweredEvent);
            CustomControl.Focus();
            return CustomControl;
        }
        private UIElement setup_NumeracyControl(Element e)
        {
            NumeracyControl MyCustomControl = new NumeracyControl();
            MyCustomControl.SetValue(Grid.RowProperty, 3);
            MyCustomControl.setOptions(e.Args);
            MyCustomControl.QuestionAnsweredEvent += new QuestionResponseHandler(CustomControl_QuestionAnsweredEvent);
            MyCustomControl.Focus();
            return MyCustomControl;
        }
        private UIElement setup_Section_Intro_Control(Element e)
        {
            sectionIntroControl CustomControl = new sectionIntroControl();
            CustomControl.SetValue(Grid.RowProperty, 3);
            CustomControl.setOptions(e.Args);
            CustomControl.QuestionAnsweredEvent += new QuestionResponseHandler(CustomControl_QuestionAnsweredEvent);
            CustomControl.Focus();
            return CustomControl;
        }
        private UIElement setup_Assessment_Intro_Control(Element e)
        {
            assessmentIntroControl CustomControl = new assessmentIntroControl();
            CustomControl.SetValue(Grid.RowProperty, 3);
            CustomControl.setOptions(e.Args);
            CustomControl.QuestionAnsweredEvent += new QuestionResponseHandler(CustomControl_QuestionAnsweredEvent);
            CustomControl.Focus();
            return CustomControl;
        }
        private UIElement setup_NumControl(Element e)
        {
            Num_Control MyCustomControl = new Num_Control();
            MyCustomControl.SetValue(Grid.RowProperty, 3);
            MyCustomControl.setOptions(e.Args);
            MyCustomControl.QuestionAnsweredEvent += new QuestionResponseHandler(CustomControl_QuestionAnsweredEvent);
            MyCustomControl.Focus();
            return MyCustomControl;
        }
        private UIElement setup_MultiControl(Element e)
        {
            Multi_Control MyCustomControl = new Multi_Control();
            MyCustomControl.setOptions(e.Args);
            MyCustomControl.SetValue(Grid.RowProperty, 3);
            MyCustomControl.QuestionAnsweredEvent += new QuestionResponseHandler(CustomControl_QuestionAnsweredEvent);
            MyCustomControl.Focus();
            return MyCustomControl;
        }
        private UIElement setup_BoolControl(Element e)
        {
            Bool_Control MyCustomControl = new Bool_Control();
            MyCustomControl.setOptions(e.Args);
            MyCustomControl.SetValue(Grid.RowProperty, 3);
            MyCustomControl.QuestionAnsweredEvent += new QuestionResponseHandler(CustomControl_QuestionAnsweredEvent);
            MyCustomControl.Focus();
            return MyCustomControl;
        }
        private UIElement setup_WordReadingControl(Element e)
        {
            WordReadingControl CustomControl = new WordReadingControl();
            CustomControl.setOptions(e.Args);
            CustomControl.SetValue(Grid.RowProperty, 3);
            CustomControl.QuestionAnsweredEvent += new QuestionResponseHandler(CustomControl_QuestionAnsweredEvent);
            CustomControl.Focus();
            return CustomControl;
        }

        /// <summary>
        /// Handles the choice made on the partial or completed screen. CONTINUE reloads the
        /// questions from the kept XML and shows the next element. RESTART also resets the label to
        /// Introduction and the bar to 0, and calls dePopulate after loading. Any other response
        /// leaves the screen as it is.
        /// </summary>
        private void CustomControl_CompletionAnsweredEvent(object sender, QuestionResponseArgs e)
        {
            if (e.Response == "CONTINUE")
            {
                LayoutRoot.Children.Remove(ui_Element);
                assessment.loadQuestions(xmlResult);
                ui_Element = setup_Control(assessment.nextElement());
                LayoutRoot.Children.Add(ui_Element);
            }
            else if (e.Response == "RESTART")
            {
                LayoutRoot.Children.Remove(ui_Element);
                currentSection.Text = "Introduction";
                sectionProgress.Value = 0;
                assessment.loadQuestions(xmlResult);
                // dePopulate runs after loadQuestions, so it acts on the freshly loaded questions
                // and not on a previous load.
                assessment.dePopulate();
                ui_Element = setup_Control(assessment.nextElement());
                LayoutRoot.Children.Add(ui_Element);
            }
        }

        /// <summary>
        /// Moves the assessment on after a question control answers. The response is stored, the
        /// next control replaces the old one, focus is given back after layout, and the bar is
        /// refreshed. A change of section name triggers a post of the results so far. When no
        /// control comes back, the end screen is shown and a final post is sent with testComplete
        /// true.
        /// </summary>
        private void CustomControl_QuestionAnsweredEvent(object sender, QuestionResponseArgs e)
        {
            DA_Control daControl = null; 
            // The answered control is removed first, so a null response leaves row 3 empty.
            LayoutRoot.Children.Remove(ui_Element);
            if (e.Response != null)
            {                
                assessment.putResponse(e.Response);
                ui_Element = setup_Control(assessment.nextElement());
                // A null ui_Element casts to a null daControl without error. daControl is used
                // only inside the non-null branch.
                daControl = (DA_Control)ui_Element;                 
                if (ui_Element != null)
                {                    
                    LayoutRoot.Children.Add(ui_Element); 
                    // Layout is updated before returnFocus so the newly added control is in the
                    // visual tree and can take focus.
                    this.UpdateLayout();
                    daControl.returnFocus();
                    sectionProgress.Value = assessment.sectionPercentageComplete();
                    // The label also records the last section seen. A different name means the
                    // answer crossed into a new section, which posts the results with testComplete
                    // false.
                    if (currentSection.Text != assessment.currentSection())
                    {
                        currentSection.Text = assessment.currentSection();
                        testComplete = false;
                        send_Response();
                    }
                }
                else 
                {

                    endOfAssessment endOfAssess = new endOfAssessment();
                    endOfAssess.SetValue(Grid.RowProperty, 3);
                    LayoutRoot.Children.Add(endOfAssess);
                    this.UpdateLayout();
                    // End screen: the bar is full, the label is fixed, and a last post goes out
                    // with testComplete true. ui_Element stays null here.
                    sectionProgress.Value = 100;    
                    currentSection.Text = "End Of Assessment";
                    testComplete = true;        
                    send_Response();
                }
            }
        }
        /// <summary>
        /// Starts a three-step chain. This method opens a form POST, RequestReady writes the body,
        /// and ResponseReady reads the reply. Each step runs when the previous asynchronous call
        /// completes.
        /// </summary>
        private void send_Response()
        {           
            string xmlUrl = ((App)Application.Current).Resources["xmlUrl"].ToString();
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(xmlUrl, UriKind.Absolute));
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            // The assessment is read here, on the UI thread, as it stands at this call; RequestReady
            // runs later, on another thread.
            string xml = assessment.getXML(testComplete);
            // The lambda captures the XML string, while the request itself travels as the async
            // state that RequestReady reads back.
            request.BeginGetRequestStream(asyncResult => RequestReady(asyncResult, xml), request);
            
        }
        /// <summary>
        /// Finishes opening the request stream, writes the form body and starts waiting for the
        /// reply. It reads no page controls.
        /// </summary>
        private void RequestReady(IAsyncResult asyncResult, string xml)
        {
            HttpWebRequest request = (HttpWebRequest)asyncResult.AsyncState;
            Stream stream = request.EndGetRequestStream(asyncResult);
            StreamWriter writer = new StreamWriter(stream);
            
            // The body is a single form field named assessmentXml, its value URL-encoded. WriteLine
            // adds a trailing newline.
            writer.WriteLine("assessmentXml=" + HttpUtility.UrlEncode(xml));
            writer.Flush();
            // Closing the writer also closes the request stream, which must be done before
            // BeginGetResponse is called.
            writer.Close();
            request.BeginGetResponse(new AsyncCallback(ResponseReady), request);
        }

        /// <summary>
        /// Completes the request off the UI thread. Failures reach the user through the Dispatcher.
        /// On success the reply is read to its end and the stream is closed.
        /// </summary>
        private void ResponseReady(IAsyncResult asyncResult)
        {
            HttpWebRequest request = asyncResult.AsyncState as HttpWebRequest;
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.EndGetResponse(asyncResult);
            }
            catch (WebException x)
            {
                // An error status or a failed connection: the user is told on the UI thread that
                // the answers were not saved.
                Dispatcher.BeginInvoke(() => MessageBox.Show("ERROR SAVING XML: " + x.ToString()));
                return;
            }
            Stream stream = response.GetResponseStream();
            StreamReader sr = new StreamReader(stream);
            String strResult = "";
            String line = "";
            line = sr.ReadLine();
            //read the server response
            while (line != null)
            {
                // Lines are joined with their breaks dropped, so "a" and "b" on two lines give
                // "ab".
                strResult += line;
                line = sr.ReadLine();
            }
            stream.Close();
        }
    }
}
