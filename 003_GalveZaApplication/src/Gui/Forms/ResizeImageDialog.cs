/*
 * Offers to shrink an image file on disk to a smaller width and height, then overwrites that file
 * with the resized pixels. The caller sets MaxSize before ImageSize, because the ImageSize setter
 * at once computes the aspect ratio and the proposed size from MaxSize. FileName must be set
 * before Yes is pressed. On load the proposed size fills the two masked boxes. While the aspect
 * checkbox is ticked, each key released in one box recomputes the other from the stored ratio. Yes
 * validates the typed size, redraws the image at that size, deletes the original and saves the new
 * bitmap under the same name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Permissions;
using System.Windows.Forms;

namespace GalveZa.Application.Gui.Forms
{
	public class ResizeImageDialog : Form
	{
		#region Controls
		private System.Windows.Forms.Label captionLbl;
		private System.Windows.Forms.Label widthLbl;
		private System.Windows.Forms.Label heightLbl;
		/// <summary>
		/// Starts checked; its CheckedChanged handler is attached after Checked is set in
		/// InitializeComponent, so it does not fire during construction.
		/// </summary>
		private System.Windows.Forms.CheckBox aspectRatioTB;
		private System.Windows.Forms.Button resizeBtn;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.Label environmentLbl;
		/// <summary>
		/// Mask "000" accepts at most three digits, so a typed size ranges from 0 to 999.
		/// </summary>
		private System.Windows.Forms.MaskedTextBox widthMTB;
		private System.Windows.Forms.MaskedTextBox heightMTB;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Fields
		/// <summary>
		/// Aspect ratio of image (width/height).
		/// </summary>
		double aspectRatio;

		/// <summary>
		/// If true, width is part of aspect ratio.  If false, height is part of aspect ratio.
		/// </summary>
		bool aspectRatioOnX;

		/// <summary>
		/// Dimensions of the new size.  Will be populated upon loading.
		/// </summary>
		Size adjustedSize;
		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.captionLbl = new System.Windows.Forms.Label();
			this.widthLbl = new System.Windows.Forms.Label();
			this.heightLbl = new System.Windows.Forms.Label();
			this.aspectRatioTB = new System.Windows.Forms.CheckBox();
			this.resizeBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.environmentLbl = new System.Windows.Forms.Label();
			this.widthMTB = new System.Windows.Forms.MaskedTextBox();
			this.heightMTB = new System.Windows.Forms.MaskedTextBox();
			this.SuspendLayout();
			// 
			// captionLbl
			// 
			this.captionLbl.AutoSize = true;
			this.captionLbl.BackColor = System.Drawing.SystemColors.Control;
			this.captionLbl.Location = new System.Drawing.Point(12, 9);
			this.captionLbl.Name = "captionLbl";
			this.captionLbl.Size = new System.Drawing.Size(319, 13);
			this.captionLbl.TabIndex = 0;
			this.captionLbl.Text = "The selected image is very large. Would you like SBLi to resize it? ";
			// 
			// widthLbl
			// 
			this.widthLbl.AutoSize = true;
			this.widthLbl.Location = new System.Drawing.Point(12, 52);
			this.widthLbl.Name = "widthLbl";
			this.widthLbl.Size = new System.Drawing.Size(38, 13);
			this.widthLbl.TabIndex = 1;
			this.widthLbl.Text = "Width:";
			// 
			// heightLbl
			// 
			this.heightLbl.AutoSize = true;
			this.heightLbl.Location = new System.Drawing.Point(156, 52);
			this.heightLbl.Name = "heightLbl";
			this.heightLbl.Size = new System.Drawing.Size(41, 13);
			this.heightLbl.TabIndex = 3;
			this.heightLbl.Text = "Height:";
			// 
			// aspectRatioTB
			// 
			this.aspectRatioTB.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.aspectRatioTB.Checked = true;
			this.aspectRatioTB.CheckState = System.Windows.Forms.CheckState.Checked;
			this.aspectRatioTB.Location = new System.Drawing.Point(285, 48);
			this.aspectRatioTB.Name = "aspectRatioTB";
			this.aspectRatioTB.Size = new System.Drawing.Size(155, 24);
			this.aspectRatioTB.TabIndex = 5;
			this.aspectRatioTB.Text = "Maintain aspect ratio:  ";
			this.aspectRatioTB.UseVisualStyleBackColor = true;
			this.aspectRatioTB.CheckedChanged += new System.EventHandler(this.aspectRatioTB_CheckedChanged);
			// 
			// resizeBtn
			// 
			this.resizeBtn.Location = new System.Drawing.Point(162, 91);
			this.resizeBtn.Name = "resizeBtn";
			this.resizeBtn.Size = new System.Drawing.Size(55, 23);
			this.resizeBtn.TabIndex = 6;
			this.resizeBtn.Text = "&Yes";
			this.resizeBtn.UseVisualStyleBackColor = true;
			this.resizeBtn.Click += new System.EventHandler(this.resizeBtn_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(247, 91);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(55, 23);
			this.cancelBtn.TabIndex = 7;
			this.cancelBtn.Text = "&No";
			this.cancelBtn.UseVisualStyleBackColor = true;
			// 
			// environmentLbl
			// 
			this.environmentLbl.AutoSize = true;
			this.environmentLbl.Location = new System.Drawing.Point(12, 26);
			this.environmentLbl.Name = "environmentLbl";
			this.environmentLbl.Size = new System.Drawing.Size(438, 13);
			this.environmentLbl.TabIndex = 8;
			this.environmentLbl.Text = "Please note: Images not sized at the environment window dimensions will be stretc" +
				"hed to fit.";
			this.environmentLbl.Visible = false;
			// 
			// widthMTB
			// 
			this.widthMTB.Location = new System.Drawing.Point(67, 48);
			this.widthMTB.Mask = "000";
			this.widthMTB.Name = "widthMTB";
			this.widthMTB.PromptChar = ' ';
			this.widthMTB.Size = new System.Drawing.Size(45, 20);
			this.widthMTB.TabIndex = 9;
			this.widthMTB.KeyUp += new System.Windows.Forms.KeyEventHandler(this.widthMTB_KeyUp);
			// 
			// heightMTB
			// 
			this.heightMTB.Location = new System.Drawing.Point(211, 48);
			this.heightMTB.Mask = "000";
			this.heightMTB.Name = "heightMTB";
			this.heightMTB.PromptChar = ' ';
			this.heightMTB.Size = new System.Drawing.Size(45, 20);
			this.heightMTB.TabIndex = 10;
			this.heightMTB.KeyUp += new System.Windows.Forms.KeyEventHandler(this.heightMTB_KeyUp);
			// 
			// ResizeImageDialog
			// 
			this.AcceptButton = this.resizeBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(465, 128);
			this.Controls.Add(this.heightMTB);
			this.Controls.Add(this.widthMTB);
			this.Controls.Add(this.environmentLbl);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.resizeBtn);
			this.Controls.Add(this.aspectRatioTB);
			this.Controls.Add(this.heightLbl);
			this.Controls.Add(this.widthLbl);
			this.Controls.Add(this.captionLbl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ResizeImageDialog";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Resize Image";
			this.Load += new System.EventHandler(this.ResizeImageDialog_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region Constructors
		public ResizeImageDialog()
		{
			InitializeComponent();
			this.adjustedSize = new Size();
		}
		#endregion

		#region Properties
		
		#region FileName
		/// <summary>
		/// A null or empty value becomes String.Empty on the first read, so the getter never
		/// returns null.
		/// </summary>
		private string fileNameField;

		public string FileName
		{
			get
			{
				if(string.IsNullOrEmpty(this.fileNameField))
				{
					this.fileNameField = String.Empty;
				}
				return this.fileNameField;
			}
			set
			{
				this.fileNameField = value;
			}
		}
		#endregion

		#region ImageSize
		private Size imageSizeField;

		/// <summary>
		/// Setting this recomputes aspectRatio and adjustedSize right away, reading KeepAspectRatio
		/// and MaxSize at that moment; if MaxSize is still empty, a non-empty image gets a proposed
		/// size of 0 x 0.
		/// </summary>
		public Size ImageSize
		{
			get
			{
				return this.imageSizeField;
			}
			set
			{
				this.imageSizeField = value;
				this.SetAspectRatio();
				this.AdjustSizeValues();
			}
		}
		#endregion

		#region MaxSize
		private Size maxSizeField;

		public Size MaxSize
		{
			get { return this.maxSizeField; }
			set { this.maxSizeField = value; }
		}
		#endregion

		#region KeepAspectRatio
		/// <summary>
		/// Reads and writes the checkbox directly; changing it from unchecked to checked raises
		/// CheckedChanged, which recomputes the proposed size.
		/// </summary>
		public bool KeepAspectRatio
		{
			get { return this.aspectRatioTB.Checked; }
			set { this.aspectRatioTB.Checked = value; }
		}
		#endregion

		#region ResizingEnvironmentImage
		/// <summary>
		/// Only toggles the visibility of the stretch warning label and has no effect on the resize
		/// itself.
		/// </summary>
		public bool ResizingEnvironmentImage
		{
			get { return this.environmentLbl.Visible; }
			set { this.environmentLbl.Visible = value; }
		}
		#endregion
		#endregion

		#region Methods
		#region UI Setup Functions

		private void ResizeImageDialog_Load(object sender, EventArgs e)
		{
			this.SetUpUI();
		}

		/// <summary>
		/// Recomputes the ratio and the proposed size from ImageSize and overwrites whatever the
		/// user typed in both boxes.
		/// </summary>
		private void ResetAspectRatio()
		{
			this.SetAspectRatio();
			this.AdjustSizeValues();
			this.RefreshSizeTextBoxes();
		}

		/// <summary>
		/// Appends the original dimensions to the caption, e.g. " (1000 x 900)", and shows the
		/// proposed size that was computed when ImageSize was set.
		/// </summary>
		private void SetUpUI()
		{
			this.captionLbl.Text += " (" + this.ImageSize.Width.ToString() + " x " +
				this.ImageSize.Height.ToString() + ")";
			this.RefreshSizeTextBoxes();
		}

		/// <summary>
		/// Assigning Text in code does not raise KeyUp, so filling the boxes does not trigger the
		/// ratio handlers.
		/// </summary>
		private void RefreshSizeTextBoxes()
		{
			this.widthMTB.Text = this.adjustedSize.Width.ToString();
			this.heightMTB.Text = this.adjustedSize.Height.ToString();
		}
		#endregion

		#region UI Events
		/// <summary>
		/// Only a valid size leads to resizing; after a failed check the message box shows and the
		/// dialog stays open.
		/// </summary>
		private void resizeBtn_Click(object sender, EventArgs e)
		{
			if(this.ValidateImageSizes())
			{
				this.ResizeImage();
				this.Close();
			}
		}
		#endregion

		/// <summary>
		/// NewWidth and NewHeight yield 0 for text that does not parse, so empty boxes get the
		/// greater-than-zero message. Only zero and growth beyond the original are rejected; a size
		/// above MaxSize still passes.
		/// </summary>
		private bool ValidateImageSizes()
		{
			bool isValid = true;
			string message = string.Empty;

			try
			{
				if (this.NewWidth == 0 || this.NewHeight == 0)
				{
					isValid = false;
					message = "The new dimensions must be greater than zero.";
				}
				else if (this.NewWidth > this.ImageSize.Width)
				{
					isValid = false;
					message = "The new width cannot be greater than the original.";
				}
				else if (this.NewHeight > this.ImageSize.Height)
				{
					isValid = false;
					message = "The new height cannot be greater than the original.";
				}
			}
			catch (Exception)
			{
				isValid = false;
				message = "Please enter a number for both width and height.";
			}

			if (!isValid)
			{
				MessageBox.Show(message, "Resize Image", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
			return isValid;
		}

		/// <summary>
		/// Stores the short side divided by the long side, so the ratio is at most 1, and
		/// aspectRatioOnX records whether width is the short side. Example: 300 x 600 gives 0.5
		/// with aspectRatioOnX true; 800 x 400 gives 0.5 with it false. A square image takes the
		/// else branch with ratio 1, and an unchecked box leaves the ratio at 1.
		/// </summary>
		private void SetAspectRatio()
		{
			this.aspectRatio = 1;
			if (this.KeepAspectRatio)
			{
				if (this.ImageSize.Width < this.ImageSize.Height)
				{
					this.aspectRatio = (double)this.ImageSize.Width / (double)this.ImageSize.Height;
					this.aspectRatioOnX = true;
				}
				else
				{
					this.aspectRatio = (double)this.ImageSize.Height / (double)this.ImageSize.Width;
					this.aspectRatioOnX = false;
				}
			}
		}

		/// <summary>
		/// The source is drawn stretched into a new bitmap of exactly the typed size, using bicubic
		/// interpolation.
		/// </summary>
		private void ResizeImage()
		{
			using (Bitmap bmp = new Bitmap(this.NewWidth, this.NewHeight))
			{
				using (Image img = Image.FromFile(this.FileName))
				{
					using (Graphics g = Graphics.FromImage(bmp))
					{
						g.SmoothingMode = SmoothingMode.AntiAlias;
						g.InterpolationMode = InterpolationMode.HighQualityBicubic;
						g.PixelOffsetMode = PixelOffsetMode.HighQuality;
						g.DrawImage(img, new Rectangle(0, 0, this.NewWidth, this.NewHeight));
					}
				}

				// Image.FromFile keeps the file locked until the image is disposed, so the delete
				// must come after the inner using block closes.
				File.Delete(this.FileName); //Delete the original file.
				// The bitmap is written under the original name, in the format GetImageFormat
				// picks from the extension.
				bmp.Save(this.FileName, this.GetImageFormat());
			}
		}

		/// <summary>
		/// The extension match ignores case. Gif and png keep their format; every other extension,
		/// including none, is saved as JPEG data.
		/// </summary>
		private ImageFormat GetImageFormat()
		{
			ImageFormat imageFormat = ImageFormat.Jpeg;

			string extension = Path.GetExtension(this.FileName).Replace(".", "").ToLower();
			if (extension == "gif")
			{
				imageFormat = ImageFormat.Gif;
			}
			else if (extension == "png")
			{
				imageFormat = ImageFormat.Png;
			}

			return imageFormat;
		}

		/// <summary>
		/// TryParse leaves result at 0 when the text is empty or not a number, so this getter never
		/// throws.
		/// </summary>
		private int NewWidth
		{
			get
			{
				int result;
				Int32.TryParse(this.widthMTB.Text, out result);
				return result;
			}
			set
			{
				this.widthMTB.Text = value.ToString();
			}
		}

		private int NewHeight
		{
			get
			{
				int result;
				Int32.TryParse(this.heightMTB.Text, out result);
				return result;
			}
			set
			{
				this.heightMTB.Text = value.ToString();
			}
		}

		/// <summary>
		/// When the ratio is kept, derives the height from the typed width: a tall image
		/// (aspectRatioOnX) divides by the ratio, a wide one multiplies. Example: for 800 x 400
		/// (ratio 0.5) typing 400 sets height 200; for 300 x 600 typing 150 sets height 300.
		/// </summary>
		private void widthMTB_KeyUp(object sender, KeyEventArgs e)
		{
			if (this.KeepAspectRatio)
			{
				double calcHeight = 1; ;
				if (this.aspectRatioOnX)
				{
					try
					{
						calcHeight = Convert.ToInt32(this.widthMTB.Text) / aspectRatio;
					}
					catch (Exception)
					{
						// Empty text makes Convert.ToInt32 throw, which puts 0 in the other box.
						calcHeight = 0;
					}
				}
				else
				{
					try
					{
						calcHeight = Convert.ToInt32(this.widthMTB.Text) * aspectRatio;
					}
					catch (Exception)
					{
						calcHeight = 0;
					}
				}
				this.heightMTB.Text = Math.Round(calcHeight).ToString();
			}
		}

		/// <summary>
		/// Mirror of widthMTB_KeyUp: a tall image multiplies the height by the ratio, a wide one
		/// divides. Example: for 800 x 400, typing height 200 gives width 400.
		/// </summary>
		private void heightMTB_KeyUp(object sender, KeyEventArgs e)
		{
			if (this.KeepAspectRatio)
			{
				double calcWidth = 1;
				if (this.aspectRatioOnX)
				{
					try
					{
						calcWidth = Convert.ToInt32(this.heightMTB.Text) * aspectRatio;
					}
					catch (Exception)
					{
						calcWidth = 0;
					}
				}
				else
				{
					try
					{
						calcWidth = Convert.ToInt32(this.heightMTB.Text) / aspectRatio;
					}
					catch (Exception)
					{
						calcWidth = 0;
					}
				}
				this.widthMTB.Text = Math.Round(calcWidth).ToString();
			}
		}

		/// <summary>
		/// With the ratio kept, an image larger than MaxSize on either side is scaled by one
		/// factor, taken from the side with the larger pixel excess. Example: 1000 x 900 against
		/// 880 x 600 has excesses 120 and 300, so the factor is 600 / 900 and the result is 667 x
		/// 600. An image within bounds keeps factor 1.
		/// </summary>
		private void AdjustSizeValues()
		{
			double multiplier = 1;
			if (this.KeepAspectRatio)
			{
				if (this.ImageSize.Width > this.MaxSize.Width || this.ImageSize.Height > this.MaxSize.Height)
				{
					int widthExcess = this.ImageSize.Width - this.MaxSize.Width;
					int heightExcess = this.ImageSize.Height - this.MaxSize.Height;
					if (widthExcess < heightExcess)
					{
						multiplier = ((double)this.MaxSize.Height / (double)this.ImageSize.Height);
					}
					else
					{
						multiplier = ((double)this.MaxSize.Width / (double)this.ImageSize.Width);
					}
				}

				this.adjustedSize.Width = Convert.ToInt32(Math.Round(this.ImageSize.Width * multiplier));
				this.adjustedSize.Height = Convert.ToInt32(Math.Round(this.ImageSize.Height * multiplier));
			}
			else
			{
				// Without the ratio each side is clamped on its own, so 1000 x 900 becomes 880 x
				// 600.
				this.adjustedSize.Width = this.ImageSize.Width <= this.MaxSize.Width ? this.ImageSize.Width : this.MaxSize.Width;
				this.adjustedSize.Height = this.ImageSize.Height <= this.MaxSize.Height ? this.ImageSize.Height : this.MaxSize.Height;
			}
		}
		
		/// <summary>
		/// Only ticking recomputes; unticking leaves the current values, and the two boxes then
		/// change independently.
		/// </summary>
		private void aspectRatioTB_CheckedChanged(object sender, EventArgs e)
		{
			if (this.aspectRatioTB.Checked)
			{
				this.ResetAspectRatio();
			}
		}
		#endregion
	}
}
