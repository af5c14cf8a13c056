using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Drawing.Imaging;
using MediaLibrary.Model;
using MediaLibrary.Properties;
using System.Reflection;
using System.Linq;

namespace MediaLibrary.Managers
{
    /// <summary>
    /// Holds the library file as one in-memory XmlDocument and saves the whole file after each
    /// change. Callers work with Category, MediaItem and CategoryTreeNode objects rather than raw
    /// XML.
    /// </summary>
    internal class XmlLibraryManager
    {
        private const string Categories_Elem = "categories";
        private const string Category_Elem = "category";
        private const string Media_Item_Elem = "item";

        private const string Id_Attr = "id";
        private const string Name_Attr = "name";
        private const string Size_Attr = "size";
        private const string Dimension_Attr = "dimension";
        private const string Keywords_Attr = "keywords";        

        #region Fields
        private List<string> importedItemIdsField;
        private const string Root_Id = "LibraryRoot";
        private const string mediaFileNameField = "Media_Library.xml";
        private string mediaLibraryPathField = string.Empty;
        private XmlDocument libraryDocField;

        #endregion

        #region XmlLibManager Properties
        /// <summary>
        /// Created on first use. Holds the item ids handed out during one import call, and each
        /// import clears it first.
        /// </summary>
        private List<string> ImportedItemIds
        {
            get
            {
                if (importedItemIdsField == null)
                {
                    importedItemIdsField = new List<string>();
                }
                return importedItemIdsField;
            }
        }

        public string MediaFileName
        {
            get 
            {
                return XmlLibraryManager.mediaFileNameField;
            }
        }

        /// <summary>
        /// Be aware that once the library path is set it will reload the Library Xml document
        /// </summary>
        public string MediaLibraryPath
        {
            get
            {
                // An empty path falls back to the default from Utils and is cached, so the getter
                // never returns an empty string.
                if (string.IsNullOrEmpty(mediaLibraryPathField))
                {
                    mediaLibraryPathField = Utils.GetDefaultMediaFilePath();
                }
                return mediaLibraryPathField;
            }
            set 
            {
                // Only a real change reloads the document and stores the path; assigning the same
                // value again does nothing.
                if (mediaLibraryPathField != value)
                {
                    mediaLibraryPathField = value;
                    // The reload comes first. If it throws, the field already holds the new path
                    // but Utils.SetMediaFilePath is never reached.
                    ReloadLibraryDoc();
                    Utils.SetMediaFilePath(mediaLibraryPathField);
                }
            }
        }

        private void ReloadLibraryDoc()
        {
            // Only an already loaded document is reloaded, into the same instance. Otherwise the
            // LibraryDoc getter loads from the new path on first use.
            if (libraryDocField != null)
            {
                LibraryDoc.Load(DocumentFullName);
            }
        }

        private XmlDocument LibraryDoc
        {
            get
            {
                // Loaded lazily on first access. A missing file throws FileNotFoundException, so
                // ResetMediaLibrary has to create the file first.
                if (libraryDocField == null)
                {
                    if (File.Exists(DocumentFullName))
                    {
                        libraryDocField = new XmlDocument();
                        libraryDocField.Load(DocumentFullName);
                    }
                    else
                    {
                        throw new FileNotFoundException
                            ("File " + DocumentFullName + "cannot be opened");
                    }
                }
                return libraryDocField;
            }
        }

        private string DocumentFullName
        {
            get
            {
                // For a library path of C:\Lib this gives C:\Lib\Media_Library.xml.
                return Path.Combine(MediaLibraryPath, MediaFileName);                
            }
        }

        #endregion              

        /// <summary>
        /// If the document doesn't exists then reset by creating a new one.
        /// </summary>
        public void ResetMediaLibrary()
        {
             // Overwrites the library file with the template embedded in the assembly. Single
             // throws unless exactly one resource name contains the file name after index 0.
             Assembly assembly = Assembly.GetExecutingAssembly();
            string[] resources = assembly.GetManifestResourceNames();
            string manifestResourceStream = resources.Single(resName => resName.IndexOf(mediaFileNameField) > 0);            
            // An existing document instance is reused, so its current content is replaced by the
            // template.
            if (libraryDocField == null)
            {
                libraryDocField = new XmlDocument();
            }
            libraryDocField.Load(assembly.GetManifestResourceStream(manifestResourceStream));
            libraryDocField.Save(DocumentFullName);
        }

