/*
 * List page for stored entries. It reads every st_table row from key.sqlite into listbox1, opens
 * MainPage in add or edit mode, and deletes a row after confirmation. Edit and delete both pass
 * the tapped row through App.TransTable, and a delete ends with load() rebuilding the list.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.IO.IsolatedStorage;
using System.Data.Linq;

namespace 密码管家
{
    public partial class PivotPage1 : PhoneApplicationPage
    {
        private string filename = "key.sqlite";
        private SQLiteClient.SQLiteConnection conn;
        public PivotPage1()
        {
            InitializeComponent();
        }


        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // Until key.sqlite exists nothing is loaded and the list stays empty; MainPage
                // creates the file on its first load.
                if (isoStore.FileExists(filename))
                {
                    load();
                }
            }

        }
        private void load() 
        {
            conn = new SQLiteClient.SQLiteConnection(filename);
            conn.Open();
            SQLiteClient.SQLiteCommand select = conn.CreateCommand("SELECT * from st_table");
            // Reassigning ItemsSource replaces the whole list, which is how a delete becomes
            // visible after load() runs again.
            listbox1.ItemsSource = select.ExecuteQuery<DDB>();
            conn.Dispose();
        }

        private void appbar_button1_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/MainPage.xaml?AddorEdit=0", UriKind.Relative));
        }

        private void MenuItem_Click_Edit(object sender, RoutedEventArgs e)
        {
            Edit(listbox1, sender);
        }
        private void MenuItem_Click_Delete(object sender, RoutedEventArgs e)
        {
            conn = new SQLiteClient.SQLiteConnection(filename);
            conn.Open();
            // delete() must run before the command text is built, because it copies the tapped row
            // into App.TransTable, whose Id goes into the WHERE clause. If no container is found,
            // the earlier TransTable Id stays in place.
            this.delete(listbox1, sender);
            SQLiteClient.SQLiteCommand delete = conn.CreateCommand("delete from st_table where Id='" + App.TransTable.Id + "'");
            // Both answers reload the list; only OK runs the delete.
            MessageBoxResult result = MessageBox.Show("确定要删除吗?", "确认删除", MessageBoxButton.OKCancel);
            if (result == MessageBoxResult.OK)
            {
                delete.ExecuteNonQuery();
                conn.Dispose();
                load();
            }
            else
            {
                conn.Dispose();
                load();
            }
        }
        void Edit(ListBox listbox, object sender)
        {
            // The menu item's DataContext is the bound DDB row. Looking up its ListBoxItem
            // confirms the row is in this list, and the method returns early when it is not.
            ListBoxItem container = listbox.ItemContainerGenerator.ContainerFromItem((sender as MenuItem).DataContext) as ListBoxItem;
            if (container == null) return;
            App.TransTable = (DDB)container.DataContext;
            NavigationService.Navigate(new Uri("/MainPage.xaml?AddorEdit=1", UriKind.RelativeOrAbsolute));
        }
        void delete(ListBox listbox, object sender)
        {
            ListBoxItem container = listbox.ItemContainerGenerator.ContainerFromItem((sender as MenuItem).DataContext) as ListBoxItem;
            if (container == null) return;
            App.TransTable = (DDB)container.DataContext;
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/Renamepassword.xaml", UriKind.Relative));
        }
    }
}
