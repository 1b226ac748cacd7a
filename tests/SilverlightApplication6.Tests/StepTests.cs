/*
 * Checks each step type on its own: what it shows, how it reacts to clicks, keys, typing and the
 * passing of time, and the response it records. Each test builds a one-section set whose
 * introduction is followed by the step under test, and clicks past the introduction. Once the step
 * is answered, the section ends and the client posts. The answer is then read as the last response
 * of that first post. A second answer on the same type needs a new Run, because each Run's first
 * post is already taken.
 */
using System.Linq;
using Xunit;
using static SilverlightApplication6.Tests.Run;

namespace SilverlightApplication6.Tests
{
    /// <summary>
    /// Each step type, shown after an introduction (so that it has the focus, as keys need), in
    /// the one section; its answer is the last response of the post at the end.
    /// </summary>
    public class StepTests
    {
        /// <summary>
        /// Proceeding past the introduction makes the step under test the shown one.
        /// </summary>
        private static Run Step(string type, string children)
        {
            return new Run(Set(Section("Introduction", "false", Element("testIntroduction", "<text>Hi</text>"), Element(type, children)))).Do("click Proceed");
        }

        /// <summary>
        /// Post(1) is the single post at the end of the one section. Its last response is the
        /// step's, since the introduction's PROCEED comes first.
        /// </summary>
        private static string Answer(Run run, params string[] commands)
        {
            return run.Do(commands).Post(1).Descendants("response").Last().Value;
        }

        [Fact]
        public void AssessmentIntroductionProceeds()
        {
            Run run = Step("testIntroduction", "<text>Second welcome</text>");
            Assert.Contains("Second welcome", run.Screen);
            Assert.Equal("PROCEED", Answer(run, "click Proceed"));
        }

        [Fact]
        public void SectionIntroductionShowsTitleAndBodyAndProceeds()
        {
            Run run = Step("sectionIntroduction", "<title>Reading</title><text>About reading</text>");
            Assert.Contains("Reading\nAbout reading\nbutton Proceed", run.Screen);
            Assert.Equal("PROCEED", Answer(run, "click Proceed"));
        }

        [Fact]
        public void BoolControlAnswersTOrF()
        {
            Run run = Step("boolControl", "<text>Ready?</text>");
            Assert.Contains("Ready?", run.Screen);
            Assert.Equal("T", Answer(run, "click Yes"));
            // A fresh Run, because the first Run's post has already been read.
            Assert.Equal("F", Answer(Step("boolControl", "<text>Ready?</text>"), "click No"));
        }

        [Fact]
        public void ComprehensionAnswersTheOptionNumber()
        {
            Run run = Step("comprehensionControl", "<text>Story</text><question>Which?</question><option>a</option><option>b</option><option>c</option>");
            // Buttons are numbered by option, so three options give btn1 to btn3, and the answer
            // is the chosen option's number.
            Assert.Contains("Story\nWhich?\nbutton btn1: a\nbutton btn2: b\nbutton btn3: c\n", run.Screen);
            Assert.DoesNotContain("btn4", run.Screen);
            Assert.Equal("3", Answer(run, "click c"));
        }

        [Fact]
        public void RapidNamingAnswersAnOptionOrNothingOnceTimeIsUp()
        {
            // The image name gets .png on screen, and <time> is the number of seconds the options
            // stay up.
            const string options = "<image>pics/cat</image><option>cat</option><option>dog</option><option>cow</option><option>hen</option><time>3</time>";
            Run run = Step("rapidNamingControl", options);
            Assert.Contains("image pics/cat.png", run.Screen);
            Assert.Equal("4", Answer(run, "click hen"));

            // At 2 of the 3 seconds the options are still shown. At 3 they are gone, and Proceed
            // records an empty answer.
            run = Step("rapidNamingControl", options).Do("wait 2");
            Assert.Contains("button btn1", run.Screen);
            run.Do("wait 1");
            Assert.DoesNotContain("button btn1", run.Screen);
            Assert.Equal("", Answer(run, "click Proceed"));
        }

