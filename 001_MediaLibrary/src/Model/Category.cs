using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MediaLibrary.Model
{
	internal class Category
	{
		#region Fields
		
		private string nameField;
		private string parentPathField;
		
		private string idField;
		private List<MediaItem> mediaItemsField;
		
		private string categoryPathField;
		
		#endregion
		
		#region Properties
		
		/// <summary>
		/// Represents the name of this category.
		/// </summary>
		public String Name 
		{
			get
			{
				return nameField;
			}
			set
			{
				// Renaming rewrites FilePath of every contained item to the new FullPath.
				if (value != this.nameField)
				{
					nameField = value;
					this.UpdateItemsPath();
				}
			}
		}
		
		/// <summary>
		/// Represents the parent path of this category.
		/// </summary>
		public String ParentPath 
		{
			get
			{
				return parentPathField;
			}
			
			set
			{
				if (value != this.parentPathField)
				{
					parentPathField = value;
					this.UpdateItemsPath();
				}
			}
		}
		
		/// <summary>
		/// Represents the path of our category, together with its name.
		/// </summary>
		public String FullPath 
		{
			get
			{
				// ParentPath must be set before this is read, because Path.Combine throws on null.
				return Path.Combine(this.ParentPath, this.Name);
			}
		}
		
		/// <summary>
		/// Represents the ID of this category.
		/// </summary>
		public String Id 
		{
			get
			{
				return idField;
			}
			set
			{
				idField = value;
			}
		}
		
		/// <summary>
		/// Represents the list of objects which represents the media items contained in this category.
		/// </summary>
		public List<MediaItem> MediaItems
		{
			get
			{
				if (mediaItemsField == null)
					mediaItemsField = new List<MediaItem>();
				
				return mediaItemsField;
			}
			set
			{
				mediaItemsField = value;
			}
		}
		
		/// <summary>
		/// Represents the path of our category.
		/// </summary>
		public String CategoryPath {
			get {
				return categoryPathField;
			}
			set {
				categoryPathField = value;
			}
		}
		
		/// <summary>
		/// Returns the path to the current category.
		/// </summary>
		public String ChildrenCategoryPath 
		{
			get
			{
				String result = String.Empty;
				// The root category yields an empty path, so its children get no prefix.
				if (this.Name != "Media Library")
				{
					if (String.IsNullOrEmpty(this.CategoryPath))
					{
						result = this.Name;
					}
					else
					{
						// For example, CategoryPath "Music" and Name "Rock" give "Music\Rock".
						result = this.CategoryPath + "\\" + this.Name;
					}
				}
				
				return result;
			}
		}
	
		#endregion

		#region Constructors
		
		public Category(String name, String id)
		{
			this.Name = name;
			this.Id = id;
		}
		
		public Category(String name, String id, List<MediaItem> items)
			: this(name, id)
		{
			// Items passed here keep their FilePath until Name or ParentPath changes.
			this.MediaItems = items;
		}
		
		public Category(String name, String id, List<MediaItem> items, String parentPath)
			:this(name, id, items)
		{
			this.ParentPath = parentPath;
		}
		
		public Category(String name, String id, List<MediaItem> items, String parentPath, String categoryPath)
			:this(name, id, items, parentPath)
		{
			this.CategoryPath = categoryPath;
		}
		
		#endregion
		
		#region Category methods
		/// <summary>
		/// Returns the items of a given type.
		/// </summary>
		/// <param name="mediaType">The media type to search for. 100 for all items.</param>
		/// <returns>Returns a list with media item objects of the media type given, or all items if 100.</returns>
		public List<MediaItem> GetItemsOfType(int mediaType)
		{
			List<MediaItem> results;
			
			// 100 returns the live list, so caller edits change this category. Other types get a
			// new filtered copy.
			if (mediaType == 100)
			{
				results = this.MediaItems;
			}
			else
			{
				results = this.MediaItems.Where(mItem => {
				                                		return Utils.ItemIsOfType(mItem.Format, mediaType);
				                                	}).ToList();
			}
			
			return results; 
		}
		
		/// <summary>
		/// Updates the item path of the "child" media items.
		/// </summary>
		private void UpdateItemsPath()
		{
			foreach (MediaItem mItem in this.MediaItems)
			{
				mItem.FilePath = this.FullPath;
			}
		}
		
		/// <summary>
		/// Returns a media item with the Id specivied.
		/// </summary>
		/// <param name="itemId">The id of the media item.</param>
		/// <returns>The media item object with the Id specified.</returns>
		public MediaItem GetItemById(String itemId)
		{
			// Single throws when no item or more than one item has this id, so ids must be unique
			// within a category.
			return this.MediaItems.Single(mItem => {
			                              	return mItem.Id == itemId;
			                              });
		}
		
		/// <summary>
		/// Removes a specified media item.
		/// </summary>
		/// <param name="mItem">The media item object.</param>
		public void RemoveMediaItem(MediaItem mItem)
		{
			// An item that is not in the list is ignored without error.
			this.MediaItems.Remove(mItem);
		}
		
		/// <summary>
		/// Renames a media item.
		/// </summary>
		/// <param name="itemId">The id of the media item.</param>
		/// <param name="newName">The new name of the media item.</param>
		public void RenameMediaItem(String itemId, String newName)
		{
			// Throws like GetItemById when the id is missing or duplicated.
			MediaItem mItem = this.GetItemById(itemId);
			mItem.Name = newName;
		}
		#endregion
	}
}
