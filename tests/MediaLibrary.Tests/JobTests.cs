/*
 * End-to-end checks, one per media library job, each driving MediaCentre through the Library
 * helper and asserting on three sides at once: files under the library folder, the XML library
 * records, and the visible tree, lists and status text. Most tests start from Create(), then add
 * categories and import sample files by name; Reopen loads the library again to prove that the
 * state persisted. Dialogs are answered ahead of time through lib.Answers, either with a button
 * text or with an Action<Form> that drives the form it is shown. lib.Messages and lib.Dialogs
 * record what was shown, and assertions use them to count prompts and errors.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace MediaLibrary.Tests
{
    /// <summary>One test per media library job (J1-J19), through the real MediaCentre on a temporary library.</summary>
    public class JobTests
    {
        /// <summary>
        /// Returns each row's text in display order, so assertions check both which rows are
        /// present and how they are sorted.
        /// </summary>
        static string[] Rows(ListView list)
        {
            return list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        [Fact]
        public void FirstRunSetupCopiesTheInstalledLibrary()
        {
            // No Create call here: the setup form is tested on its own.
            using (Library lib = new Library(false))
            {
                // Builds a small library outside the test root, including a nested sub/b.wav, and
                // records it in the registry as the installed library.
                string installed = lib.Outside("installed", "a.png", "sub/b.wav");
                Registry.CurrentUser.CreateSubKey(Library.Key).SetValue("Media Library Path", installed);
                string chosen = Path.Combine(lib.Root, "chosen");
                // An OK result must mean the copy finished: the nested file exists under the
                // chosen path, the path setting points there, and the initialized flag is 1.
                using (MediaSetupForm setup = new MediaSetupForm { NewFilePath = chosen })
                    Assert.Equal(DialogResult.OK, setup.ShowDialog());
                Assert.True(File.Exists(Path.Combine(chosen, "sub", "b.wav")));
                Assert.Equal(chosen, Library.Reg("Media Library Path"));
                Assert.Equal(1, Library.Reg("Library Initialized"));
            }
        }

        [Fact]
        public void MissingLibraryFileStartsEmptyAndLoadsAgain()
        {
            using (Library lib = new Library().Create())
            {
                // A freshly created library has no library file yet, so opening it reports exactly
                // one load failure but still creates the root folder.
                Assert.StartsWith("Could not load the Media Library", lib.Messages.Single());
                Assert.True(Directory.Exists(lib.RootFolder));
                // After reopening, the message count is still one, so the second load succeeds
                // without a new error.
                lib.Reopen();
                Assert.Single(lib.Messages);
                Assert.Equal("Media Library", lib.Tree.SelectedNode.Text);
                Assert.Equal("0 Items", lib.Status);
            }
        }

        [Fact]
        public void BrowsingACategoryListsItsItems()
        {
            using (Library lib = new Library().Create())
            {
                lib.AddCategory("Trips");
                lib.Select("Trips");
                lib.Import("a.png", "b.wav");
                lib.Reopen();
                lib.Select("Trips");
                ListViewItem png = lib.Items.Items["a.png"], wav = lib.Items.Items["b.wav"];
                // The first four columns are name, size, type and dimension; for this 40 by 30
                // image they read "a.png", "1 KB", "png" and "40 x 30".
                Assert.Equal(new[] { "a.png", "1 KB", "png", "40 x 30" }, png.SubItems.Cast<ListViewItem.ListViewSubItem>().Take(4).Select(s => s.Text));
                // For audio, the dimension column holds a duration instead of a pixel size.
                Assert.Equal("00:00:01", wav.SubItems[3].Text);
                // Each file type gets its own valid icon index.
                Assert.True(png.ImageIndex >= 0 && wav.ImageIndex >= 0 && png.ImageIndex != wav.ImageIndex);
                Assert.Equal("2 Items", lib.Status);
            }
        }

        [Fact]
        public void AddCategoryCreatesFolderAndRecord()
        {
            using (Library lib = new Library().Create())
            {
                // The menu item adds "New Category" under the root, with its .thumbs folder and an
                // XML record whose parent is the root record.
                lib.Get<ToolStripMenuItem>("categoryAddTSMI").PerformClick();
                Assert.True(Directory.Exists(Path.Combine(lib.RootFolder, "New Category", ".thumbs")));
                Assert.Equal("Media Library", lib.XmlCategory("New Category").ParentNode.Attributes["name"].Value);
                Assert.Equal("New Category", lib.Tree.Nodes[0].Nodes[0].Text);
            }
        }

        [Fact]
        public void RenameCategoryMovesFolderAndRecord()
        {
            using (Library lib = new Library().Create())
            {
                lib.AddCategory("Trips");
                Assert.True(Directory.Exists(Path.Combine(lib.RootFolder, "Trips")));
                // AddCategory ends with the category named Trips and no "New Category" folder left
                // behind.
                Assert.False(Directory.Exists(Path.Combine(lib.RootFolder, "New Category")));
                Assert.NotNull(lib.XmlCategory("Trips"));
                // The thumbnail folder's name is refused as a category name, so the edit is
                // cancelled.
                Assert.True(lib.Rename(lib.Node("Trips"), ".thumbs").CancelEdit);
            }
        }

        [Fact]
        public void DeleteCategoryRemovesFolderAndRecord()
        {
            using (Library lib = new Library().Create())
            {
                // r.png sits at the root so that, after Trips is deleted, the parent's list holds
                // something to select.
                lib.Import("r.png");
                lib.AddCategory("Trips");
                lib.Select("Trips");
                lib.Import("a.png");
                // The Yes answer confirms the delete prompt.
                lib.Answers.Enqueue("Yes");
                lib.Get<ToolStripMenuItem>("categoryDeleteMI").PerformClick();
                Assert.False(Directory.Exists(Path.Combine(lib.RootFolder, "Trips")));
                Assert.Null(lib.XmlCategory("Trips"));
                Assert.Empty(lib.Tree.Nodes[0].Nodes);
                // The parent is selected and listed, so the host reads a selection from it.
                Assert.Same(lib.Node("Media Library"), lib.Tree.SelectedNode);
                Assert.Equal(new[] { "r.png" }, Rows(lib.Items));
                lib.SelectItem("r.png");
                // SelectedFileNames returns full paths under the library folder.
                Assert.Equal(new[] { Path.Combine(lib.RootFolder, "r.png") }, lib.Centre.SelectedFileNames);
            }
        }

        [Fact]
        public void ImportFolderWithSubfolders()
        {
            using (Library lib = new Library().Create())
            {
                // Beach/b.png is a subfolder file; passing true imports subfolders as
                // sub-categories.
                string dir = lib.Outside("Holiday", "a.png", "c.wav", "Beach/b.png");
                lib.Call("DoImportCategory", dir, true);
                // Thumbnails are written into each category's own .thumbs folder, here for
                // Holiday/Beach.
                Assert.True(File.Exists(Path.Combine(lib.RootFolder, "Holiday", "Beach", ".thumbs", "b.png.128")));
                // The item record sits under Beach's record, which in turn sits under Holiday's
                // record.
                Assert.Equal("Holiday", lib.XmlItem("b.png").ParentNode.ParentNode.Attributes["name"].Value);
                // Holiday lists only its direct files; b.png belongs to Beach alone.
                Assert.Equal(new[] { "a.png", "c.wav" }, lib.Node("Holiday").Category.MediaItems.Select(i => i.Name).OrderBy(n => n));
                Assert.Single(lib.Node("Beach").Category.MediaItems);
            }
        }

        [Fact]
        public void AddFilesCopiesThemWithThumbnailsSizeAndDimensions()
        {
            using (Library lib = new Library().Create())
            {
                lib.Import("a.png", "b.wav");
                Assert.True(File.Exists(Path.Combine(lib.RootFolder, "b.wav")));
                // Each imported file gets two thumbnails, with the suffixes .128 and .16.
                Assert.True(File.Exists(Path.Combine(lib.RootFolder, ".thumbs", "a.png.128")));
                Assert.True(File.Exists(Path.Combine(lib.RootFolder, ".thumbs", "a.png.16")));
                Assert.Equal("40 x 30", lib.XmlItem("a.png").GetAttribute("dimension"));
                Assert.Equal("00:00:01", lib.XmlItem("b.wav").GetAttribute("dimension"));
                // Size is stored as rounded text, so this WAV reads "7 KB".
                Assert.Equal("7 KB", lib.XmlItem("b.wav").GetAttribute("size"));
                Assert.Equal(new[] { "a.png", "b.wav" }, Rows(lib.Items));
            }
        }

        [Fact]
        public void ReplacingAnExistingFileFollowsTheAnswer()
        {
            using (Library lib = new Library().Create())
            {
                // The first import raises no prompt. The second asks once per file: No keeps a.png
                // and Yes replaces b.wav (2 prompts). Yes to All answers the first prompt of the
                // third import and covers the rest (1 prompt). Cancel stops the fourth import at
                // its first prompt (1 prompt). That makes 4 in total.
                lib.Import("a.png", "b.wav");
                lib.Answers.Enqueue("No");
                lib.Answers.Enqueue("Yes");
                lib.Import("a.png", "b.wav");
                lib.Answers.Enqueue("Yes to All");
                lib.Import("a.png", "b.wav");
                lib.Answers.Enqueue("Cancel");
                lib.Import("a.png", "b.wav");
                // The failure message joins the recorded dialogs and messages to show what was
                // actually prompted.
                Assert.True(4 == lib.Dialogs.Count(d => d == "FileReplaceFrm"), string.Join("|", lib.Dialogs) + string.Join("|", lib.Messages));
                // Replacing files must not add records or rows, so both counts stay at 2.
                Assert.Equal(2, lib.Xml.SelectNodes("//item").Count);
                Assert.Equal(2, lib.Items.Items.Count);
            }
        }

        [Fact]
        public void RenameItemMovesFileThumbnailsAndRecord()
        {
            using (Library lib = new Library().Create())
            {
                lib.Import("a.png");
                lib.SelectItem("a.png");
                // Row 0 is renamed through the after-edit handler; the file, its thumbnails and
                // its record must all move to b.png.
                lib.Call("mediaItemsLV_AfterLabelEdit", lib.Items, new LabelEditEventArgs(0, "b.png"));
                Assert.True(File.Exists(Path.Combine(lib.RootFolder, "b.png")));
                Assert.True(File.Exists(Path.Combine(lib.RootFolder, ".thumbs", "b.png.16")));
                Assert.NotNull(lib.XmlItem("b.png"));
                LabelEditEventArgs e = new LabelEditEventArgs(0, "b.jpg");
                lib.Call("mediaItemsLV_AfterLabelEdit", lib.Items, e);
                // Changing the extension is refused, so the edit is cancelled.
                Assert.True(e.CancelEdit);
            }
        }

        [Fact]
        public void DeleteItemRemovesFileThumbnailsAndRecord()
        {
            using (Library lib = new Library().Create())
            {
                lib.Import("a.png", "b.wav");
                lib.SelectItem("a.png");
                lib.Answers.Enqueue("Yes");
                lib.Get<ToolStripMenuItem>("itemDeleteTSMI").PerformClick();
                Assert.False(File.Exists(Path.Combine(lib.RootFolder, "a.png")));
                Assert.False(File.Exists(Path.Combine(lib.RootFolder, ".thumbs", "a.png.128")));
                Assert.Null(lib.XmlItem("a.png"));
                Assert.Equal(new[] { "b.wav" }, Rows(lib.Items));
            }
        }

        [Fact]
        public void PreviewShowsTheItemAndPlays()
        {
            using (Library lib = new Library().Create())
            {
                lib.Import("a.png", "b.wav", "c.avi");
                lib.SelectItem("c.avi");
                List<string> seen = new List<string>();
                // The action runs against the preview form once it is shown, recording what the
                // form displays at each step.
                lib.Answers.Enqueue((System.Action<Form>)(form =>
                {
                    // c.avi opens first, with a 64 by 48 play panel and a two-second duration.
                    seen.Add(Library.Get<Panel>(form, "itemPlayPnl").Size + " " + Library.Get<Label>(form, "resolutionLbl").Text);
                    Library.Get<Button>(form, "itemPlayPlayBtn").PerformClick();
                    seen.Add(Library.Get<Timer>(form, "videoTimer").Enabled.ToString());
                    Library.Get<Button>(form, "itemPlayStopBtn").PerformClick();
                    // Previous steps back through the list order: from c.avi to b.wav, then to
                    // a.png.
                    Library.Get<Button>(form, "previousItemBtn").PerformClick();
                    seen.Add(Library.Get<TextBox>(form, "nameTB").Text + " " + Library.Get<Label>(form, "resolutionLbl").Text);
                    Library.Get<Button>(form, "previousItemBtn").PerformClick();
                    seen.Add(Library.Get<TextBox>(form, "nameTB").Text + " " + Library.Get<Label>(form, "resolutionLbl").Text);
                    form.Close();
                }));
                lib.Get<ToolStripMenuItem>("itemPreviewTSMI").PerformClick();
                Assert.Equal(new[] { "{Width=64, Height=48} 00:00:02", "True", "b.wav 00:00:01", "a.png 40 x 30" }, seen);
                // Only the load message from Create is present, so the preview raised no errors.
                Assert.Single(lib.Messages);
            }
        }

        [Fact]
        public void EditKeywordsSavesThem()
        {
            using (Library lib = new Library().Create())
            {
                lib.Import("a.png");
                lib.SelectItem("a.png");
                lib.Answers.Enqueue((System.Action<Form>)(form =>
                {
                    // Comma-separated text becomes separate keywords; they are stored joined by
                    // commas without spaces.
                    Library.Get<TextBox>(form, "keywordTB").Text = "sea, sun";
                    Library.Get<Button>(form, "keywordAddBtn").PerformClick();
                    Library.Get<Button>(form, "okBtn").PerformClick();
                }));
                lib.Get<ToolStripMenuItem>("itemEditKeywordsTSMI").PerformClick();
                Assert.Equal("sea,sun", lib.XmlItem("a.png").GetAttribute("keywords"));
            }
        }

        [Fact]
        public void SearchByNameAndByFileType()
        {
            using (Library lib = new Library().Create())
            {
                lib.AddCategory("Trips");
                lib.Select("Trips");
                lib.Import("sunset.png", "waves.wav");
                lib.Reopen();
                lib.Get<ToolStripButton>("itemsSearchTSB").PerformClick();
                // Upper-case "SUN" still finds sunset.png, so name search ignores case.
                lib.Get<TextBox>("searchTB").Text = "SUN";
                lib.Get<Button>("searchBtn").PerformClick();
                Assert.Equal(new[] { "sunset.png" }, Rows(lib.Found));
                // Column 4 of a search result names the category holding the item.
                Assert.Equal("Trips", lib.Found.Items[0].SubItems[4].Text);
                Assert.Equal("1 Item found", lib.Status);
                // With the name text cleared, the file type filter alone selects the WAV.
                lib.Get<TextBox>("searchTB").Text = "";
                lib.Get<ComboBox>("searchFileTypesCB").SelectedItem = "wav";
                lib.Get<Button>("searchBtn").PerformClick();
                Assert.Equal(new[] { "waves.wav" }, Rows(lib.Found));
            }
        }

        [Fact]
        public void ViewTypeIsRemembered()
        {
            using (Library lib = new Library().Create())
            {
                lib.Get<ToolStripButton>("itemsLargeIconsTSB").PerformClick();
                // SaveLastUsedViewType writes "Icons" to the registry, and Reopen restores the
                // large icon view from it.
                lib.Centre.SaveLastUsedViewType();
                Assert.Equal("Icons", Library.Reg("View Type"));
                lib.Reopen();
                Assert.Equal(View.LargeIcon, lib.Items.View);
            }
        }

        [Fact]
        public void ColumnClickSortsBySize()
        {
            using (Library lib = new Library().Create())
            {
                lib.Import("b.wav", "c.png");
                lib.Call("mediaItemsLV_ColumnClick", lib.Items, new ColumnClickEventArgs(1));
                Assert.Equal(new[] { "c.png", "b.wav" }, Rows(lib.Items));
                // A second click on the same column reverses the order the first click gave.
                lib.Call("mediaItemsLV_ColumnClick", lib.Items, new ColumnClickEventArgs(1));
                Assert.Equal(new[] { "b.wav", "c.png" }, Rows(lib.Items));
            }
        }

        [Fact]
        public void DraggingItemsMovesThemWithTheirKeywords()
        {
            using (Library lib = new Library().Create())
            {
                lib.AddCategory("Trips");
                lib.Import("a.png");
                Model.MediaItem item = lib.Node("Media Library").Category.MediaItems.Single();
                // Keywords are set before the move so the test can check that they travel with the
                // item.
                lib.Centre.UpdateMediaItemKeywords(item, new List<string> { "sea" });
                // As mediaItemsLV_ItemDrag records them before its DoDragDrop (no mouse here).
                lib.Get<List<string>>("DraggedItemIds").Add(item.Id);
                // Sets the private drag source category that the drop handler reads to know where
                // the items come from.
                typeof(MediaCentre).GetField("dragSourceCategory", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(lib.Centre, lib.Node("Media Library").Category);
                lib.Call("DropItemsIntoCategory", lib.Node("Trips"));
                Assert.True(File.Exists(Path.Combine(lib.RootFolder, "Trips", "a.png")));
                Assert.False(File.Exists(Path.Combine(lib.RootFolder, "a.png")));
                Assert.Equal("sea", lib.XmlItem("a.png").GetAttribute("keywords"));
                Assert.Equal("Trips", lib.XmlItem("a.png").ParentNode.Attributes["name"].Value);
                // The moved item must still appear in the item list after the drop.
                Assert.Equal(new[] { "a.png" }, Rows(lib.Items));
            }
        }

        [Fact]
        public void DraggingACategoryMovesItUnderAnother()
        {
            using (Library lib = new Library().Create())
            {
                lib.AddCategory("Trips");
                // Both categories are added at the root, which is still selected.
                lib.AddCategory("Beach");
                lib.Select("Beach");
                lib.Import("a.png");
                // A file the library does not list moves with its folder too.
                File.WriteAllText(Path.Combine(lib.RootFolder, "Beach", "notes.txt"), "tide times");
                // The whole folder moves under Trips, and the XML record and tree node are
                // re-parented to match.
                lib.Call("DropCategory", lib.Node("Beach"), lib.Node("Trips"));
                Assert.True(File.Exists(Path.Combine(lib.RootFolder, "Trips", "Beach", "a.png")));
                Assert.Equal("tide times", File.ReadAllText(Path.Combine(lib.RootFolder, "Trips", "Beach", "notes.txt")));
                Assert.False(Directory.Exists(Path.Combine(lib.RootFolder, "Beach")));
                Assert.Equal("Trips", lib.XmlCategory("Beach").ParentNode.Attributes["name"].Value);
                Assert.Equal("Trips", lib.Node("Beach").Parent.Text);
            }
        }

        [Fact]
        public void HostApiGivesSelectedFilesAndReportsAMissingLibrary()
        {
            using (Library lib = new Library().Create())
            {
                lib.Import("a.png", "b.wav");
                // Turning MultiSelect off on the control also turns it off on the search results
                // list.
                lib.Centre.MultiSelect = false;
                lib.SelectItem("b.wav");
                Assert.Equal(new[] { Path.Combine(lib.RootFolder, "b.wav") }, lib.Centre.SelectedFileNames);
                Assert.False(lib.Found.MultiSelect);
            }
            // A library without Create is never set up, so showing a MediaCentre in a new host
            // form must raise MediaLibraryNotFoundEvent, disable the control and return no
            // selected files.
            using (Library lib = new Library(false))
            {
                bool notFound = false;
                lib.Host = new Form();
                lib.Centre = new MediaCentre();
                lib.Centre.MediaLibraryNotFoundEvent += delegate { notFound = true; };
                lib.Host.Controls.Add(lib.Centre);
                lib.Host.Show();
                Assert.True(notFound);
                Assert.False(lib.Centre.Enabled);
                Assert.Empty(lib.Centre.SelectedFileNames);
            }
        }
    }
}
