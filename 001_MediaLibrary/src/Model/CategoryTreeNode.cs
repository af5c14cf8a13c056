/*
 * Wraps a Category in a WinForms tree node so the tree shows its name, can swap between a
 * yellow-on-red highlight and its original colours, and can open the chain of collapsed ancestors
 * above it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using MediaLibrary.Model;

namespace MediaLibrary.Model
{
    /// <summary>
    /// Inheriting from TreeNode to avoid dealing with Xml directly
    /// </summary>
    class CategoryTreeNode : TreeNode
    {
        #region Fields
        public static int SELECTED_COLOR = 1;
        public static int UNSELECTED_COLOR = 0;

        /// <summary>
        /// Captured when the node is built from a Category, so setColorTo can restore them; the
        /// parameterless constructor leaves them at their default values.
        /// </summary>
        Color origBackColor, origForeColor;

        private Category categoryField;

        #endregion

        public Category Category
        {
            get
            {
                return categoryField;
            }
            set
            {
                categoryField = value;
            }
        }

        public CategoryTreeNode()
        {
        }
         
        public CategoryTreeNode(Category cat)
        {
            this.Category = cat;
            this.Text = cat.Name;
            // The lower-cased category name becomes the key for string lookups in the parent's
            // Nodes collection.
            this.Name = cat.Name.ToLower();
            origBackColor = this.BackColor;
            origForeColor = this.ForeColor;
        }
       

        /// <summary>
        /// Any value other than SELECTED_COLOR restores the original colours.
        /// </summary>
        public void setColorTo(int color)
        {
            if (color == SELECTED_COLOR)
            {
                this.BackColor = Color.Yellow;
                this.ForeColor = Color.Red;
            }
            else
            {
                this.BackColor = origBackColor;
                this.ForeColor = origForeColor;
            }
        }        

        /// <summary>
        /// Recurses upward only while the parent is collapsed, then expands this node. Each parent
        /// is cast to CategoryTreeNode, so every ancestor must be one.
        /// </summary>
        public void ExpandInTree()
        {
            if (this.Parent != null && !this.Parent.IsExpanded)
            {
                ((CategoryTreeNode)this.Parent).ExpandInTree();
            }
            this.Expand();                               
        }
    }
}
