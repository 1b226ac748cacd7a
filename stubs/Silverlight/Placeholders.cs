// Stand-in for two Silverlight namespaces that the project only imports: one placeholder type
// each, so that the using lines resolve.
namespace System.Windows.Ink
{
    internal class Stroke { }
}

namespace System.Windows.Documents
{
    internal class Run { }
}
