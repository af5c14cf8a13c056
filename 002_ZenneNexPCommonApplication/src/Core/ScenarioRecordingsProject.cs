using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ZenneNexPCommon.Application.Utils;
using ZenneNexPCommon.Application.Core.TeamPackaging;
using ZenneNexPCommon.Application.Core.ShellPackaging;
using ZenneNexPCommon.Application.Core.Io;
using ZenneNexPCommon.Application.Core;
using ZenneNexPCommon.Application.Context;

namespace ZenneNexPCommon.Application.Core
{
     #region Paranthesis 
    /// <summary>
    /// Represents a paranthesis.  This shell exists in the path evaluation.
    /// </summary>
    internal class Paranthesis
    {
        /// <summary>
        /// The fields are filled in by the path evaluation that uses this shell.
        /// </summary>
        public int oprator;
        public bool availble;

        public Paranthesis() { }
    }
    #endregion

    /// <summary>
    /// The binding points for a road, used in the map editor for joining up roads.
    /// </summary>
    public class RoadKink : ScenarioDataObject
    {
        public const string XMLTag_Name = "kink";

        public static string AttribKey_X = "mapX";

        public static string AttribKey_Y = "mapY";

        public RoadKink(PointF pnt)
        {
            // Coordinates are truncated toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
            Attributes.Add(AttribKey_X, (int)pnt.X);
            Attributes.Add(AttribKey_Y, (int)pnt.Y);
        }


		/// <summary>
		/// Constructor
		/// </summary>
		public RoadKink( Hashtable attribs):base(attribs)
		{
			
		}

        public Point GetPoint()
        {


            return new Point(int.Parse(Attributes[AttribKey_X].ToString()),
                int.Parse(Attributes[AttribKey_Y].ToString()));
        }

        /// <summary>
        /// The id is not listed, so kinks are written without one.
        /// </summary>
        public static string[] AttribKeys = new string[] { AttribKey_X, AttribKey_Y };
    }


}
