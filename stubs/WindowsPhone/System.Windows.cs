// Stand-in for Silverlight for Windows Phone's System.Windows: the application, elements, MessageBox
// and the XAML loader that builds a page's .xaml onto its object.
using System.Collections;
using System.Reflection;
using System.Xml.Linq;

namespace System.Windows
{
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);
    public class RoutedEventArgs : EventArgs { }
    public class ApplicationUnhandledExceptionEventArgs : EventArgs { }
    public enum MessageBoxButton { OK, OKCancel }
    public enum MessageBoxResult { None, OK, Cancel }

    public class Settings { public bool EnableFrameRateCounter { get; set; } }
    public class SilverlightHost { public Settings Settings { get; } = new Settings(); }

    public class Application
    {
        public static Application Current { get; private set; }
        public Application() { Current = this; }
        public FrameworkElement RootVisual { get; set; }
        public SilverlightHost Host { get; } = new SilverlightHost();
        public List<object> ApplicationLifetimeObjects { get; } = new List<object>();
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string file = resourceLocator.OriginalString.Split("component/")[1];
            Xaml.Load(component, Xaml.Read(component.GetType().Assembly, file), component, null);
        }
    }

    public class DataTemplate
    {
        internal XElement Content;
        internal object Root;
        internal FrameworkElement LoadContent(object data) => (FrameworkElement)Xaml.Create(Content, Root, data);
    }

    public class FrameworkElement
    {
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();
        public string Name { get; set; }
        public object DataContext { get; set; }
        public List<FrameworkElement> Children { get; } = new List<FrameworkElement>();
        public event RoutedEventHandler Loaded;
        internal void RaiseLoaded() => Loaded?.Invoke(this, new RoutedEventArgs());
        public object FindName(string name) => Names.GetValueOrDefault(name);
        public IEnumerable<FrameworkElement> Descendants() => Children.SelectMany(c => c.Descendants().Prepend(c));
    }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText) => Show(messageBoxText, "", MessageBoxButton.OK);

        /// <summary>
        /// An OKCancel box reads one line from standard input: "ok" gives OK, and any other line or
        /// the end of input gives Cancel. The phone instead shows a dialog with buttons.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            if (button == MessageBoxButton.OK)
            {
                Console.WriteLine("MessageBox: " + messageBoxText);
                return MessageBoxResult.OK;
            }
            Console.WriteLine($"MessageBox {caption}: {messageBoxText} (ok/cancel)");
            return Console.ReadLine()?.Trim() == "ok" ? MessageBoxResult.OK : MessageBoxResult.Cancel;
        }
    }

    /// <summary>Builds XAML onto objects: elements, x:Name, events, plain values, property elements and {Binding X}.</summary>
    internal static class Xaml
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        internal static XElement Read(Assembly assembly, string file)
        {
            var stream = assembly.GetManifestResourceStream(file);
            return stream == null ? null : XElement.Load(stream);
        }

        internal static void Load(object target, XElement xaml, object root, object data)
        {
            foreach (var a in xaml.Attributes())
            {
                string name = a.Name.LocalName, value = a.Value;
                if (a.Name == X + "Name")
                {
                    if (target is FrameworkElement element) element.Name = value;
                    ((FrameworkElement)root).Names[value] = target;
                }
                if (a.IsNamespaceDeclaration || a.Name.Namespace != XNamespace.None) continue;
                var ev = target.GetType().GetEvent(name);
                var property = target.GetType().GetProperty(name);
                // Only these are set: handlers named on the root, {Binding X} copied once as a
                // string, and plain text, with bool parsed. Other markup extensions are skipped,
                // and a binding never updates later as a real one does.
                if (ev != null)
                    ev.AddEventHandler(target, Delegate.CreateDelegate(ev.EventHandlerType, root, value));
                else if (property != null && value.StartsWith("{Binding "))
                    property.SetValue(target, data.GetType().GetProperty(value[9..^1].Trim()).GetValue(data)?.ToString());
                else if (property != null && !value.StartsWith("{"))
                    property.SetValue(target, property.PropertyType == typeof(bool) ? bool.Parse(value) : value);
            }
            foreach (var child in xaml.Elements())
            {
                int dot = child.Name.LocalName.IndexOf('.');
                var property = dot < 0 ? null : target.GetType().GetProperty(child.Name.LocalName[(dot + 1)..]);
                foreach (var element in dot < 0 ? new[] { child } : child.Elements())
                {
                    var made = Create(element, root, data);
                    if (made == null) continue;
                    if (property == null) Add(target, made);
                    else if (property.GetValue(target) is IList list) list.Add(made);
                    else property.SetValue(target, made);
                }
            }
        }

        internal static object Create(XElement xaml, object root, object data)
        {
            var stubs = typeof(Xaml).Assembly;
            string ns = xaml.Name.NamespaceName, name = xaml.Name.LocalName;
            var type = ns.StartsWith("clr-namespace:") ? stubs.GetType(ns[14..].Split(';')[0] + "." + name)
                : stubs.GetType("System.Windows.Controls." + name) ?? stubs.GetType("System.Windows." + name);
            if (type == null) return null;
            var made = Activator.CreateInstance(type);
            if (made is DataTemplate template)
            {
                template.Content = xaml.Elements().First();
                template.Root = root;
                return template;
            }
            if (made is FrameworkElement element) element.DataContext = data;
            Load(made, xaml, root, data);
            return made;
        }

        static void Add(object parent, object child)
        {
            if (parent is Microsoft.Phone.Shell.ApplicationBar bar) bar.Buttons.Add((Microsoft.Phone.Shell.ApplicationBarMenuItem)child);
            else ((FrameworkElement)parent).Children.Add((FrameworkElement)child);
        }
    }
}
