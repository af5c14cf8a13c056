using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalveZa.Application.Gui.Forms
{
	/// <summary>
	/// Dialog that asks for the name of a new location map.
	/// </summary>
	public class LocMapCreateDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.TextBox nameTxtBx;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Get the name that the user chose
		/// </summary>
		public string NameChosen
		{
			get
			{
				// The text is returned as typed, with no trimming.
				return nameTxtBx.Text;
			}
		}

		/// <summary>
		/// Construct a new instance of the <see cref="LocMapCreateDialog"/> class.
		/// </summary>
		public LocMapCreateDialog()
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
			this.nameTxtBx = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// okBtn
			// 
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Enabled = false;
			this.okBtn.Location = new System.Drawing.Point(120, 56);
			this.okBtn.Name = "okBtn";
			this.okBtn.TabIndex = 0;
			this.okBtn.Text = "Ok";
			// 
			// cancelBtn
			// 
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(208, 56);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.TabIndex = 1;
			this.cancelBtn.Text = "Cancel";
			// 
			// nameTxtBx
			// 
			this.nameTxtBx.Location = new System.Drawing.Point(8, 24);
			this.nameTxtBx.Name = "nameTxtBx";
			this.nameTxtBx.Size = new System.Drawing.Size(280, 20);
			this.nameTxtBx.TabIndex = 0;
			this.nameTxtBx.Text = "";
			this.nameTxtBx.TextChanged += new System.EventHandler(this.nameTxtBx_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(208, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "Type a name for your new location map";
			// 
			// LocMapCreateDialog
			// 
			this.AcceptButton = this.okBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(292, 88);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.nameTxtBx);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LocMapCreateDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Create a new location map";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion

		private void nameTxtBx_TextChanged(object sender, EventArgs e)
		{
			// OK starts disabled and stays disabled while the box is empty. Text made only of
			// spaces still enables it.
			okBtn.Enabled = nameTxtBx.Text != "";
		}
	}
}
