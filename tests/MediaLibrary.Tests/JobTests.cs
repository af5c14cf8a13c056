using System.IO;
using System.Linq;
using Xunit;

namespace MediaLibrary.Tests
{
    /// <summary>One test per media library job (J1-J19), through the real MediaCentre on a temporary library.</summary>
    public class JobTests
    {
        [Fact]
        public void J14_SearchFindsAnImportedItemByName()
        {
            using (Library lib = new Library().Create())
            {
                lib.Get<System.Windows.Forms.ToolStripMenuItem>("categoryAddTSMI").PerformClick();
                lib.Call("ImportItems", new object[] { new[] { "sunset.png", "waves.wav" }.Select(n => Path.Combine(lib.Outside("in", n), n)).ToArray() });
                lib.Get<System.Windows.Forms.ToolStripButton>("itemsSearchTSB").PerformClick();
                lib.Get<System.Windows.Forms.TextBox>("searchTB").Text = "SUN";
                lib.Get<System.Windows.Forms.Button>("searchBtn").PerformClick();
                Assert.Equal(new[] { "sunset.png" }, lib.Found.Items.Cast<System.Windows.Forms.ListViewItem>().Select(i => i.Text));
                Assert.Equal("1 Item found", lib.Status);
            }
        }
    }
}