        private XmlNode FindXmlNode(string query)
        {
            // The query runs from the document element; the "//" queries built below search the
            // whole document.
            XmlNode node = LibraryDoc.DocumentElement.SelectSingleNode(query);            
            return node;
        }

        private bool IsCategoryXmlNode(XmlNode theNode)
        {
            return theNode.Name.Equals(Category_Elem);
        }

        private bool IsMediaItemXmlNode(XmlNode theNode)
        {
            return theNode.Name.Equals(Media_Item_Elem);
        }
        #region Library Operations

        #region Load Library Tree/Category Treenodes

        /// <summary>
        /// The first child of the document element must be the root category element, with name and
        /// id attributes. Disk paths start at MediaLibraryPath and category paths start empty.
        /// </summary>
        public TreeNode LoadTree()
        {
            return GetCategoryTreeNodesFromXml
                (LibraryDoc.DocumentElement.FirstChild, MediaLibraryPath, string.Empty);            
        }

        // Used to load library data into tree view. Recursive operation.
        public CategoryTreeNode GetCategoryTreeNodesFromXml
                            (XmlNode rootXmlNode, string parentPath, string categoryPath)
        {
            // Reading information from Xml about this Node node
            Category category = GetCategoryFromXmlNode
                (rootXmlNode, parentPath, categoryPath);

            CategoryTreeNode node = new CategoryTreeNode(category);
                            
            // Index 0 means the category's folder exists on disk and 1 means it is missing; this
            // is how the tree flags missing folders.
            node.ImageIndex = Directory.Exists(category.FullPath) ? 0 : 1;
            node.SelectedImageIndex = node.ImageIndex;

            // Only category children recurse here; item children were already read by
            // GetCategoryFromXmlNode. Each child gets this category's FullPath as its parent path.
            for (int t = 0; t < rootXmlNode.ChildNodes.Count; t++)
            {
                if (IsCategoryXmlNode(rootXmlNode.ChildNodes[t]))                
                {
                    node.Nodes.Add(GetCategoryTreeNodesFromXml
                        (rootXmlNode.ChildNodes[t], category.FullPath, category.ChildrenCategoryPath));
                }                                    
            }
            return node;           
        }

        private Category GetCategoryFromXmlNode
                        (XmlNode node, string parentPath, string categoryPath)
        {            
            // A missing name or id attribute makes the indexer return null, and reading Value then
            // throws.
            string name = node.Attributes[Name_Attr].Value;
            string id = node.Attributes[Id_Attr].Value;                    
            // The root gets just its name; a child named Trips under "Photos" gets "Photos\Trips".
            string category = (categoryPath == string.Empty ? name : categoryPath + "\\" + name);

            // all media items under this category
            List<MediaItem> mediaItemsInCategory = GetItemsFromCategoryXmlNode(node, category); 
            Category tagCategory = new Category(name, id, mediaItemsInCategory, parentPath, categoryPath);

            return tagCategory;
        }

        private List<MediaItem> GetItemsFromCategoryXmlNode(XmlNode catNode, string categoryPath)
        {
            List<MediaItem> items = new List<MediaItem>();
            for (int t = 0; t < catNode.ChildNodes.Count; t++)
            {
                if (IsMediaItemXmlNode(catNode.ChildNodes[t]))
                {
                    MediaItem item = GetItemFromXmlNode(catNode.ChildNodes[t]);
                    item.CategoryPath = categoryPath;
                    items.Add(item);
                }
            }
            return items;
        }

