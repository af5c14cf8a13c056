using System;
using System.Drawing;
using System.Windows.Forms;

namespace MediaLibrary
{
    /// <summary>
    /// Asks whether an existing file in the category should be replaced by the one being imported.
    /// Closing the form without choosing answers Cancel.
    /// </summary>
    public class FileReplaceFrm : Form
    {
        private FileReplaceResult optionSelectedField = FileReplaceResult.Cancel;

        /// <summary>
        /// The answer the user chose
        /// </summary>
        public FileReplaceResult OptionSelected
        {
            get { return this.optionSelectedField; }
        }

        /// <summary>
        /// The constructor for the File Replace Form instance
        /// </summary>
        /// <param name="fileName">The name of the file that already exists</param>
        public FileReplaceFrm(string fileName)
        {
            Label messageLbl = new Label();
            messageLbl.Location = new Point(12, 12);
            messageLbl.Size = new Size(426, 40);
            messageLbl.Text = string.Format("The file '{0}' already exists in this category.{1}Would you like to replace it?", fileName, Environment.NewLine);
            this.Controls.Add(messageLbl);
            this.AddButton("Yes", FileReplaceResult.Yes);
            this.AddButton("Yes to All", FileReplaceResult.YesToAll);
            this.AddButton("No", FileReplaceResult.No);
            this.AddButton("No to All", FileReplaceResult.NoToAll);
            this.CancelButton = this.AddButton("Cancel", FileReplaceResult.Cancel);
            this.AcceptButton = (IButtonControl)this.Controls[1];
            this.ClientSize = new Size(450, 95);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Replace File";
        }

        private Button AddButton(string text, FileReplaceResult result)
        {
            Button button = new Button();
            button.Location = new Point(12 + (this.Controls.Count - 1) * 86, 60);
            button.Size = new Size(80, 23);
            button.Text = text;
            button.Click += delegate
            {
                this.optionSelectedField = result;
                this.Close();
            };
            this.Controls.Add(button);
            return button;
        }
    }
}
