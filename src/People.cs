/*
 * Result shape for login-table rows: an integer Id and the password text, matching the columns of
 * stlogin.
 */
namespace 密码管家
{
    //  登录的密码
    public class People
    {

        private int id;
        private string password;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

    }
}
