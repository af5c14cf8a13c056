namespace MediaLibrary
{
    partial class MediaSetupForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.progressLbl = new System.Windows.Forms.Label();
            this.progressPB = new System.Windows.Forms.ProgressBar();
            this.setupMsgLbl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressLbl
            // 
            this.progressLbl.AutoSize = true;
            this.progressLbl.BackColor = System.Drawing.Color.Transparent;
            this.progressLbl.Location = new System.Drawing.Point(12, 104);
            this.progressLbl.Name = "progressLbl";
            this.progressLbl.Size = new System.Drawing.Size(70, 13);
            this.progressLbl.TabIndex = 4;
            this.progressLbl.Text = "Please wait...";
            this.progressLbl.UseWaitCursor = true;
            // 
            // progressPB
            // 
            this.progressPB.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.progressPB.Location = new System.Drawing.Point(12, 65);
            this.progressPB.Name = "progressPB";
            this.progressPB.Size = new System.Drawing.Size(576, 23);
            this.progressPB.TabIndex = 3;
            this.progressPB.UseWaitCursor = true;
            // 
            // setupMsgLbl
            // 
            this.setupMsgLbl.BackColor = System.Drawing.Color.Transparent;
            this.setupMsgLbl.Location = new System.Drawing.Point(12, 33);
            this.setupMsgLbl.Name = "setupMsgLbl";
            this.setupMsgLbl.Size = new System.Drawing.Size(512, 16);
            this.setupMsgLbl.TabIndex = 5;
            this.setupMsgLbl.Text = "Please wait while the Media Library is prepared for its first use...";
            this.setupMsgLbl.UseWaitCursor = true;
            // 
            // MediaSetupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::MediaLibrary.Properties.Resources.MediaSetupBG;
            this.ClientSize = new System.Drawing.Size(600, 150);
            this.Controls.Add(this.setupMsgLbl);
            this.Controls.Add(this.progressLbl);
            this.Controls.Add(this.progressPB);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MediaSetupForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Setting up Media Library";
            this.UseWaitCursor = true;
            this.Shown += new System.EventHandler(this.MediaSetupForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label progressLbl;
        private System.Windows.Forms.ProgressBar progressPB;
        private System.Windows.Forms.Label setupMsgLbl;
    }
}
