/*
 * Help page with no logic of its own; it only loads its XAML layout and is opened from Login's
 * menu.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace 密码管家
{
    public partial class Help : PhoneApplicationPage
    {
        public Help()
        {
            InitializeComponent();
        }
    }
}
