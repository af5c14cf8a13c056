#region Using directives

using Microsoft.DirectX.AudioVideoPlayback;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;

#endregion

namespace MediaLibrary
{
    /// <summary> Utilities class to house static methods to be used throughout the application.
    /// Contains various helper methods that encapsulate logic that is common to multiple
    /// modules. </summary>
    internal class Utils
    {
        #region Methods

        /// <summary> Determines if the format of type file is an image. </summary>
        /// <param name="mediaFormat"> The format/type of the file, (ie: ".jpg", ".png", ect). </param>
        /// <returns> True is the format is an image. </returns>
        public static bool FormatIsImage(string mediaFormat)
        {
            // Every dot is stripped and the text lowercased, so ".JPG" and "jpg" match alike, and
            // null or empty returns false instead of throwing. The type lists are therefore
            // matched as lowercase names without dots.
            return !string.IsNullOrEmpty(mediaFormat) &&
                   Constants.ImageTypes.Contains(mediaFormat.Replace(".", "").ToLower());
        }

        /// <summary> Determines if the format of type file is an audio. </summary>
        /// <param name="mediaFormat"> The format/type of the file, (ie: ".mp3", ".pcm", ect). </param>
        /// <returns> True is the format is an audio. </returns>
        public static bool FormatIsAudio(string mediaFormat)
        {
            return !string.IsNullOrEmpty(mediaFormat) &&
                   Constants.AudioTypes.Contains(mediaFormat.Replace(".", "").ToLower());
        }

        /// <summary> Determines if the format of type file is an video. </summary>
        /// <param name="mediaFormat"> The format/type of the file, (ie: ".mpg", ".mpeg", ect). </param>
        /// <returns> True is the format is an video. </returns>
        public static bool FormatIsVideo(string mediaFormat)
        {
            return !string.IsNullOrEmpty(mediaFormat) &&
                   Constants.VideoTypes.Contains(mediaFormat.Replace(".", "").ToLower());
        }

        /// <summary> Determines if the format of the file is the same as that of
        /// the specified const media type, ex: (".bmp" and 0), (".mp3" and 1). </summary>
        /// <param name="itemFormat"> The format of the file. (ex: ".bmp"). </param>
        /// <param name="mediaType"> An int value associated with some const media type. </param>
        /// <returns> True if the format of the file is the same as the specified media type. </returns>
        public static bool ItemIsOfType(string itemFormat, int mediaType)
        {
            // Codes are 2 for video, 1 for audio and 0 for image; any other value returns false.
            if (mediaType == 2)
            {
                return FormatIsVideo(itemFormat);
            }
            if (mediaType == 1)
            {
                return FormatIsAudio(itemFormat);
            }
            return mediaType == 0 && FormatIsImage(itemFormat);
        }

        /// <summary>
        /// Converts the passed in double value into an int hour, an int minute, and an int second,
        /// and then puts in the format HH:MM:SS.
        /// </summary>
        /// <param name="length"> The media length, in seconds - provided by the Microsoft.DirectX library. </param>
        /// <returns> The media length in format HH:MM:SS. </returns>
        public static string FormatToHHMMSS(double length)
        {
            // Parse the double value given
            int s = (int) length;

            // Calculate the hours and mins for the passed in value
            int hours = s/(3600);
            // The cast above drops fractional seconds. For example, 3725.9 gives 1 hour, leaving
            // 125 seconds, which is 2 minutes and 5 seconds: "01:02:05". Hours are not capped, so
            // 100 hours prints as "100:00:00".
            s = s%(3600);
            int minutes = s/60;
            s = s%60;
            int seconds = s;

            // Format each hours, min, and second appropriately in the case
            // where the value for each is less than 10
            string returnString = FormatoToXX(hours) + ":" + FormatoToXX(minutes) + ":" + FormatoToXX(seconds);

            return returnString;
        }

