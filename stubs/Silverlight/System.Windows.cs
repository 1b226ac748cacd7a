// Stand-in for the Silverlight runtime's System.Windows types that this project uses. Nothing is
// drawn or laid out: a value that only changes looks is stored and nothing more.
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Threading;

namespace System.Windows
{
    public class DependencyProperty
    {
        internal readonly Type PropertyType;
        internal readonly object DefaultValue;

        internal DependencyProperty(Type propertyType, object defaultValue)
        {
            PropertyType = propertyType;
            DefaultValue = defaultValue;
        }
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public Dispatcher Dispatcher
        {
            get { return PluginHost.Dispatcher; }
        }

        public void SetValue(DependencyProperty dp, object value)
        {
            // The value's type is not checked against PropertyType, whereas Silverlight throws
            // when a value of the wrong type is set.
            values[dp] = value;
        }

        public object GetValue(DependencyProperty dp)
        {
            return values.TryGetValue(dp, out object value) ? value : dp.DefaultValue;
        }
    }

    public class UIElement : DependencyObject
    {
        public static readonly DependencyProperty VisibilityProperty = new DependencyProperty(typeof(Visibility), Visibility.Visible);

        /// <summary>
        /// The element that holds this one: a panel, a user control or a content control.
        /// </summary>
        internal UIElement parent;

        public Visibility Visibility
        {
            get { return (Visibility)GetValue(VisibilityProperty); }
            set { SetValue(VisibilityProperty, value); }
        }

        public double Opacity { get; set; } = 1;

        public event KeyEventHandler KeyDown;
        public event MouseButtonEventHandler MouseLeftButtonDown;

        /// <summary>
        /// Empty: nothing is measured or arranged here, unlike Silverlight, where this runs a
        /// layout pass at once.
        /// </summary>
        public void UpdateLayout() { }

        internal virtual IEnumerable<UIElement> VisualChildren
        {
            get { return Array.Empty<UIElement>(); }
        }

        internal void OnKeyDown(KeyEventArgs e)
        {
            KeyDown?.Invoke(this, e);
        }

        internal void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            MouseLeftButtonDown?.Invoke(this, e);
        }
    }

    public class FrameworkElement : UIElement
    {
        public static readonly DependencyProperty MarginProperty = new DependencyProperty(typeof(Thickness), new Thickness(0));
        public static readonly DependencyProperty HeightProperty = new DependencyProperty(typeof(double), double.NaN);

        /// <summary>
        /// The names of the XAML that this element is the root of; see FindName.
        /// </summary>
        internal Dictionary<string, object> nameScope;

        public string Name { get; set; }
        public double Width { get; set; } = double.NaN;
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public ResourceDictionary Resources { get; } = new ResourceDictionary();

        public Thickness Margin
        {
            get { return (Thickness)GetValue(MarginProperty); }
            set { SetValue(MarginProperty, value); }
        }

        public double Height
        {
            get { return (double)GetValue(HeightProperty); }
            set { SetValue(HeightProperty, value); }
        }

        public event RoutedEventHandler Loaded;

        /// <summary>
        /// Looks the name up in the XAML that this element, or the nearest element holding it,
        /// was loaded from.
        /// </summary>
        public object FindName(string name)
        {
            for (UIElement e = this; e != null; e = e.parent)
            {
                if (e is FrameworkElement f && f.nameScope != null)
                {
                    return f.nameScope.TryGetValue(name, out object found) ? found : null;
                }
            }
            return null;
        }

        internal void OnLoaded()
        {
            Loaded?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class ResourceDictionary : Dictionary<object, object> { }

    public class Application
    {
        private UIElement rootVisual;

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public ResourceDictionary Resources { get; } = new ResourceDictionary();

        /// <summary>
        /// The page becomes visible when it is set here, so it gets its Loaded event then.
        /// </summary>
        public UIElement RootVisual
        {
            get { return rootVisual; }
            set
            {
                // Only the root element raises Loaded here, and it does so at once; in Silverlight
                // each element raises its own Loaded once it is in the tree.
                rootVisual = value;
                (value as FrameworkElement)?.OnLoaded();
            }
        }

        public event EventHandler<StartupEventArgs> Startup;

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator);
        }

        internal void OnStartup(StartupEventArgs e)
        {
            Startup?.Invoke(this, e);
        }
    }

    public class StartupEventArgs : EventArgs
    {
        internal StartupEventArgs(IDictionary<string, string> initParams)
        {
            InitParams = initParams;
        }

        public IDictionary<string, string> InitParams { get; }
    }

    public class RoutedEventArgs : EventArgs { }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public static class MessageBox
    {
        public static void Show(string messageBoxText)
        {
            // This does not block and returns nothing; Silverlight's MessageBox.Show waits for the
            // dialog to close and returns a MessageBoxResult.
            PluginHost.MessageShown?.Invoke(messageBoxText);
        }
    }

    public enum Visibility { Visible, Collapsed }

    public enum HorizontalAlignment { Left, Center, Right, Stretch }

    public enum VerticalAlignment { Top, Center, Bottom, Stretch }

    public enum TextAlignment { Center, Left, Right }

    public enum TextWrapping { NoWrap, Wrap }

    public enum GridUnitType { Auto, Pixel, Star }

    public struct Thickness
    {
        public Thickness(double uniformLength) : this(uniformLength, uniformLength, uniformLength, uniformLength) { }

        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; }
        public double Top { get; }
        public double Right { get; }
        public double Bottom { get; }
    }

    public struct GridLength
    {
        public GridLength(double pixels) : this(pixels, GridUnitType.Pixel) { }

        public GridLength(double value, GridUnitType type)
        {
            Value = value;
            GridUnitType = type;
        }

        public double Value { get; }
        public GridUnitType GridUnitType { get; }
    }
}
