using System.Collections;
using ZenneNexPCommon.Application.Utils;
using ZenneNexPCommon.Application.Core.Io;
using ZenneNexPCommon.Application.Core;

namespace ZenneNexPCommon.Application.Core
{
    /// <summary>
    /// Represents a path that may exist between two mark zones.
    /// </summary>
    public class Path : ScenarioDataObject
    {
        public Path()
            : base()
        { }
        public Path(Hashtable attribs)
            : base(attribs)
        { }

        public static string XMLTag_Name = "path";

        /// <summary>
        /// No attributes are written, not even the id.
        /// </summary>
        public static string[] AttribKeys = new string[] { };

        /// <summary>
        /// A single shared instance; changing its attributes affects every user of Path.Empty.
        /// </summary>
        public static Path Empty = new Path();

    }
}
