// Stand-in for Silverlight for Windows Phone's controls (System.Windows.Controls), with members that do what a finger does.
using System.Collections;
using System.Windows;

namespace System.Windows.Controls
{
    public class Grid : FrameworkElement { }
    public class StackPanel : FrameworkElement { }
    public class TextBlock : FrameworkElement { public string Text { get; set; } = ""; }

    public class TextBox : FrameworkElement
    {
        public string Text { get; set; } = "";
        public bool IsReadOnly { get; set; }
        public bool Focus() => true;

        /// <summary>A finger types into the box; a read-only box does not change.</summary>
        public void Type(string text)
        {
            if (!IsReadOnly) Text = text;
        }
    }

    public class Button : FrameworkElement
    {
        public object Content { get; set; }
        public event RoutedEventHandler Click;
        public void Tap() => Click?.Invoke(this, new RoutedEventArgs());
    }

    public class ListBoxItem : FrameworkElement
    {
        /// <summary>A finger holds the item and picks the context-menu entry with this header; false where there is none.</summary>
        public bool Hold(string header)
        {
            var entry = Descendants().OfType<Microsoft.Phone.Controls.MenuItem>().FirstOrDefault(m => Equals(m.Header, header));
            entry?.Tap();
            return entry != null;
        }
    }

    public class ListBox : FrameworkElement
    {
        IEnumerable itemsSource;
        public DataTemplate ItemTemplate { get; set; }
        public ItemContainerGenerator ItemContainerGenerator => new ItemContainerGenerator(this);

        public IEnumerable ItemsSource
        {
            get => itemsSource;
            set
            {
                itemsSource = value;
                Children.Clear();
                foreach (var item in value)
                {
                    var container = new ListBoxItem { DataContext = item };
                    container.Children.Add(ItemTemplate.LoadContent(item));
                    Children.Add(container);
                }
            }
        }
    }

    public class ItemContainerGenerator
    {
        readonly ListBox owner;
        internal ItemContainerGenerator(ListBox owner) => this.owner = owner;
        public FrameworkElement ContainerFromItem(object item) => owner.Children.FirstOrDefault(c => c.DataContext == item);
    }
}
