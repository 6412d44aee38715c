// Stand-in for Microsoft.Phone (pages, the frame and its navigation, the application service and bar)
// and for the phone toolkit's ContextMenu and MenuItem.
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone.Controls
{
    public class Pivot : FrameworkElement { public object Title { get; set; } }
    public class PivotItem : FrameworkElement { public object Header { get; set; } }
    public class ContextMenu : FrameworkElement { }

    public class MenuItem : FrameworkElement
    {
        public object Header { get; set; }
        public event RoutedEventHandler Click;
        public void Tap() => Click?.Invoke(this, new RoutedEventArgs());
    }

    public class PhoneApplicationPage : FrameworkElement
    {
        internal Uri Source;
        public ApplicationBar ApplicationBar { get; set; }
        public NavigationService NavigationService { get; internal set; }
        public NavigationContext NavigationContext { get; internal set; }
        protected virtual void OnNavigatedTo(NavigationEventArgs e) { }
        internal void NavigatedTo(NavigationEventArgs e) => OnNavigatedTo(e);
    }

    public class PhoneApplicationFrame : FrameworkElement
    {
        readonly Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();
        public PhoneApplicationPage Content { get; private set; }
        public bool CanGoBack => backStack.Count > 0;
        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        /// <summary>Opens the page whose XAML the Uri names (before '?'); the query goes to its NavigationContext.</summary>
        public bool Navigate(Uri source)
        {
            string[] parts = source.OriginalString.Split('?');
            var assembly = Application.Current.GetType().Assembly;
            var xaml = Xaml.Read(assembly, parts[0].TrimStart('/'));
            if (xaml == null)
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs(source));
                return false;
            }
            var page = (PhoneApplicationPage)Activator.CreateInstance(assembly.GetType(xaml.Attribute(Xaml.X + "Class").Value));
            page.Source = source;
            page.NavigationContext = new NavigationContext
            {
                QueryString = parts.Length < 2 ? new Dictionary<string, string>()
                    : parts[1].Split('&').Select(p => p.Split('=')).ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : "")
            };
            if (Content != null) backStack.Push(Content);
            Show(page);
            return true;
        }

        /// <summary>The Back key: returns to the previous page.</summary>
        public void GoBack() => Show(backStack.Pop());

        void Show(PhoneApplicationPage page)
        {
            page.NavigationService = new NavigationService(this);
            Content = page;
            var e = new NavigationEventArgs(page.Source);
            page.NavigatedTo(e);
            Navigated?.Invoke(this, e);
            page.RaiseLoaded();
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode { Enabled, Disabled }
    public class LaunchingEventArgs : EventArgs { }
    public class ActivatedEventArgs : EventArgs { }
    public class DeactivatedEventArgs : EventArgs { }
    public class ClosingEventArgs : EventArgs { }

    public class PhoneApplicationService
    {
        public static PhoneApplicationService Current { get; private set; }
        /// <summary>
        /// None of the four lifecycle events is ever raised in this stub, unlike the phone, which
        /// raises Launching on a fresh start and Closing or Deactivated when the app leaves.
        /// </summary>
        public PhoneApplicationService() { Current = this; }
        public IdleDetectionMode UserIdleDetectionMode { get; set; }
        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
        public event EventHandler<ClosingEventArgs> Closing;
    }

    public class ApplicationBar
    {
        public List<ApplicationBarMenuItem> Buttons { get; } = new List<ApplicationBarMenuItem>();
        public List<ApplicationBarMenuItem> MenuItems { get; } = new List<ApplicationBarMenuItem>();
    }

    public class ApplicationBarMenuItem
    {
        public string Text { get; set; }
        public event EventHandler Click;
        public void Tap() => Click?.Invoke(this, EventArgs.Empty);
    }

    public class ApplicationBarIconButton : ApplicationBarMenuItem { }
}

namespace System.Windows.Navigation
{
    public class NavigationContext { public IDictionary<string, string> QueryString { get; internal set; } }

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(Uri uri) => Uri = uri;
        public Uri Uri { get; }
    }

    public class NavigationFailedEventArgs : EventArgs
    {
        public NavigationFailedEventArgs(Uri uri) => Uri = uri;
        public Uri Uri { get; }
    }

    public class NavigationService
    {
        readonly Microsoft.Phone.Controls.PhoneApplicationFrame frame;
        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame) => this.frame = frame;
        public bool Navigate(Uri source) => frame.Navigate(source);
    }
}
