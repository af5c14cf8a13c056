using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace ZenneNexPCommon.Application.Utils
{
	/// <summary>
	/// Image helpers for icons, regions and colours.
	/// </summary>
	public static class ImageUtils
	{
		public const int IconSize = 64;

		/// <summary>
		/// The image scaled to fit 64x64 (aspect kept, centred on a transparent square), or null
		/// if it cannot be loaded.
		/// </summary>
		public static Image LoadImageAs64x64Icon(string path)
		{
			try
			{
				using (Stream s = File.OpenRead(path))
				using (Image original = Image.FromStream(s))
				{
					float scale = Math.Min(1f, Math.Min((float)IconSize / original.Width, (float)IconSize / original.Height));
					int width = Math.Max(1, (int)(original.Width * scale));
					int height = Math.Max(1, (int)(original.Height * scale));

					Bitmap icon = new Bitmap(IconSize, IconSize);
					using (Graphics g = Graphics.FromImage(icon))
					{
						g.Clear(Color.Transparent);
						g.InterpolationMode = InterpolationMode.HighQualityBicubic;
						g.DrawImage(original, (IconSize - width) / 2, (IconSize - height) / 2, width, height);
					}
					return icon;
				}
			}
			catch (Exception e)
			{
				ErrorLogger.SharedLogError("Could not load icon image " + path, e);
				return null;
			}
		}

		/// <summary>
		/// The region covered by the image's non-transparent pixels, in image coordinates.
		/// </summary>
		public static Region MakeRegionFromImage(Image img)
		{
			Region region = new Region();
			region.MakeEmpty();
			using (Bitmap bmp = new Bitmap(img))
			{
				for (int y = 0; y < bmp.Height; y++)
				{
					int runStart = -1;
					for (int x = 0; x <= bmp.Width; x++)
					{
						bool opaque = x < bmp.Width && bmp.GetPixel(x, y).A > 0;
						if (opaque && runStart == -1)
							runStart = x;
						else if (!opaque && runStart != -1)
						{
							region.Union(new Rectangle(runStart, y, x - runStart, 1));
							runStart = -1;
						}
					}
				}
			}
			return region;
		}

		/// <summary> Gets the size of an image file - encapsulated in a try/catch block to prevent issues with
		/// loading locked images and invalid file types.</summary>
		/// <param name="filepath"> The path to an image file. </param>
		/// <returns></returns>
		public static Size GetSizeOfImage(string filepath)
		{
			try
			{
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

		/// <summary>
		/// Saves a copy of the image as a JPEG; throws when that fails.
		/// </summary>
		public static void SaveImageAsJpeg(string src, string dest)
		{
			Bitmap img;
			using (Stream s = File.OpenRead(src))
			using (Bitmap b = new Bitmap(s))
			{
				img = new Bitmap(b);
			}
			using (img)
			{
				img.Save(dest, ImageFormat.Jpeg);
			}
		}

		/// <summary>
		/// Tints the image in place: each colour channel is multiplied by the tint's channel.
		/// </summary>
		public static void TintImage(Image img, Color c)
		{
			Bitmap bmp = (Bitmap)img;
			for (int y = 0; y < bmp.Height; y++)
			{
				for (int x = 0; x < bmp.Width; x++)
				{
					Color p = bmp.GetPixel(x, y);
					bmp.SetPixel(x, y, Color.FromArgb(p.A, p.R * c.R / 255, p.G * c.G / 255, p.B * c.B / 255));
				}
			}
		}

		/// <summary>
		/// Adds delta to each channel, clamped to 0-255.
		/// </summary>
		public static Color AdjustBrightness(Color c, int delta)
		{
			return Color.FromArgb(c.A, clamp(c.R + delta), clamp(c.G + delta), clamp(c.B + delta));
		}

		private static int clamp(int value)
		{
			return Math.Max(0, Math.Min(255, value));
		}
	}
}
