/*
 * Holds the shared settings for the media library: registry key and value names, the thumbnail
 * folder name and suffixes, view-type strings, tree image indices, a DirectX error text, and the
 * file extensions for each media kind. It also declares the two progress delegates and the integer
 * media-type codes.
 */
using System;
using System.Windows.Forms;

namespace MediaLibrary
{
    class Constants
    {
        public const string RegistrySubKey = @"Software\SYLETO\Media Library";
        public const string RegistryPathValueName = @"Media Library Path";
        public const string RegistryViewValueName = @"View Type";
        public const string RegistryInitializedValueName = @"Library Initialized";
        public const string Root_Node_Name = "Media Library";
        public const string NewCategoryName = @"New Category";
        /// <summary>
        /// Each category directory gets a hidden folder with this name, and CentreManager writes an
        /// image's 128 and 16 pixel thumbnails into it.
        /// </summary>
        public const string ThumbsFolderName = @".thumbs";
        public const string Thumb16Extension = @".16";
        public const string Thumb128Extension = @".128";
        public const string ViewTypeDetails = "Details";
        public const string ViewTypeIcons = "Icons";
        public const int CategoryFoundImageIndex = 0;
        public const int CategoryNotFoundImageIndex = 1;
        /// <summary>
        /// The {0} placeholder must be filled with string.Format before the message is shown.
        /// </summary>
        public const string DirectXErrorMessage = "Make sure you have DirectX properly installed, and the codec needed for the type of media. {0}" +
                "Please go to www.microsoft.com to download the current DirectX application and follow the Microsoft installation instructions.";
        /// <summary>
        /// Extensions are written without a leading dot or wildcard.
        /// </summary>
        public static string[] AudioTypes = { "mp3", "wav", "wma" };
        public static string[] VideoTypes = { "3gp", "avi", "flv", "mkv", "mov", "mp4", "mpeg", "mpg", "wmv", "swf" };
        public static string[] ImageTypes = { "ico", "jpg", "jpeg", "gif", "png", "bmp" };
    }

    /// <summary>
    /// Used to specify progress changes to the ui
    /// </summary>
    /// <param name="e">Describes the progress changes</param>
    public delegate void MediaLibraryProgressEventHandler(MediaLibraryProgressEventArgs e);
    
    /// <summary>
    /// Used to specify progress changes to the ui
    /// </summary>
    /// <param name="e">Describes the progress changes</param>
    public delegate void MediaSetupProgressEventHandler(MediaSetupProgressEventArgs e);

    /// <summary>
    /// Defines the available media types for switching between.
    /// </summary>
    public class MediaTypes
    {
        /// <summary>
        /// At 100, this code is well clear of the single-type codes 0 to 2, so it cannot be
        /// mistaken for one of them.
        /// </summary>
        public const int AllTypes = 100;
        public const int Image = 0;
        public const int Audio = 1;
        public const int Video = 2;
    }
}
