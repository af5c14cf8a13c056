using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZenneNexPCommon.Application.Context;
using Path = System.IO.Path;

namespace GalveZa.Tests
{
    /// <summary>One test per job of the program, through the real GalveZaForm.</summary>
    public class JobTests
    {
        [Fact]
        public void FileLoadOpensTheScenarioAtItsFirstLocation()
        {
            string file = Program.ScenarioFile();
            using (Program program = new Program())
            {
                // The file picker is answered one call below it: it is closed, and the name it returns is preset.
                program.Get<OpenFileDialog>("openFileDialog").FileName = file;
                program.Get<MenuItem>("loadScenMenuItem").PerformClick();

                ScenarioTracker tracker = program.App.ScenarioTracker;
                Assert.Equal("Campus tour", tracker.CurrentScenario.Name);
                Assert.Equal("Gate", tracker.CurrentLocation.Name);
                Assert.EndsWith("Campus tour (campus.scenario)", program.Form.Text);
                Assert.Equal("&1 " + file, program.Get<MenuItem>("recentFilesMnuItm").MenuItems[0].Text);
            }
        }
    }
}
