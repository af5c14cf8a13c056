namespace ZenneNexPCommon.Application.Core
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.IO;

	using ZenneNexPCommon.Application.Context;
	using ZenneNexPCommon.Application.Utils;

	/// <summary>
	/// This class represents an icon resource.
	/// </summary>
	public class IconResource : Resource
	{
		#region Public Static Constants

		public const string XMLTag_Name = "iconresource";

		public new static string[] AttribKeys = Resource.AttribKeys;

		#endregion

		private Image _icon;

		#region ACCESSORS

		/// <summary>
		/// A reference to the loaded icon.
		/// </summary>
		public Image Icon
		{
			get { return _icon; }
		}

		#endregion

		#region CTORS

		/// <summary>
		/// IconResource shallow no-args ctor.
		/// </summary>
		public IconResource() {}

		/// <summary>
		/// IconResource attributes table ctor.
		/// </summary>
		/// <param name="attribs">A hastable of attributes to initialize the Resource with.</param>
		public IconResource(Hashtable attribs) : base(attribs) {}
		#endregion
	
		#region Base class overrides

		/// <summary>
		/// The method that derived classes must override to load the media into memory based on the requisite HTML engine properties.
		/// </summary>
		protected override void loadResource()
		{
			_icon = Image.FromFile(FilePath.FullName);
		}

		#endregion

		public static IconResource CreateFromFile(FileInfo imageSource)
		{
			if (imageSource == null) throw new ArgumentNullException("imagePath");
			
			string outDir = System.IO.Path.Combine(ApplicationManager.ScenarioDirectory, "Media");
			string iconsDir = System.IO.Path.Combine(outDir, "Icons");
			// Replaces every occurrence of the extension text in the name, so "a.png.png" becomes
			// "a.gif.gif"; an empty extension makes Replace throw.
			string iconFilename = imageSource.Name.Replace(imageSource.Extension, ".gif");
			var iconFile = new FileInfo(System.IO.Path.Combine(iconsDir, iconFilename)); 
			
			IOUtils.EnsureDirectoryExists(iconsDir);
			// A null return means the image could not be loaded and is reported as an
			// ApplicationException.
			using (Image gifIcon = ImageUtils.LoadImageAs64x64Icon(imageSource.FullName))
			{
				if (null == gifIcon) throw new ApplicationException("Could not load icon image file.");
				gifIcon.Save(iconFile.FullName, ImageFormat.Gif);
				// Clears read-only and other attributes so the icon can later be overwritten or
				// deleted.
				File.SetAttributes(iconFile.FullName, FileAttributes.Normal);
			}

			// The returned resource carries only its path; the icon image loads later through
			// loadResource.
			return new IconResource { FilePath = iconFile };
		}

		/// <summary>
		/// Releases the loaded icon.
		/// </summary>
		public override void Dispose()
		{
			// Dispose can run twice safely only if the image tolerates it; the field is not
			// cleared.
			if (null != _icon) _icon.Dispose();
		}

	}

}