        /// <summary> Formats the passed in int to be either a 2-character string if the int is less
        /// than 10, otherwise returns the integer as a string. Used for parsing hours, mins,
        /// and secs from a double value, ie: FormatToHHMMSS() </summary>
        /// <param name="num"> The integer value to transform. </param>
        /// <returns> The transformed string. </returns>
        private static string FormatoToXX(int num)
        {
            // Values from 10 up are left unpadded, which lets hours beyond 99 print in full.
            if (num >= 10)
            {
                return num.ToString();
            }
            else
            {
                return ("0" + num.ToString());
            }
        }

        /// <summary> Gets the dimensions of the file based on the file type. </summary>
        /// <param name="filePath"> Path to a file. </param>
        /// <param name="fileFormat"> The format/type of file. </param>
        /// <returns></returns>
        public static string GetFileDimensions(string filePath, string fileFormat)
        {
            string returnString;
            try
            {
                // Audio and video report a duration as HH:MM:SS, and everything else is treated as
                // an image and reports "W x H".
                if (FormatIsAudio(fileFormat))
                {
                    using (Audio audioFile = new Audio(filePath))
                    {
                        returnString = FormatToHHMMSS(audioFile.Duration);
                    }
                }
                else if (FormatIsVideo(fileFormat))
                {
                    using (Video videoFile = new Video(filePath))
                    {
                        returnString = FormatToHHMMSS(videoFile.Duration);
                    }
                }
                else
                {
                    // GetSizeOfImage catches its own failures, so an unreadable or non-image file
                    // shows "0 x 0" here rather than "Unknown".
                    Size imgSize = GetSizeOfImage(filePath);
                    returnString = imgSize.Width + " x " + imgSize.Height;
                }
            }
            catch
            {
                // Failures opening audio or video end up here as "Unknown".
                returnString = "Unknown";
            }

            return returnString;
        }

        /// <summary> Gets the size of an image file - encapsulated in a try/catch block to prevent issues with
        /// loading locked images and invalid file types.</summary>
        /// <param name="filepath"> The path to an image file. </param>
        /// <returns></returns>
        public static Size GetSizeOfImage(string filepath)
        {
            try
            {
                // Size is a value type, so it stays valid after the bitmap is disposed; any load
                // failure yields 0x0.
                using (Bitmap img = new Bitmap(filepath))
                {
                    return img.Size;
                }
            }
            catch
            {
                return new Size();
            }
        }

        /// <summary> Increases the passed in string to the next highest number. This method is
        /// used for automatically renaming the new item that is created if the user presses the
        /// create new button multiple times on the same tree node. </summary>
        /// <param name="defaultName"> The new default name for the item. </param>
        /// <param name="nameToIncrease"> The old default name of the item. </param>
        /// <returns> The item's new default name. </returns>
        public static string IncreaseDefaultNameNumber(string defaultName, string nameToIncrease)
        {
            // Get just the number
            string num = nameToIncrease.Replace(defaultName, "");
            num = num.Replace("(", "");
            num = num.Replace(")", "");

            // Increase by 1
            if (string.IsNullOrEmpty(num))
            {
                num = "0";
            }
            else
            {
                // With default "New Item", the name "New Item" leaves an empty remainder and
                // becomes "New Item (0)". "New Item (0)" leaves " 0", which int.Parse accepts
                // despite the space, and becomes "New Item (1)". A non-numeric remainder makes
                // int.Parse throw.
                num = (int.Parse(num) + 1).ToString();
            }

            // Format the defaultName
            defaultName = defaultName + " (" + num + ")";

            return defaultName;
        }

        /// <summary> Gets the media library path stored in the registry, either for the current
        /// user or for the local machine. </summary>
        /// <returns> The string representing the file path. Otherwise, string.empty. </returns>
        public static string GetMediaFilePath(bool commonDir)
        {

            string returnString = string.Empty;
            RegistryKey key;

            // If we're accessing the common directory
            if (commonDir)
            {
                key = Registry.LocalMachine.OpenSubKey("Software\\SYLETO\\Media Library");
            }
                // Otherwise, just the user's media directory
            else
            {
                key = Registry.CurrentUser.OpenSubKey("Software\\SYLETO\\Media Library");
            }

            // If the key was found, get the path
            if (key != null)
            {
                // A missing key and a missing value both give an empty string.
                returnString = key.GetValue("Media Library Path", string.Empty).ToString();
            }

            return returnString;
        }