        private MediaItem GetItemFromXmlNode(XmlNode node)
        {
            List<string> keywords = new List<string>();
            // separated using commas. But note some media items might not have any keywords.
            if (node.Attributes[Keywords_Attr] != null)
            {
                // Split keeps spaces and empty entries, so "a, b," gives "a", " b" and "".
                keywords.AddRange(node.Attributes[Keywords_Attr].Value.Split(',')); 
            }
            // Size and dimension attributes are required here, while keywords may be absent.
            return new MediaItem(node.Attributes[Name_Attr].Value, node.Attributes[Id_Attr].Value,
                                 node.Attributes[Size_Attr].Value, node.Attributes[Dimension_Attr].Value, keywords);            
        }
        #endregion

        #region Category, Media operations
        private XmlNode FindCategoryXmlNode(string catId)
        {
            // Matches a category with this id anywhere in the document and returns the first in
            // document order.
            return FindXmlNode("//" + Category_Elem + "[@" + Id_Attr + "='" + catId + "']");
        }

        /// <summary>
        /// This will simply rename the given category and save the changes.
        /// </summary>
        /// <param name="catId"></param>
        public void RenameCategory(string catId, string newName)
        {            
            // A no-op when the id is not found. Only the XML name attribute changes.
            XmlNode toBeRenamed = FindCategoryXmlNode(catId);
                        
            if (toBeRenamed != null)
            {
                toBeRenamed.Attributes[Name_Attr].Value = newName;
                LibraryDoc.Save(DocumentFullName);
            }            
        }

        /// <summary>
        /// This will delete the node and its sub nodes 
        /// and remove the parent category from the given tree node
        /// </summary>
        /// <param name="catId"></param>
        public void DeleteCategory(string catId)
        {
            // Removes the category with all its sub-categories and items from the XML. Nothing
            // happens for an unknown id.
            XmlNode toBeDeleted = FindCategoryXmlNode(catId);

            if (toBeDeleted != null)
            {
               XmlNode rootNode = toBeDeleted.ParentNode;
                if (rootNode != null)
                {
                    rootNode.RemoveChild(toBeDeleted);                    
                    LibraryDoc.Save(DocumentFullName);
                }
            }
        }

        /// <summary>
        /// Returns null when the parent id is not in the document. The returned Category carries
        /// only name, id and ParentPath.
        /// </summary>
        public Category AddCategory(string name, Category parentCategory)
        {
            Category catReturned = null;
            XmlNode parentNode = FindCategoryXmlNode(parentCategory.Id);
            if (parentNode != null)
            {                                // 1. generate id first
                string categoryId = GenerateCategoryId(); // 2. create element (ie <category>)
                XmlNode node = CreateCategoryXmlNode(name, categoryId); // and append to current Node
                parentNode.AppendChild(node);
                LibraryDoc.Save(DocumentFullName);

                catReturned = new Category(name, categoryId);
                catReturned.ParentPath = parentCategory.FullPath;                
            }
            return catReturned;
        }

        // IMPORTANT: Assuming of Maximum number of categories is between 1 to int.maximum
        // Note: to speed up performance use LibraryDoc.SelectSingleNode("category[@id='" + catId + "']") if possible instead of findXmlNode. 
        private string GenerateCategoryId()
        {
            // rand.Next(9999999) yields 0 to 9999998. The loop repeats until no category in the
            // document has that id.
            int maxNumber = 9999999;
            string inString = string.Empty;
            Random rand = new Random();
            XmlNode result = null;
            do
            {
                inString = rand.Next(maxNumber).ToString();
                result = FindCategoryXmlNode(inString);
            } while (result != null);
            return inString;
        }

        private bool ContainsCategoryNodeNamed(XmlNode parentNode, string catName)
        {
            bool exist = false;
            foreach (XmlNode node in parentNode.ChildNodes)
            {
                // Names are compared after ToLower, so "Photos" and "photos" count as the same
                // category.
                if (IsCategoryXmlNode(node) && 
                    node.Attributes[Name_Attr].Value.ToLower() == catName.ToLower())
                {
                    exist = true;
                    break;
                }
            }
            return exist;
        }

