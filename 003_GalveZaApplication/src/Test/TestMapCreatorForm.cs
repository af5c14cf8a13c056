/*
 * Opens a window whose whole client area is a MapCreator control, anchored on all four sides so it
 * resizes with the window; Main runs it as a standalone program.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GalveZa.Framework.Canvas;
using GalveZa.Framework.Canvas.Figures;
using GalveZa.Application.Data;
using ZenneNexPCommon.Application.Context;
using ZenneNexPCommon.Application.Core;

namespace GalveZa.Application.Test
{
	/// <summary>
	/// Summary description for TestForm.
	/// </summary>
	public class TestMapCreatorForm : System.Windows.Forms.Form
	{
       
		/// <summary>
		/// Required designer variable.
		/// </summary>
        private GalveZa.Application.Gui.MapCreator userControl;
		/// <summary>
		/// Stays null because InitializeComponent adds nothing to it, so Dispose skips it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public TestMapCreatorForm()
		{
			
			InitializeComponent();

		
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.userControl = new GalveZa.Application.Gui.MapCreator();
			this.SuspendLayout();
			// 
			// userControl
			// 
            this.userControl.Anchor = (

                (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right;
			this.userControl.BackColor = System.Drawing.SystemColors.Control;
			this.userControl.Location = new System.Drawing.Point(0, 0);
			this.userControl.Name = "userControl";
			this.userControl.Size = new System.Drawing.Size(480, 480);
			this.userControl.TabIndex = 1;
			// 
			// TestForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(480, 478);
			this.Controls.Add(this.userControl);
			this.Name = "TestForm";
			this.Text = "Street Map Creator Test Form";
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread; Application.Run blocks
		/// until the form closes.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			System.Windows.Forms.Application.Run(new TestMapCreatorForm());
		}

	}
}
