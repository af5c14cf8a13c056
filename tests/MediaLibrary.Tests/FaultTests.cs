/*
 * Regression checks for faults that once stopped media library jobs, each driving MediaCentre
 * through the Library helper on a fresh library. Private handlers are invoked by their string
 * names through lib.Call and private controls are fetched by name through lib.Get, so renaming
 * those members breaks these tests only when they run. Confirmation dialogs take their answers
 * from lib.Answers, which must be filled before the call that raises the dialog.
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
            using (Library lib = new Library().Create())
            {
                // The root node must refuse a label edit, and the menu must then disable renaming
                // and deleting it.
                lib.Tree.Nodes[0].BeginEdit();
                Assert.False(lib.Tree.Nodes[0].IsEditing);
                // Calling the drop-down handler directly recomputes the menu's enabled states
                // without opening the menu.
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
                // The first opening happens with nothing selected; the second, after a selection,
                // must turn preview and keyword editing back on.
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
                lib.Get<ToolStripButton>("itemsSearchTSB").PerformClick();
                lib.Get<TextBox>("searchTB").Text = "a";
                lib.Get<Button>("searchBtn").PerformClick();
                lib.SelectItem("a.png");
                // Renaming has to work on the search results list, so label editing must be
                // switched on for lib.Found, which is also passed as the handler's sender.
                lib.Call("AllowRenamingOfMediaItem");
                Assert.True(lib.Found.LabelEdit);
                lib.Call("mediaItemsLV_AfterLabelEdit", lib.Found, new LabelEditEventArgs(0, "b.png"));
                Assert.True(File.Exists(Path.Combine(lib.RootFolder, "b.png")));
            }
        }

        [Fact]
        public void RenamedCategoryKeepsWorkingForSiblingsAndSubCategories()
        {
            using (Library lib = new Library().Create())
            {
                lib.AddCategory("Trips");
                lib.Select("Trips");
                lib.AddCategory("Beach");
                lib.Select("Media Library");
                // Trips is renamed to Travel while Beach is its sub-category and the root is
                // selected.
                lib.Rename(lib.Node("Trips"), "Travel");
                // A sibling may not take "travel", so the duplicate check runs against the new
                // name and ignores case.
                Assert.True(lib.Rename(lib.AddCategory("Other"), "travel").CancelEdit);
                lib.Select("Beach");
                lib.Import("a.png");
                // Beach's folder path must follow its renamed parent, so the import lands in
                // Travel/Beach.
                Assert.True(File.Exists(Path.Combine(lib.RootFolder, "Travel", "Beach", "a.png")));
            }
        }

        [Fact]
        public void ImportingIntoAnExistingCategoryShowsTheMergedItems()
        {
            using (Library lib = new Library().Create())
            {
                lib.Call("DoImportCategory", lib.Outside("Holiday", "a.png"), false);
                // Answering No means the category is not overwritten, so the second import below
                // merges into the existing Holiday.
                lib.Answers.Enqueue("No");
                Assert.False((bool)lib.Call("WantToOverwriteCategoryIfExists", Path.Combine(lib.Root, "Holiday")));
                lib.Call("DoImportCategory", lib.Outside("Holiday", "c.png"), false);
                Assert.Equal(new[] { "a.png", "c.png" }, lib.Node("Holiday").Category.MediaItems.Select(i => i.Name).OrderBy(n => n));
                // The merge must add c.png beside a.png without creating a second Holiday node.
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
                // The outside Beach, with its Sub folder, is imported at the root with subfolders
                // included, next to the Beach under Trips.
                lib.Call("DoImportCategory", lib.Outside("Beach", "Sub/a.png"), true);
                lib.Answers.Enqueue("Yes");
                // Dropping the root Beach onto Trips meets the existing Trips/Beach; the Yes
                // answer confirms the merge, and the merged node must list Sub.
                lib.Call("DropCategory", lib.Tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Beach"), lib.Node("Trips"));
                Assert.Equal("Sub", lib.Node("Beach").Nodes.Cast<TreeNode>().Single().Text);
            }
        }
    }
}