        /// <summary>
        /// Drags category into a new place. Just need to remove the old Xmlnode and to update the corresponding
        /// Xmlnode name
        /// </summary>
        /// <param name="droppedCatNode"></param>
        /// <param name="destinationCatNode"></param>
        public XmlNode DropCategory(CategoryTreeNode droppedCatNode, CategoryTreeNode destinationCatNode)
        {
            // After a merge the dropped category carries the matching node's id, so this lookup
            // returns the merged node.
            CopyDroppedCategory(droppedCatNode, destinationCatNode);            
            LibraryDoc.Save(DocumentFullName);
            return FindCategoryXmlNode(droppedCatNode.Category.Id);
        }

        private void CopyDroppedCategory(CategoryTreeNode droppedCatNode, CategoryTreeNode destinationCatNode)
        {
            XmlNode parentNode = FindCategoryXmlNode(destinationCatNode.Category.Id);
            XmlNode droppedNode = FindCategoryXmlNode(droppedCatNode.Category.Id);                          
            // remove the dropped node from its parent
            droppedNode.ParentNode.RemoveChild(droppedNode);
            // correcting the droppedNode parent path to be used for moving subsequent items                                               
            droppedCatNode.Category.ParentPath = destinationCatNode.Category.FullPath;
            // look for matching sibling nodes: same name                    
            XmlNode matchingNode = FindChildCategoryXmlNode(parentNode, droppedNode.Attributes[Name_Attr].Value);
            // The dropped node was detached above. When it is dropped onto its current parent it
            // cannot match itself, and it is simply re-appended at the end.
            if (matchingNode == null)
            {
                // Appending moves the node together with its whole subtree.
                parentNode.AppendChild(droppedNode);
            }
            else // base folder is there: merge
            {
                //Merge the dropped xml node with matching node                        
                MergeXmlNodes(matchingNode, droppedNode);
                // Merge the tag category with the matching category now                        
                Category destinationTagCategory = ((CategoryTreeNode)destinationCatNode.Nodes[droppedNode.Attributes[Name_Attr].Value])
                                            .Category;
                // The destination child tree node is looked up by key. Keys are lowercased names
                // and the key lookup ignores case, matching the XML name check. The dropped XML
                // node stays detached, so only matchingNode remains in the document.
                MergeMediaItems(destinationTagCategory, droppedCatNode.Category);                      

                // update the bound tree node with new Id so that Tree View can find it 
                // after merging                                            
                droppedCatNode.Category.Id = matchingNode.Attributes[Id_Attr].Value;                                                      
            }
        }        

        /// <summary>
        /// Every child of mergingNode must have a name attribute. A same-named child of the same
        /// kind is replaced outright rather than merged recursively.
        /// </summary>
        private void MergeXmlNodes(XmlNode existingNode, XmlNode mergingNode)
        {                
            string name;
            XmlNode matchingNode;
            foreach (XmlNode node in mergingNode.ChildNodes)
            {                            
                name = node.Attributes[Name_Attr].Value;
                matchingNode = null;
                if (IsCategoryXmlNode(node))
                {                    
                    matchingNode = FindChildCategoryXmlNode(existingNode, name);                    
                }
                else if (IsMediaItemXmlNode(node))
                {
                    matchingNode = FindChildMediaItemXmlNode(existingNode, name);                    
                }
                // remove the existing node it has the same name as that of the  dropped node
                if (matchingNode != null)
                {
                    existingNode.RemoveChild(matchingNode);
                }
                // The clone is appended because appending the original would move it out of
                // mergingNode.ChildNodes while they are being enumerated.
                existingNode.AppendChild(node.Clone());
            }
        }

        /// <summary>
        /// handle merging of items as repeated items are not allowed
        /// </summary>
        /// <param name="existingCat">where the element is copied into</param>
        /// <param name="mergingCat">copying from</param>
        private void MergeMediaItems(Category existingCat, Category mergingCat)
        {
            // In-memory counterpart of MergeXmlNodes. Names are compared exactly here, and Single
            // throws if the destination already holds two items with that name.
            MediaItem redundantItem;            
            foreach (MediaItem droppedItem in mergingCat.MediaItems)
            {
                if (existingCat.MediaItems.Exists(mItem => mItem.Name == droppedItem.Name))
                {
                    redundantItem = existingCat.MediaItems.Single(mItem => mItem.Name == droppedItem.Name);
                    existingCat.MediaItems.Remove(redundantItem); 
                }
                // Moved items take the destination's path.
                droppedItem.FilePath = existingCat.FullPath;
                existingCat.MediaItems.Add(droppedItem);
                
            }            
        }

