/*
 * Holds lower-case file extensions, without the leading dot, grouped into audio, video and image
 * lists, plus three narrower SBLi lists of the same three kinds.
 */
namespace GalveZa {
    public static class Constants {
        public static string[] AudioTypes = new string[]{
            "mp3",
            "wav",
            "wma"
        };

        public static string[] VideoTypes = new string[]{
            "3gp",
            "avi",
            "flv", 
            "mkv",
            "mov",
            "mp4",
            "mpeg",
            "mpg",
            "wmv", 
            "swf"
        };

        public static string[] ImageTypes = new string[]{
            "ico",
            "jpg",
            "jpeg",
            "gif",
            "png",
            "bmp"
        };

        /// <summary>
        /// Every entry in the three SBLi arrays also appears in the matching general array above.
        /// </summary>
        public static string[] SBLiAudioTypes = new string[]{
            "mp3"
        };

        public static string[] SBLiVideoTypes = new string[]{
            "flv",
            "swf"
        };

        public static string[] SBLiImageTypes = new string[]{
            "jpg",
            "jpeg",
            "gif",
            "png"
        };
    }
}
