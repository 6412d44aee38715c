/*
 * Login page backed by its own SQLite file holding the login password row. On first load it
 * creates that file and table and seeds a default password. Pressing the button checks the trimmed
 * input against the stored rows and opens the list page on a match.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.IO.IsolatedStorage;
using SQLiteClient;
using System.Linq;
//登陆界面
namespace 密码管家
{
    public partial class Login : PhoneApplicationPage
    {
        private string filename = "login.sqlite";
        SQLiteConnection conn;
        IsolatedStorageFile iso = IsolatedStorageFile.GetUserStoreForApplication();
        public Login()
        {
            InitializeComponent();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {

           // Runs only when the file is missing, so a password already stored, or one changed on
           // Renamepassword, is never reset.
           if (!iso.FileExists(filename))
           {
                conn = new SQLiteClient.SQLiteConnection(filename);
                conn.Open();
                SQLiteClient.SQLiteCommand create = conn.CreateCommand("create table stlogin(Id INTEGER PRIMARY KEY  AUTOINCREMENT  NOT NULL,Password text)");
                create.ExecuteNonQuery();
                SQLiteClient.SQLiteCommand insert = conn.CreateCommand("insert into stlogin(Password) values('123456')");
                insert.ExecuteNonQuery();
                conn.Dispose();
            }
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // Empty input is rejected before any database work; input of only spaces passes this
            // check and is trimmed to empty afterwards.
            if (textBox2.Text!="")
            {
                using (conn = new SQLiteClient.SQLiteConnection(filename))
                {
                    conn.Open();
                    SQLiteClient.SQLiteCommand select = conn.CreateCommand("");
                    string passw = textBox2.Text.Trim();
                    // Single quotes are doubled so the input stays inside the SQL string literal,
                    // e.g. ab'c becomes ab''c.
                    select.CommandText = " select Id from stlogin where Password='" + passw.Replace("'", "''") + "'";
                    // Any matching row counts as success; only the count is used, with People
                    // serving as the result shape.
                    if (select.ExecuteQuery<People>().Count() > 0)
                    {
                        NavigationService.Navigate(new Uri("/PivotPage1.xaml", UriKind.Relative));
                    }
                    else
                    {
                        MessageBox.Show("登陆失败!");
                        textBox2.Text = "";
                        textBox2.Focus();
                    }
                }
                
            }
            else
            {
                MessageBox.Show("请输入完整的信息");
            }
        }

       

        private void ApplicationBarMenuItem_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/Help.xaml", UriKind.Relative));
        }
    }
}
