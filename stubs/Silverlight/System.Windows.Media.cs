// Stand-in for the Silverlight runtime's brushes, images, storyboards and shapes that this
// project uses. Nothing is drawn: a brush or an image only keeps what it was given, and a
// storyboard only tells the host that it began.
namespace System.Windows.Media
{
    public struct Color
    {
        internal Color(byte a, byte r, byte g, byte b)
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }

        public byte A { get; }
        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
    }

    public static class Colors
    {
        public static Color White { get { return new Color(255, 255, 255, 255); } }
        public static Color Red { get { return new Color(255, 255, 0, 0); } }
        public static Color LightGray { get { return new Color(255, 211, 211, 211); } }
    }

    public class Brush : DependencyObject { }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }

    public class ImageBrush : Brush { }

    public class ImageSource : DependencyObject { }

    public enum Stretch { None, Fill, Uniform, UniformToFill }
}

namespace System.Windows.Media.Imaging
{
    /// <summary>
    /// Images are not shipped, so a bitmap only keeps its address.
    /// </summary>
    public class BitmapImage : ImageSource
    {
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; }
    }
}

namespace System.Windows.Media.Animation
{
    public class Storyboard : DependencyObject
    {
        /// <summary>
        /// The root of the XAML that declares this storyboard.
        /// </summary>
        internal FrameworkElement owner;

        public string Name { get; set; }

        public void Begin()
        {
            PluginHost.StoryboardBegun?.Invoke(Name, owner);
        }
    }
}

namespace System.Windows.Shapes
{
    public class Shape : FrameworkElement
    {
        public System.Windows.Media.Brush Fill { get; set; }
    }

    public class Ellipse : Shape { }

    public class Rectangle : Shape { }
}