        /// <summary>
        /// Searches direct children only and returns the first item whose name matches ignoring
        /// case, or null.
        /// </summary>
        private XmlNode FindChildMediaItemXmlNode(XmlNode parentNode, string nodeName)
        {
            XmlNode returnedNode = null;
            foreach (XmlNode node in parentNode.ChildNodes)
            {
                if (IsMediaItemXmlNode(node) && node.Attributes[Name_Attr].Value.ToLower() == nodeName.ToLower())
                {
                    returnedNode = node;
                    break;
                }
            }
            return returnedNode;
        }

        /// <summary>
        /// Essential for finding,deleting,merging, etc Category Nodes
        /// if exists returns the matching node otherwise return null
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        private XmlNode FindChildCategoryXmlNode(XmlNode parentNode, string nodeName)
        {
            // Searches direct children only and returns the first category whose name matches
            // ignoring case, or null.
            XmlNode returnedNode = null;
            foreach (XmlNode node in parentNode.ChildNodes)
            {
                if (IsCategoryXmlNode(node) && node.Attributes[Name_Attr].Value.ToLower() == nodeName.ToLower())
                {
                    returnedNode = node;
                    break;
                }
            }
            return returnedNode;
        }

        /// <summary>
        /// Import directory, except for Files which are skiped.  Tags are created for each directory
        /// and if the recursive flag is true, sub tags are also created for sub directories.
        /// </summary>
        public XmlNode ImportDirectory(CategoryTreeNode parentNode, string rootDirPath, bool includeSubFolders, 
            List<string> overwrittenFiles)
        {
            // Item and category ids handed out are tracked per import call, so both lists start
            // empty here.
            ImportedItemIds.Clear();
            XmlNode parentXmlNode = FindCategoryXmlNode(parentNode.Category.Id);
            // creating the default root category  
            XmlNode impRoot = ImportCategory(parentXmlNode, rootDirPath, 
                                             includeSubFolders, new ArrayList(), overwrittenFiles);
            // avoid inserting a node with a duplicate name
            if (!ContainsCategoryNodeNamed(parentXmlNode, impRoot.Attributes[Name_Attr].Value))
            {
                // If a same-named category already existed, ImportCategory returned that attached
                // node and filled it in place, so it is not appended again.
                parentXmlNode.AppendChild(impRoot);
            }
            LibraryDoc.Save(DocumentFullName);
            return impRoot;
        }

        /// <summary>
        /// This should only be used for importing directories. If the given directory contains none empty directory the 
        /// the media items will be imported only otherwise if there are additional directories involved they together
        /// will be flattened into a single category (i.e. no sub categories are created in this case).
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="dirPath"></param>
        /// <param name="subNodes"></param>
        /// <param name="idContainer">Excluding the already generated ids from the Id generator for a perspective root tag </param>
        /// <returns>Xml Root category</returns>
        private XmlNode ImportCategory(XmlNode parentNode, string dirPath, bool subNodes, ArrayList idContainer, 
                                        List<string> overwrittenFiles)
        {
            // get only the last folder path
            string catName = Path.GetFileName(dirPath);
            // avoid creating a directory called .thumbs
            if (catName != ".thumbs".ToLower())
            {
                // Category under parent node already there?
                XmlNode node = FindChildCategoryXmlNode(parentNode, catName);
                // An existing same-named category is reused and new items are appended to it. Only
                // files listed in overwrittenFiles are skipped.
                if (node == null) 
                { // generate an id that is not already generated
                    string catId = string.Empty;
                    // Ids generated during this import are not visible to GenerateCategoryId until
                    // their nodes are attached, so idContainer excludes them as well.
                    do 
                    {
                        catId = GenerateCategoryId();
                    } while (idContainer.Contains(catId));
                    idContainer.Add(catId);
                    // create a category node along with id and name attributes
                    node = CreateCategoryXmlNode(catName, catId);                                         
                }
                // import only valid media items into the current category i.e. existing category node
                ImportCategoryItems(node, dirPath, overwrittenFiles);
                // When including sub directories            
                if (subNodes)
                {                    
                    foreach (string subDirPath in Directory.GetDirectories(dirPath))
                    {                        
                        XmlNode subCatNode = ImportCategory(node, subDirPath, subNodes, idContainer,
                                                            overwrittenFiles);
                        // avoid inserting a node with a duplicate name
                        if (subCatNode != null && 
                            !ContainsCategoryNodeNamed(node, subCatNode.Attributes[Name_Attr].Value))
                        {
                            // subCatNode is null for a folder named .thumbs. An existing
                            // same-named sub-category was filled in place and is already a child.
                            node.AppendChild(subCatNode);
                        }                         
                    }
                }
                // A newly created node is still detached here, and the caller attaches it.
                return node;
            }
            return null;
        }

