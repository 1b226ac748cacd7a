using Xunit;
using static SilverlightApplication6.Tests.Run;

namespace SilverlightApplication6.Tests
{
    public class FlowTests
    {
        [Fact]
        public void StartShowsTheFirstStepOfTheDownloadedSet()
        {
            Run run = new Run(Set(Section("Introduction", "false", Element("testIntroduction", "<text>Welcome</text>"))));
            Assert.Contains("Welcome", run.Screen);
            Assert.Contains("button Proceed: Proceed", run.Screen);
        }
    }
}