        /// <summary> Tries to get a file path from either the current user's directory, or from the
        /// common directory. </summary>
        /// <returns> The file path if found, string.Empty otherwise. </returns>
        public static string GetDefaultMediaFilePath()
        {
            // The user's setting takes priority; the machine-wide one is read only when the user
            // has none.
            string mediaFilePath = GetMediaFilePath(false);
            if (string.IsNullOrEmpty(mediaFilePath))
            {
                mediaFilePath = GetMediaFilePath(true);
            }

            return mediaFilePath;
        }

        /// <summary> Determines if the Media Library is installed for this user. </summary>
        /// <returns> True if the media library is installed for this user, false otherwise. </returns>
        public static bool GetLibraryInstalled()
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\SYLETO\\Media Library");
            // Only the key's existence is checked; none of its values are read.
            return key != null;
        }

        /// <summary> Gets the Initialized value in the current user directory. </summary>
        /// <returns> True if already initialized, false otherwise. </returns>
        public static bool GetLibraryInitialized()
        {
            bool returnVal = false;
            RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\SYLETO\\Media Library");
            if (key != null)
            {
                // The DWORD 1 written by SetLibraryInitialized converts to true, as does any
                // non-zero number.
                returnVal = Convert.ToBoolean(key.GetValue("Library Initialized", false));
            }

            return returnVal;
        }

        /// <summary> Sets the Initialized value in the current user directory. </summary>
        public static void SetLibraryInitialized()
        {
            // CreateSubKey opens the key if it already exists, so calling this again just rewrites
            // the value.
            RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\SYLETO\\Media Library");
            key.SetValue("Library Initialized", 1, RegistryValueKind.DWord);
        }

