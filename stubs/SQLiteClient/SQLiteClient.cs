// Replacement for the SQLite client library for Windows Phone: the members the app calls, handed on to Microsoft.Data.Sqlite.
// The database file lives in the app's isolated store, as on the phone.
using System.IO.IsolatedStorage;
using System.Reflection;
using Microsoft.Data.Sqlite;

namespace SQLiteClient
{
    public class SQLiteConnection : IDisposable
    {
        internal readonly SqliteConnection Connection;

        public SQLiteConnection(string file)
        {
            var store = IsolatedStorageFile.GetUserStoreForApplication();
            var root = (string)typeof(IsolatedStorageFile)
                .GetProperty("RootDirectory", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(store);
            var builder = new SqliteConnectionStringBuilder { DataSource = Path.Combine(root, file), Pooling = false };
            Connection = new SqliteConnection(builder.ToString());
        }

        public void Open() => Connection.Open();
        public SQLiteCommand CreateCommand(string cmdText) => new SQLiteCommand(this) { CommandText = cmdText };
        public void Dispose() => Connection.Dispose();
    }

    public class SQLiteCommand
    {
        readonly SQLiteConnection connection;
        internal SQLiteCommand(SQLiteConnection connection) => this.connection = connection;
        public string CommandText { get; set; }

        SqliteCommand Create()
        {
            var command = connection.Connection.CreateCommand();
            command.CommandText = CommandText;
            return command;
        }

        public int ExecuteNonQuery()
        {
            using var command = Create();
            return command.ExecuteNonQuery();
        }

        /// <summary>Reads every row into a new T, each column set on the property of its name.</summary>
        public List<T> ExecuteQuery<T>() where T : new()
        {
            using var command = Create();
            using var reader = command.ExecuteReader();
            var rows = new List<T>();
            while (reader.Read())
            {
                var row = new T();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    var property = typeof(T).GetProperty(reader.GetName(i));
                    if (property != null && !reader.IsDBNull(i))
                        property.SetValue(row, Convert.ChangeType(reader.GetValue(i), property.PropertyType));
                }
                rows.Add(row);
            }
            return rows;
        }
    }
}
