/*
 * Collects the row count, column count, border, cell padding and cell spacing for a new table
 * through five spin boxes. Each value is exposed as an int property for the caller to read once
 * ShowDialog returns OK; the dialog builds no table itself. Ok and Cancel close it through their
 * DialogResult values, and Enter and Esc map to them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalveZa.Application.Gui.Forms
{
	/// <summary>
	/// Dialog that asks for the size and spacing of a table to insert into a content page.
	/// </summary>
	public class CreateTableDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.Label rowsLbl;
		private System.Windows.Forms.Label columnsLbl;
		private System.Windows.Forms.Label borderLbl;
		private System.Windows.Forms.Label cellPaddingLbl;
		private System.Windows.Forms.Label cellSpacingLbl;
		private System.Windows.Forms.NumericUpDown rowsNUD;
		private System.Windows.Forms.NumericUpDown columnsNUD;
		private System.Windows.Forms.NumericUpDown borderNUD;
		private System.Windows.Forms.NumericUpDown cellPaddingNUD;
		private System.Windows.Forms.NumericUpDown cellSpacingNUD;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Rows range from 1 to 100 and start at 2; the (int) cast drops any fraction of the
		/// decimal value.
		/// </summary>
		public int TableRows
		{
			get { return (int)rowsNUD.Value; }
		}

		/// <summary>
		/// Columns also range from 1 to 100 and start at 2.
		/// </summary>
		public int TableColumns
		{
			get { return (int)columnsNUD.Value; }
		}

		/// <summary>
		/// Border ranges from the control's default minimum of 0 up to 20, and starts at 1.
		/// </summary>
		public int TableBorder
		{
			get { return (int)borderNUD.Value; }
		}

		/// <summary>
		/// Padding and spacing each range from 0 to 50 and start at 2.
		/// </summary>
		public int TableCellPadding
		{
			get { return (int)cellPaddingNUD.Value; }
		}

		public int TableCellSpacing
		{
			get { return (int)cellSpacingNUD.Value; }
		}

		/// <summary>
		/// Construct a new instance of the <see cref="CreateTableDialog"/> class.
		/// </summary>
		public CreateTableDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.rowsLbl = new System.Windows.Forms.Label();
			this.columnsLbl = new System.Windows.Forms.Label();
			this.borderLbl = new System.Windows.Forms.Label();
			this.cellPaddingLbl = new System.Windows.Forms.Label();
			this.cellSpacingLbl = new System.Windows.Forms.Label();
			this.rowsNUD = new System.Windows.Forms.NumericUpDown();
			this.columnsNUD = new System.Windows.Forms.NumericUpDown();
			this.borderNUD = new System.Windows.Forms.NumericUpDown();
			this.cellPaddingNUD = new System.Windows.Forms.NumericUpDown();
			this.cellSpacingNUD = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.rowsNUD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnsNUD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.borderNUD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cellPaddingNUD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cellSpacingNUD)).BeginInit();
			this.SuspendLayout();
			// 
			// rowsLbl
			// 
			this.rowsLbl.Location = new System.Drawing.Point(8, 10);
			this.rowsLbl.Name = "rowsLbl";
			this.rowsLbl.Size = new System.Drawing.Size(100, 16);
			this.rowsLbl.Text = "Rows";
			// 
			// rowsNUD
			// 
			this.rowsNUD.Location = new System.Drawing.Point(112, 8);
			this.rowsNUD.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.rowsNUD.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
			this.rowsNUD.Name = "rowsNUD";
			this.rowsNUD.Size = new System.Drawing.Size(64, 20);
			this.rowsNUD.TabIndex = 0;
			this.rowsNUD.Value = new decimal(new int[] { 2, 0, 0, 0 });
			// 
			// columnsLbl
			// 
			this.columnsLbl.Location = new System.Drawing.Point(8, 38);
			this.columnsLbl.Name = "columnsLbl";
			this.columnsLbl.Size = new System.Drawing.Size(100, 16);
			this.columnsLbl.Text = "Columns";
			// 
			// columnsNUD
			// 
			this.columnsNUD.Location = new System.Drawing.Point(112, 36);
			this.columnsNUD.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.columnsNUD.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
			this.columnsNUD.Name = "columnsNUD";
			this.columnsNUD.Size = new System.Drawing.Size(64, 20);
			this.columnsNUD.TabIndex = 1;
			this.columnsNUD.Value = new decimal(new int[] { 2, 0, 0, 0 });
			// 
			// borderLbl
			// 
			this.borderLbl.Location = new System.Drawing.Point(8, 66);
			this.borderLbl.Name = "borderLbl";
			this.borderLbl.Size = new System.Drawing.Size(100, 16);
			this.borderLbl.Text = "Border";
			// 
			// borderNUD
			// 
			this.borderNUD.Location = new System.Drawing.Point(112, 64);
			this.borderNUD.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
			this.borderNUD.Name = "borderNUD";
			this.borderNUD.Size = new System.Drawing.Size(64, 20);
			this.borderNUD.TabIndex = 2;
			this.borderNUD.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// cellPaddingLbl
			// 
			this.cellPaddingLbl.Location = new System.Drawing.Point(8, 94);
			this.cellPaddingLbl.Name = "cellPaddingLbl";
			this.cellPaddingLbl.Size = new System.Drawing.Size(100, 16);
			this.cellPaddingLbl.Text = "Cell padding";
			// 
			// cellPaddingNUD
			// 
			this.cellPaddingNUD.Location = new System.Drawing.Point(112, 92);
			this.cellPaddingNUD.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
			this.cellPaddingNUD.Name = "cellPaddingNUD";
			this.cellPaddingNUD.Size = new System.Drawing.Size(64, 20);
			this.cellPaddingNUD.TabIndex = 3;
			this.cellPaddingNUD.Value = new decimal(new int[] { 2, 0, 0, 0 });
			// 
			// cellSpacingLbl
			// 
			this.cellSpacingLbl.Location = new System.Drawing.Point(8, 122);
			this.cellSpacingLbl.Name = "cellSpacingLbl";
			this.cellSpacingLbl.Size = new System.Drawing.Size(100, 16);
			this.cellSpacingLbl.Text = "Cell spacing";
			// 
			// cellSpacingNUD
			// 
			this.cellSpacingNUD.Location = new System.Drawing.Point(112, 120);
			this.cellSpacingNUD.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
			this.cellSpacingNUD.Name = "cellSpacingNUD";
			this.cellSpacingNUD.Size = new System.Drawing.Size(64, 20);
			this.cellSpacingNUD.TabIndex = 4;
			this.cellSpacingNUD.Value = new decimal(new int[] { 2, 0, 0, 0 });
			// 
			// okBtn
			// 
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Location = new System.Drawing.Point(24, 152);
			this.okBtn.Name = "okBtn";
			this.okBtn.TabIndex = 5;
			this.okBtn.Text = "Ok";
			// 
			// cancelBtn
			// 
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(104, 152);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.TabIndex = 6;
			this.cancelBtn.Text = "Cancel";
			// 
			// CreateTableDialog
			// 
			this.AcceptButton = this.okBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(188, 184);
			this.Controls.Add(this.cellSpacingNUD);
			this.Controls.Add(this.cellSpacingLbl);
			this.Controls.Add(this.cellPaddingNUD);
			this.Controls.Add(this.cellPaddingLbl);
			this.Controls.Add(this.borderNUD);
			this.Controls.Add(this.borderLbl);
			this.Controls.Add(this.columnsNUD);
			this.Controls.Add(this.columnsLbl);
			this.Controls.Add(this.rowsNUD);
			this.Controls.Add(this.rowsLbl);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CreateTableDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Insert a table";
			((System.ComponentModel.ISupportInitialize)(this.rowsNUD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnsNUD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.borderNUD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cellPaddingNUD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cellSpacingNUD)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
