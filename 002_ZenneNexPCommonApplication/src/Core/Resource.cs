using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Web;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core.Io;
using ZenneNexPCommon.Application.Core.ShellPackaging;
using ZenneNexPCommon.Application.Core.TextProcessing;
using ZenneNexPCommon.Application.Utils;
using Image=System.Drawing.Image;

namespace ZenneNexPCommon.Application.Core
{
    #region Resource

    /// <summary>
    /// Represents a Resource such as an image, movie or html file.  Provides a shell so that some
    /// properties of a resource can be viewed before heavyweight resources are loaded.
    /// </summary>
    public abstract class Resource : ScenarioDataObject, INamed, IDisposable
    {
        public const string XMLTag_Name = "resource";

        public const string AttribKey_Name = "name";
        /// <summary>
        /// The filename of the resource.
        /// </summary>
        public string Name
        {
            get
            {
                return Attributes[AttribKey_Name].ToString();
            }
        }
        /// <summary>
        /// Shortened name of the file name
        /// </summary>
        public string ShortenedName
        {
            // Always throws; callers going through INamed must not rely on it.
            get { throw new Exception("The method or operation is not implemented."); }
        }
        /// <summary>
        /// The file path to the resource
        /// </summary>
        public FileInfo FilePath
        {
            get { return _filePath; }

            set
            {
                _filePath = value;
                // The name attribute becomes just the file name, so the directory is not kept in
                // the saved attributes.
                Attributes[AttribKey_Name] = _filePath.Name;
                // The resource is reloaded before Changed fires, so handlers see the new content.
                loadResource();
                if (null != Changed)
                    Changed(this, EventArgs.Empty);
            }
        }

        
        private FileInfo _filePath;

        /// <summary>
        /// Constructor
        /// </summary>
        public Resource()
        {
            // The default constructor puts in an empty name so Name never throws before a file
            // path is set.
            Attributes.Add(AttribKey_Name, "");
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Resource(Hashtable attribs)
            : base(attribs)
        {
        }


        /// <summary>
        /// Loads representation of the resource.
        /// </summary>
        protected abstract void loadResource();


        public event EventHandler Changed;

        public static string[] AttribKeys = new string[] { AttribKey_Name, AttribKey_UniqueID };

        #region IDisposable Members
        public abstract void Dispose();
        #endregion
    }

    #endregion

}