        /// <summary>
        /// Returns an element of type "category"          
        /// </summary>        
        public XmlNode CreateCategoryXmlNode(string catName, string catId)
        {
            // Returns a detached element, with the id attribute written before the name.
            XmlNode cNode = LibraryDoc.CreateElement(Category_Elem);
            // create attribute name
            XmlAttribute catNameAttr = LibraryDoc.CreateAttribute(Name_Attr);
            catNameAttr.Value = catName;
            // create attribute id
            XmlAttribute attrId = LibraryDoc.CreateAttribute(Id_Attr);
            attrId.Value = catId;
            //append attributes to the current node
            cNode.Attributes.Append(attrId);
            cNode.Attributes.Append(catNameAttr);            
            return cNode;
        }

        #region Item Operations
        /// <summary>
        /// Generates a unique number in between 0 and 9999998
        /// </summary>
        /// <returns></returns>
        private string GenerateItemId()
        {
            // Same range as category ids, 0 to 9999998, but the check only covers items already in
            // the document.
            int maxNumber = 9999999;
            string inString = string.Empty;
            Random rand = new Random();
            XmlNode result = null;
            do
            {
                inString = rand.Next(maxNumber).ToString();
                result = FindItemXmlNode(inString);
            } while (result != null);
            return inString;
        }

        private XmlNode FindItemXmlNode(string itemId)
        {
            return FindXmlNode("//" + Media_Item_Elem + "[@" + Id_Attr + "='" + itemId + "']");
        }

        public void RenameMediaItem(string itemId, string newName)
        {
            XmlNode toBeRenamed = FindItemXmlNode(itemId);
                        
            if (toBeRenamed != null)
            {
                toBeRenamed.Attributes[Name_Attr].Value = newName;
                LibraryDoc.Save(DocumentFullName);
            }            
        }

        public void UpdateMediaItemKeywords(string itemId, string keywords)
        {
            XmlNode toBeUpdated = FindItemXmlNode(itemId);

            if (toBeUpdated != null)
            {
                XmlAttribute keywordAttr = toBeUpdated.Attributes[Keywords_Attr];
                // An existing attribute is removed when the text is blank after trimming. A
                // missing attribute is added for any non-empty text. The value is stored as given
                // and split on commas when read back.
                if (keywordAttr != null)
                {
                    if (keywords.Trim() != string.Empty)
                    {
                        keywordAttr.Value = keywords;
                    }
                    else
                    {
                        toBeUpdated.Attributes.Remove(keywordAttr);
                    }
                }
                else if (keywords != string.Empty)
                {
                    keywordAttr = LibraryDoc.CreateAttribute(Keywords_Attr);
                    keywordAttr.Value = keywords;
                    toBeUpdated.Attributes.Append(keywordAttr);
                }
                // Saves whenever the item exists, even if nothing changed.
                LibraryDoc.Save(DocumentFullName);
            }
        }

