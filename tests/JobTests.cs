/*
 * Drives the running client through the shared ClientFixture and checks the results both on screen
 * and in the database. xUnit builds a new instance for every test, and its constructor calls
 * Reset, so each test starts with only the console open, the demo rows reloaded, no row selected
 * and no recorded dialogs. Steps run on the UI thread through Ui. They click the same menu items,
 * tool buttons and editor menu items a user would, and read back enabled states, grid rows, open
 * editors and dialog texts. ClientFixture.Sql checks the stored rows in a session of its own.
 * Unqueued dialogs get the fixture's defaults: Yes for YesNo, No for YesNoCancel and OK otherwise.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BrariVan.Application.Framework.AOM;
using BrariVan.Application.Framework.WinForms;
using BrariVan.Application.TechnicianClient.AddIn.Administration;
using BrariVan.Application.TechnicianClient.AddIn.Library;
using BrariVan.Core.BOM.Library;
using DevExpress.XtraNavBar;
using Xunit;

namespace BrariVan.Library.Tests
{
    /// <summary>The jobs of the Library explorer and editor, run through the client as the user runs them.</summary>
    [Collection("Client")]
    public class JobTests
    {
        /// <summary>
        /// Names of demo rows whose states the tests rely on. Available can be checked out and has
        /// one history entry, while Out and Overdue are on loan at the start of every test.
        /// </summary>
        private const string Available = "Projector";
        private const string Out = "Laptop 15\"";
        private const string Overdue = "Digital Camera";
        private readonly ClientFixture _client;

        /// <summary>
        /// Reset runs before every test because every test shares one client and one database, so
        /// no test depends on what an earlier one left behind.
        /// </summary>
        public JobTests(ClientFixture client)
        {
            _client = client;
            _client.Reset();
        }

        /// <summary>
        /// Convert.ToInt64 accepts whichever boxed integer type the database returns for count(*).
        /// </summary>
        private static long Count(string sql, params object[] args)
        {
            return Convert.ToInt64(ClientFixture.Sql(sql, args));
        }

        /// <summary>
        /// The returned value is compared with the (int) of a ResourceAllocationStatus member, so
        /// the view's status id and the enum have to agree.
        /// </summary>
        private static int StatusOf(string name)
        {
            return Convert.ToInt32(ClientFixture.Sql("SELECT \"ComputedLibraryStatusId\" FROM vLibraryBrowse WHERE \"ITEM\" = @p0", name));
        }

        /// <summary>
        /// Rows in the Deleted state are skipped because reading a field of a deleted DataRow
        /// throws. The method returns null when no live row has that name, and it reads the grid's
        /// table, so callers run it on the UI thread.
        /// </summary>
        private DataRow GridRow(string name)
        {
            return _client.Grid.Table.Rows.Cast<DataRow>().FirstOrDefault(r => r.RowState != DataRowState.Deleted && (string)r["ITEM"] == name);
        }

        /// <summary>
        /// A loan is a LibHist row with no check_in_date. The count is 1 while an item is lent and
        /// 0 once it has been returned.
        /// </summary>
        private static long OpenLoans(string name)
        {
            return Count("SELECT count(*) FROM \"LibHist\" h JOIN \"Library\" l ON l.lib_id = h.lib_id WHERE l.item = @p0 AND h.check_in_date IS NULL", name);
        }

        /// <summary>
        /// Select goes through Ui itself; called from inside Ui, Control.Invoke runs the action
        /// inline on the UI thread. The method returns null when the click opened no editor for
        /// that name, for example when the open is refused or the item is locked.
        /// </summary>
        private LibraryItemDetailWindow OpenEditor(string name)
        {
            _client.Select(name);
            _client.MenuItem("File", "File.OpenLibraryItem").PerformClick();
            return ClientFixture.Editor(name);
        }

        private static void Save(Form editor)
        {
            ClientFixture.EditorMenuItem(editor, "saveMenuItem").PerformClick();
        }

        /// <summary>
        /// A key such as "Edit.CheckOutLibraryItem" splits into "Edit", the top-level menu, and the
        /// full key of the item under it.
        /// </summary>
        private bool Enabled(string key)
        {
            return _client.Ui(() => _client.MenuItem(key.Split('.')[0], key).Enabled);
        }

        /// <summary>Selects the named row alone; true when both Check Out and Delete are enabled for it.</summary>
        private bool CheckOutAndDeleteEnabled(string name)
        {
            _client.Select(name);
            return Enabled("Edit.CheckOutLibraryItem") && Enabled("Edit.DeleteLibraryItem");
        }

        [Fact]
        public void BrowseListsViewRowsWithHiddenFieldsHiddenAndTheModuleMenus()
        {
            _client.Ui(() =>
            {
                // The grid has to hold exactly the view's rows after Reset's InitializeGrid.
                // PermitDelete and SessionId stay in the table but their columns are hidden.
                Assert.Equal(Count("SELECT count(*) FROM vLibraryBrowse"), _client.Grid.Table.Rows.Count);
                Assert.False(_client.Grid.GridView.Columns["PermitDelete"].Visible);
                Assert.False(_client.Grid.GridView.Columns["SessionId"].Visible);
                Assert.True(_client.Grid.GridView.Columns["ITEM"].Visible);
                Assert.NotNull(_client.MenuItem("File", "File.PrintReport"));
                Assert.NotNull(_client.MenuItem("Edit", "Edit.CheckInLibraryItem"));
                Assert.NotNull(_client.MenuItem("Tools", "Tools.Search"));
                Assert.NotNull(_client.MenuItem("View", "View.Toolbars"));
                Assert.NotNull(_client.ToolButton("searchToolStripTextBox"));
                Assert.IsType<LibraryNavigationBar>(_client.Explorer.NavigationBarPanel);
                Assert.NotNull(_client.Grid.GridView.ContextMenuStrip.Items["checkOutLibraryItemToolStripMenuItem"]);
            });
        }

        [Fact]
        public void CommandsFollowTheSelectionAndTheUsersRights()
        {
            // With no names, an empty id list is passed, so Open, Delete and Check Out all have no
            // selected row to act on.
            _client.Select();
            Assert.False(Enabled("File.OpenLibraryItem"));
            Assert.False(Enabled("Edit.DeleteLibraryItem"));
            Assert.False(Enabled("Edit.CheckOutLibraryItem"));

            _client.Select(Available);
            Assert.True(Enabled("File.OpenLibraryItem"));
            Assert.True(Enabled("Edit.DeleteLibraryItem"));
            Assert.True(Enabled("Edit.CheckOutLibraryItem"));
            Assert.False(Enabled("Edit.CheckInLibraryItem"));

            // A lent item can only be checked in: Delete and Check Out are off for it.
            _client.Select(Out);
            Assert.False(Enabled("Edit.DeleteLibraryItem"));
            Assert.False(Enabled("Edit.CheckOutLibraryItem"));
            Assert.True(Enabled("Edit.CheckInLibraryItem"));

            // For a mixed selection, Open, Delete and Check In stay on while Check Out goes off,
            // even though Available alone allows it. The delete test below shows a mixed delete
            // removes only the rows that can be deleted.
            _client.Select(Available, Out, Overdue);
            Assert.True(Enabled("File.OpenLibraryItem"));
            Assert.True(Enabled("Edit.DeleteLibraryItem"));
            Assert.True(Enabled("Edit.CheckInLibraryItem"));
            Assert.False(Enabled("Edit.CheckOutLibraryItem"));

            _client.Select(Available);
            // SignIn replaces TDE.Security without a new selection, so the explorer's commands are
            // expected to follow the new user's rights when read. The finally block signs admin in
            // again because later tests share this client.
            _client.Ui(() =>
            {
                try
                {
                    // "tech" may check out but not delete; "guest" may neither check out nor
                    // create an item.
                    TDE.SignIn("tech");
                    Assert.False(_client.Explorer.ExplorerCommands["DeleteLibraryItem"].Enabled);
                    Assert.True(_client.Explorer.ExplorerCommands["CheckOutLibraryItem"].Enabled);
                    TDE.SignIn("guest");
                    Assert.False(_client.Explorer.ExplorerCommands["CheckOutLibraryItem"].Enabled);
                    Assert.False(_client.Explorer.ExplorerCommands["NewLibraryItem"].Enabled);
                }
                finally
                {
                    _client.Restore();
                }
            });
        }

        [Fact]
        public void StandardToolStripPanelDisposedAsAControlLeavesTheExplorersCommands()
        {
            _client.Ui(() =>
            {
                // The panel type is looked up by name in the explorer's assembly and built with
                // the explorer as its constructor argument. GetType gives null for an unknown
                // name, and CreateInstance then throws.
                Type type = typeof(LibraryExplorer).Assembly.GetType(typeof(LibraryExplorer).Namespace + ".LibraryExplorerStandardToolStripPanel");
                var panel = (BrariVanToolStripPanel)Activator.CreateInstance(type, _client.Explorer);
                ToolStripItem open = panel.ToolStrip.Items["openToolStripButton"];
                ((IDisposable)panel).Dispose();
                _client.Select(Available);
                // Selecting Available enables the Open command. The button of the disposed panel
                // must stay disabled, which shows that the panel no longer follows the explorer's
                // commands.
                Assert.False(open.Enabled);
            });
        }

        [Fact]
        public void NewItemSavedTwiceGivesOneUpdatedRowOpenToCheckOutAndDelete()
        {
            _client.Ui(() =>
            {
                _client.MenuItem("File", "File.New", "File.NewLibraryItem").PerformClick();
                LibraryItemDetailWindow editor = TDE.OpenedEditors.OfType<LibraryItemDetailWindow>().Single();
                // Type writes through the binding, so the first save inserts the new item.
                ClientFixture.Type(ClientFixture.Find<Control>(editor, "libraryItemNameButtonEdit"), "Tripod");
                Save(editor);
                Assert.Equal(1, Count("SELECT count(*) FROM vLibraryBrowse WHERE \"ITEM\" = 'Tripod'"));
                Assert.NotNull(GridRow("Tripod"));

                ClientFixture.Type(ClientFixture.Find<Control>(editor, "serialNumberTextBox"), "TR-1");
                // The second save has to update the inserted row rather than add one, so the count
                // stays 1 and the grid row gets the new serial number. Save and Close then shuts
                // the editor without any prompt, and it must release the lock, because Check Out
                // and Delete are enabled for Tripod afterwards.
                ClientFixture.EditorMenuItem(editor, "saveAndClose").PerformClick();
                Assert.Equal(1, Count("SELECT count(*) FROM vLibraryBrowse WHERE \"ITEM\" = 'Tripod'"));
                Assert.Equal("TR-1", GridRow("Tripod")["SERIAL_NUMBER"]);
                Assert.Empty(_client.Dialogs);
                Assert.Empty(TDE.OpenedEditors);
                Assert.True(CheckOutAndDeleteEnabled("Tripod"));
            });
        }

        [Fact]
        public void OpenGivesOneEditorPerItemWithItsTabs()
        {
            _client.Ui(() =>
            {
                LibraryItemDetailWindow editor = OpenEditor(Available);
                Assert.False(editor.ReadOnly);
                Assert.NotNull(ClientFixture.Find<TabPage>(editor, "libraryItemGeneral"));
                Assert.NotNull(ClientFixture.Find<TabPage>(editor, "libraryItemComments"));
                Assert.Equal(1, editor.ResourceAllocation.History.Count);
                // Opening the same item again must reuse the open editor, so exactly one editor is
                // listed. Closing an editor with no changes raises no dialog.
                OpenEditor(Available);
                Assert.Single(TDE.OpenedEditors);
                editor.Close();
                Assert.Empty(_client.Dialogs);
            });
        }

        [Fact]
        public void ItemLockedByAnotherUserOpensReadOnlyNamingTheHolder()
        {
            // The lock is written straight into the table, as if "tech" held the item, while the
            // client runs as admin.
            ClientFixture.Sql("UPDATE \"Library\" SET locked_by = 'tech' WHERE item = @p0", Available);
            _client.Ui(() =>
            {
                LibraryItemDetailWindow editor = OpenEditor(Available);
                Assert.True(editor.ReadOnly);
                // Opening a locked item warns the user, naming both the holder and the item, and
                // the editor opens read-only with Save disabled.
                Assert.Contains(_client.Dialogs, d => d.Contains("tech") && d.Contains(Available));
                Assert.False(ClientFixture.EditorMenuItem(editor, "saveMenuItem").Enabled);
                editor.Close();
                ToolStripMenuItem view = _client.MenuItem("View");
                view.ShowDropDown();
                // Refresh has no key of its own, so it is found by its text. Once the grid is
                // reloaded, the lock turns Check Out and Delete off for the item.
                view.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "Refresh").PerformClick();
                view.HideDropDown();
                Assert.False(CheckOutAndDeleteEnabled(Available));
            });
            // Closing the read-only editor leaves the other user's lock in place.
            Assert.Equal("tech", ClientFixture.Sql("SELECT locked_by FROM \"Library\" WHERE item = @p0", Available));
        }

        [Fact]
        public void OpeningMoreThanFiveItemsAsksFirstAndNoOpensNone()
        {
            // Six rows are selected, one more than the five that can be opened without a prompt.
            _client.Select("Laptop 14\"", "Projector", "Network Cable Tester", "USB Install Drive", "Conference Phone", Out);
            // The queued No answers the prompt, so exactly one dialog is recorded and no editor
            // opens.
            _client.Answer(DialogResult.No);
            _client.Ui(() => _client.MenuItem("File", "File.OpenLibraryItem").PerformClick());
            Assert.Single(_client.Dialogs);
            Assert.Empty(TDE.OpenedEditors);
        }

        [Fact]
        public void ClosingAnEditorWithChangesAsksToSave()
        {
            _client.Ui(() =>
            {
                LibraryItemDetailWindow editor = OpenEditor(Available);
                ClientFixture.Type(ClientFixture.Find<Control>(editor, "resourceCommentsMemo"), "Lamp replaced");
                // The save prompt offers three buttons, and the fixture would answer No by
                // default, so Yes is queued to make the close save the change.
                _client.Answer(DialogResult.Yes);
                ClientFixture.EditorMenuItem(editor, "closeMenuItem").PerformClick();
                Assert.Single(_client.Dialogs);
                Assert.Empty(TDE.OpenedEditors);
            });
            // The comment is stored and the lock is cleared, so the item can again be checked out
            // and deleted.
            Assert.Equal("Lamp replaced", ClientFixture.Sql("SELECT comments FROM \"Library\" WHERE item = @p0", Available));
            Assert.Null(ClientFixture.Sql("SELECT locked_by FROM \"Library\" WHERE item = @p0", Available));
            Assert.True(CheckOutAndDeleteEnabled(Available));
        }

        [Fact]
        public void DeleteClosesTheEditorRemovesDeletedRowsAndReportsItemsOnLoan()
        {
            _client.Ui(() =>
            {
                // Saving keeps the editor open with the item locked by admin; the delete that
                // follows still has to close that editor.
                LibraryItemDetailWindow editor = OpenEditor(Available);
                ClientFixture.Type(ClientFixture.Find<Control>(editor, "serialNumberTextBox"), "PJ-2002");
                Save(editor);
            });
            // These calls sit outside Ui because Select and Ui each invoke on the UI thread
            // themselves.
            _client.Select(Available);
            _client.Ui(() => _client.MenuItem("Edit", "Edit.DeleteLibraryItem").PerformClick());

            Assert.Empty(TDE.OpenedEditors);
            Assert.Equal(0, Count("SELECT count(*) FROM \"Library\" WHERE item = @p0", Available));
            Assert.Null(_client.Ui(() => GridRow(Available)));

            // Laptop 14" can be deleted, but Out is on loan. Only the Laptop row goes away. Out
            // stays, unlocked and still in the grid, and the last dialog names it.
            _client.Select("Laptop 14\"", Out);
            _client.Ui(() => _client.MenuItem("Edit", "Edit.DeleteLibraryItem").PerformClick());
            Assert.Null(_client.Ui(() => GridRow("Laptop 14\"")));
            Assert.Equal(1, Count("SELECT count(*) FROM \"Library\" WHERE item = @p0 AND locked_by IS NULL", Out));
            Assert.NotNull(_client.Ui(() => GridRow(Out)));
            Assert.Contains(Out, _client.Dialogs.Last());
        }

        [Fact]
        public void CheckOutFromTheGridOpensThePendingEditorAndSaveLendsTheItem()
        {
            _client.Select(Available);
            _client.Ui(() =>
            {
                // Check Out opens the item's editor in PendingOut. The loan is recorded only when
                // the editor is saved with a borrower and a due date.
                _client.MenuItem("Edit", "Edit.CheckOutLibraryItem").PerformClick();
                LibraryItemDetailWindow editor = ClientFixture.Editor(Available);
                Assert.Equal(ResourceAllocationStatus.PendingOut, editor.ResourceAllocation.Status);
                var allocatedTo = ClientFixture.Find<ComboBox>(editor, "allocatedToComboBox");
                var dueDate = ClientFixture.Find<DateTimePicker>(editor, "dueDatePicker");
                Assert.True(allocatedTo.Enabled);
                allocatedTo.SelectedIndex = allocatedTo.FindStringExact("tech");
                dueDate.Value = DateTime.Today.AddDays(7);
                Save(editor);
                // Saving turns PendingOut into Out, in the editor, in the grid row and in the view
                // alike, and opens one LibHist loan for "tech".
                Assert.Equal(ResourceAllocationStatus.Out, editor.ResourceAllocation.Status);
                Assert.Equal((int)ResourceAllocationStatus.Out, GridRow(Available)["ComputedLibraryStatusId"]);
            });
            Assert.Equal((int)ResourceAllocationStatus.Out, StatusOf(Available));
            Assert.Equal(1, OpenLoans(Available));
            Assert.Equal("tech", ClientFixture.Sql("SELECT \"ALLOCATED_TO\" FROM vLibraryBrowse WHERE \"ITEM\" = @p0", Available));
        }

        [Fact]
        public void CheckInOfSeveralRowsReturnsThemAndClosesTheirLoans()
        {
            _client.Select(Out, Overdue);
            // The two-row check-in raises exactly one dialog, answered by the fixture's default.
            // It returns both items, closes both loans and updates the grid row.
            _client.Ui(() => _client.MenuItem("Edit", "Edit.CheckInLibraryItem").PerformClick());
            Assert.Single(_client.Dialogs);
            Assert.Equal((int)ResourceAllocationStatus.In, StatusOf(Out));
            Assert.Equal((int)ResourceAllocationStatus.In, StatusOf(Overdue));
            Assert.Equal(0, OpenLoans(Out) + OpenLoans(Overdue));
            Assert.Equal((int)ResourceAllocationStatus.In, _client.Ui(() => GridRow(Overdue)["ComputedLibraryStatusId"]));
        }

        [Fact]
        public void CheckInListsItemsLockedByAnotherUserAndReturnsTheRest()
        {
            // Out is locked by another user. It is left on loan and named in the last dialog,
            // while Overdue is still returned.
            ClientFixture.Sql("UPDATE \"Library\" SET locked_by = 'tech' WHERE item = @p0", Out);
            _client.Select(Out, Overdue);
            _client.Ui(() => _client.MenuItem("Edit", "Edit.CheckInLibraryItem").PerformClick());
            Assert.Contains(Out, _client.Dialogs.Last());
            Assert.Equal((int)ResourceAllocationStatus.Out, StatusOf(Out));
            Assert.Equal((int)ResourceAllocationStatus.In, StatusOf(Overdue));
        }

        [Fact]
        public void CheckInBatchThatFailsIsRolledBackWhole()
        {
            _client.Select(Out, Overdue);
            // Overdue's row is removed after it was selected, so the check-in batch fails on it.
            ClientFixture.Sql("DELETE FROM \"Library\" WHERE item = @p0", Overdue);
            _client.Ui(() => _client.MenuItem("Edit", "Edit.CheckInLibraryItem").PerformClick());
            Assert.Contains("Error checking in a library item", _client.Dialogs.Last());
            // The failure rolls back the whole batch. Out keeps its status and open loan, and no
            // lock is left behind on it.
            Assert.Equal((int)ResourceAllocationStatus.Out, StatusOf(Out));
            Assert.Equal(1, OpenLoans(Out));
            Assert.Null(ClientFixture.Sql("SELECT locked_by FROM \"Library\" WHERE item = @p0", Out));
        }

        [Fact]
        public void CheckInFromTheEditorThenSaveReturnsAnOverdueItem()
        {
            _client.Ui(() =>
            {
                LibraryItemDetailWindow editor = OpenEditor(Overdue);
                ((IEditor)editor).Activate();
                // Check In from the editor only marks the item PendingIn. The save that follows is
                // what returns it and closes its loan.
                ClientFixture.EditorMenuItem(editor, "checkInMenuItem").PerformClick();
                Assert.Equal(ResourceAllocationStatus.PendingIn, editor.ResourceAllocation.Status);
                Save(editor);
            });
            Assert.Equal((int)ResourceAllocationStatus.In, StatusOf(Overdue));
            Assert.Equal(0, OpenLoans(Overdue));
        }

        [Fact]
        public void SearchFindsMatchingItemsOpensAResultAndEmptyTextFindsNothing()
        {
            _client.Ui(() =>
            {
                _client.MenuItem("Tools", "Tools.Search").PerformClick();
                ModuleSearchDialog dialog = System.Windows.Forms.Application.OpenForms.OfType<ModuleSearchDialog>().Single();
                // The search matches "LAPTOP" against both laptop names despite the different
                // case. The names are sorted before the comparison, and the STATUS column is
                // hidden in the results.
                dialog.SearchText = "LAPTOP";
                dialog.Search();
                Assert.Equal(new[] { "Laptop 14\"", Out }, dialog.ResultGrid.Table.Rows.Cast<DataRow>().Select(r => (string)r["ITEM"]).OrderBy(n => n));
                Assert.False(dialog.ResultGrid.GridView.Columns["STATUS"].Visible);

                dialog.ResultGrid.SelectRows(ClientFixture.IdOf(Out));
                dialog.OpenSelected();
                Assert.NotNull(ClientFixture.Editor(Out));

                // The module's ConvertDataRowToLicenseItem command turns the selected result row
                // into an item object whose Name is that row's item.
                var convert = (ConvertDataRowToLicenseItem)_client.AddIn.LibraryModule.Commands["ConvertDataRowToLicenseItem"];
                convert.Execute(dialog.ResultGrid.SelectedDataRow);
                Assert.Equal(Out, convert.Result.Name);

                // Empty search text finds no rows; it does not list every item.
                dialog.SearchText = string.Empty;
                dialog.Search();
                Assert.Equal(0, dialog.ResultGrid.Table.Rows.Count);
                dialog.Close();
            });
        }

        [Fact]
        public void PrintReportReportsTheExplorersRows()
        {
            _client.Ui(() => _client.MenuItem("File", "File.PrintReport").PerformClick());
            // The report covers the explorer's rows: the demo data reloaded by Reset gives seven,
            // and Overdue is among them.
            Assert.Contains(Overdue, ReportingCommand.LastReport);
            Assert.Contains("7 rows", ReportingCommand.LastReport);
        }

        [Fact]
        public void SeeAlsoLinksOpenTheAdministrationConsolePages()
        {
            _client.Ui(() =>
            {
                // The "see also" links sit in the explorer's navigation bar. Each click shows an
                // Administration console page, and DisplayAdministrationConsole.LastConsole
                // records which one.
                var navBar = ClientFixture.Find<NavBarControl>(_client.Explorer.NavigationBarPanel, "libraryBrowseNavBar");
                navBar.Items.Cast<NavBarItem>().Single(i => i.Name == "usersNavBarItem").PerformClick();
                Assert.Equal("UserBaseDataConfigurationPanel", DisplayAdministrationConsole.LastConsole.Name);
                navBar.Items.Cast<NavBarItem>().Single(i => i.Name == "masterItemsNavBarItem").PerformClick();
                Assert.Equal("MasterItemBaseDataPanel", DisplayAdministrationConsole.LastConsole.Name);
            });
        }

        [Fact]
        public void HelpShowsTheWindowsHelpContext()
        {
            _client.Ui(() =>
            {
                // TDE.ShowHelp shows the help context id as a dialog, which the fixture records.
                // That is how these checks see 5001 for the explorer and 5002 for the editor.
                _client.ToolButton("helpToolStripButton").PerformClick();
                Assert.Contains("5001", _client.Dialogs.Last());
                LibraryItemDetailWindow editor = OpenEditor(Available);
                ClientFixture.EditorMenuItem(editor, "brarivanHelpMenuItem").PerformClick();
                Assert.Contains("5002", _client.Dialogs.Last());
            });
        }
    }
}
