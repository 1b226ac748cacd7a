// Stand-in for the Silverlight runtime's XAML parser, as Application.LoadComponent uses it: it
// builds a component's element tree from its embedded .xaml file.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml.Linq;

namespace System.Windows
{
    /// <summary>
    /// A step without a property-element name always goes into a property named Content here.
    /// Silverlight instead picks the property that the type's ContentProperty attribute names, so
    /// in this stub a child of any type with no Content property throws.
    /// </summary>
    internal static class XamlLoader
    {
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        /// <summary>
        /// The types of the default namespace, by name.
        /// </summary>
        private static readonly Dictionary<string, Type> Presentation = typeof(XamlLoader).Assembly.GetExportedTypes().ToDictionary(t => t.Name);

        /// <summary>
        /// Loads "/ASSEMBLY;component/PATH" from the component's assembly, where PATH is the
        /// resource's name, into the component.
        /// </summary>
        public static void Load(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString.Split(";component/")[1];
            XElement root;
            using (Stream stream = component.GetType().Assembly.GetManifestResourceStream(path))
            {
                root = XElement.Load(stream);
            }
            Dictionary<string, object> names = new Dictionary<string, object>();
            if (component is FrameworkElement element)
            {
                element.nameScope = names;
            }
            Fill(component, root, component, names);
        }

        private static Type Resolve(XName name)
        {
            string ns = name.NamespaceName;
            if (!ns.StartsWith("clr-namespace:"))
            {
                return Presentation[name.LocalName];
            }
            string clr = ns.Substring("clr-namespace:".Length).Split(';')[0] + "." + name.LocalName;
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(clr)).First(t => t != null);
        }

        private static object Build(XElement x, object root, Dictionary<string, object> names)
        {
            object o = Activator.CreateInstance(Resolve(x.Name));
            if (o is Storyboard storyboard)
            {
                storyboard.owner = root as FrameworkElement;
            }
            Fill(o, x, root, names);
            return o;
        }

        /// <summary>
        /// Sets the attributes of x on o, then adds its children: a property element such as
        /// Grid.RowDefinitions fills that property, any other child is o's content.
        /// </summary>
        private static void Fill(object o, XElement x, object root, Dictionary<string, object> names)
        {
            Type type = o.GetType();
            foreach (XAttribute a in x.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                string name = a.Name.LocalName;
                if (a.Name == Xaml + "Name")
                {
                    names[a.Value] = o;
                    type.GetProperty("Name")?.SetValue(o, a.Value);
                }
                else if (a.Name.Namespace == Xaml)
                {
                    continue;
                }
                else if (name.Contains('.'))
                {
                    // An attached property such as Grid.Row.
                    string[] parts = name.Split('.');
                    DependencyProperty dp = (DependencyProperty)Presentation[parts[0]].GetField(parts[1] + "Property").GetValue(null);
                    ((DependencyObject)o).SetValue(dp, Convert(a.Value, dp.PropertyType));
                }
                else if (type.GetEvent(name) is EventInfo ev)
                {
                    ev.AddEventHandler(o, Delegate.CreateDelegate(ev.EventHandlerType, root, a.Value));
                }
                else
                {
                    PropertyInfo p = type.GetProperty(name);
                    p.SetValue(o, Convert(a.Value, p.PropertyType));
                }
            }
            // Only child elements are read, so text content such as <TextBlock>Hello</TextBlock>
            // is dropped in this stub, whereas Silverlight's parser sets it on the element's
            // content property.
            foreach (XElement child in x.Elements())
            {
                string name = child.Name.LocalName;
                if (name.Contains('.'))
                {
                    PropertyInfo p = type.GetProperty(name.Split('.')[1]);
                    foreach (XElement item in child.Elements())
                    {
                        object value = Build(item, root, names);
                        object current = p.GetValue(o);
                        if (current is IDictionary dictionary)
                        {
                            dictionary[(string)item.Attribute(Xaml + "Name")] = value;
                        }
                        else if (current is IList list)
                        {
                            list.Add(value);
                        }
                        else
                        {
                            p.SetValue(o, value);
                        }
                    }
                }
                else if (o is Panel panel)
                {
                    panel.Children.Add((UIElement)Build(child, root, names));
                }
                else
                {
                    type.GetProperty("Content").SetValue(o, Build(child, root, names));
                }
            }
        }

        private static object Convert(string text, Type type)
        {
            if (type == typeof(string) || type == typeof(object))
            {
                return text;
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, text);
            }
            if (type == typeof(Brush))
            {
                // Only the names of Colors properties convert to a brush here; Silverlight also
                // accepts hex values such as #FF0000.
                return new SolidColorBrush((Color)typeof(Colors).GetProperty(text).GetValue(null));
            }
            if (type == typeof(GridLength))
            {
                if (text == "Auto")
                {
                    return new GridLength(1, GridUnitType.Auto);
                }
                if (text.EndsWith("*"))
                {
                    return new GridLength(text == "*" ? 1 : Number(text.TrimEnd('*')), GridUnitType.Star);
                }
                return new GridLength(Number(text));
            }
            if (type == typeof(Thickness))
            {
                double[] v = text.Split(',').Select(Number).ToArray();
                return v.Length == 1 ? new Thickness(v[0]) : v.Length == 2 ? new Thickness(v[0], v[1], v[0], v[1]) : new Thickness(v[0], v[1], v[2], v[3]);
            }
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        private static double Number(string text)
        {
            return double.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
