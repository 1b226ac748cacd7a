// Stand-in for the browser plug-in's host side, used by stubs/Host and by the tests: it starts the
// application, runs the UI thread's dispatcher on a clock of its own, gives input as a user does,
// and reports message boxes, script calls and storyboards to the host.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace System.Windows
{
    public static class PluginHost
    {
        private static UiContext context;

        internal static readonly List<DispatcherTimer> Timers = new List<DispatcherTimer>();

        /// <summary>
        /// The dispatcher's clock: it moves only when the host advances it.
        /// </summary>
        public static TimeSpan Now { get; private set; }

        internal static UIElement Focused;

        internal static Dispatcher Dispatcher;

        public static Action<string> MessageShown;
        public static Action<string, FrameworkElement> StoryboardBegun;
        public static readonly Dictionary<string, Func<object[], object>> Scripts = new Dictionary<string, Func<object[], object>>();

        /// <summary>
        /// Makes the calling thread the UI thread, with a fresh clock, and raises the
        /// application's Startup with the page's init parameters.
        /// </summary>
        public static void Start(Application application, IDictionary<string, string> initParams)
        {
            Timers.Clear();
            Now = TimeSpan.Zero;
            Focused = null;
            context = new UiContext();
            Dispatcher = new Dispatcher(context);
            SynchronizationContext.SetSynchronizationContext(context);
            application.OnStartup(new StartupEventArgs(initParams));
        }

        /// <summary>
        /// Runs the callbacks posted to the UI thread, waiting up to the given time for the first.
        /// </summary>
        public static void Pump(TimeSpan wait)
        {
            if (context.Queue.TryTake(out Action work, wait))
            {
                do
                {
                    work();
                }
                while (context.Queue.TryTake(out work));
            }
        }

        /// <summary>
        /// Moves the clock on, ticking each timer that falls due on the way, in time order.
        /// </summary>
        public static void Advance(TimeSpan by)
        {
            TimeSpan until = Now + by;
            Pump(TimeSpan.Zero);
            DispatcherTimer next;
            while ((next = Timers.Where(t => t.due <= until).OrderBy(t => t.due).FirstOrDefault()) != null)
            {
                Now = next.due;
                next.due += next.Interval;
                next.OnTick();
                Pump(TimeSpan.Zero);
            }
            Now = until;
        }

        /// <summary>
        /// True when the element is on the page, and it and everything holding it are shown and
        /// enabled.
        /// </summary>
        public static bool IsLive(UIElement element)
        {
            for (UIElement e = element; e != null; e = e.parent)
            {
                if (e.Visibility != Visibility.Visible || (e is Control control && !control.IsEnabled))
                {
                    return false;
                }
                if (e == Application.Current.RootVisual)
                {
                    return true;
                }
            }
            return false;
        }

        public static IEnumerable<UIElement> Children(UIElement element)
        {
            return element.VisualChildren;
        }

        /// <summary>
        /// A button is clicked, a check box toggled, and any other element gets the mouse press,
        /// which bubbles to the elements holding it.
        /// </summary>
        public static bool Click(UIElement element)
        {
            if (!IsLive(element))
            {
                return false;
            }
            if (element is Button button)
            {
                button.OnClick();
            }
            else if (element is CheckBox box)
            {
                box.IsChecked = box.IsChecked != true;
            }
            else
            {
                MouseButtonEventArgs e = new MouseButtonEventArgs();
                foreach (UIElement target in Route(element))
                {
                    target.OnMouseLeftButtonDown(e);
                }
            }
            return true;
        }

        /// <summary>
        /// The text box takes the focus and the text is added to what it holds.
        /// </summary>
        public static bool Type(TextBox box, string text)
        {
            if (!box.Focus())
            {
                return false;
            }
            box.Text += text;
            return true;
        }

        /// <summary>
        /// The key goes to the focused element and bubbles to the elements holding it.
        /// </summary>
        public static bool Press(Key key)
        {
            if (!IsLive(Focused))
            {
                return false;
            }
            KeyEventArgs e = new KeyEventArgs(key);
            foreach (UIElement target in Route(Focused))
            {
                target.OnKeyDown(e);
            }
            return true;
        }

        private static List<UIElement> Route(UIElement element)
        {
            List<UIElement> route = new List<UIElement>();
            for (UIElement e = element; e != null; e = e.parent)
            {
                route.Add(e);
            }
            return route;
        }

        /// <summary>
        /// The UI thread's synchronization context: what other threads post to it waits for the
        /// host to pump.
        /// </summary>
        private class UiContext : SynchronizationContext
        {
            internal readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();

            public override void Post(SendOrPostCallback d, object state)
            {
                Queue.Add(() => d(state));
            }
        }
    }
}
