/*
 * Drives the whole app through PhoneHost.Phone, typing the same text commands a user would. Each
 * test starts on an emptied isolated store and checks the current page, the console output and
 * rows read straight from the SQLite files. Do chains commands and fails on any command Act
 * refuses. Box and Listed read what the current page shows. The frame field is the only state
 * tests change; replacing it restarts the app on the same database files.
 */
using System.IO.IsolatedStorage;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using PhoneHost;
using SQLiteClient;
using Xunit;
using 密码管家;

// The app keeps static state and talks through the console: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AppTests
{
    readonly StringWriter output = new StringWriter();
    PhoneApplicationFrame frame;

    public AppTests()
    {
        var store = IsolatedStorageFile.GetUserStoreForApplication();
        // Deleting every store file removes both databases before Phone.Start, so each test begins
        // as a first run.
        foreach (var file in store.GetFileNames()) store.DeleteFile(file);
        // Output goes to a buffer so tests can search what MessageBox printed.
        Console.SetOut(output);
        frame = Phone.Start();
    }

    void Do(params string[] lines)
    {
        // Act gives false for an unknown word, a name not on the page, or a hold with no such item
        // or entry; the line itself becomes the failure message.
        foreach (var line in lines) Assert.True(Phone.Act(frame, line), line);
    }

    /// <summary>
    /// 123456 is the password the app stores on a first run, as the first test checks.
    /// </summary>
    void LogIn(string password = "123456") => Do("type textBox2 " + password, "tap button1");
    /// <summary>
    /// Assumes the list page is showing: opens the add page from its bar, fills the three boxes and
    /// saves.
    /// </summary>
    void Add(string name, string account, string password) =>
        Do("bar 添加", "type textBox1 " + name, "type textBox2 " + account, "type textBox3 " + password, "bar 保存");

    string Box(string name) => ((TextBox)frame.Content.FindName(name)).Text;

    static List<T> Query<T>(string file, string sql) where T : new()
    {
        // A separate connection to the file the app uses; with pooling off, disposing it releases
        // the file.
        using var connection = new SQLiteConnection(file);
        connection.Open();
        return connection.CreateCommand(sql).ExecuteQuery<T>();
    }

    static List<DDB> Rows() => Query<DDB>("key.sqlite", "select * from st_table");

    /// <summary>
    /// Single requires exactly one ListBox on the page; each item becomes its TextBlock texts
    /// joined by '|', e.g. "a|b|c".
    /// </summary>
    List<string> Listed() => frame.Content.Descendants().OfType<ListBox>().Single().Children
        .Select(item => string.Join("|", item.Descendants().OfType<TextBlock>().Select(t => t.Text))).ToList();

    [Fact]
    public void StartShowsLoginAndMakesTheFirstPassword()
    {
        Assert.IsType<Login>(frame.Content);
        Assert.Equal("123456", Query<People>("login.sqlite", "select * from stlogin").Single().Password);
    }

    [Fact]
    public void LogInOpensTheList()
    {
        LogIn();
        Assert.IsType<PivotPage1>(frame.Content);
    }

    [Fact]
    public void LogInRefusesWrongOrEmptyPassword()
    {
        LogIn("654321");
        Assert.IsType<Login>(frame.Content);
        Assert.Contains("登陆失败!", output.ToString());
        // A failed login empties the password box, so the next tap tries an empty password.
        Assert.Equal("", Box("textBox2"));
        Do("tap button1");
        Assert.IsType<Login>(frame.Content);
        Assert.Contains("请输入完整的信息", output.ToString());
    }

    [Fact]
    public void HelpShowsTheFirstPassword()
    {
        Do("bar 帮助");
        Assert.IsType<Help>(frame.Content);
        Assert.Contains("123456", frame.Content.Descendants().OfType<TextBlock>().Single(t => t.Name == "textBlock1").Text);
    }

    [Fact]
    public void AddStoresAndListsAnEntry()
    {
        LogIn();
        Add("mail", "me@example.org", "pw 1");
        Assert.IsType<PivotPage1>(frame.Content);
        var row = Rows().Single();
        Assert.Equal(("mail", "me@example.org", "pw 1"), (row.NAME, row.ACCOUNT, row.PASSWORD));
        Assert.Equal(["mail|me@example.org|pw 1"], Listed());
    }

    [Fact]
    public void AddRefusesAnEmptyField()
    {
        LogIn();
        Add("mail", "me", "");
        // Still on the add page, which was opened with AddorEdit "0"; the edit page gets "1".
        Assert.Equal("0", frame.Content.NavigationContext.QueryString["AddorEdit"]);
        Assert.Contains("请输入完整的信息!", output.ToString());
        Assert.Empty(Rows());
    }

    [Fact]
    public void ListShowsSavedEntries()
    {
        LogIn();
        Add("a", "b", "c");
        Add("d", "e", "f");
        // A new App and login page over the same files, so the list must come from the database,
        // not memory.
        frame = Phone.Start();
        LogIn();
        Assert.Equal(["a|b|c", "d|e|f"], Listed());
    }

    [Fact]
    public void EditChangesTheSameEntry()
    {
        LogIn();
        Add("a", "b", "c");
        Add("d", "e", "f");
        Do("hold 2 编辑");
        Assert.Equal("1", frame.Content.NavigationContext.QueryString["AddorEdit"]);
        Assert.Equal(["d", "e", "f"], new[] { Box("textBox1"), Box("textBox2"), Box("textBox3") });
        Do("type textBox3 g", "bar 保存");
        // Ids 1 and 2 show the edit changed row 2 in place rather than adding a row.
        Assert.Equal([(1, "a", "b", "c"), (2, "d", "e", "g")], Rows().Select(r => (r.Id, r.NAME, r.ACCOUNT, r.PASSWORD)));
        Assert.Equal(["a|b|c", "d|e|g"], Listed());
    }

    [Fact]
    public void DeleteAsksAndRemovesOnlyThatEntry()
    {
        LogIn();
        Add("a", "b", "c");
        Add("d", "e", "f");
        // The two lines answer the two confirm boxes in order: the first delete is cancelled, and
        // the second, again on item 1 "a", is confirmed.
        Console.SetIn(new StringReader("cancel\nok\n"));
        Do("hold 1 删除");
        Assert.Contains("确定要删除吗?", output.ToString());
        Assert.Equal(2, Rows().Count);
        Do("hold 1 删除");
        Assert.Equal("d", Rows().Single().NAME);
        Assert.Equal(["d|e|f"], Listed());
    }

    [Fact]
    public void ChangePasswordReplacesTheLoginPassword()
    {
        LogIn();
        Do("bar 修改登陆密码");
        Assert.Equal("123456", Box("textBoxold"));
        Do("tap button1");
        Assert.Contains("请输入新密码", output.ToString());
        Assert.Equal("123456", Query<People>("login.sqlite", "select * from stlogin").Single().Password);
        Do("type textBoxnew abc", "tap button1");
        Assert.Contains("修改成功，请下次使用新密码登陆", output.ToString());
        Assert.IsType<PivotPage1>(frame.Content);
        // Saving navigated forward to a new list page, so the back stack holds login, the first
        // list and the change page; three backs reach the login page.
        Do("back", "back", "back");
        LogIn();
        Assert.IsType<Login>(frame.Content);
        LogIn("abc");
        Assert.IsType<PivotPage1>(frame.Content);
    }
}
