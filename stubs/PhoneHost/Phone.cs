// Stand-in for the phone: starts the app as the phone does, shows each screen as text
// and takes a user's actions from standard input, one a line.
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Microsoft.Phone.Controls;

namespace PhoneHost
{
    public static class Phone
    {
        /// <summary>Creates App and opens the first page that the app's manifest names.</summary>
        public static PhoneApplicationFrame Start()
        {
            var manifest = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "WMAppManifest.xml"));
            string first = manifest.Descendants("DefaultTask").First().Attribute("NavigationPage").Value;
            var app = new 密码管家.App();
            app.RootFrame.Navigate(new Uri("/" + first, UriKind.Relative));
            return app.RootFrame;
        }

        public static void Main()
        {
            var frame = Start();
            Show(frame.Content);
            for (string line; (line = Console.ReadLine()?.Trim()) != null;)
            {
                // Back on the first page ends the run, as the Back key there closes the app on the
                // phone.
                if (line == "back" && !frame.CanGoBack) break;
                if (Act(frame, line)) Show(frame.Content);
                else Console.WriteLine("unknown word or name: " + line);
            }
        }

        /// <summary>One user action: type NAME [TEXT], tap NAME, bar TEXT, hold N HEADER or back.</summary>
        public static bool Act(PhoneApplicationFrame frame, string line)
        {
            var page = frame.Content;
            string[] words = line.Split(' ', 2), args = (words.Length > 1 ? words[1] : "").Split(' ', 2);
            string text = args.Length > 1 ? args[1] : "";
            switch (words[0])
            {
                case "type" when page.FindName(args[0]) is TextBox box:
                    box.Type(text);
                    return true;
                case "tap" when page.FindName(args[0]) is Button button:
                    button.Tap();
                    return true;
                case "bar" when BarItems(page).FirstOrDefault(b => b.Text == args[0]) is { } bar:
                    bar.Tap();
                    return true;
                case "hold" when page.Descendants().OfType<ListBox>().FirstOrDefault() is { } list && int.TryParse(args[0], out int n) && n >= 1 && n <= list.Children.Count:
                    return ((ListBoxItem)list.Children[n - 1]).Hold(text);
                case "back" when frame.CanGoBack:
                    frame.GoBack();
                    return true;
            }
            return false;
        }

        static void Show(PhoneApplicationPage page)
        {
            Console.WriteLine("==== " + page.GetType().Name);
            foreach (var line in Lines(page)) Console.WriteLine(line);
            if (page.ApplicationBar != null) Console.WriteLine("app bar: " + string.Join(" | ", BarItems(page).Select(b => b.Text)));
        }

        static IEnumerable<Microsoft.Phone.Shell.ApplicationBarMenuItem> BarItems(PhoneApplicationPage page) =>
            page.ApplicationBar == null ? [] : page.ApplicationBar.Buttons.Concat(page.ApplicationBar.MenuItems);

        static IEnumerable<string> Lines(FrameworkElement element)
        {
            if (element is ListBox list)
                return list.Children.Select((item, i) => $"{i + 1}. " + string.Join(" | ", Lines(item)));
            string line = element switch
            {
                TextBlock block => block.Text,
                TextBox box => $"[{box.Name}] {box.Text}",
                Button button => $"({button.Name}) {button.Content}",
                Pivot pivot => $"{pivot.Title}",
                PivotItem item => $"{item.Header}",
                _ => null
            };
            var below = element is ContextMenu ? [] : element.Children.SelectMany(Lines);
            return line == null ? below : below.Prepend(line);
        }
    }
}
