/*
 * Runs the client from start to end through Run and checks what the screen, the host's log and the
 * server's posts show. Each test writes its own question set with Set, Section and Element, and
 * starts a fresh Run on it. It then clicks or waits and reads the XML the client posted at a
 * section change or at the end. The tests cover a new, partial, completed and misordered set,
 * failed downloads and saves, and the completion event.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using Xunit;
using static SilverlightApplication6.Tests.Run;

namespace SilverlightApplication6.Tests
{
    public class FlowTests
    {
        /// <summary>
        /// A one-step testIntroduction shared by the tests. Its "Welcome" text is what the screen
        /// shows when a set starts at the Introduction section.
        /// </summary>
        private static readonly string Intro = Element("testIntroduction", "<text>Welcome</text>");

        [Fact]
        public void StartShowsTheFirstStepOfTheDownloadedSet()
        {
            Run run = new Run(Set(Section("Introduction", "false", Intro)));
            Assert.Contains("Welcome", run.Screen);
            Assert.Contains("button Proceed: Proceed", run.Screen);
        }

        [Fact]
        public void FailedDownloadShowsAMessage()
        {
            // A null set writes no file, so the server has nothing to serve and the download
            // fails.
            Run run = new Run(null);
            Assert.Contains("message box: ERROR LOADING XML: ", run.Log);
        }

        [Fact]
        public void NewAssessmentStoresEachAnswerAndPostsAtTheSectionChange()
        {
            // The first section has two steps and the second has one. The &amp; in the text checks
            // that markup characters survive the round trip through the client.
            string set = Set(
                Section("Introduction", "false", Intro, Element("boolControl", "<text>First: 1+1=2 &amp; 50%</text>")),
                Section("Reading", "false", Element("boolControl", "<text>Second</text>")));
            Run run = new Run(set);
            run.Do("click Proceed");
            // The expected 50 fits one step shown before the current one, out of the section's
            // two. The same reckoning gives 40 for three shown of five in QDispatchTests.
            Assert.Contains("progress 50", run.Screen);
            run.Do("click No");
            XDocument post = run.Post(1);
            // Responses are in document order: the introduction's PROCEED, the No answer as F, and
            // an empty response for Reading's step, which has not been answered yet.
            Assert.Equal(new[] { "PROCEED", "F", "" }, post.Descendants("response").Select(r => r.Value));
            Assert.Equal(new[] { "true", "false" }, post.Descendants("section").Select(s => s.Attribute("completed").Value));
            Assert.Equal("false", post.Root.Attribute("testComplete").Value);
            // The second text element is the boolControl's. Parsing the post unescapes &amp;, so
            // equality with "&" shows the client escaped it once.
            Assert.Equal("First: 1+1=2 & 50%", post.Descendants("text").ElementAt(1).Value);
            // The new section starts with its title, and its progress falls back to 0.
            Assert.StartsWith("Reading\nprogress 0\nSecond", run.Screen);

            // A post that the server can't store is reported.
            run = new Run(set);
            // With a directory at the stored file's path, the server cannot write the post, so the
            // client gets a failed save back.
            File.Delete(run.Stored);
            Directory.CreateDirectory(run.Stored);
            run.Do("click Proceed", "click No").Post(1);
            // Pumps the dispatcher so that the client handles the failed save before the log is
            // read.
            PluginHost.Pump(TimeSpan.FromSeconds(10));
            Assert.Contains("message box: ERROR SAVING XML: ", run.Log);
        }

        [Fact]
        public void PartialAssessmentContinuesOrRestarts()
        {
            // Introduction is done and Reading is not, which QDispatchTests calls partial (1).
            string set = Set(Section("Introduction", "true", Intro), Section("Reading", "false", Element("boolControl", "<text>Second</text>")));
            Run run = new Run(set);
            // The expected 50 is one completed section of two, matching getInitialPercentage's 25
            // for one of four.
            Assert.StartsWith("Partially completed test found!\nprogress 50", run.Screen);
            Assert.Contains("Second", run.Do("click Continue").Screen);

            // Restart resets the sections, so the set replays from the Introduction at 0%.
            run = new Run(set).Do("click Restart");
            Assert.StartsWith("Introduction\nprogress 0\nWelcome", run.Screen);
            XDocument post = run.Do("click Proceed").Post(1);
            // The first response after Restart is PROCEED again, so the introduction was answered
            // anew and not kept from the stored set.
            Assert.Equal("PROCEED", post.Descendants("response").First().Value);
        }

        [Fact]
        public void CompletedAssessmentOffersTheResults()
        {
            // Every section is completed, which testForCompletion reports as 2, so the results are
            // offered at 100%.
            Run run = new Run(Set(Section("Introduction", "true", Intro)));
            Assert.StartsWith("Completed test found!\nprogress 100", run.Screen);
            run.Do("click View results");
            Assert.Contains("script viewResults:", run.Log);
            // The results script is given the assessment XML, which still holds the set's
            // elements.
            Assert.Contains("<text>Welcome</text>", run.Log);
        }

        [Fact]
        public void CompletedSectionAfterAnIncompleteOneIsAnError()
        {
            // A completed section after an incomplete one is testForCompletion's case 3.
            Run run = new Run(Set(Section("Introduction", "false", Intro), Section("Reading", "true", Intro)));
            Assert.Contains("Error!\nOrdering of sections is incorrect", run.Screen);
        }

        [Fact]
        public void EndPostsTheCompletedAssessmentAndOffersTheResults()
        {
            Run run = new Run(Set(Section("Introduction", "false", Intro), Section("Reading", "false", Element("boolControl", "<text>Q</text>"))));
            // The first post comes at the change to Reading. The second comes once the last step
            // is answered.
            run.Do("click Proceed").Post(1);
            XDocument post = run.Do("click Yes").Post(2);
            Assert.Equal("true", post.Root.Attribute("testComplete").Value);
            Assert.All(post.Descendants("section"), s => Assert.Equal("true", s.Attribute("completed").Value));
            Assert.Equal("T", post.Descendants("response").Last().Value);
            Assert.StartsWith("End Of Assessment\nprogress 100", run.Screen);
            run.Do("click View results");
            Assert.Contains("script viewResults:", run.Log);

            // An answer given while the section's post is under way leaves that post as it was.
            run = new Run(Set(Section("Introduction", "false", Intro), Section("Reading", "false", Element("boolControl", "<text>Q</text>"))));
            // Yes is clicked before the first post is awaited, so the answer races that post.
            run.Do("click Proceed", "click Yes").Post(2);
            // At least one post still has testComplete false, so the section-change post was not
            // rewritten by the later answer.
            Assert.Contains(run.Server.Posts, p => XDocument.Parse(p).Root.Attribute("testComplete").Value == "false");
        }

        [Fact]
        public void AssessmentCompleteEventReachesASubscriber()
        {
            Run run = new Run(Set(Section("Introduction", "false", Intro)));
            string xml = null;
            run.Page.Main.AssessmentCompleteEvent += (sender, e) => xml = e.Xml;
            // The event is raised directly, so only delivery to a subscriber is tested here, not
            // the flow that raises it.
            run.Page.Main.OnAssessmentComplete(this, new AssessmentCompleteArgs("<root/>"));
            Assert.Equal("<root/>", xml);
        }
    }
}
