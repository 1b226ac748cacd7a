// Stand-in for the web page that hosts the client: it starts App with xmlUrl, defines the script
// function viewResults, shows the screen as text and gives a user's commands to the client.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using SilverlightApplication6;

namespace Host
{
    public class Page
    {
        private readonly TextWriter output;

        public Page(Server server, TextWriter output)
        {
            this.output = output;
            PluginHost.MessageShown = text => output.WriteLine("message box: " + text);
            PluginHost.StoryboardBegun = (name, owner) => output.WriteLine("storyboard " + name + " begun in " + owner.Name);
            PluginHost.Scripts["viewResults"] = args =>
            {
                output.WriteLine("script viewResults:");
                output.WriteLine(server.Read());
                return null;
            };
            PluginHost.Start(new App(), new Dictionary<string, string> { { "xmlUrl", server.Url } });
        }

        public MainPage Main
        {
            get { return (MainPage)Application.Current.RootVisual; }
        }

        /// <summary>
        /// Each visible element in tree order, as a line of text; disabled ones are marked.
        /// </summary>
        public string Screen()
        {
            StringBuilder screen = new StringBuilder();
            Show(Main, false, screen);
            return screen.ToString();
        }

        /// <summary>
        /// Runs one command: click NAME-OR-CONTENT, type NAME TEXT or key KEY.
        /// </summary>
        public void Do(string command)
        {
            string[] words = command.Split(' ', 2);
            string rest = words.Length > 1 ? words[1] : "";
            string[] nameAndText = rest.Split(' ', 2);
            UIElement[] live = Tree(Main).Where(PluginHost.IsLive).ToArray();
            bool done = words[0] switch
            {
                "click" => live.FirstOrDefault(e => ((FrameworkElement)e).Name == rest || (e is ContentControl c && Text(c.Content) == rest)) is UIElement target && PluginHost.Click(target),
                "type" => live.OfType<TextBox>().FirstOrDefault(t => t.Name == nameAndText[0]) is TextBox box && PluginHost.Type(box, nameAndText.Length > 1 ? nameAndText[1] : ""),
                "key" => Enum.TryParse(rest, out Key key) && Enum.IsDefined(key) && PluginHost.Press(key),
                _ => false
            };
            if (!done)
            {
                output.WriteLine("no such command, element or key here: " + command);
            }
        }

        private static IEnumerable<UIElement> Tree(UIElement element)
        {
            return PluginHost.Children(element).SelectMany(Tree).Prepend(element);
        }

        private static string Text(object content)
        {
            return content is TextBlock block ? block.Text : content?.ToString();
        }

        private static void Show(UIElement element, bool disabled, StringBuilder screen)
        {
            if (element.Visibility != Visibility.Visible)
            {
                return;
            }
            disabled |= element is Control control && !control.IsEnabled;
            string line = element switch
            {
                TextBlock block => block.Text,
                Label label => Text(label.Content),
                Button button => ("button " + button.Name).TrimEnd() + ": " + Text(button.Content),
                TextBox box => "text box " + box.Name + ": " + box.Text,
                CheckBox box => "check box " + box.Name + ": " + (box.IsChecked == true ? "[x]" : "[ ]"),
                ProgressBar bar => "progress " + bar.Value,
                Image image => "image " + (image.Source as BitmapImage)?.UriSource,
                _ => null
            };
            if (!string.IsNullOrEmpty(line))
            {
                screen.AppendLine(line + (disabled ? " (disabled)" : ""));
            }
            if (!(element is Button))
            {
                foreach (UIElement child in PluginHost.Children(element))
                {
                    Show(child, disabled, screen);
                }
            }
        }
    }
}
