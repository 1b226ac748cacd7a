/*
 * Exercises QDispatch on its own, with no page or server. The tests load a set with loadQuestions,
 * step through it with nextElement, record answers with putResponse, and read the state back from
 * getXML. testForCompletion and the percentage methods are checked against sets whose completed
 * flags are chosen for each case.
 */
using System.Linq;
using System.Xml.Linq;
using Xunit;
using static SilverlightApplication6.Tests.Run;

namespace SilverlightApplication6.Tests
{
    public class QDispatchTests
    {
        private static readonly string Step = Element("boolControl", "<text>Q</text>");

        /// <summary>
        /// Only loads the set; no element is current until nextElement is called.
        /// </summary>
        private static QDispatch Load(string xml)
        {
            QDispatch dispatch = new QDispatch();
            dispatch.loadQuestions(xml);
            return dispatch;
        }

        /// <summary>
        /// Reads each section's completed flag, in document order, from the XML that QDispatch
        /// would post.
        /// </summary>
        private static string[] Completed(QDispatch dispatch)
        {
            return XDocument.Parse(dispatch.getXML(false)).Descendants("section").Select(s => s.Attribute("completed").Value).ToArray();
        }

        [Fact]
        public void TestForCompletionTellsNewPartialCompletedAndMisordered()
        {
            // The codes are: 0 for nothing done, 1 for a completed prefix, 2 for all done, and 3
            // for a completed section after an incomplete one.
            Assert.Equal(0, new QDispatch().testForCompletion(Set(Section("A", "false", Step), Section("B", "false", Step))));
            Assert.Equal(1, new QDispatch().testForCompletion(Set(Section("A", "true", Step), Section("B", "false", Step))));
            Assert.Equal(2, new QDispatch().testForCompletion(Set(Section("A", "true", Step), Section("B", "true", Step))));
            Assert.Equal(3, new QDispatch().testForCompletion(Set(Section("A", "false", Step), Section("B", "true", Step))));
        }

        [Fact]
        public void PercentagesCountCompletedSectionsAndShownSteps()
        {
            QDispatch dispatch = new QDispatch();
            // One completed section of four gives 25.
            dispatch.testForCompletion(Set(Section("A", "true", Step), Section("B", "false", Step), Section("C", "false", Step), Section("D", "false", Step)));
            Assert.Equal(25, dispatch.getInitialPercentage());

            dispatch = Load(Set(Section("A", "false", Step, Step, Step, Step, Step)));
            dispatch.nextElement();
            dispatch.nextElement();
            dispatch.nextElement();
            // The expected 40 fits two steps finished before the third current one, out of five:
            // 2/5 = 40%.
            Assert.Equal(40, dispatch.sectionPercentageComplete());
        }

        [Fact]
        public void GetXmlKeepsElementsWithTheirResponsesAndWritesAMissingVersionAsOne()
        {
            // The root has no version attribute, and the element carries an extra attribute that
            // must be kept.
            QDispatch dispatch = Load("<root>" + Section("A", "false", "<element type=\"t\" id=\"7\" extra=\"x\"><text>Q</text><response/></element>") + "</root>");
            dispatch.nextElement();
            dispatch.putResponse("A1");
            XElement root = XDocument.Parse(dispatch.getXML(true)).Root;
            Assert.Equal("1", root.Attribute("version").Value);
            // getXML(true) marks the whole test complete, even though the section's flag is not
            // set by the test.
            Assert.Equal("true", root.Attribute("testComplete").Value);
            XElement element = root.Descendants("element").Single();
            // Attributes come back in their original order, unknown ones included.
            Assert.Equal(new[] { "t", "7", "x" }, element.Attributes().Select(a => a.Value));
            Assert.Equal(new[] { "text:Q", "response:A1" }, element.Elements().Select(e => e.Name + ":" + e.Value));
        }

        [Fact]
        public void NextElementSkipsAnEmptySectionAndMarksItCompleted()
        {
            // Section A has no steps, so the first nextElement must pass over it to B.
            QDispatch dispatch = Load(Set(Section("A", "false"), Section("B", "false", Element("t", ""))));
            Assert.Equal("t", dispatch.nextElement().Type);
            Assert.Equal("B", dispatch.currentSection());
            Assert.Equal(new[] { "true", "false" }, Completed(dispatch));
            // Running past the last step returns null and marks the final section completed.
            Assert.Null(dispatch.nextElement());
            Assert.Equal(new[] { "true", "true" }, Completed(dispatch));
        }

        [Fact]
        public void DePopulateResetsTheSectionsBeforeTheCurrentOneOrAll()
        {
            // Only A is completed. Resetting clears it and makes A the current section again.
            QDispatch dispatch = Load(Set(Section("A", "true", Step), Section("B", "false", Step)));
            dispatch.dePopulate();
            Assert.Equal(new[] { "false", "false" }, Completed(dispatch));
            Assert.Equal("A", dispatch.currentSection());

            // When every section is completed, all of them are reset.
            dispatch = Load(Set(Section("A", "true", Step), Section("B", "true", Step)));
            dispatch.dePopulate();
            Assert.Equal(new[] { "false", "false" }, Completed(dispatch));
        }

        [Fact]
        public void PutResponseWithoutAResponseChildRecordsNothing()
        {
            // This element has no response child, so putResponse has nowhere to write the answer.
            QDispatch dispatch = Load(Set(Section("A", "false", "<element type=\"t\" id=\"1\"><text>Q</text></element>")));
            dispatch.nextElement();
            dispatch.putResponse("A1");
            Assert.DoesNotContain("A1", dispatch.getXML(false));
        }
    }
}
