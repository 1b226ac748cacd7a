// Stand-in for the Silverlight runtime's Dispatcher and DispatcherTimer: what another thread begins
// on the dispatcher runs when the host pumps (PluginHost.Pump), and a timer ticks on the UI thread
// when the host advances the dispatcher's clock (PluginHost.Advance).
using System.Threading;

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        private readonly SynchronizationContext context;

        internal Dispatcher(SynchronizationContext context)
        {
            this.context = context;
        }

        public void BeginInvoke(Action action)
        {
            context.Post(state => action(), null);
        }
    }

    public class DispatcherTimer
    {
        /// <summary>
        /// The time on the dispatcher's clock of the next tick.
        /// </summary>
        internal TimeSpan due;

        public TimeSpan Interval { get; set; }

        public event EventHandler Tick;

        public void Start()
        {
            due = PluginHost.Now + Interval;
            if (!PluginHost.Timers.Contains(this))
            {
                PluginHost.Timers.Add(this);
            }
        }

        public void Stop()
        {
            PluginHost.Timers.Remove(this);
        }

        internal void OnTick()
        {
            Tick?.Invoke(this, EventArgs.Empty);
        }
    }
}
