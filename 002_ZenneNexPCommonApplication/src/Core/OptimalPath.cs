using System.Collections;

namespace ZenneNexPCommon.Application.Core
{
	/// <summary>
	/// Represents an Optimal Path of the game - an optimal path is a set of rules (i.e the person NEEDS to perform action 1 then action 2), not just a default list of actions
	/// </summary>
    public class OptimalPath : Path
    {
        public const string XMLTag_Name = "optimalpath";
		
		public static string AttribKey_Name = "name";

        public static string[] AttribKeys = new string[]
        {
            AttribKey_Name
        };

        public OptimalPath()
        {
        }

        public OptimalPath(Hashtable attribs)
            : base(attribs)
        {
        }
    }
}
