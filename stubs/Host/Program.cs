// Stand-in for the browser and web server that host the client:
//   dotnet run --project stubs/Host -- FILE [PORT]
// serves FILE at http://127.0.0.1:PORT/assessment.xml, starts the client on it, prints the screen
// whenever it changes and reads commands, one a line: click NAME-OR-CONTENT, type NAME TEXT,
// key KEY, quit.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using System.Windows;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Server server = new Server(args[0], args.Length > 1 ? int.Parse(args[1]) : 8000, Console.Out);
            Page page = new Page(server, Console.Out);
            BlockingCollection<string> commands = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                {
                    commands.Add(line.Trim());
                }
                commands.CompleteAdding();
            }) { IsBackground = true }.Start();

            // The dispatcher's clock follows real time. Once input has ended, the program runs on
            // until the server has had no request for a second, so the last post is not lost.
            Stopwatch clock = Stopwatch.StartNew();
            string shown = null;
            while (!commands.IsCompleted || DateTime.Now - server.LastRequest < TimeSpan.FromSeconds(1))
            {
                PluginHost.Pump(TimeSpan.FromMilliseconds(20));
                PluginHost.Advance(clock.Elapsed - PluginHost.Now);
                while (commands.TryTake(out string command))
                {
                    try
                    {
                        page.Do(command);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("error: " + e.Message);
                    }
                }
                string screen = page.Screen();
                if (screen != shown)
                {
                    Console.WriteLine("----------------------------------------");
                    Console.Write(screen);
                    shown = screen;
                }
            }
        }
    }
}
