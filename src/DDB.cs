namespace 密码管家
{
    //存放密码
    public class DDB
    {
        private int id;
        private string nAME;
        private string aCCOUNT;
        private string pASSWORD;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string NAME
        {
            get { return nAME; }
            set { nAME = value; }
        }

        public string ACCOUNT
        {
            get { return aCCOUNT; }
            set { aCCOUNT = value; }
        }

        public string PASSWORD
        {
            get { return pASSWORD; }
            set { pASSWORD = value; }
        }
    }
}