        /// <summary> Writes the file path at which the given registry key is located. </summary>
        /// <param name="mediaFilePath"> The desired path to set as the users media directory. </param>
        public static void SetMediaFilePath(string mediaFilePath)
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\SYLETO\\Media Library");
            key.SetValue("Media Library Path", mediaFilePath, RegistryValueKind.String);
        }

        /// <summary> Gets the last viewtype that was used when the program was last closed. </summary>
        /// <returns> The view type saved in the registry, otherwise the default "Icons" view. </returns>
        public static string GetLastUsedViewType(bool commonDir)
        {
            // "Icons" is kept only when the key is missing; an existing key without this value
            // yields an empty string.
            string returnString = "Icons";
            RegistryKey key;

            // If we're accessing the common directory
            if (commonDir)
            {
                key = Registry.LocalMachine.OpenSubKey("Software\\SYLETO\\Media Library");
            }
                // Otherwise, just the user's media directory
            else
            {
                key = Registry.CurrentUser.OpenSubKey("Software\\SYLETO\\Media Library");
            }

            // If the key was found, get the path
            if (key != null)
            {
                returnString = key.GetValue("View Type", string.Empty).ToString();
            }

            return returnString;
        }

        /// <summary> Saves the users preferred view-type to the registry. </summary>
        /// <param name="viewType"> Either "Icons" or "Details". </param>
        public static void SetLastUsedViewType(string viewType)
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\SYLETO\\Media Library");
            key.SetValue("View Type", viewType, RegistryValueKind.String);
        }

        /// <summary> Takes an original image and creates a thumbnail image based on the passed in width/height. </summary>
        /// <param name="thumbnailWidth"> The width of the desired thumbnail image. </param>
        /// <param name="thumbnailHeight"> The height of the desired thumbnail image. </param>
        /// <param name="originalImg"> The original image. </param>
        /// <returns> The newly created image. </returns>
        public static Image GetThumbnailImage(int thumbnailWidth, int thumbnailHeight, Image originalImg)
        {
            // Create an image the size of the desired dimensions (will be a square)
            Image returnImg = new Bitmap(thumbnailWidth, thumbnailHeight);

            // Image to serve as the smaller version of the original image
            Image smallerImg = null;

            // Dummy abort method
            Image.GetThumbnailImageAbort callback = ThumbnailCallback;

            // Use case for an image that is smaller than the new thumbnail's width
            // and height, drawn centered to avoid stretching
            if (originalImg.Width <= thumbnailWidth && originalImg.Height <= thumbnailHeight)
            {
                using (Graphics g = Graphics.FromImage(returnImg))
                {
                    // Small images are centred without scaling, so 100x50 in 128x128 is drawn at
                    // (14, 39).
                    int x = (thumbnailWidth - originalImg.Width)/2;
                    int y = (thumbnailHeight - originalImg.Height)/2;
                    g.DrawImage(originalImg, x, y, originalImg.Width, originalImg.Height);
                }
            }
                // Case for an original image with equal dimensions
            else if (originalImg.Width == originalImg.Height)
            {
                // This replaces the blank bitmap created above with a newly scaled image; the
                // border is still drawn on it below.
                returnImg = originalImg.GetThumbnailImage(thumbnailWidth, thumbnailHeight, callback, new IntPtr());
            }
                // Case for an original image with different dimensions
            else
            {
                // Calculate new dimensions
                int width = thumbnailWidth;
                int height = thumbnailHeight;

                int xTranslate = 0;
                int yTranslate = 0;

                double ratio = 0.0;

                // The long side fills the thumbnail and the short side is scaled by the aspect
                // ratio, then centred. For example, 400x200 into 128x128 gives ratio 0.5, height
                // 64 and a 32 pixel vertical offset.
                if (originalImg.Width < originalImg.Height)
                {
                    ratio = (((double) originalImg.Width)/((double) originalImg.Height));
                    width = Convert.ToInt32(thumbnailWidth*ratio);

                    // Avoid to small of an image since if its too small it will error out when we use it below
                    // - ie when instantiating a using statment below the width or height must not be zero.
                    if (width <= 0)
                    {
                        // For example, a 1x1000 image gives 128 * 0.001 = 0.128, which rounds to 0
                        // and is raised to 1.
                        width = 1;
                    }

                    xTranslate = (thumbnailWidth - width)/2;
                }
                else
                {
                    ratio = (((double) originalImg.Height)/((double) originalImg.Width));
                    height = Convert.ToInt32(thumbnailHeight*ratio);

                    // Avoid to small of an image since if its too small it will error out when we use it below
                    // - ie when instantiating a using statment below the width or height must not be zero.
                    if (height <= 0)
                    {
                        height = 1;
                    }

                    yTranslate = (thumbnailHeight - height)/2;
                }


                smallerImg = originalImg.GetThumbnailImage(width, height, callback, new IntPtr());

                using (
                    Graphics g = Graphics.FromImage(returnImg))
                {
                    g.DrawImage(smallerImg, xTranslate, yTranslate, smallerImg.Width, smallerImg.Height);
                }
            }

            // Draw a border around the thumbnail image
            using (Graphics g = Graphics.FromImage(returnImg))
            {
                // Subtracting one from width and height keeps the right and bottom edges of the
                // rectangle inside the bitmap.
                g.DrawRectangle(Pens.LightGray, 0, 0, returnImg.Width - 1, returnImg.Height - 1);
            }

            return returnImg;
        }

        /// <summary> Dummy abort method - unused but must be passed in as a parameter to the
        /// image resizing method above. </summary>
        /// <returns> False. </returns>
        public static bool ThumbnailCallback()
        {
            // Returning false means thumbnail generation is never aborted.
            return false;
        }

        /// <summary> Gets a list of supported file types for the media application, based on the const values. </summary>
        /// <returns> A list of the 3 types of file extensions including: audio, image, and video. </returns>
        public static List<string> GetSupportedFileTypes()
        {
            List<string> returnList = new List<string>();
            // Entries keep the audio, image, video order, and duplicates across the lists are not
            // removed.
            returnList.AddRange(Constants.AudioTypes);
            returnList.AddRange(Constants.ImageTypes);
            returnList.AddRange(Constants.VideoTypes);

            return returnList;
        }

        /// <summary> Determines if the passed in file format is an audio/image/or video file type
        /// that we support in the media library app. </summary>
        /// <param name="fileFormat"> The file format, ie: ".jpg". </param>
        /// <returns> True if we support, false otherwise. </returns>
        public static bool FormatIsSupported(string fileFormat)
        {
            // Compared the same way as FormatIsImage, but a null format throws here instead of
            // returning false.
            return Utils.GetSupportedFileTypes().Contains(fileFormat.Replace(".", "").ToLower());
        }

        /// <summary> Gets the file size, in KB, of the passed in file. </summary>
        /// <param name="filePath"> The full path to a file. </param>
        /// <returns> A formatted string representing the size of the file in KB. </returns>
        public static string GetFileSizeString(string filePath)
        {
            FileInfo file = new FileInfo(filePath);
            // Integer division truncates, so 1,500 bytes gives 1. Anything under 1,024 bytes,
            // including an empty file, is reported as 1 KB, and a missing file throws from Length.
            long numBytes = file.Length/1024;

            // Avoiding 0 KB for tiny images
            if (numBytes == 0)
            {
                numBytes++;
            }

            return numBytes.ToString() + " KB";
        }

        /// <summary> Gets the directory of the thumbnails folder for the given item. The thumbnails
        /// folder will be in the same folder as the item, and its name will be ".thumbs". </summary>
        /// <param name="itemFullPath"> The full path to an item (ie: "c:\folder\video.mp4"). </param>
        /// <returns> The path to the thumbnails directory. </returns>
        public static string GetThumbnailsDirectoryForItem(string itemFullPath)
        {
            // Thumbnails sit beside the item, so "c:\folder\video.mp4" uses "c:\folder\.thumbs".
            return Path.Combine(Path.GetDirectoryName(itemFullPath), ".thumbs");
        }

        /// <summary> Gets the 128x128 sized thumbnail path based on the passed in file path. </summary>
        /// <param name="itemFullPath"> The full path to the original file. </param>
        /// <returns> The path to the thumbnails directory. </returns>
        public static string GetThumb128FullPath(string itemFullPath)
        {
            // The size suffix follows the full file name, giving
            // "c:\folder\.thumbs\video.mp4.128".
            return Path.Combine(GetThumbnailsDirectoryForItem(itemFullPath), Path.GetFileName(itemFullPath) +
                   ".128");
        }

        /// <summary> Gets the 16x16 disc-version thumbnail path based on the passed in file path. </summary>
        /// <param name="itemFullPath"> The full path to the original file. </param>
        /// <returns> The path to the thumbnails directory. </returns>
        public static string GetThumb16FullPath(string itemFullPath)
        {
            return Path.Combine(GetThumbnailsDirectoryForItem(itemFullPath), Path.GetFileName(itemFullPath) +
                   ".16");
        }

        /// <summary> Transforms the passed in string list into a formatted, comma-delimited string. </summary>
        /// <param name="listToTransform"> The list to transform. </param>
        /// <returns> The comma-delimited string. </returns>
        public static string GetCommaDelimitedString(List<string> listToTransform)
        {
            string returnString = string.Empty;

            // Use the built in method to instantiate the array, but without all the newlines
            var tempCollection = new CommaDelimitedStringCollection();
            tempCollection.AddRange(listToTransform.ToArray());

            returnString = tempCollection.ToString();

            // If the collection's ToString yields null, as it can for an empty list, an empty
            // string is returned instead.
            return returnString ?? string.Empty;
        }
        #endregion
    }
}
