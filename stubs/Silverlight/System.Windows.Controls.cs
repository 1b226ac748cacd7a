// Stand-in for the Silverlight runtime's controls that this project uses, the SDK's Label among
// them. Nothing is drawn or laid out: a value that only changes looks is stored and nothing more.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace System.Windows.Controls
{
    /// <summary>
    /// A panel's children, each of which knows the panel as its parent while it is held.
    /// </summary>
    public class UIElementCollection : Collection<UIElement>
    {
        private readonly UIElement owner;

        internal UIElementCollection(UIElement owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, UIElement item)
        {
            // The element's parent is simply overwritten, and it stays in any collection that
            // already held it; Silverlight instead throws when an element that is already the
            // child of another element is added.
            item.parent = owner;
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].parent = null;
            base.RemoveItem(index);
        }
    }

    public class Panel : FrameworkElement
    {
        public Panel()
        {
            Children = new UIElementCollection(this);
        }

        public UIElementCollection Children { get; }
        public Brush Background { get; set; }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get { return Children; }
        }
    }

    public class Grid : Panel
    {
        public static readonly DependencyProperty RowProperty = new DependencyProperty(typeof(int), 0);

        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
    }

    public class RowDefinition : DependencyObject
    {
        public GridLength Height { get; set; } = new GridLength(1, GridUnitType.Star);
    }

    public class StackPanel : Panel
    {
        public Orientation Orientation { get; set; }
    }

    public enum Orientation { Vertical, Horizontal }

    public class Canvas : Panel { }

    public class Control : FrameworkElement
    {
        public bool IsEnabled { get; set; } = true;
        public Brush Background { get; set; }

        /// <summary>
        /// Only an element that is shown and enabled, on the page, takes the focus.
        /// </summary>
        public bool Focus()
        {
            if (!PluginHost.IsLive(this))
            {
                return false;
            }
            PluginHost.Focused = this;
            return true;
        }
    }

    public class UserControl : Control
    {
        private UIElement content;

        public UIElement Content
        {
            get { return content; }
            set
            {
                content = value;
                if (value != null)
                {
                    value.parent = this;
                }
            }
        }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get { return content != null ? new[] { content } : Array.Empty<UIElement>(); }
        }
    }

    public class ContentControl : Control
    {
        private object content;

        public object Content
        {
            get { return content; }
            set
            {
                content = value;
                if (value is UIElement element)
                {
                    element.parent = this;
                }
            }
        }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get { return content is UIElement element ? new[] { element } : Array.Empty<UIElement>(); }
        }
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void OnClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class CheckBox : ContentControl
    {
        private bool? isChecked = false;

        public event RoutedEventHandler Checked;
        public event RoutedEventHandler Unchecked;

        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                // The event is raised on every set, even when the value is the same, and null
                // raises Unchecked; Silverlight raises these only when the value changes, and
                // raises Indeterminate for null.
                isChecked = value;
                (value == true ? Checked : Unchecked)?.Invoke(this, new RoutedEventArgs());
            }
        }
    }

    /// <summary>
    /// The SDK's label (System.Windows.Controls.Data.Input).
    /// </summary>
    public class Label : ContentControl { }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";
        public TextWrapping TextWrapping { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public double FontSize { get; set; } = 11;
        public string FontWeight { get; set; }
    }

    public class TextBox : Control
    {
        public string Text { get; set; } = "";
        public TextWrapping TextWrapping { get; set; }
        public bool AcceptsReturn { get; set; }
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
        public Stretch Stretch { get; set; }
    }

    public class ProgressBar : Control
    {
        /// <summary>
        /// Value is not kept between Minimum and Maximum here, as Silverlight's range controls keep
        /// it.
        /// </summary>
        public double Value { get; set; }
        public double Minimum { get; set; }
        public double Maximum { get; set; } = 100;
    }
}