        [Fact]
        public void VisualDiscriminationShowsTheTextThenTakesButtonsOrKeys()
        {
            const string options = "<text>b d</text><option-one>d b</option-one><option-two>b d</option-two><option-three>p q</option-three><option-four>q p</option-four>";
            // At 1 second only the text is shown. At 2 it gives way to the question and the four
            // buttons.
            Run run = Step("visDiscriminationControl", options).Do("wait 1");
            Assert.Contains("b d", run.Screen);
            Assert.DoesNotContain("button", run.Screen);
            run.Do("wait 1");
            Assert.Contains("Which one did you see?\nbutton button1: d b", run.Screen);
            Assert.Equal("2", Answer(run, "click button2"));
            // The D4 key, the 4 on the main row, answers like button4 once the question is up.
            Assert.Equal("4", Answer(Step("visDiscriminationControl", options), "wait 2", "key D4"));
        }

        [Fact]
        public void VisualDiscriminationEntryTakesDigitsAndLocksAtZero()
        {
            // The letter is dropped from "1a2", so 12 is recorded, and Enter submits it.
            Assert.Equal("12", Answer(Step("visDiscrimination2Control", "<text>Count</text>"), "type textBox1 1a2", "key Enter"));

            // After 15 seconds in all, the box is disabled with its digit kept and the text is
            // hidden. Clicking OK then posts that digit.
            Run run = Step("visDiscrimination2Control", "<text>Count</text>").Do("wait 14", "type textBox1 7", "wait 1");
            Assert.Contains("text box textBox1: 7 (disabled)", run.Screen);
            Assert.DoesNotContain("Count", run.Screen);
            Assert.Equal("7", Answer(run, "click OK"));

            // With empty text, neither the entry box nor the timer appears.
            run = Step("visDiscrimination2Control", "<text></text>");
            Assert.DoesNotContain("text box", run.Screen);
            Assert.DoesNotContain("Time remaining", run.Screen);
        }

        [Fact]
        public void VisualAssociationTakesButtonsOrKeysOneAndTwo()
        {
            const string options = "<text>Cup</text><option-one>a</option-one><option-two>b</option-two><option-three>c</option-three><option-four>d</option-four>";
            Assert.Equal("4", Answer(Step("visAssociationControl", options), "click d"));
            // D3 is ignored here, since only keys 1 and 2 answer, so D2 gives the answer.
            Assert.Equal("2", Answer(Step("visAssociationControl", options), "key D3", "key D2"));
        }

        [Fact]
        public void SpellingTakesButtonsOrKeysOneToThree()
        {
            const string options = "<text>Spell</text><option-one>a</option-one><option-two>b</option-two><option-three>c</option-three><option-four>d</option-four>";
            Assert.Equal("4", Answer(Step("spellingControl", options), "click button4"));
            // D4 is ignored, since only keys 1 to 3 answer, so D3 gives the answer.
            Assert.Equal("3", Answer(Step("spellingControl", options), "key D4", "key D3"));
        }

        [Fact]
        public void NumberMemoryOpensTheEntryAfterTheNumberHasShown()
        {
            // At 2 seconds the number shows above a disabled box. At 3 it is hidden and the box
            // opens.
            Run run = Step("numberMemoryControl", "<text>123 456</text>").Do("wait 2");
            Assert.Contains("123 456\ntext box textBox1:  (disabled)", run.Screen);
            run.Do("wait 1");
            Assert.DoesNotContain("123 456", run.Screen);
            // The space in the typed number is dropped from the answer.
            Assert.Equal("123456", Answer(run, "type textBox1 123 456", "key Enter"));
        }

