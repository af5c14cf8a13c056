using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.DirectX.AudioVideoPlayback;
using MediaLibrary.Model;
using System.Media;
using System.Xml;

namespace MediaLibrary.Managers
{
    /// <summary>
    /// This class provides the business logic for the media library application.
    /// </summary>
    class CentreManager
    {
        private XmlLibraryManager libManager; // Library manager instance
        /// <summary>
        /// These are doubles so that dividing the two gives a fraction rather than whole-number
        /// division. For example, 3 of 8 gives 0.375.
        /// </summary>
        private double totalFilesToImport; // For progress bar
        private double filesImportedSoFar; // For progress bar
        private List<string> filesOverwrittenOnImportField;
        /// <summary>
        /// Created on first use. It holds the lowercased destination paths of files that already
        /// existed before a copy overwrote them. Only ImportDirectory clears it before starting.
        /// </summary>
        private List<string> FilesOverwrittenOnImport
        {
            get
            {
                if( filesOverwrittenOnImportField == null )
                    filesOverwrittenOnImportField = new List<string>();
                return filesOverwrittenOnImportField;
            }
        }
        /// <summary>
        /// Constructor - instantiates the library manager in use
        /// </summary>
        public CentreManager()
        {
            libManager = new XmlLibraryManager();
        }
        /// <summary>
        /// The root library path
        /// </summary>
        public string MediaLibraryPath
        {
            get { return libManager.MediaLibraryPath; }
            set { libManager.MediaLibraryPath = value; }
        }
        /// <summary>
        /// The root library xml data file name
        /// </summary>
        public string MediaFileName
        {
            get { return libManager.MediaFileName; }
        }
        /// <summary>
        /// For transferring progress info to the ui
        /// </summary>
        private event MediaLibraryProgressEventHandler ProgressChangedEvent;
        /// <summary>
        /// For transferring progress info to the ui
        /// </summary>
        public event MediaLibraryProgressEventHandler ProgressChanged
        {
            add { ProgressChangedEvent += value; }
            remove { ProgressChangedEvent -= value; }
        }
        /// <summary>
        /// Fires for progress bar updates on the ui
        /// </summary>
        /// <param name="e">An object describing progress changes</param>
        private void FireProgressChanged(MediaLibraryProgressEventArgs e)
        {
            if (ProgressChangedEvent != null)
                ProgressChangedEvent(e);
        }
        /// <summary>
        /// Loads the category tree
        /// </summary>
        /// <returns>A TreeNode suitable for the ui</returns>
        public TreeNode LoadTree()
        {
            return libManager.LoadTree();
        }
        /// <summary>
        /// Resets the media library the the default data and directory structure
        /// </summary>
        public void ResetMediaLibrary()
        {
            libManager.ResetMediaLibrary();
        }
        /// <summary>
        /// Renames the specified category
        /// </summary>
        /// <param name="cat">The category to rename</param>
        /// <param name="newName">The new name for the category</param>
        public void RenameCategory(Category cat, string newName)
        {
            // The directory is moved only if it exists. The library record is renamed either way.
            string newPath = Path.Combine(cat.ParentPath, newName);
            if (Directory.Exists(cat.FullPath))
                Directory.Move(cat.FullPath, newPath);
            libManager.RenameCategory(cat.Id, newName);
        }
        /// <summary>
        /// Deletes the specified category and its directory
        /// </summary>
        /// <param name="cat">The category to delete</param>
        public void DeleteCategory(Category cat)
        {
            // The directory is deleted recursively, including the thumbnails folder. The record is
            // removed even if the directory is already gone.
            if (Directory.Exists(cat.FullPath))
                Directory.Delete(cat.FullPath, true);
            libManager.DeleteCategory(cat.Id);
        }
        /// <summary>
        /// Adds a category to the media library
        /// </summary>
        /// <param name="catName">The name of the new category</param>
        /// <param name="parentCategory">The parent category of the new category</param>
        public Category AddCategory(string catName, Category parentCategory)
        {
            string fullPath = Path.Combine(parentCategory.FullPath, catName);
            // The directory and its thumbnails folder are created before the library record is
            // added.
            Directory.CreateDirectory(fullPath);
            CreateThumbsFolder(fullPath);
            return libManager.AddCategory(catName, parentCategory);
        }
        /// <summary>
        /// Creates the folder used to hold itemn thumbnails
        /// </summary>
        /// <param name="catFullPath">The path of the directory where the folder is to be created</param>
        private void CreateThumbsFolder(string catFullPath)
        {
            string thumbsPath = Path.Combine(catFullPath,Constants.ThumbsFolderName);
            if (!Directory.Exists(thumbsPath))
            {
                DirectoryInfo dirInfo = Directory.CreateDirectory(thumbsPath);
                // This sets Hidden as the only attribute, replacing the defaults.
                dirInfo.Attributes = FileAttributes.Hidden;
            }
        }
        /// <summary>
        /// Moves a category about in the media library
        /// </summary>
        /// <param name="droppedCatNode">The node being moved</param>
        /// <param name="destinationCatNode">The node representing the new parent</param>
        public CategoryTreeNode DropCategory(CategoryTreeNode droppedCatNode, CategoryTreeNode destinationCatNode)
        {
            string sourceDirectory = droppedCatNode.Category.FullPath;
            string destinationDirectory = Path.Combine(destinationCatNode.Category.FullPath, droppedCatNode.Category.Name);
            // The counters must be set before copying, because CopyDirectoryFiles divides by the
            // total for every file.
            totalFilesToImport = GetTotalFilesToImport(sourceDirectory, true);
            filesImportedSoFar = 0;
            // Copying file by file allows progress to be reported. The source is deleted only
            // after the whole copy succeeds, and the XML is updated only after the disk has
            // changed.
            CopyDirectoryStructure(sourceDirectory, destinationDirectory, true);
            CopyRemainingFiles(sourceDirectory, destinationDirectory);
            Directory.Delete(sourceDirectory, true);
            XmlNode droppedCatNodeXmlNode = libManager.DropCategory(droppedCatNode, destinationCatNode);          
            return libManager.GetCategoryTreeNodesFromXml(droppedCatNodeXmlNode, 
                destinationCatNode.Category.FullPath, destinationCatNode.Category.CategoryPath);
        }
        /// <summary>
        /// Imports a directory by copying it and its structure to the library
        /// </summary>
        /// <param name="parentNode">The parent of the directory being imported</param>
        /// <param name="rootDirPath">The path of the directory being imported</param>
        /// <param name="includeSubdirectories">Whether sub-directories should also be imported or not</param>
        public CategoryTreeNode ImportDirectory(CategoryTreeNode parentNode, string rootDirPath, bool includeSubdirectories)
        {
            // Clearing the list means it holds only the overwrites from this import, which are
            // passed on at 172.
            FilesOverwrittenOnImport.Clear();
            // The folder name is the text after the last backslash. For example, C:\Photos\Trip
            // gives Trip.
            string rootDirName = Path.GetFileName(rootDirPath);
            string destinationDirectory = Path.Combine(parentNode.Category.FullPath, rootDirName);
            totalFilesToImport = GetTotalFilesToImport(rootDirPath, includeSubdirectories);
            filesImportedSoFar = 0;
            CopyDirectoryStructure(rootDirPath, destinationDirectory, includeSubdirectories);
            XmlNode rootDirXmlNode = libManager.ImportDirectory(parentNode, destinationDirectory, includeSubdirectories, FilesOverwrittenOnImport);
            return libManager.GetCategoryTreeNodesFromXml(rootDirXmlNode, parentNode.Category.FullPath, parentNode.Category.CategoryPath);
        }
        /// <summary>
        /// Calculates the total number of files to import (for the progress bar)
        /// </summary>
        /// <param name="rootDirPath">The path of the directory being imported</param>
        /// <param name="includeSubdirectories">Whether sub-directories are to be included or not</param>
        private int GetTotalFilesToImport(string rootDirPath, bool includeSubdirectories)
        {
            SearchOption searchOption =  includeSubdirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
            return Directory.GetFiles(rootDirPath, "*", searchOption).Count();
        }
        /// <summary>
        /// Copies a directory and its structure to the media library path
        /// </summary>
        /// <param name="sourceDirectory">The path of the directory to be copied</param>
        /// <param name="destinationDirectory">The path of the destination directory (the copy)</param>
        /// <param name="includeSubdirectories">Whether sub-directories are to be copied or not</param>
        private void CopyDirectoryStructure(string sourceDirectory, string destinationDirectory, bool includeSubdirectories)
        {
            if (!Directory.Exists(destinationDirectory))
            {
                Directory.CreateDirectory(destinationDirectory);
            }
            // Every copied directory gets a hidden thumbnails folder, even when it has no images.
            CreateThumbsFolder(destinationDirectory);
            CopyDirectoryFiles(sourceDirectory, destinationDirectory);
            if (includeSubdirectories)
            {
                foreach (string subDirPath in Directory.GetDirectories(sourceDirectory))
                {
                    CopyDirectoryStructure(subDirPath,
                        Path.Combine(destinationDirectory, Path.GetFileName(subDirPath)),
                        includeSubdirectories);
                }
            }
        }
        /// <summary>
        /// Copies, recursively, every file not yet present at the destination
        /// </summary>
        /// <param name="sourceDirectory">The directory whose files are to be copied</param>
        /// <param name="destinationDirectory">The destination of the copied files</param>
        private void CopyRemainingFiles(string sourceDirectory, string destinationDirectory)
        {
            Directory.CreateDirectory(destinationDirectory);
            foreach (string filePath in Directory.GetFiles(sourceDirectory))
            {
                string newFilePath = Path.Combine(destinationDirectory, Path.GetFileName(filePath));
                if (!File.Exists(newFilePath))
                    File.Copy(filePath, newFilePath);
            }
            foreach (string subDirPath in Directory.GetDirectories(sourceDirectory))
                CopyRemainingFiles(subDirPath, Path.Combine(destinationDirectory, Path.GetFileName(subDirPath)));
        }
        /// <summary>
        /// Copies only the files from the media directory to the specified path
        /// </summary>
        /// <param name="origDirPath">The directory who's files are to be copied</param>
        /// <param name="newDirPath">The destination of the copied files</param>
        private void CopyDirectoryFiles(string origDirPath, string newDirPath)
        {
            string newFilePath;
            // Only files with a supported extension are copied. Each extension is searched
            // separately with a "*.ext" pattern.
            foreach (string fileExtension in Utils.GetSupportedFileTypes())
            {
                foreach (string filePath in Directory.GetFiles(origDirPath, "*." + fileExtension))
                {
                    newFilePath = Path.Combine(newDirPath, Path.GetFileName(filePath));
                    // Checked before File.Copy, because the copy overwrites the file and it would
                    // always exist afterwards.
                    if (File.Exists(newFilePath))
                        FilesOverwrittenOnImport.Add(newFilePath.ToLower());
                    File.Copy(filePath, newFilePath, true);
                    if (Utils.FormatIsImage(Path.GetExtension(newFilePath)))
                    {
                        try
                        {
                            // Existing thumbnails beside the source are reused. Otherwise they are
                            // generated from the copied file.
                            if (!ThumbnailsExist(filePath))
                                CreateItemThumbnails(newFilePath);
                            else
                                CopyThumbnails(filePath, newFilePath);
                        }
                        catch (Exception) { } // Ignore thumbnail errors here
                    }
                    ++filesImportedSoFar;
                    // Percent complete, rounded by Convert.ToInt32. For example, 3 / 8 * 100 =
                    // 37.5, which becomes 38. No file is copied when the total is zero, so this
                    // division does not run then.
                    FireProgressChanged(new MediaLibraryProgressEventArgs(Convert.ToInt32(filesImportedSoFar / totalFilesToImport * 100)));
                }
            }
        }
        /// <summary>
        /// Renames a media item
        /// Rename on disk as well
        /// </summary>
        /// <param name="mItem">The media item to be renamed</param>
        /// <param name="newName">The new name for the mdeia item</param>
        public void RenameMediaItem(MediaItem mItem, string newName)
        {
            // The new name is joined to the item's FilePath. RenameThumbnails moves the thumbnails
            // only when the old and new paths share a directory.
            string newPath = Path.Combine(mItem.FilePath, newName);
            if (File.Exists(mItem.FullPath))
            {            
                File.Move(mItem.FullPath, newPath);
                // The thumbnails follow the file only when the file existed. The record is renamed
                // regardless.
                RenameThumbnails(mItem.FullPath, newPath);
            }
            libManager.RenameMediaItem(mItem.Id, newName);
        }
        public void UpdateMediaItemKeywords(string itemId, string keywords)
        {
            libManager.UpdateMediaItemKeywords(itemId, keywords);
        }
        /// <summary>
        /// Deleats a media item
        /// Deletes on disk as well
        /// </summary>
        /// <param name="mItem">The item to be deleted</param>
        public void DeleteMediaItem(MediaItem mItem)
        {
            if (File.Exists(mItem.FullPath))
            {
                // The file is deleted first, then its thumbnails. The record is always removed.
                File.Delete(mItem.FullPath);
                DeleteThumbnailsForItem(mItem.FullPath);
            }
            libManager.DeleteMediaItem(mItem.Id);
        }
        /// <summary>
        /// Imports a media item by copoying it to the media library path
        /// </summary>
        /// <param name="filePath">The path of the item being imported</param>
        /// <param name="cat">The media category of the media being imported</param>
        /// <returns>The new media item appropriate for the ui</returns>
        public MediaItem ImportItemFile(string filePath, Category cat, bool replacing)
        {
            string fileName = Path.GetFileName(filePath);
            string destFilePath = Path.Combine(cat.FullPath, fileName);
            // Any file with the same name in the category is overwritten.
            File.Copy(filePath, destFilePath, true);
            if (Utils.FormatIsImage(Path.GetExtension(filePath)))
            {
                // Unlike directory import, thumbnail errors here reach the caller.
                if (!ThumbnailsExist(filePath))
                    CreateItemThumbnails(destFilePath);
                else
                    CopyThumbnails(filePath, destFilePath);
            }
            // When replacing, the library already has a record, so none is added and null is
            // returned. Callers must allow for null.
            if( !replacing ) 
                return libManager.ImportItemFile(filePath, cat);
            return null;
        }
        /// <summary>
        /// Checks if the thumbnails exist for an item
        /// </summary>
        /// <param name="filePath">The path of the item for which the thumbnals are to be checked</param>
        private bool ThumbnailsExist(string filePath)
        {
            // Both sizes are required. If either is missing, both are regenerated.
            return File.Exists(Utils.GetThumb128FullPath(filePath)) && File.Exists(Utils.GetThumb16FullPath(filePath));
        }
        /// <summary>
        /// Copoes the thumbnails for an item to another location
        /// </summary>
        /// <param name="sourceFilePath">The origin directory of the thumbnails</param>
        /// <param name="destFilePath">The destination directory for the copied thumbnails</param>
        private void CopyThumbnails(string sourceFilePath, string destFilePath)
        {
            string origThumb128Path = Utils.GetThumb128FullPath(sourceFilePath);
            string origThumb16Path = Utils.GetThumb16FullPath(sourceFilePath);
            string destThumb128Path = Utils.GetThumb128FullPath(destFilePath);
            string destThumb16Path = Utils.GetThumb16FullPath(destFilePath);
            // The folder is created when missing. File.Copy throws if a source thumbnail is
            // absent, so callers check ThumbnailsExist first.
            if (!Directory.Exists(Path.GetDirectoryName(destThumb128Path)))
                CreateThumbsFolder(Path.GetDirectoryName(destThumb128Path));
            File.Copy(origThumb128Path, destThumb128Path, true);
            File.Copy(origThumb16Path, destThumb16Path, true);
        }
        /// <summary>
        /// Creates thumbnails for an item
        /// </summary>
        /// <param name="filePath">The item for which thumbnails are to be created</param>
        private void CreateItemThumbnails(string filePath)
        {
            string fileName = Path.GetFileName(filePath);
            string thumbsFolderPath = Path.Combine(Path.GetDirectoryName(filePath),Constants.ThumbsFolderName);
            if (!Directory.Exists(thumbsFolderPath))
                CreateThumbsFolder(Path.GetDirectoryName(filePath));
            Image origImage = null;
            Image thumb128 = null;
            Image thumb16 = null;
            try 
            {
                // Image.FromFile keeps the file locked until disposed. The finally block releases
                // all three images even if resizing or saving throws.
                origImage = Image.FromFile(filePath);
                thumb128 = Utils.GetThumbnailImage(128, 128, origImage);
                thumb16 = Utils.GetThumbnailImage(16, 16, origImage);
                string thumb128Path = Utils.GetThumb128FullPath(filePath);
                string thumb16Path = Utils.GetThumb16FullPath(filePath);
                // Old thumbnails are removed so the new ones replace them.
                if (File.Exists(thumb128Path))
                    File.Delete(thumb128Path);
                if (File.Exists(thumb16Path))
                    File.Delete(thumb16Path);
                thumb128.Save(thumb128Path);
                thumb16.Save(thumb16Path);  
            }
            finally
            {
                if (origImage != null)
                    origImage.Dispose();
                if (thumb128 != null)
                    thumb128.Dispose();
                if (thumb16 != null)
                    thumb16.Dispose();
            }
        }
        /// <summary>
        /// Renames/moves thumbnails for an item
        /// </summary>
        /// <param name="oldPath">The current path of the item for whichthe thumbnails belong</param>
        /// <param name="newPath">The path to which the thumbnails need to be moved</param>
        public static void RenameThumbnails(string oldPath, string newPath)
        {
            // Thumbnails are moved only when the item stays in the same directory. Otherwise they
            // are left where they are. File.Move throws if a thumbnail with the new name already
            // exists.
            if (Path.GetDirectoryName(oldPath) == Path.GetDirectoryName(newPath))
            {
                string oldThumb128Path = Utils.GetThumb128FullPath(oldPath);
                string oldThumb16Path = Utils.GetThumb16FullPath(oldPath);
                string newThumb128Path = Utils.GetThumb128FullPath(newPath);
                string newThumb16Path = Utils.GetThumb16FullPath(newPath);
                if (File.Exists(oldThumb128Path))
                    File.Move(oldThumb128Path, newThumb128Path);
                if (File.Exists(oldThumb16Path))
                    File.Move(oldThumb16Path, newThumb16Path);
            }
        }
        /// <summary>
        /// Delets the thumbnail files for an item
        /// </summary>
        /// <param name="itemFullPath">The items for which the thumbnails are to be deleted</param>
        private void DeleteThumbnailsForItem(string itemFullPath)
        {
            string thumb128Path = Utils.GetThumb128FullPath(itemFullPath);
            string thumb16Path = Utils.GetThumb16FullPath(itemFullPath);
            // A missing thumbnail is not an error; each file is deleted only if present.
            if (File.Exists(thumb128Path))
                File.Delete(thumb128Path);
            if (File.Exists(thumb16Path))
                File.Delete(thumb16Path);
        }
    }
}
