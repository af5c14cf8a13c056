/*
 * Holds a single username as a plain settable data record.
 */
namespace ZenneNexPCommon.Application.Core
{
    public class UserDetails
    {
        private string _username;

        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }
    }
}