        [Fact]
        public void NumeracyAnswersDigitsOrAFractionOrARatio()
        {
            Run run = Step("numeracyControl", "<text>How many?</text><image>numbers/three</image>");
            Assert.Contains("How many?\ntext box standard: \nbutton Proceed: Proceed\nimage numbers/three.png", run.Screen);
            // The comma is dropped, so 1,250 becomes 1250.
            Assert.Equal("1250", Answer(run, "type standard 1,250", "key Enter"));
            // The fraction subtype joins the two boxes with a slash.
            Assert.Equal("3/4", Answer(Step("numeracyControl", "<text>Part?</text><subtype>fraction</subtype>"), "type sub1 3", "type sub2 4", "click Proceed"));
            // Any other subtype text is appended to a ratio with a colon, leading space included.
            Assert.Equal("3:4 hours", Answer(Step("numeracyControl", "<subtype> hours</subtype>"), "type sub1 3", "type sub2 4", "click Proceed"));
        }

        [Fact]
        public void WhackAMoleRecordsEachTapOrX()
        {
            Run run = Step("whackAMoleControl", "<answer>312</answer>").Do("wait 2");
            // The first mole to show is the first digit of <answer>.
            Assert.EndsWith("storyboard showMole begun in Mole3\n", run.Log);
            // The expected 3X2 puts an X where the second mole was not tapped in time, between the
            // two taps that count.
            Assert.Equal("3X2", Answer(run, "click Mole3", "click Mole1", "wait 4", "click Mole2", "wait 2"));
        }

        [Fact]
        public void WordsPerMinuteTimesOutAfterTwoMinutes()
        {
            // Typing before Start is not possible, because the box stays disabled.
            Run run = Step("WordsPerMinuteControl", "<answer>Copy this</answer>").Do("type textBox1 x");
            Assert.Contains("text box textBox1:  (disabled)", run.Screen);
            // At 119 seconds the text and the typing are still shown. At 120 the step ends, with
            // "Time is up!".
            run.Do("click Start", "type textBox1 don't stop!", "wait 119");
            Assert.Contains("Copy this\ntext box textBox1: don't stop!", run.Screen);
            run.Do("wait 1");
            Assert.Contains("Time is up!", run.Screen);
            Assert.DoesNotContain("text box", run.Screen);
            // The apostrophe and the exclamation mark turn into spaces in the answer.
            Assert.Equal("don t stop ", Answer(run, "click Proceed"));
        }

        [Fact]
        public void LateralityAnswersTheOptionNumber()
        {
            Run run = Step("LateralityControl", "<text>Hand?</text><option-one>Left</option-one><option-two>Right</option-two><option-three>Both</option-three>");
            Assert.Contains("Hand?\nbutton Button1: Left", run.Screen);
            // Both is the third option, so 3 is recorded.
            Assert.Equal("3", Answer(run, "click Both"));
        }

        [Fact]
        public void DeclarationAnswersALetterForEachBox()
        {
            // Box 5 is clicked twice, so it ends unchecked: boxes 1 and 3 give T and the other
            // three give F.
            Assert.Equal("TFTFF", Answer(Step("declarationControl", ""), "click chkbox1", "click chkbox3", "click chkbox5", "click chkbox5", "click OK"));
        }

        [Fact]
        public void DeclarationTextTurnsOtherCharactersIntoSpaces()
        {
            // The apostrophe and the exclamation mark each become a space.
            Assert.Equal("it s ok ", Answer(Step("declarationTextControl", ""), "type input it's ok!", "click Proceed"));
        }

        [Fact]
        public void WordReadingTakesButtonsOrKeysOneToThree()
        {
            const string options = "<text>Which?</text><option-one>a</option-one><option-two>b</option-two><option-three>c</option-three>";
            Assert.Equal("2", Answer(Step("WordReadingControl", options), "click b"));
            // The digit key answers without a click, like the buttons.
            Assert.Equal("3", Answer(Step("WordReadingControl", options), "key D3"));
        }
    }
}
