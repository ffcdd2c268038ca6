/*
 * Puts the library explorer's standard toolbar on a panel and binds its buttons to the explorer
 * that owns them. The constructor builds the controls, registers the buttons as observers of the
 * explorer's named commands and routes their clicks to the explorer's handlers. Dispose undoes
 * both against the same explorer before dropping it. Every setup and teardown step dereferences
 * that explorer, so it must stay set until teardown ends.
 */
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;

using BrariVan.Framework.ErrorHandling;
using BrariVan.Application.Framework.AOM;
using BrariVan.Application.Framework.WinForms;
using BrariVan.Application.Framework.WinForms.Controls;
using BrariVan.Business.Library;
using BrariVan.Core.BOM;
using BrariVan.Core.DataAccess;
using BrariVan.Core.Localization;
using BrariVan.Core.Security;
using BrariVan.Utility.Common;

namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
    internal partial class LibraryExplorerStandardToolStripPanel : BrariVanToolStripPanel
    {
        /// <summary>
        /// Supplies the command observer table, the click handlers and the form used for metadata;
        /// it becomes null only in Dispose, which is how the designer's Dispose(bool) knows
        /// teardown has run.
        /// </summary>
        private LibraryExplorer _libraryExplorer;

        public LibraryExplorerStandardToolStripPanel(LibraryExplorer libraryExplorer)
        {
            _libraryExplorer = libraryExplorer;
            InitializeComponent();
            // Controls must exist before they are registered or wired, or these steps would see
            // null fields.
            SetUpCommands(true);
            SetUpEventHandlers(true);
        }

        /// <summary>
        /// With doAdd false the same instances leave the same lists they joined, so both branches
        /// must change together. New has two observers, the split button and its menu item; print
        /// observes "SelectReport", a name not in LibraryModuleCommandName; help has no command.
        /// </summary>
        private void SetUpCommands(bool doAdd)
        {
            if (doAdd)
            {
                _libraryExplorer.ExplorerCommandObservers[LibraryModuleCommandName.NewLibraryItem].Add(newToolStripSplitButton);
                _libraryExplorer.ExplorerCommandObservers[LibraryModuleCommandName.NewLibraryItem].Add(newLibraryItemToolStripMenuItem);
                
                _libraryExplorer.ExplorerCommandObservers[LibraryModuleCommandName.OpenLibraryItem].Add(openToolStripButton);
                
                _libraryExplorer.ExplorerCommandObservers[LibraryModuleCommandName.DeleteLibraryItem].Add(deleteToolStripButton);
                
                _libraryExplorer.ExplorerCommandObservers[LibraryModuleCommandName.CheckOutLibraryItem].Add(checkOutToolStripButton);
                
                _libraryExplorer.ExplorerCommandObservers[LibraryModuleCommandName.CheckInLibraryItem].Add(checkInToolStripButton);

                _libraryExplorer.ExplorerCommandObservers["SelectReport"].Add(printToolStripButton);
                
            }
            else
            {
                _libraryExplorer.ExplorerCommandObservers[LibraryModuleCommandName.NewLibraryItem].Remove(newToolStripSplitButton);
                _libraryExplorer.ExplorerCommandObservers[LibraryModuleCommandName.NewLibraryItem].Remove(newLibraryItemToolStripMenuItem);
                
                _libraryExplorer.ExplorerCommandObservers[LibraryModuleCommandName.OpenLibraryItem].Remove(openToolStripButton);
                
                _libraryExplorer.ExplorerCommandObservers[LibraryModuleCommandName.DeleteLibraryItem].Remove(deleteToolStripButton);
                
                _libraryExplorer.ExplorerCommandObservers[LibraryModuleCommandName.CheckOutLibraryItem].Remove(checkOutToolStripButton);
                
                _libraryExplorer.ExplorerCommandObservers[LibraryModuleCommandName.CheckInLibraryItem].Remove(checkInToolStripButton);

                _libraryExplorer.ExplorerCommandObservers["SelectReport"].Remove(printToolStripButton);
            }
        }

        protected override void ApplyMetadata()
        {
            // The flag makes this a one-time step; later calls do nothing.
            if (!IsMetadataApplied)
            {
                _libraryExplorer.Form.ApplyMetadata(newLibraryItemToolStripMenuItem, 3336);
                IsMetadataApplied = true;
            }
        }


        /// <summary>
        /// Removal must target the explorer that was subscribed, so it runs before the reference is
        /// cleared. For New only the menu item's Click is wired; the designer makes it the split
        /// button's DefaultItem.
        /// </summary>
        private void SetUpEventHandlers(bool doAdd)
        {
            if (doAdd)
            {
                newLibraryItemToolStripMenuItem.Click          += _libraryExplorer.OnNewLibraryItem;
                openToolStripButton.Click                      += _libraryExplorer.OnOpenLibraryItem;
                deleteToolStripButton.Click                    += _libraryExplorer.OnDeleteLibraryItem;
                printToolStripButton.Click                     += _libraryExplorer.OnSelectReport;

                checkInToolStripButton.Click                   += _libraryExplorer.OnCheckInLibraryItem;
                checkOutToolStripButton.Click                  += _libraryExplorer.OnCheckOutLibraryItem;

                helpToolStripButton.Click                      += _libraryExplorer.OnHelp;

            }
            else
            {
                newLibraryItemToolStripMenuItem.Click          -= _libraryExplorer.OnNewLibraryItem;
                openToolStripButton.Click                      -= _libraryExplorer.OnOpenLibraryItem;
                deleteToolStripButton.Click                    -= _libraryExplorer.OnDeleteLibraryItem;
                printToolStripButton.Click                     -= _libraryExplorer.OnSelectReport;

                checkInToolStripButton.Click                   -= _libraryExplorer.OnCheckInLibraryItem;
                checkOutToolStripButton.Click                  -= _libraryExplorer.OnCheckOutLibraryItem;

                helpToolStripButton.Click                      -= _libraryExplorer.OnHelp;
            }
        }

        public override BrariVanToolStrip ToolStrip
        {
            get { return libraryToolStrip; }
        }

        /// <summary>
        /// Commands and handlers are released while _libraryExplorer is still set, because both
        /// methods dereference it. With it null, base.Dispose() reaches Dispose(true), which now
        /// skips the redirect and disposes components.
        /// </summary>
        public void Dispose()
        {
            CleanupPanelResources();
            SetUpCommands(false);
            SetUpEventHandlers(false);
            _libraryExplorer = null;
            base.Dispose();
        }
    }
}
