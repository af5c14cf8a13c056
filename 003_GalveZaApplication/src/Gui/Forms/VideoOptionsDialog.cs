using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Media;
using ZenneNexPCommon.Application.Core;

namespace GalveZa.Application.Gui.Forms
{
    /// <summary>
    /// Summary description for VideoOptionsDialog.
    /// </summary>
    public class VideoOptionsDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label widthLbl;
        private System.Windows.Forms.TextBox widthTxtBx;
        private System.Windows.Forms.TextBox heightTxtBx;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// With no control box and no cancel button, okBtn or Enter (through AcceptButton) closes
        /// the dialog with DialogResult.OK.
        /// </summary>
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Label pxLbl;
        private System.Windows.Forms.Label px2Lbl;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.widthLbl = new System.Windows.Forms.Label();
            this.widthTxtBx = new System.Windows.Forms.TextBox();
            this.heightTxtBx = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.okBtn = new System.Windows.Forms.Button();
            this.pxLbl = new System.Windows.Forms.Label();
            this.px2Lbl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // widthLbl
            // 
            this.widthLbl.AutoSize = true;
            this.widthLbl.Location = new System.Drawing.Point(12, 10);
            this.widthLbl.Name = "widthLbl";
            this.widthLbl.Size = new System.Drawing.Size(65, 13);
            this.widthLbl.TabIndex = 0;
            this.widthLbl.Text = "Video Width";
            // 
            // widthTxtBx
            // 
            this.widthTxtBx.Location = new System.Drawing.Point(55, 27);
            this.widthTxtBx.Name = "widthTxtBx";
            this.widthTxtBx.Size = new System.Drawing.Size(100, 20);
            this.widthTxtBx.TabIndex = 1;
            this.widthTxtBx.Text = "320";
            // 
            // heightTxtBx
            // 
            this.heightTxtBx.Location = new System.Drawing.Point(55, 66);
            this.heightTxtBx.Name = "heightTxtBx";
            this.heightTxtBx.Size = new System.Drawing.Size(100, 20);
            this.heightTxtBx.TabIndex = 3;
            this.heightTxtBx.Text = "240";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Video Height";
            // 
            // okBtn
            // 
            this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okBtn.Location = new System.Drawing.Point(140, 113);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(75, 23);
            this.okBtn.TabIndex = 4;
            this.okBtn.Text = "Ok";
            this.okBtn.UseVisualStyleBackColor = true;
            // 
            // pxLbl
            // 
            this.pxLbl.AutoSize = true;
            this.pxLbl.Location = new System.Drawing.Point(161, 34);
            this.pxLbl.Name = "pxLbl";
            this.pxLbl.Size = new System.Drawing.Size(18, 13);
            this.pxLbl.TabIndex = 5;
            this.pxLbl.Text = "px";
            // 
            // px2Lbl
            // 
            this.px2Lbl.AutoSize = true;
            this.px2Lbl.Location = new System.Drawing.Point(161, 73);
            this.px2Lbl.Name = "px2Lbl";
            this.px2Lbl.Size = new System.Drawing.Size(18, 13);
            this.px2Lbl.TabIndex = 6;
            this.px2Lbl.Text = "px";
            // 
            // VideoOptionsDialog
            // 
            this.AcceptButton = this.okBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(227, 148);
            this.ControlBox = false;
            this.Controls.Add(this.px2Lbl);
            this.Controls.Add(this.pxLbl);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.heightTxtBx);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.widthTxtBx);
            this.Controls.Add(this.widthLbl);
            this.Name = "VideoOptionsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Choose height and width of video";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion

        private System.ComponentModel.IContainer components = null;
public VideoOptionsDialog()
{
			InitializeComponent();
		}

        /// <summary>
      /// Gets the chosen width of video, defaults to 320.
      /// </summary>
     public int ChosenWidth
     {
         get
         {
             // Int32.Parse throws FormatException for empty or non-numeric text and
             // OverflowException outside the Int32 range. The box holds whatever the user typed.
             return Int32.Parse(this.widthTxtBx.Text);
         }
     }


     /// <summary>
     /// Gets the chosen height of video, defaults to 240.
     /// </summary>
     public int ChosenHeight
     {
         get
         {
             // Same parsing rules as ChosenWidth.
             return Int32.Parse(this.heightTxtBx.Text);
         }
     }


   

  
   
	}
}
