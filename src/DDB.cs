/*
 * Plain data holder for one stored entry, with an id plus name, account and password text. Its
 * property names line up with the columns of st_table that PivotPage1 queries.
 */
namespace 密码管家
{
    //存放密码
    public class DDB
    {
        private int id;
        private string name;
        private string account;
        private string password;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string NAME
        {
            get { return name; }
            set { name = value; }
        }

        public string ACCOUNT
        {
            get { return account; }
            set { account = value; }
        }

        public string PASSWORD
        {
            get { return password; }
            set { password = value; }
        }
    }
}