        public void DeleteMediaItem(string itemId)
        {
            // Only the XML entry is removed.
            XmlNode toBeDeleted = FindItemXmlNode(itemId);

            if (toBeDeleted != null)
            {
                XmlNode parentCategory = toBeDeleted.ParentNode;
                if (parentCategory != null)
                {
                    parentCategory.RemoveChild(toBeDeleted);                    
                    LibraryDoc.Save(DocumentFullName);
                }
            }
        }

        public MediaItem ImportItemFile(string fileName, Category category)
        {
            // This clear means only ids already in the document are excluded for this single file.
            ImportedItemIds.Clear();            
            XmlNode node = FindCategoryXmlNode(category.Id);            
            XmlNode item = CreateItemNode(fileName);            
            node.AppendChild(item);
            LibraryDoc.Save(DocumentFullName);
            // Keywords start as null, and the name is the file name without its folder.
            MediaItem newItem = new MediaItem(Path.GetFileName(fileName), item.Attributes[Id_Attr].Value,
                                        item.Attributes[Size_Attr].Value,
                                        item.Attributes[Dimension_Attr].Value,
                                        null, category.FullPath, category.ChildrenCategoryPath);
            return newItem;
        }

        // Check whether the file is a valid item then create a file under the given cat node.
        // since the number of files to be created will be smaller than the ones to be called directories,
        // creating a loop which checks for both arrays of files and directories repeatedly in each search pattern
        private void ImportCategoryItems(XmlNode catNode, string dirPath, List<string> overwrittenFiles)
        {            
            XmlNode item;
            // Runs one file search per supported extension. overwrittenFiles is compared against
            // lowercased full paths, so callers must pass them lowercased.
            foreach (string extension in Utils.GetSupportedFileTypes())
            {                
                foreach (string fileName in Directory.GetFiles(dirPath, "*" + "." + extension))
                {                    
                    if (!overwrittenFiles.Contains(fileName.ToLower()))
                    {
                        item = CreateItemNode(fileName);
                        catNode.AppendChild(item);
                    }
                }
            }
        }
        /// <summary>
        /// Create item node creates an xml element of type item and append attributes (id,name,size and dimension) to this node
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public XmlNode CreateItemNode(string filePath)
        {
            // Returns a detached element. Earlier items from the same import may sit in categories
            // not yet attached, so GenerateItemId cannot see them and ImportedItemIds excludes
            // their ids.
            XmlNode root = LibraryDoc.CreateElement(Media_Item_Elem); // create <item></item> element
            //generate a random id string then save it to the array
            string itemId = string.Empty;
            do
            {
                itemId = GenerateItemId(); // this will ensure that that all items have unique ids
            } while(ImportedItemIds.Contains(itemId));
            ImportedItemIds.Add(itemId);

            //create an attribute "id" and assign newly created id to it
            XmlAttribute attrId = LibraryDoc.CreateAttribute(Id_Attr);
            attrId.Value = itemId;

            // attribute name
            XmlAttribute attrName = LibraryDoc.CreateAttribute(Name_Attr);
            attrName.Value = Path.GetFileName(filePath); // name attribute to the item          

            // attribute size
            XmlAttribute attrSize = LibraryDoc.CreateAttribute(Size_Attr);
            attrSize.Value = Utils.GetFileSizeString(filePath);
            // A null from Utils becomes empty, so the size attribute is always written and
            // GetItemFromXmlNode can read it back.
            if (attrSize.Value == null) attrSize.Value = string.Empty; 

            // attribute dimension
            XmlAttribute attrDimension = LibraryDoc.CreateAttribute(Dimension_Attr);
            attrDimension.Value = Utils.GetFileDimensions(filePath, Path.GetExtension(filePath));
            if (attrDimension.Value == null) attrDimension.Value = string.Empty;

            //append to the current node
            root.Attributes.Append(attrId);
            root.Attributes.Append(attrName);
            root.Attributes.Append(attrSize);
            root.Attributes.Append(attrDimension);
            return root;
        }
        #endregion

        #endregion
        #endregion
    }
}
