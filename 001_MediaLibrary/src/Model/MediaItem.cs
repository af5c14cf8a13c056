using System;
using System.IO;
using System.Collections.Generic;

namespace MediaLibrary.Model
{
    public class MediaItem
    {
        private string nameField;
        private string idField;
        private string filePathField;
        /// <summary>
        /// Stays null until the Keywords getter first reads it, so passing or setting null keywords
        /// is allowed.
        /// </summary>
        private List<string> keywordsField;
        private string categoryPathField;
        private string itemSizeField;
        private string dimensionField;

        public string Name
        {
            get { return nameField; }
            set { nameField = value; }
        }
        public string Id
        {
            get { return idField; }
            set { idField = value; }
        }
        public string FilePath
        {
            get { return filePathField; }
            set { filePathField = value; }
        }
        public string FullPath
        {
            // Path.Combine throws when FilePath or Name is null, so FullPath, Format and ToString
            // need both set, and the five-argument constructor leaves FilePath null; "C:\media"
            // with "clip.wmv" gives "C:\media\clip.wmv".
            get { return System.IO.Path.Combine(FilePath, Name); }
        }
        public string Format
        {
            // The extension comes with its leading dot, which is then stripped: "clip.wmv" gives
            // ".wmv", then "wmv"; a name with no extension gives an empty string.
            get { return Path.GetExtension(FullPath).Replace(".", ""); }
        }
        public List<string> Keywords
        {
            get
            {
                // Replacing null with an empty list here means callers can add keywords or search
                // them without a null check.
                if (keywordsField == null) { keywordsField = new List<string>(); }
                return keywordsField;
            }
            set { keywordsField = value; }
        }

        public string ItemSize
        {
            get { return itemSizeField; }
            set { itemSizeField = value; }
        }
        public string Dimension
        {
            get { return dimensionField; }
            set { dimensionField = value; }
        }

        public string CategoryPath
        {
            get { return categoryPathField; }
            set { categoryPathField = value; }
        }

        public MediaItem(string name, string id, string size, string dimension, List<string> keywords)
        {
            Name = name;
            Id = id;
            Keywords = keywords;
            ItemSize = size;
            Dimension = dimension;
        }

        /// <summary>
        /// Each longer constructor runs the next shorter one first and then sets just one more
        /// field.
        /// </summary>
        public MediaItem(string name, string id, string size, string dimension, List<string> searchKey, string filePath)
            : this(name, id, size, dimension, searchKey)
        {
            FilePath = filePath;
        }

        public MediaItem(string name, string id, string size, string dimension, List<string> searchKey, string filePath, string categoryPath)
            : this(name, id, size, dimension, searchKey, filePath)
        {
            CategoryPath = categoryPath;
        }

        /// <summary>
        /// Every field stays null here, but Keywords still returns an empty list when read.
        /// </summary>
        public MediaItem() {}

        // Format is "MediaItem (wmv)"
        public override string ToString()
        {
            return Name + " (" + Format + ")";
        }

        public bool MatchesKeyword(string keyword)
        {
            bool found = false;

            // Lowercasing both sides makes the match case-insensitive, so "Beach" matches "beach";
            // an empty list returns false, while a null keyword or a null entry throws once an
            // entry is compared.
            found = Keywords.Exists(sKey => sKey.ToLower() == keyword.ToLower());

            return found;
        }
    }
}
