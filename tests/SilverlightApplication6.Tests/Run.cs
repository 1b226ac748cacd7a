using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows;
using System.Xml.Linq;
using Host;
using Xunit;

// The stand-in runtime's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SilverlightApplication6.Tests
{
    /// <summary>
    /// Starts the client as stubs/Host does, on a question set that the test writes (none for a
    /// null one), and drives it as a user would, advancing the dispatcher's clock instead of
    /// sleeping.
    /// </summary>
    public class Run
    {
        private readonly StringWriter log = new StringWriter();
        /// <summary>
        /// The file that the server serves and stores the posted assessment in.
        /// </summary>
        public readonly string Stored;
        public readonly Server Server;
        public readonly Page Page;

        public Run(string xml)
        {
            string file = Stored = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            if (xml != null)
            {
                File.WriteAllText(file, xml);
            }
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            TextWriter output = TextWriter.Synchronized(log);
            Server = new Server(file, port, output);
            Page = new Page(Server, output);
            // The download's completion.
            PluginHost.Pump(TimeSpan.FromSeconds(10));
        }

        /// <summary>
        /// What the host printed besides the screen: requests, message boxes, script calls.
        /// </summary>
        public string Log
        {
            get { return log.ToString(); }
        }

        public string Screen
        {
            get { return Page.Screen(); }
        }

        /// <summary>
        /// Host commands, and "wait N", which advances the clock by N seconds.
        /// </summary>
        public Run Do(params string[] commands)
        {
            foreach (string command in commands)
            {
                if (command.StartsWith("wait "))
                {
                    PluginHost.Advance(TimeSpan.FromSeconds(double.Parse(command.Substring(5))));
                }
                else
                {
                    Page.Do(command);
                }
            }
            return this;
        }

        public XDocument Post(int count)
        {
            return XDocument.Parse(Server.WaitForPost(count));
        }

        public static string Set(params string[] sections)
        {
            return "<root version=\"1\">" + string.Concat(sections) + "</root>";
        }

        public static string Section(string title, string completed, params string[] elements)
        {
            return "<section id=\"1\" title=\"" + title + "\" completed=\"" + completed + "\">" + string.Concat(elements) + "</section>";
        }

        public static string Element(string type, string children)
        {
            return "<element type=\"" + type + "\" id=\"1\">" + children + "<response/></element>";
        }
    }
}
