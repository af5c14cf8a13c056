/*
 * Helpers for choosing images: one builds a file-dialog filter from the known image types, and the
 * other opens a resize dialog for images larger than a given size.
 */
namespace GalveZa.Application.Utils
{
	public static class CommonUtils
	{
		public static string GetImageFilesFilter()
		{
			System.Text.StringBuilder fileFilter = new System.Text.StringBuilder("Image Files|");
			foreach (string s in GalveZa.Constants.ImageTypes)
			{
				// Each type becomes "*.ext;", so types jpg and png give "Image
				// Files|*.jpg;*.png;", trailing semicolon included.
				fileFilter.Append("*."+s+";");
			}
			return fileFilter.ToString();
		}

		public static void ResizeImageIfNeeded(string fileName, System.Drawing.Size maxSize, bool keepAspectRatio, bool isEnvironmentImage)
		{
			System.Drawing.Size sizeOfImage = ZenneNexPCommon.Application.Utils.ImageUtils.GetSizeOfImage(fileName);
			// Shown if either side is too large. For example, 800x400 against a 640x480 maximum
			// opens the dialog, but 640x480 exactly does not.
			if ( sizeOfImage.Width > maxSize.Width || sizeOfImage.Height > maxSize.Height)
			{
				//resize image
				using(GalveZa.Application.Gui.Forms.ResizeImageDialog resizeDlg = new GalveZa.Application.Gui.Forms.ResizeImageDialog())
				{
					resizeDlg.MaxSize = maxSize;
					resizeDlg.FileName = fileName;
					resizeDlg.KeepAspectRatio = keepAspectRatio;
					resizeDlg.ImageSize = sizeOfImage;
					resizeDlg.ResizingEnvironmentImage = isEnvironmentImage;
					resizeDlg.ShowDialog();
				}
			}
		}
	}
}
