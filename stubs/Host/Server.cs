// Stand-in for the web server behind xmlUrl: on 127.0.0.1 only, it serves FILE at /assessment.xml
// and stores the assessment that the client posts back in FILE.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace Host
{
    public class Server
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string file;
        private readonly TextWriter output;

        /// <summary>
        /// The assessments posted so far, in the order they came.
        /// </summary>
        public readonly List<string> Posts = new List<string>();

        public Server(string file, int port, TextWriter output)
        {
            this.file = file;
            this.output = output;
            Url = "http://127.0.0.1:" + port + "/assessment.xml";
            LastRequest = DateTime.Now;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Url { get; }

        public DateTime LastRequest { get; private set; }

        public string Read()
        {
            return File.ReadAllText(file);
        }

        /// <summary>
        /// Waits until the given number of posts have come, and returns the last of them.
        /// </summary>
        public string WaitForPost(int count)
        {
            lock (Posts)
            {
                while (Posts.Count < count)
                {
                    if (!Monitor.Wait(Posts, TimeSpan.FromSeconds(10)))
                    {
                        throw new TimeoutException("No post number " + count);
                    }
                }
                return Posts[count - 1];
            }
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                HttpListenerRequest request = context.Request;
                string body = "";
                int status = 200;
                if (request.Url.AbsolutePath != "/assessment.xml")
                {
                    status = 404;
                }
                else if (request.HttpMethod == "POST")
                {
                    // The form's fields are split by '&' and URL-encoded; the client ends the body
                    // with a newline.
                    string form = new StreamReader(request.InputStream).ReadToEnd().TrimEnd('\r', '\n');
                    string field = form.Split('&').FirstOrDefault(f => f.StartsWith("assessmentXml="));
                    if (field != null)
                    {
                        string xml = WebUtility.UrlDecode(field.Substring("assessmentXml=".Length));
                        try
                        {
                            File.WriteAllText(file, xml);
                        }
                        catch (Exception)
                        {
                            // FILE can't be written: the server's own error.
                            status = 500;
                        }
                        lock (Posts)
                        {
                            Posts.Add(xml);
                            Monitor.PulseAll(Posts);
                        }
                    }
                    else
                    {
                        status = 400;
                    }
                }
                else if (File.Exists(file))
                {
                    body = Read();
                }
                else
                {
                    status = 404;
                }
                output.WriteLine("server: " + request.HttpMethod + " " + request.Url.AbsolutePath + " " + status);
                LastRequest = DateTime.Now;
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }
    }
}
