/*
 * Previews a list of media items one at a time: images go to a zooming picture box, and audio or
 * video files are played through a MediaPlayer bound to a panel, a progress track and a one-second
 * timer. Setting ItemsToPreview calls PreviewCurrentItem, which copies the current item's keywords
 * into a scratch list, picks image or player display from the file extension, and refreshes the
 * right-hand properties panel. Keyword add, edit and delete change the scratch list and the list
 * box together at the same index. Changes reach ParentCentre only through UpdateKeywords, which
 * runs on navigation and on OK. CurrentItemIdx and ParentCentre should be set before
 * ItemsToPreview, because its setter starts previewing at once.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel.Design;
using MediaLibrary.Model;

namespace MediaLibrary
{
	public class ItemPreview : Form
	{
		private const string MessageBoxCaption = "Preview Media Item";
		private System.ComponentModel.IContainer components;
		private Panel propertiesPnl;
		private Panel previewPnl;
		private Panel mediaPnl;
		private PictureBox itemImagePB;
		private Label sizeLbl;
		private Label sizeLegendLbl;
		private Label resolutionLbl;
		private Label resolutionLegendLbl;
		private Label formatLbl;
		private Label formatLegendLbl;
		private Label nameLegendLbl;
		private Label keywordsLegendLbl;
		private ListBox keywordsLB;
		private Button okBtn;
		private Button cancelBtn;
		private Timer videoTimer;
		private TextBox nameTB;
		private Label keywordEditLbl;
		private Button keywordDeleteBtn;
		private Button keywordEditBtn;
		private Button keywordAddBtn;
		private TextBox keywordTB;
		private Panel itemPlayControlPnl;
		private TextBox videoNameTB;
		private Label itemPlaySeparatorLbl;
		private zap.VISTA_Track itemPlayProgressZV;
		private Label itemPlayDimensionLbl;
		private Label itemPlayTimerLbl;
		private Button itemPlayPlayBtn;
		private Button itemPlayStopBtn;
		private Button itemPlayPauseBtn;
		private Panel itemPlayPnl;
		private Button nextItemBtn;
		private Button previousItemBtn;
		private PictureBox itemPlayAudioPB;
		private MediaPlayer mPlayer;
		private List<MediaItem> itemsToPreviewField;
		/// <summary>
		/// Scratch copy of the current item's keywords, kept index-aligned with keywordsLB.Items so
		/// that one selected index addresses both.
		/// </summary>
		private List<string> updatedKeywordsField;
		/// <summary>
		/// True while code itself changes the list box, so keywordsLB_SelectedIndexChanged does not
		/// overwrite keywordTB.
		/// </summary>
		private bool updatingKeywords;
		/// <summary>
		/// True during a click-driven seek, so itemPlayProgressZV_DragDrop skips issuing a second
		/// seek.
		/// </summary>
		private bool updatingProgressBar;
		/// <summary>
		/// Reset for each item in PreviewCurrentItem; UpdateKeywords pushes changes only when this
		/// is true.
		/// </summary>
		private bool keywordsModifiedField;
		private int currentItemIdxField;
		private MediaCentre parentCentreField;

		protected override void Dispose(bool disposing)
		{
			// components owns videoTimer, so disposing it also disposes the timer.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemPreview));
			this.cancelBtn = new System.Windows.Forms.Button();
			this.okBtn = new System.Windows.Forms.Button();
			this.propertiesPnl = new System.Windows.Forms.Panel();
			this.keywordEditLbl = new System.Windows.Forms.Label();
			this.keywordDeleteBtn = new System.Windows.Forms.Button();
			this.keywordEditBtn = new System.Windows.Forms.Button();
			this.keywordAddBtn = new System.Windows.Forms.Button();
			this.keywordTB = new System.Windows.Forms.TextBox();
			this.nameTB = new System.Windows.Forms.TextBox();
			this.keywordsLB = new System.Windows.Forms.ListBox();
			this.keywordsLegendLbl = new System.Windows.Forms.Label();
			this.sizeLbl = new System.Windows.Forms.Label();
			this.sizeLegendLbl = new System.Windows.Forms.Label();
			this.resolutionLbl = new System.Windows.Forms.Label();
			this.resolutionLegendLbl = new System.Windows.Forms.Label();
			this.formatLbl = new System.Windows.Forms.Label();
			this.formatLegendLbl = new System.Windows.Forms.Label();
			this.nameLegendLbl = new System.Windows.Forms.Label();
			this.previewPnl = new System.Windows.Forms.Panel();
			this.mediaPnl = new System.Windows.Forms.Panel();
			this.nextItemBtn = new System.Windows.Forms.Button();
			this.previousItemBtn = new System.Windows.Forms.Button();
			this.itemPlayPnl = new System.Windows.Forms.Panel();
			this.itemPlayAudioPB = new System.Windows.Forms.PictureBox();
			this.itemPlayControlPnl = new System.Windows.Forms.Panel();
			this.videoNameTB = new System.Windows.Forms.TextBox();
			this.itemPlaySeparatorLbl = new System.Windows.Forms.Label();
			this.itemPlayDimensionLbl = new System.Windows.Forms.Label();
			this.itemPlayTimerLbl = new System.Windows.Forms.Label();
			this.itemPlayPlayBtn = new System.Windows.Forms.Button();
			this.itemPlayStopBtn = new System.Windows.Forms.Button();
			this.itemPlayPauseBtn = new System.Windows.Forms.Button();
			this.itemImagePB = new System.Windows.Forms.PictureBox();
			this.videoTimer = new System.Windows.Forms.Timer(this.components);
			this.itemPlayProgressZV = new zap.VISTA_Track();
			this.propertiesPnl.SuspendLayout();
			this.previewPnl.SuspendLayout();
			this.mediaPnl.SuspendLayout();
			this.itemPlayPnl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.itemPlayAudioPB)).BeginInit();
			this.itemPlayControlPnl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.itemImagePB)).BeginInit();
			this.SuspendLayout();
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(146, 500);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(57, 23);
			this.cancelBtn.TabIndex = 1;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.UseVisualStyleBackColor = true;
			// 
			// okBtn
			// 
			this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Location = new System.Drawing.Point(4, 500);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(128, 23);
			this.okBtn.TabIndex = 0;
			this.okBtn.Text = "&Ok";
			this.okBtn.UseVisualStyleBackColor = true;
			this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
			// 
			// propertiesPnl
			// 
			this.propertiesPnl.Controls.Add(this.keywordEditLbl);
			this.propertiesPnl.Controls.Add(this.keywordDeleteBtn);
			this.propertiesPnl.Controls.Add(this.okBtn);
			this.propertiesPnl.Controls.Add(this.cancelBtn);
			this.propertiesPnl.Controls.Add(this.keywordEditBtn);
			this.propertiesPnl.Controls.Add(this.keywordAddBtn);
			this.propertiesPnl.Controls.Add(this.keywordTB);
			this.propertiesPnl.Controls.Add(this.nameTB);
			this.propertiesPnl.Controls.Add(this.keywordsLB);
			this.propertiesPnl.Controls.Add(this.keywordsLegendLbl);
			this.propertiesPnl.Controls.Add(this.sizeLbl);
			this.propertiesPnl.Controls.Add(this.sizeLegendLbl);
			this.propertiesPnl.Controls.Add(this.resolutionLbl);
			this.propertiesPnl.Controls.Add(this.resolutionLegendLbl);
			this.propertiesPnl.Controls.Add(this.formatLbl);
			this.propertiesPnl.Controls.Add(this.formatLegendLbl);
			this.propertiesPnl.Controls.Add(this.nameLegendLbl);
			this.propertiesPnl.Dock = System.Windows.Forms.DockStyle.Right;
			this.propertiesPnl.Location = new System.Drawing.Point(558, 0);
			this.propertiesPnl.Name = "propertiesPnl";
			this.propertiesPnl.Size = new System.Drawing.Size(234, 529);
			this.propertiesPnl.TabIndex = 1;
			// 
			// keywordEditLbl
			// 
			this.keywordEditLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None));
			this.keywordEditLbl.AutoSize = true;
			this.keywordEditLbl.Location = new System.Drawing.Point(4, 404);
			this.keywordEditLbl.Name = "keywordEditLbl";
			this.keywordEditLbl.Size = new System.Drawing.Size(51, 13);
			this.keywordEditLbl.TabIndex = 15;
			this.keywordEditLbl.Text = "&Keyword:";
			// 
			// keywordDeleteBtn
			// 
			this.keywordDeleteBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.keywordDeleteBtn.Image = global::MediaLibrary.Properties.Resources.delete_keyword_16x16;
			this.keywordDeleteBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.keywordDeleteBtn.Location = new System.Drawing.Point(146, 467);
			this.keywordDeleteBtn.Name = "keywordDeleteBtn";
			this.keywordDeleteBtn.Size = new System.Drawing.Size(57, 23);
			this.keywordDeleteBtn.TabIndex = 19;
			this.keywordDeleteBtn.Text = "&Del";
			this.keywordDeleteBtn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.keywordDeleteBtn.UseVisualStyleBackColor = true;
			this.keywordDeleteBtn.Click += new System.EventHandler(this.keywordDeleteBtn_Click);
			// 
			// keywordEditBtn
			// 
			this.keywordEditBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.keywordEditBtn.Image = global::MediaLibrary.Properties.Resources.edit_keywords_16x16;
			this.keywordEditBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.keywordEditBtn.Location = new System.Drawing.Point(75, 467);
			this.keywordEditBtn.Name = "keywordEditBtn";
			this.keywordEditBtn.Size = new System.Drawing.Size(57, 23);
			this.keywordEditBtn.TabIndex = 18;
			this.keywordEditBtn.Text = "&Edit";
			this.keywordEditBtn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.keywordEditBtn.UseVisualStyleBackColor = true;
			this.keywordEditBtn.Click += new System.EventHandler(this.keywordEditBtn_Click);
			// 
			// keywordAddBtn
			// 
			this.keywordAddBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.keywordAddBtn.Image = global::MediaLibrary.Properties.Resources.add_keyword_16x16;
			this.keywordAddBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.keywordAddBtn.Location = new System.Drawing.Point(4, 467);
			this.keywordAddBtn.Name = "keywordAddBtn";
			this.keywordAddBtn.Size = new System.Drawing.Size(57, 23);
			this.keywordAddBtn.TabIndex = 17;
			this.keywordAddBtn.Text = "&Add";
			this.keywordAddBtn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.keywordAddBtn.UseVisualStyleBackColor = true;
			this.keywordAddBtn.Click += new System.EventHandler(this.keywordAddBtn_Click);
			// 
			// keywordTB
			// 
			this.keywordTB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.keywordTB.Location = new System.Drawing.Point(4, 435);
			this.keywordTB.Name = "keywordTB";
			this.keywordTB.Size = new System.Drawing.Size(202, 20);
			this.keywordTB.TabIndex = 16;
			this.keywordTB.KeyDown += new System.Windows.Forms.KeyEventHandler(this.keywordTB_KeyDown);
			// 
			// nameTB
			// 
			this.nameTB.BackColor = System.Drawing.SystemColors.Control;
			this.nameTB.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.nameTB.Location = new System.Drawing.Point(70, 16);
			this.nameTB.Multiline = true;
			this.nameTB.Name = "nameTB";
			this.nameTB.ReadOnly = true;
			this.nameTB.Size = new System.Drawing.Size(132, 34);
			this.nameTB.TabIndex = 14;
			// 
			// keywordsLB
			// 
			this.keywordsLB.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.keywordsLB.FormattingEnabled = true;
			this.keywordsLB.Location = new System.Drawing.Point(4, 150);
			this.keywordsLB.MinimumSize = new System.Drawing.Size(200, 200);
			this.keywordsLB.Name = "keywordsLB";
			this.keywordsLB.Size = new System.Drawing.Size(200, 251);
			this.keywordsLB.TabIndex = 0;
			this.keywordsLB.SelectedIndexChanged += new System.EventHandler(this.keywordsLB_SelectedIndexChanged);
			// 
			// keywordsLegendLbl
			// 
			this.keywordsLegendLbl.AutoSize = true;
			this.keywordsLegendLbl.Location = new System.Drawing.Point(4, 132);
			this.keywordsLegendLbl.Name = "keywordsLegendLbl";
			this.keywordsLegendLbl.Size = new System.Drawing.Size(56, 13);
			this.keywordsLegendLbl.TabIndex = 8;
			this.keywordsLegendLbl.Text = "Keywords:";
			// 
			// sizeLbl
			// 
			this.sizeLbl.AutoSize = true;
			this.sizeLbl.Location = new System.Drawing.Point(70, 108);
			this.sizeLbl.Name = "sizeLbl";
			this.sizeLbl.Size = new System.Drawing.Size(85, 13);
			this.sizeLbl.TabIndex = 7;
			this.sizeLbl.Text = "                          ";
			// 
			// sizeLegendLbl
			// 
			this.sizeLegendLbl.AutoSize = true;
			this.sizeLegendLbl.Location = new System.Drawing.Point(4, 108);
			this.sizeLegendLbl.Name = "sizeLegendLbl";
			this.sizeLegendLbl.Size = new System.Drawing.Size(30, 13);
			this.sizeLegendLbl.TabIndex = 6;
			this.sizeLegendLbl.Text = "Size:";
			// 
			// resolutionLbl
			// 
			this.resolutionLbl.AutoSize = true;
			this.resolutionLbl.Location = new System.Drawing.Point(70, 84);
			this.resolutionLbl.Name = "resolutionLbl";
			this.resolutionLbl.Size = new System.Drawing.Size(70, 13);
			this.resolutionLbl.TabIndex = 5;
			this.resolutionLbl.Text = "                     ";
			// 
			// resolutionLegendLbl
			// 
			this.resolutionLegendLbl.AutoSize = true;
			this.resolutionLegendLbl.Location = new System.Drawing.Point(4, 84);
			this.resolutionLegendLbl.Name = "resolutionLegendLbl";
			this.resolutionLegendLbl.Size = new System.Drawing.Size(60, 13);
			this.resolutionLegendLbl.TabIndex = 4;
			this.resolutionLegendLbl.Text = "Resolution:";
			// 
			// formatLbl
			// 
			this.formatLbl.AutoSize = true;
			this.formatLbl.Location = new System.Drawing.Point(70, 60);
			this.formatLbl.Name = "formatLbl";
			this.formatLbl.Size = new System.Drawing.Size(52, 13);
			this.formatLbl.TabIndex = 3;
			this.formatLbl.Text = "               ";
			// 
			// formatLegendLbl
			// 
			this.formatLegendLbl.AutoSize = true;
			this.formatLegendLbl.Location = new System.Drawing.Point(4, 60);
			this.formatLegendLbl.Name = "formatLegendLbl";
			this.formatLegendLbl.Size = new System.Drawing.Size(42, 13);
			this.formatLegendLbl.TabIndex = 2;
			this.formatLegendLbl.Text = "Format:";
			// 
			// nameLegendLbl
			// 
			this.nameLegendLbl.AutoSize = true;
			this.nameLegendLbl.Location = new System.Drawing.Point(4, 16);
			this.nameLegendLbl.Name = "nameLegendLbl";
			this.nameLegendLbl.Size = new System.Drawing.Size(38, 13);
			this.nameLegendLbl.TabIndex = 0;
			this.nameLegendLbl.Text = "Name:";
			// 
			// previewPnl
			// 
			this.previewPnl.Controls.Add(this.mediaPnl);
			this.previewPnl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.previewPnl.Location = new System.Drawing.Point(0, 0);
			this.previewPnl.MinimumSize = new System.Drawing.Size(421, 484);
			this.previewPnl.Name = "previewPnl";
			this.previewPnl.Size = new System.Drawing.Size(558, 529);
			this.previewPnl.TabIndex = 2;
			// 
			// mediaPnl
			// 
			this.mediaPnl.BackColor = System.Drawing.SystemColors.Control;
			this.mediaPnl.Controls.Add(this.nextItemBtn);
			this.mediaPnl.Controls.Add(this.previousItemBtn);
			this.mediaPnl.Controls.Add(this.itemPlayPnl);
			this.mediaPnl.Controls.Add(this.itemPlayControlPnl);
			this.mediaPnl.Controls.Add(this.itemImagePB);
			this.mediaPnl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mediaPnl.Location = new System.Drawing.Point(0, 0);
			this.mediaPnl.Name = "mediaPnl";
			this.mediaPnl.Size = new System.Drawing.Size(558, 529);
			this.mediaPnl.TabIndex = 19;
			// 
			// nextItemBtn
			// 
			this.nextItemBtn.Image = global::MediaLibrary.Properties.Resources.NextItem;
			this.nextItemBtn.Location = new System.Drawing.Point(288, 500);
			this.nextItemBtn.Name = "nextItemBtn";
			this.nextItemBtn.Size = new System.Drawing.Size(57, 23);
			this.nextItemBtn.TabIndex = 24;
			this.nextItemBtn.UseVisualStyleBackColor = true;
			this.nextItemBtn.Click += new System.EventHandler(this.nextItemBtn_Click);
			// 
			// previousItemBtn
			// 
			this.previousItemBtn.Image = global::MediaLibrary.Properties.Resources.previousItem;
			this.previousItemBtn.Location = new System.Drawing.Point(213, 500);
			this.previousItemBtn.Name = "previousItemBtn";
			this.previousItemBtn.Size = new System.Drawing.Size(57, 23);
			this.previousItemBtn.TabIndex = 23;
			this.previousItemBtn.UseVisualStyleBackColor = true;
			this.previousItemBtn.Click += new System.EventHandler(this.previousItemBtn_Click);
			// 
			// itemPlayPnl
			// 
			this.itemPlayPnl.BackColor = System.Drawing.Color.White;
			this.itemPlayPnl.Controls.Add(this.itemPlayAudioPB);
			this.itemPlayPnl.Location = new System.Drawing.Point(22, 6);
			this.itemPlayPnl.Name = "itemPlayPnl";
			this.itemPlayPnl.Size = new System.Drawing.Size(517, 419);
			this.itemPlayPnl.TabIndex = 22;
			// 
			// itemPlayAudioPB
			// 
			this.itemPlayAudioPB.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("itemPlayAudioPB.BackgroundImage")));
			this.itemPlayAudioPB.InitialImage = null;
			this.itemPlayAudioPB.Location = new System.Drawing.Point(111, 94);
			this.itemPlayAudioPB.Name = "itemPlayAudioPB";
			this.itemPlayAudioPB.Size = new System.Drawing.Size(298, 234);
			this.itemPlayAudioPB.TabIndex = 26;
			this.itemPlayAudioPB.TabStop = false;
			// 
			// itemPlayControlPnl
			// 
			this.itemPlayControlPnl.BackColor = System.Drawing.SystemColors.Control;
			this.itemPlayControlPnl.Controls.Add(this.videoNameTB);
			this.itemPlayControlPnl.Controls.Add(this.itemPlaySeparatorLbl);
			this.itemPlayControlPnl.Controls.Add(this.itemPlayProgressZV);
			this.itemPlayControlPnl.Controls.Add(this.itemPlayDimensionLbl);
			this.itemPlayControlPnl.Controls.Add(this.itemPlayTimerLbl);
			this.itemPlayControlPnl.Controls.Add(this.itemPlayPlayBtn);
			this.itemPlayControlPnl.Controls.Add(this.itemPlayStopBtn);
			this.itemPlayControlPnl.Controls.Add(this.itemPlayPauseBtn);
			this.itemPlayControlPnl.Location = new System.Drawing.Point(0, 427);
			this.itemPlayControlPnl.Name = "itemPlayControlPnl";
			this.itemPlayControlPnl.Size = new System.Drawing.Size(558, 59);
			this.itemPlayControlPnl.TabIndex = 21;
			// 
			// videoNameTB
			// 
			this.videoNameTB.BackColor = System.Drawing.SystemColors.Control;
			this.videoNameTB.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.videoNameTB.Location = new System.Drawing.Point(12, 18);
			this.videoNameTB.Multiline = true;
			this.videoNameTB.Name = "videoNameTB";
			this.videoNameTB.ReadOnly = true;
			this.videoNameTB.Size = new System.Drawing.Size(194, 34);
			this.videoNameTB.TabIndex = 9;
			// 
			// itemPlaySeparatorLbl
			// 
			this.itemPlaySeparatorLbl.AutoSize = true;
			this.itemPlaySeparatorLbl.Location = new System.Drawing.Point(481, 21);
			this.itemPlaySeparatorLbl.Name = "itemPlaySeparatorLbl";
			this.itemPlaySeparatorLbl.Size = new System.Drawing.Size(12, 13);
			this.itemPlaySeparatorLbl.TabIndex = 3;
			this.itemPlaySeparatorLbl.Text = "/";
			// 
			// itemPlayDimensionLbl
			// 
			this.itemPlayDimensionLbl.AutoSize = true;
			this.itemPlayDimensionLbl.Location = new System.Drawing.Point(494, 21);
			this.itemPlayDimensionLbl.Name = "itemPlayDimensionLbl";
			this.itemPlayDimensionLbl.Size = new System.Drawing.Size(49, 13);
			this.itemPlayDimensionLbl.TabIndex = 2;
			this.itemPlayDimensionLbl.Text = "00:00:00";
			// 
			// itemPlayTimerLbl
			// 
			this.itemPlayTimerLbl.AutoSize = true;
			this.itemPlayTimerLbl.Location = new System.Drawing.Point(430, 21);
			this.itemPlayTimerLbl.Name = "itemPlayTimerLbl";
			this.itemPlayTimerLbl.Size = new System.Drawing.Size(49, 13);
			this.itemPlayTimerLbl.TabIndex = 1;
			this.itemPlayTimerLbl.Text = "00:00:00";
			// 
			// itemPlayPlayBtn
			// 
			this.itemPlayPlayBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("itemPlayPlayBtn.BackgroundImage")));
			this.itemPlayPlayBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.itemPlayPlayBtn.Location = new System.Drawing.Point(298, 18);
			this.itemPlayPlayBtn.Name = "itemPlayPlayBtn";
			this.itemPlayPlayBtn.Size = new System.Drawing.Size(24, 24);
			this.itemPlayPlayBtn.TabIndex = 6;
			this.itemPlayPlayBtn.UseVisualStyleBackColor = true;
			this.itemPlayPlayBtn.Click += new System.EventHandler(this.itemPlayPlayBtn_Click);
			// 
			// itemPlayStopBtn
			// 
			this.itemPlayStopBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("itemPlayStopBtn.BackgroundImage")));
			this.itemPlayStopBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.itemPlayStopBtn.Location = new System.Drawing.Point(236, 18);
			this.itemPlayStopBtn.Name = "itemPlayStopBtn";
			this.itemPlayStopBtn.Size = new System.Drawing.Size(24, 24);
			this.itemPlayStopBtn.TabIndex = 7;
			this.itemPlayStopBtn.UseVisualStyleBackColor = true;
			this.itemPlayStopBtn.Click += new System.EventHandler(this.itemPlayStopBtn_Click);
			// 
			// itemPlayPauseBtn
			// 
			this.itemPlayPauseBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("itemPlayPauseBtn.BackgroundImage")));
			this.itemPlayPauseBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.itemPlayPauseBtn.Location = new System.Drawing.Point(266, 18);
			this.itemPlayPauseBtn.Name = "itemPlayPauseBtn";
			this.itemPlayPauseBtn.Size = new System.Drawing.Size(24, 24);
			this.itemPlayPauseBtn.TabIndex = 8;
			this.itemPlayPauseBtn.UseVisualStyleBackColor = true;
			this.itemPlayPauseBtn.Click += new System.EventHandler(this.itemPlayPauseBtn_Click);
			// 
			// itemImagePB
			// 
			this.itemImagePB.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.itemImagePB.BackColor = System.Drawing.Color.White;
			this.itemImagePB.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.itemImagePB.Location = new System.Drawing.Point(20, 7);
			this.itemImagePB.Name = "itemImagePB";
			this.itemImagePB.Size = new System.Drawing.Size(521, 436);
			this.itemImagePB.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.itemImagePB.TabIndex = 20;
			this.itemImagePB.TabStop = false;
			// 
			// videoTimer
			// 
			this.videoTimer.Interval = 1000;
			this.videoTimer.Tick += new System.EventHandler(this.videoTimer_Tick);
			// 
			// itemPlayProgressZV
			// 
			this.itemPlayProgressZV.BackColor = System.Drawing.SystemColors.Control;
			this.itemPlayProgressZV.Location = new System.Drawing.Point(20, 0);
			this.itemPlayProgressZV.Margin = new System.Windows.Forms.Padding(0);
			this.itemPlayProgressZV.Maximum = 100D;
			this.itemPlayProgressZV.Minimum = 0D;
			this.itemPlayProgressZV.MinimumSize = new System.Drawing.Size(14, 9);
			this.itemPlayProgressZV.Name = "itemPlayProgressZV";
			this.itemPlayProgressZV.Size = new System.Drawing.Size(521, 10);
			this.itemPlayProgressZV.TabIndex = 0;
			this.itemPlayProgressZV.Value = 0D;
			this.itemPlayProgressZV.Click += new System.EventHandler(this.itemPlayProgressZV_Click);
			this.itemPlayProgressZV.DragDrop += new System.Windows.Forms.DragEventHandler(this.itemPlayProgressZV_DragDrop);
			// 
			// ItemPreview
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(792, 529);
			this.Controls.Add(this.previewPnl);
			this.Controls.Add(this.propertiesPnl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "ItemPreview";
			this.Text = MessageBoxCaption;
			this.Shown += new System.EventHandler(this.ItemPreview_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ItemPreview_FormClosing);
			this.propertiesPnl.ResumeLayout(false);
			this.propertiesPnl.PerformLayout();
			this.previewPnl.ResumeLayout(false);
			this.mediaPnl.ResumeLayout(false);
			this.itemPlayPnl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.itemPlayAudioPB)).EndInit();
			this.itemPlayControlPnl.ResumeLayout(false);
			this.itemPlayControlPnl.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.itemImagePB)).EndInit();
			this.ResumeLayout(false);

		}
		
		#region Constructor

		public ItemPreview()
		{
			InitializeComponent();
			// Starts at the first item; a caller can change it through CurrentItemIdx before
			// assigning ItemsToPreview.
			this.currentItemIdxField = 0;
		} //New

		#endregion
		
		#region Properties

		public int CurrentItemIdx
		{
			get
			{
				return currentItemIdxField;
			}
			set
			{
				// The value is not checked. CurrentItem returns null for an index at or past the
				// end of ItemsToPreview.
				currentItemIdxField = value;
			}
		}
		
		public MediaCentre ParentCentre
		{
			get
			{
				return parentCentreField;
			}
			set
			{
				parentCentreField = value;
			}
		} //ParentCentre
		
		/// <summary>
		/// Sets the medium item or items to be previewed in the form
		/// </summary>
		public List<MediaItem> ItemsToPreview
		{
			get
			{
				return itemsToPreviewField;
			}
			set
			{
				// The list needs at least one item at CurrentItemIdx, because PreviewCurrentItem
				// reads CurrentItem without a null check.
				itemsToPreviewField = value;
				
				//Start preview mode
				PreviewCurrentItem();
			}
		} //ItemsToPreview
		
		/// <summary>
		/// Gets the medium item currently being previewed
		/// </summary>
		private MediaItem CurrentItem
		{
			get
			{
				MediaItem result = null;
				// Past the end of the list this yields null rather than throwing.
				if (currentItemIdxField < ItemsToPreview.Count) {
					result = ItemsToPreview[currentItemIdxField];
				}
				return result;
			}
		} //CurrentItem

		/// <summary>
		/// Gets a temporary list of keywords for the item being
		/// previewed. Allows the user to cancel keywords modifications
		/// </summary>
		private List<string> UpdatedKeywords
		{
			get
			{
				if (updatedKeywordsField == null) {
					// Created lazily once, then cleared and refilled for every previewed item.
					updatedKeywordsField = new List<string>();
				}
				return updatedKeywordsField;
			}
		} //UpdatedKeywords

		#endregion

		#region Media properties display

		/// <summary>
		/// Set up display according to the type of medium being previewed.
		/// </summary>
		private void PreviewCurrentItem()
		{
			//Transfer the keywords to the modifiable list
			UpdatedKeywords.Clear();
			// Edits work on this copy, leaving the item's own keywords untouched until
			// UpdateKeywords sends the list to ParentCentre.
			UpdatedKeywords.AddRange(CurrentItem.Keywords);
			keywordsModifiedField = false;
			
			//Get the item type from the extension
			string itemType = Path.GetExtension(CurrentItem.Name);
			
			//if it's an image, simply show the image, without having to worry about formats
			if (Utils.FormatIsImage(itemType)) {
				// Path.GetExtension keeps the leading dot, so "beach.JPG" gives ".JPG" as the type
				// passed to the Utils checks.
				ShowImage(CurrentItem.FullPath);
			} else {
				//for audio and video files, use a proper player to display
				SetUpAudioVisualMedia(CurrentItem.FullPath, itemType);
			}
			
			UpdatePropertiesDisplay();
		} //PreviewCurrentItem
		
		//Initialize the media player for audio and video files
		private void SetUpAudioVisualMedia(string fileAddress, string type)
		{
			//Set up the display of the panel to play the file
			//Displays the controls to interface with the file being played
			itemPlayPnl.Visible = true;
			
			//Displays a visual indicator if the item being played is an Audio file
			itemPlayAudioPB.Visible = Utils.FormatIsAudio(type);
			
			//Create the media player once, so that it keeps the panel's first size and place
			if (mPlayer == null) {
				// Later audio or video items reuse this same player through InitializePlayer.
				mPlayer = new MediaPlayer(this.itemPlayPnl, this.itemPlayProgressZV, this.videoTimer);
			}
			
			try {
				// If this throws, PlayerException hides both play panels, but execution still goes
				// on to read the duration and fill the time labels.
				mPlayer.InitializePlayer(fileAddress, type);
				//Displays the controls to interface with the file being played
				itemPlayControlPnl.Visible = true;
				// The value label beside this legend is filled by UpdatePropertiesDisplay through
				// Utils.GetFileDimensions.
				resolutionLegendLbl.Text = "Duration:";
			} catch (Exception) {
				PlayerException();
			} //try-catch
			
			//Gets the length of the file in seconds
			double fileLength = mPlayer.GetFileDuration();
			
			//Sets the initial value of the controls for the playback time of the file
			itemPlaySeparatorLbl.Text = "/";
			itemPlayTimerLbl.Text = Utils.FormatToHHMMSS(0);
			// Shows total length from GetFileDuration; videoTimer_Tick keeps the elapsed label on
			// the left of the "/" current.
			itemPlayDimensionLbl.Text = Utils.FormatToHHMMSS(fileLength);
			
			videoNameTB.Text = CurrentItem.Name;
		} //SetUpAudioVisualMedia
		
		//Generic exception handling when playing media
		private void PlayerException()
		{
			MessageBox.Show("Unable to play file." + Environment.NewLine +
					string.Format("Make sure you have DirectX properly installed, and the codec needed for the type of media. {0}Please go to www.microsoft.com to download the current DirectX application and follow the Microsoft installation instructions."
					             , Environment.NewLine),
					MessageBoxCaption,
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
			itemPlayControlPnl.Visible = false;
			itemPlayPnl.Visible = false;
		} //PlayerException
		
		//Show an image on the panel properly scaled to fit the given space
		private void ShowImage(string fileAddress)
		{
			itemPlayControlPnl.Visible = false;
			itemPlayPnl.Visible = false;
			
			// The picture box loads the file from this path itself.
			itemImagePB.ImageLocation = fileAddress;
			itemImagePB.SizeMode = PictureBoxSizeMode.Zoom;
			Size imageSize = Utils.GetSizeOfImage(fileAddress);
			// Zoom shrinks large images to fit; an image that fits both dimensions is shown
			// centred at its own size instead. For example, 300x200 in a 521x436 box is centred,
			// while 800x200 is zoomed.
			if (imageSize.Height <= itemImagePB.Height &&
			    imageSize.Width <= itemImagePB.Width) {
				itemImagePB.SizeMode = PictureBoxSizeMode.CenterImage;
			}
			itemImagePB.Update();
			
			// Restores the legend after a previous audio or video item changed it to "Duration:".
			resolutionLegendLbl.Text = "Resolution:";
		} //ShowImage
		
		//Updates all of the labels on the right side panel
		private void UpdatePropertiesDisplay()
		{
			nameTB.Text = CurrentItem.Name;
			formatLbl.Text = CurrentItem.Format;
			resolutionLbl.Text = Utils.GetFileDimensions(CurrentItem.FullPath, CurrentItem.Format);
			sizeLbl.Text = Utils.GetFileSizeString(CurrentItem.FullPath);
			// Clearing and refilling the list must not copy any entry into keywordTB.
			updatingKeywords = true;
			keywordsLB.Items.Clear();
			foreach (string keyword in UpdatedKeywords) {
				keywordsLB.Items.Add(keyword);
			}
			updatingKeywords = false;
			
			// Runs after the flag is cleared, so the selection change copies the last keyword into
			// keywordTB.
			SetSelectedKeyword();
			SetUpKeywordsButtons();
			keywordTB.Focus();
		} //UpdatePropertiesDisplay
		
		//Every time new keywords are shown, the last one is always visible and highlighted
		private void SetSelectedKeyword()
		{
			if (keywordsLB.Items.Count > 0) {
				// With three keywords, index 2 is selected.
				keywordsLB.SelectedIndex = keywordsLB.Items.Count - 1;
			}
		} //SetSelectedKeyword
		
		//Set the edit/delete button enabled if there's something to edit/delete
		private void SetUpKeywordsButtons()
		{
			keywordEditBtn.Enabled = keywordsLB.Items.Count > 0;
			keywordDeleteBtn.Enabled = keywordEditBtn.Enabled;
		} //SetUpKeywordsButtons

		#endregion

		#region Keywords maintenance
		
		/// <summary>
		/// Check if the given string contains acceptable
		/// value as a keyword: only non empty, non repeated values accepted.
		/// </summary>
		/// <param name="newKeyword">String to be analysed to use as a keyword</param>
		/// <returns>True if ok, False otherwise</returns>
		private bool ValidateKeyword(string newKeyword)
		{
			// The comparison ignores case, so "Beach" is rejected when "beach" exists. Re-entering
			// the selected keyword in a different case during an edit is rejected too.
			bool result = (newKeyword != string.Empty &&
			               !UpdatedKeywords.Contains(newKeyword, StringComparer.InvariantCultureIgnoreCase));
			if (!result) {
				MessageBox.Show("Keywords cannot be blank or repeated for an item",
				                MessageBoxCaption,
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Error);
			}
			return result;
		} //ValidateKeyword
		
		/// <summary>
		/// Add a new keyword to the item being edited
		/// </summary>
		private void AddKeyword()
		{
			char[] delimiters = {' ', ',', ';', ':'};
			// "sun, sea;sand" yields "sun", "sea" and "sand". RemoveEmptyEntries drops the gaps
			// between adjacent delimiters. Each invalid piece shows its own error and the loop
			// goes on, and a piece repeated in the same input is rejected once its first copy is
			// added.
			string[] newKeywords = keywordTB.Text.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
			//Cycle through all of the new keywords created
			foreach (string keyword in newKeywords) {
				if (ValidateKeyword(keyword)) {
					UpdatedKeywords.Add(keyword);
					keywordsLB.Items.Add(keyword);
					keywordsModifiedField = true;
				} //validate every one of them
			}
		} //AddKeyword
		
		//Edit an existing keyword
		private void EditKeyword()
		{
			// Trimmed text is taken whole as one keyword, so inner spaces are kept; text that is
			// blank after trimming fails validation.
			string newKeyword = keywordTB.Text.Trim();
			if (ValidateKeyword(newKeyword)) {
				// Expects a selection. The Edit button is enabled only for a non-empty list, and
				// SetSelectedKeyword selects its last entry.
				int editIdx = keywordsLB.SelectedIndex;
				UpdatedKeywords.RemoveAt(editIdx);
				UpdatedKeywords.Insert(editIdx, newKeyword);
				// Remove-then-insert at the same index keeps the list box aligned with
				// UpdatedKeywords.
				keywordsLB.Items.RemoveAt(editIdx);
				keywordsLB.Items.Insert(editIdx, newKeyword);
				keywordsLB.SelectedIndex = editIdx;
				
				keywordsModifiedField = true;
			} //validate
		} //EditKeyword
		
		/// <summary>
		/// Delete the selected keyword entry
		/// </summary>
		private void DeleteKeyword()
		{
			if (MessageBox.Show("Are you sure you want to delete the selected keyword?",
			                    ItemPreview.MessageBoxCaption,
			                    MessageBoxButtons.YesNo,
			                    MessageBoxIcon.Question) == DialogResult.Yes) {
				// The same index is removed from both lists to keep them aligned.
				int deleteIdx = keywordsLB.SelectedIndex;
				UpdatedKeywords.RemoveAt(deleteIdx);
				keywordsLB.Items.RemoveAt(deleteIdx);
				
				keywordsModifiedField = true;
			} //Check confirmation
		} //DeleteKeyword
		
		/// <summary>
		/// Updates the keywords for the item being previewed, if they have been modified
		/// </summary>
		private void UpdateKeywords()
		{
			if (keywordsModifiedField) {
				// Passes the scratch list for the item still at the current index, so this must
				// run before the index changes.
				ParentCentre.UpdateMediaItemKeywords(CurrentItem, UpdatedKeywords);
			} //nothing to do if there are no variations
		} //UpdateKeywords

		#endregion

		#region Items transition control

		/// <summary>
		/// Show the next item in the list, if possible.
		/// </summary>
		private void ShowNextItem()
		{
			// Saved first, while CurrentItem is still the item whose keywords were edited.
			UpdateKeywords();
			// The last valid index is Count - 1. With 3 items at index 2, nothing moves and only
			// the buttons are refreshed.
			if (currentItemIdxField < ItemsToPreview.Count - 1) {
				currentItemIdxField++;
				// Stops playback of the old file before PreviewCurrentItem loads the next one and
				// resets the modified flag.
				CleanUpAfterItem();
				PreviewCurrentItem();
			}
			AdjustNavigationButtons();
		} //ShowNextItem
		
		/// <summary>
		/// Show the previous item in the list, if possible.
		/// </summary>
		private void ShowPreviousItem()
		{
			UpdateKeywords();
			if (currentItemIdxField > 0) {
				currentItemIdxField--;
				CleanUpAfterItem();
				PreviewCurrentItem();
			}
			AdjustNavigationButtons();
		} //ShowPreviousItem
		
		/// <summary>
		/// Set up the enabled state of the buttons that let the user
		/// view other items
		/// </summary>
		private void AdjustNavigationButtons()
		{
			previousItemBtn.Enabled = currentItemIdxField != 0;
			// With 3 items: index 0 enables only Next, 1 enables both, and 2 enables only
			// Previous.
			nextItemBtn.Enabled = currentItemIdxField < ItemsToPreview.Count - 1;
		} //AdjustNavigationButtons
		
		/// <summary>
		/// Get rid of the current item preview and do some other
		/// little cleanups
		/// </summary>
		private void CleanUpAfterItem()
		{
			//Stops playing the video file
			if (mPlayer!= null) {
				// The player exists only once an audio or video item has been shown.
				mPlayer.StopPlaying();
			}

			keywordTB.Text = string.Empty; //cleanup buffer
		} //CleanUpAfterItem

		#endregion

		#region Event handlers

		//Add the keyword being worked on
		void keywordAddBtn_Click(object sender, EventArgs e)
		{
			// Adding entries must not push text into keywordTB. Afterwards SetSelectedKeyword
			// copies the last keyword into keywordTB, and SelectAll highlights it so typing
			// replaces it.
			updatingKeywords = true;
			AddKeyword();
			updatingKeywords = false;
			SetSelectedKeyword();
			SetUpKeywordsButtons();
			keywordTB.Focus();
			keywordTB.SelectAll();
		} //keywordAddBtn_Click
		
		//Replace the current keyword with a new keyword
		void keywordEditBtn_Click(object sender, EventArgs e)
		{
			// EditKeyword re-selects the edited entry while the flag is set, so keywordTB keeps
			// what the user typed.
			updatingKeywords = true;
			EditKeyword();
			updatingKeywords = false;
		} //keywordEditBtn_Click
		
		//Delete the current keyword
		void keywordDeleteBtn_Click(object sender, EventArgs e)
		{
			// After a deletion, the selection moves to the last keyword and its text fills
			// keywordTB; with none left, Edit and Delete are disabled.
			updatingKeywords = true;
			DeleteKeyword();
			updatingKeywords = false;
			SetSelectedKeyword();
			SetUpKeywordsButtons();
			keywordTB.Focus();
		} //keywordDeleteBtn_Click
		
		//If there's a keyword selected, display it on the edit box
		void keywordsLB_SelectedIndexChanged(object sender, EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected, for example after the list is cleared.
			if (!updatingKeywords && keywordsLB.SelectedIndex >= 0) {
				keywordTB.Text = keywordsLB.Text;
			}
		} //keywordsLB_SelectedIndexChanged
		
		//Updates the time label of the player to show the current progress of the file
		//This event also moves the progress bar for the playing file.
		void videoTimer_Tick(object sender, EventArgs e)
		{
			double currentPosition = mPlayer.GetCurrentPosition();
			double fileLength = mPlayer.GetFileDuration();

			// Maps the position onto the track's 0–100 range; 30 s into a 120 s file gives 25.
			itemPlayProgressZV.Value = (currentPosition / fileLength) * 100;
			itemPlayTimerLbl.Text = Utils.FormatToHHMMSS(currentPosition);
		} //videoTimer_Tick
		
		//Stops the playback of the file
		void itemPlayStopBtn_Click(object sender, EventArgs e)
		{
			mPlayer.StopPlaying();
		} //itemPlayStopBtn_Click
		
		//Pauses the current file that is being played
		void itemPlayPauseBtn_Click(object sender, EventArgs e)
		{
			mPlayer.PausePlay();
		} //itemPlayPauseBtn_Click
		
		//Starts or Resumes the playing of the video
		void itemPlayPlayBtn_Click(object sender, EventArgs e)
		{
			mPlayer.PlayMedia();
		} //itemPlayPlayBtn_Click
		
		//Clean up the files that are playing
		void ItemPreview_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Stops any playback and clears the keyword box before the form goes away.
			CleanUpAfterItem();
			if (itemImagePB.Image != null) {
				itemImagePB.Image.Dispose();
			}
		} //ItemPreview_FormClosing
		
		//This event is issued when a position in the progress bar has been selected.
		//This generates a seek command for the file
		void itemPlayProgressZV_Click(object sender, EventArgs e)
		{
			updatingProgressBar = true;
			double percentage = itemPlayProgressZV.Value;
			double fileLength = mPlayer.GetFileDuration();
			// Converts percent to seconds: 40 on a 300 s file seeks to 120 s.
			percentage *= fileLength / 100;
			mPlayer.SeekCurrentPosition(percentage);
			updatingProgressBar = false;
		} //itemPlayProgressZV_Click
		
		//Click the Add button if the enter key is pressed on the keyword TextBox
		void keywordTB_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return) {
				// Pressing Enter acts exactly like clicking Add, including splitting the text on
				// delimiters.
				keywordAddBtn_Click(keywordAddBtn, EventArgs.Empty);
			}
		} //keywordTB_KeyDown
		
		void ItemPreview_Shown(object sender, EventArgs e)
		{
			keywordTB.Focus();
			//Enable the navigation buttons only if there's more than one item
			previousItemBtn.Enabled = ItemsToPreview.Count > 1;
			nextItemBtn.Enabled = previousItemBtn.Enabled;
		} //ItemPreview_Shown
		
		void previousItemBtn_Click(object sender, EventArgs e)
		{
			ShowPreviousItem();
		} //previousItemBtn_Click
		
		void nextItemBtn_Click(object sender, EventArgs e)
		{
			ShowNextItem();
		} //nextItemBtn_Click
		
		//Update keywords upon closing
		private void okBtn_Click(object sender, EventArgs e)
		{
			// Saves only the current item's pending keywords. Earlier items were saved during
			// navigation, and the Cancel button has no handler, so it discards just the current
			// item's changes.
			UpdateKeywords();
		} //okBtn_Click

		#endregion

		void itemPlayProgressZV_DragDrop(object sender, DragEventArgs e)
		{
			if (!updatingProgressBar) {
				// Converts the dropped track value from percent to seconds, as the click handler
				// does.
				mPlayer.SeekCurrentPosition(itemPlayProgressZV.Value * mPlayer.GetFileDuration() / 100);
			}
		} //itemPlayProgressZV_DragDrop

	}
} //ItemPreview
