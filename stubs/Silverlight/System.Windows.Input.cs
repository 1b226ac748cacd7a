// Stand-in for the Silverlight runtime's keyboard and mouse input that this project uses. The
// host raises these events; see PluginHost.
namespace System.Windows.Input
{
    public enum Key { D1, D2, D3, D4, Enter }

    public class KeyEventArgs : RoutedEventArgs
    {
        internal KeyEventArgs(Key key)
        {
            Key = key;
        }

        public Key Key { get; }
    }

    public class MouseButtonEventArgs : RoutedEventArgs { }

    public delegate void KeyEventHandler(object sender, KeyEventArgs e);

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
}
