/*
 * Password-change page for login.sqlite. On load it shows the first stored password in textBoxold.
 * The button then overwrites the row with Id 1 using the text of textBoxnew.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using SQLiteClient;
using System.IO.IsolatedStorage;
using System.Linq;

namespace 密码管家
{
    public partial class Renamepassword : PhoneApplicationPage
    {
        private string filename = "login.sqlite";
        SQLiteConnection conn;
        public Renamepassword()
        {
            InitializeComponent();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            conn = new SQLiteClient.SQLiteConnection(filename);
            conn.Open();
            SQLiteClient.SQLiteCommand select = conn.CreateCommand("select * from stlogin ");
            // First() throws when stlogin has no rows; Login seeds one row on first launch.
            textBoxold.Text = select.ExecuteQuery<People>().First().Password;
            conn.Dispose();

        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            conn = new SQLiteClient.SQLiteConnection(filename);
            conn.Open();
            // Only the row with Id 1 is updated, which is the Id the seed insert receives in
            // Login's freshly created autoincrement table. Quotes are doubled as in Login.
            SQLiteClient.SQLiteCommand update = conn.CreateCommand("update stlogin set Password='" + textBoxnew.Text.Replace("'", "''") + "' where Id='1'");
            // An empty new password is refused with a prompt, and the stored one is left
            // unchanged.
            if (textBoxnew.Text != "")
            {
                update.ExecuteNonQuery();
                MessageBox.Show("修改成功，请下次使用新密码登陆");
                NavigationService.Navigate(new Uri("/PivotPage1.xaml", UriKind.Relative));
            }
            else 
            {
                MessageBox.Show("请输入新密码");
            }
            conn.Dispose();
        }
    }
}
