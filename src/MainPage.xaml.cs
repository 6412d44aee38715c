/*
 * Add/edit form for one entry in key.sqlite. The query-string value AddorEdit picks the mode: "0"
 * inserts a new row, and "1" updates the row whose Id is held in App.TransTable. In edit mode
 * OnNavigatedTo copies that row's fields into the three text boxes. The Loaded handler creates
 * st_table when the database file is missing. Each save click opens a fresh connection and
 * disposes it at the end.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using System.Data.Linq;
using SQLiteClient;

using System.IO.IsolatedStorage;




namespace 密码管家
{
    public partial class MainPage : PhoneApplicationPage
    {
        private string filename = "key.sqlite";
        /// <summary>
        /// Mode read from the query string; it is set in OnNavigatedTo and read again on save.
        /// </summary>
        string AddOrEdit;
        private SQLiteClient.SQLiteConnection conn;
        public MainPage()
        {
            InitializeComponent();
        }
        private void ApplicationBarIconButton_Click(object sender, EventArgs e)
        {
            conn = new SQLiteClient.SQLiteConnection(filename);
            conn.Open();

            // Without the AddorEdit key neither branch runs and the connection is simply disposed.
            if (NavigationContext.QueryString.ContainsKey("AddorEdit"))
            {
                AddOrEdit = NavigationContext.QueryString["AddorEdit"];
                if (AddOrEdit=="0")
                {
                    // The warning does not return. The insert below is still skipped because it
                    // runs only when all three boxes are non-empty.
                    if (textBox1.Text==string.Empty || textBox2.Text==string.Empty || textBox3.Text==string.Empty )
                    {
                        MessageBox.Show("请输入完整的信息!");
                    }
                        // Each value has its single quotes doubled, so text like it's is written
                        // as it''s and stays inside its SQL literal.
                        SQLiteClient.SQLiteCommand insert = conn.CreateCommand("insert into st_table(NAME,ACCOUNT,PASSWORD) values('" + textBox1.Text.Replace("'", "''") + "','" + textBox2.Text.Replace("'", "''") + "','" + textBox3.Text.Replace("'", "''") + "')");
                        if (textBox1.Text != "" && textBox2.Text != "" && textBox3.Text != "")
                        {
                            insert.ExecuteNonQuery();
                            NavigationService.Navigate(new Uri("/PivotPage1.xaml", UriKind.Relative));
                        }
           
                    
                }
                // This is a separate if rather than an else; with the value "0" this block is
                // skipped.
                if (AddOrEdit=="1")
                {
                    // The Id comes from App.TransTable, which PivotPage1 set to the tapped row
                    // before navigating here with AddorEdit=1.
                    SQLiteClient.SQLiteCommand update = conn.CreateCommand("update  st_table set NAME='" + textBox1.Text.Replace("'", "''") + "',ACCOUNT='" + textBox2.Text.Replace("'", "''") + "',PASSWORD='" + textBox3.Text.Replace("'", "''") + "' where Id='" + App.TransTable.Id + "'");
                    if (textBox1.Text==string.Empty || textBox2.Text==string.Empty || textBox3.Text==string.Empty )
                    {
                        MessageBox.Show("请输入完整的信息!");
                    }
                    if (textBox1.Text!=""&& textBox2.Text!="" && textBox3.Text!="" )
                    {
                         update.ExecuteNonQuery();
                         NavigationService.Navigate(new Uri("/PivotPage1.xaml", UriKind.Relative));
                    }
                    
                }



            }
            conn.Dispose();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // st_table is created only when key.sqlite is absent. PivotPage1 reads the same
                // file and loads nothing until it exists.
                if (!isoStore.FileExists(filename))
                {
                    conn = new SQLiteClient.SQLiteConnection(filename);
                    conn.Open();
                    SQLiteClient.SQLiteCommand create = conn.CreateCommand("create table st_table(Id INTEGER PRIMARY KEY  AUTOINCREMENT  NOT NULL ,NAME text,ACCOUNT text,PASSWORD text)");
                    create.ExecuteNonQuery();
                    conn.Dispose();
                }
            }
        }
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            if (NavigationContext.QueryString.ContainsKey("AddorEdit"))
            {
                AddOrEdit = NavigationContext.QueryString["AddorEdit"];
                // Only edit mode prefills the boxes; add mode leaves them as the XAML defines
                // them.
                if (AddOrEdit=="1")
                {                 
                    textBox1.Text=App.TransTable.NAME;
                    textBox2.Text = App.TransTable.ACCOUNT;
                    textBox3.Text = App.TransTable.PASSWORD;
                }
            }
        }
       
    }
}
