/*
 * Drives a real MediaCentre through its private menu, tree, list and drag handlers, each test on a
 * freshly created Library helper that is disposed at the end. Handlers are called by name through
 * Call with hand-built event arguments, and results are read back from the tree nodes, the
 * category model and the files under the library's root folder. Answers to message-box questions
 * are queued in Answers before the call that asks them, and the count of Dialogs shows whether a
 * call opened any window.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MediaLibrary.Tests
{
    /// <summary>The wiring faults that stopped media library jobs, each through the real MediaCentre.</summary>
    public class FaultTests
    {
        [Fact]
        public void RootCategoryCannotBeRenamedOrDeletedFromTheMenu()
        {
            // BeginEdit on the root node must not start a label edit, and opening the category
            // menu on a new library must disable rename and delete.
            using (Library lib = new Library().Create())
            {
                lib.Tree.Nodes[0].BeginEdit();
                Assert.False(lib.Tree.Nodes[0].IsEditing);
                lib.Call("categoriesMMI_DropDownOpening", null, System.EventArgs.Empty);
                Assert.False(lib.Get<ToolStripMenuItem>("categoryRenameTSMI").Enabled);
                Assert.False(lib.Get<ToolStripMenuItem>("categoryDeleteTSMI").Enabled);
            }
        }

        [Fact]
        public void PreviewAndEditKeywordsAreEnabledAgainOnceAnItemIsSelected()
        {
            using (Library lib = new Library().Create())
            {
                lib.Import("a.png");
                // The item menu is opened once with nothing selected and again after a selection;
                // only the second opening is checked, and it must enable preview and keyword
                // editing.
                lib.Call("mediaItemsMMI_DropDownOpening", null, System.EventArgs.Empty);
                lib.SelectItem("a.png");
                lib.Call("mediaItemsMMI_DropDownOpening", null, System.EventArgs.Empty);
                Assert.True(lib.Get<ToolStripMenuItem>("itemPreviewTSMI").Enabled);
                Assert.True(lib.Get<ToolStripMenuItem>("itemEditKeywordsTSMI").Enabled);
            }
        }

        [Fact]
        public void ItemsCanBeRenamedFromTheSearchResults()
        {
            using (Library lib = new Library().Create())
            {
                lib.Import("a.png");
                // Search mode is entered and a search for "a" is run, and the item is selected in
                // the results before renaming is allowed.
                lib.Get<ToolStripButton>("itemsSearchTSB").PerformClick();
                lib.Get<TextBox>("searchTB").Text = "a";
                lib.Get<Button>("searchBtn").PerformClick();
                lib.SelectItem("a.png");
                lib.Call("AllowRenamingOfMediaItem");
                // Renaming must be switched on for the search results list, and the label-edit
                // handler is then called on that list for row 0.
                Assert.True(lib.Found.LabelEdit);
                lib.Call("mediaItemsLV_AfterLabelEdit", lib.Found, new LabelEditEventArgs(0, "b.png"));
                // The renamed file must sit in the root folder under its new name.
                Assert.True(File.Exists(Path.Combine(lib.RootFolder, "b.png")));
            }
        }

        [Fact]
        public void RenamedCategoryKeepsWorkingForSiblingsAndSubCategories()
        {
            using (Library lib = new Library().Create())
            {
                // Trips gets a sub-category Beach, and Trips is renamed to Travel after returning
                // to the root.
                lib.AddCategory("Trips");
                lib.Select("Trips");
                lib.AddCategory("Beach");
                lib.Select("Media Library");
                lib.Rename(lib.Node("Trips"), "Travel");
                // A new sibling renamed to travel, which differs from Travel only in letter case,
                // must be refused through CancelEdit.
                Assert.True(lib.Rename(lib.AddCategory("Other"), "travel").CancelEdit);
                lib.Select("Beach");
                lib.Import("a.png");
                // Importing into Beach after the rename must land in the renamed Travel folder.
                Assert.True(File.Exists(Path.Combine(lib.RootFolder, "Travel", "Beach", "a.png")));
            }
        }

        [Fact]
        public void ImportingIntoAnExistingCategoryShowsTheMergedItems()
        {
            using (Library lib = new Library().Create())
            {
                // Holiday is imported with a.png, then a second Holiday carrying c.png is imported
                // into the same name.
                lib.Call("DoImportCategory", lib.Outside("Holiday", "a.png"), false);
                // No is queued before the overwrite question is asked, and the call must report
                // that no overwrite is wanted.
                lib.Answers.Enqueue("No");
                Assert.False((bool)lib.Call("WantToOverwriteCategoryIfExists", Path.Combine(lib.Root, "Holiday")));
                lib.Call("DoImportCategory", lib.Outside("Holiday", "c.png"), false);
                // Both items must show under the one Holiday node, and the root must still have a
                // single child.
                Assert.Equal(new[] { "a.png", "c.png" }, lib.Node("Holiday").Category.MediaItems.Select(i => i.Name).OrderBy(n => n));
                Assert.Single(lib.Tree.Nodes[0].Nodes);
            }
        }

        [Fact]
        public void DroppingACategoryOntoASameNamedOneShowsTheMergedSubCategories()
        {
            using (Library lib = new Library().Create())
            {
                lib.AddCategory("Trips");
                lib.Select("Trips");
                lib.AddCategory("Beach");
                lib.Select("Media Library");
                // A Beach category with a Sub folder is imported at the root, then dropped onto
                // Trips, which already holds a Beach; Yes is queued for the question the drop
                // asks.
                lib.Call("DoImportCategory", lib.Outside("Beach", "Sub/a.png"), true);
                lib.Answers.Enqueue("Yes");
                lib.Call("DropCategory", lib.Tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Beach"), lib.Node("Trips"));
                // The Beach node found by name must show the merged Sub as its only child.
                Assert.Equal("Sub", lib.Node("Beach").Nodes.Cast<TreeNode>().Single().Text);
            }
        }

        [Fact]
        public void ACategoryNameWithASeparatorIsRefusedAndTheFolderStays()
        {
            using (Library lib = new Library().Create())
            {
                lib.AddCategory("Trips");
                // A name holding a parent-folder path is refused, and the folder stays in the root
                // folder instead of moving up to the library path.
                Assert.True(lib.Rename(lib.Node("Trips"), "../Trips").CancelEdit);
                Assert.True(Directory.Exists(Path.Combine(lib.RootFolder, "Trips")));
                Assert.False(Directory.Exists(Path.Combine(lib.LibPath, "Trips")));
            }
        }

        [Fact]
        public void DropsBelowTheNodesOntoTheOwnParentOrIntoASubCategoryMoveNothing()
        {
            using (Library lib = new Library().Create())
            {
                lib.AddCategory("Trips");
                lib.Select("Trips");
                lib.AddCategory("Beach");
                lib.Import("a.png");
                // The drop point is 5 pixels above the tree's bottom edge, below every node, in
                // screen coordinates as DragEventArgs expects.
                System.Drawing.Point below = lib.Tree.PointToScreen(new System.Drawing.Point(5, lib.Tree.Height - 5));
                // Both a category-node payload and a plain string payload are dropped at that
                // point.
                foreach (DataObject data in new[] { new DataObject("MediaLibrary.Model.CategoryTreeNode", lib.Node("Trips")), new DataObject("") })
                    lib.Call("categoriesTV_DragDrop", lib.Tree, new DragEventArgs(data, 0, below.X, below.Y, DragDropEffects.Move, DragDropEffects.Move));
                lib.Answers.Enqueue("Yes");
                // Trips is then dropped on its own parent and on its own sub-category Beach, with
                // Yes queued for any question these drops ask.
                lib.Call("DropCategory", lib.Node("Trips"), lib.Node("Media Library"));
                lib.Call("DropCategory", lib.Node("Trips"), lib.Node("Beach"));
                // Ordinal order puts Beach before a.png, and the .thumbs folder is ignored.
                Assert.Equal(new[] { "Beach", "a.png" }, Directory.GetFileSystemEntries(Path.Combine(lib.RootFolder, "Trips")).Select(Path.GetFileName).Where(n => n != ".thumbs").OrderBy(n => n, System.StringComparer.Ordinal));
                // Beach must hold no folder except .thumbs, so Trips was not moved into it.
                Assert.DoesNotContain(Directory.GetDirectories(Path.Combine(lib.RootFolder, "Trips", "Beach")), d => !d.EndsWith(".thumbs"));
                Assert.Equal("Media Library", lib.Node("Trips").Parent.Text);
            }
        }

        [Fact]
        public void EnterAndF2WithNoItemSelectedDoNothing()
        {
            using (Library lib = new Library().Create())
            {
                lib.Import("a.png");
                // The dialog count taken before the keys must be unchanged after Return and F2
                // with no item selected.
                int dialogs = lib.Dialogs.Count;
                lib.Call("mediaItemsLV_KeyDown", lib.Items, new KeyEventArgs(Keys.Return));
                lib.Call("mediaItemsLV_KeyDown", lib.Items, new KeyEventArgs(Keys.F2));
                Assert.Equal(dialogs, lib.Dialogs.Count);
            }
        }
    }
}
