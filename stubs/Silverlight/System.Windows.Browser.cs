// Stand-in for the Silverlight runtime's bridge to the hosting page: a script function is one that
// the host defines in PluginHost.Scripts. HttpUtility hands on to the framework's URL encoding.
using System.Net;

namespace System.Windows.Browser
{
    public static class HttpUtility
    {
        public static string UrlEncode(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }

    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public class HtmlWindow
    {
        internal HtmlWindow() { }

        public object Invoke(string name, params object[] args)
        {
            if (!PluginHost.Scripts.TryGetValue(name, out Func<object[], object> function))
            {
                throw new InvalidOperationException("The page defines no script function " + name);
            }
            return function(args);
        }
    }
}
