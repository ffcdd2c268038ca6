/*
 * Checks library add-in startup: its module exists only after loading, the console shows the
 * Library button, a Ctrl+N New Library Item entry and the Library.View operation, and guest gets
 * no button or explorer.
 */
using System.Linq;
using System.Windows.Forms;
using BrariVan.Application.Framework.AOM;
using BrariVan.Application.TechnicianClient;
using BrariVan.Application.TechnicianClient.AddIn.Administration;
using BrariVan.Application.TechnicianClient.AddIn.Library;
using Xunit;

namespace BrariVan.Library.Tests
{
    [Collection("Client")]
    public class StartTests
    {
        private readonly ClientFixture _client;

        public StartTests(ClientFixture client)
        {
            _client = client;
            _client.Reset();
        }

        [Fact]
        public void LibraryModuleIsThereOnlyAfterLoadModules()
        {
            var addIn = new LibraryAddIn();
            // Reading LibraryModule before LoadModules throws LibraryAddInException instead of
            // returning null.
            Assert.Throws<LibraryAddInException>(() => addIn.LibraryModule);
            addIn.LoadModules();
            Assert.IsType<LibraryModule>(addIn.LibraryModule);
        }

        [Fact]
        public void StartShowsLibraryButtonNewMenuItemAndRegistersOperations()
        {
            _client.Ui(() =>
            {
                Assert.Equal(new[] { "Library" }, _client.Console.ModuleButtons.Select(b => b.Text));
                var file = (ToolStripMenuItem)_client.Console.MenuStrip.Items["File"];
                // Items are found by name along the path File, File.New, File.NewLibraryItem.
                var newMenu = (ToolStripMenuItem)file.DropDownItems["File.New"];
                var newItem = (ToolStripMenuItem)newMenu.DropDownItems["File.NewLibraryItem"];
                Assert.Equal(Keys.Control | Keys.N, newItem.ShortcutKeys);
                Assert.True(newItem.Enabled);
                Assert.Contains(TDE.Security.RegisteredOperations, o => o.Name == "Library.View");
                Assert.Same(_client.Explorer.BrowseControl, _client.Console.ExplorerArea.Controls[0]);
            });
        }

        [Fact]
        public void UserWithoutViewGetsNoLibraryExplorer()
        {
            _client.Ui(() =>
            {
                try
                {
                    // Loading a fresh console with both add-ins as guest should yield no module
                    // button and a null explorer.
                    TDE.SignIn("guest");
                    var addIn = new LibraryAddIn();
                    TechnicianClientConsole console = ClientStartup.Load(addIn, new AdministrationAddIn());
                    Assert.Empty(console.ModuleButtons);
                    Assert.Null(addIn.LibraryModule.CreateExplorer(console.CommandBars));
                    console.Dispose();
                }
                finally
                {
                    // Restore runs even when an assertion fails, so the guest sign-in does not
                    // carry into later tests.
                    _client.Restore();
                }
            });
        }
    }
}
