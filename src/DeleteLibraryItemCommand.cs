/*
 * Asks for confirmation, then deletes the selected library items in one database session and
 * reports any items it had to skip. The confirmation names the item when an editor window is
 * active and uses generic text otherwise; only a No answer stops it. Each selected id has its
 * permission and item loaded. The item is then either reported as undeletable, reported as locked
 * by another user, or deleted once any editor open on it has been closed. After the loop, changes
 * are saved once, LibraryItemsDeleted is raised with the deleted ids, and the skipped names are
 * shown in a single information dialog.
 */
using System;
using System.Windows.Forms;

using BrariVan.Application.Framework.AOM;
using BrariVan.Business.Library;
using BrariVan.Core.BOM;
using BrariVan.Core.BOM.Library;
using BrariVan.Core.DataAccess;
using BrariVan.Framework.ErrorHandling;

namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
	[CommandHandler("DeleteLibraryItem")]
	public class DeleteLibraryItemCommand : LibraryItemCommand
	{
		/// <summary>
		/// Label ids looked up through the add-in localizer. The two confirmation labels and the
		/// two error labels are used as format strings, each filled with one argument.
		/// </summary>
		private const int _DeleteItemsConfirmationTitleMetadataId = 3040;
		private const int _DeleteItemConfirmationMetadataId = 1903;
		private const int _ItemNameMetadataId = 3662;
		private const int _DeleteItemsConfirmationMetadataId = 3041;
		private const int _UndeletableItemsErrorMetadataId = 3659;
		private const int _ItemsLockedForOthersErrorMetadataId = 8880;
		private const int _InformationDialogTitleMetadataId = 8882;

		#region Constructor

		public DeleteLibraryItemCommand(ApplicationModule module)
			: base(module)
		{
		}

		#endregion

		protected override void AuthorizeCommand()
		{
			this.ValidateExecutionAuthorization(LibrarySecurableOperations.Delete);
		}

		/// <summary>
		/// With no selection the command is disabled. A single selection is enabled only when
		/// CanDeleteSelectedLibraryItem allows it. Several selected items always enable it, because
		/// ExecuteCore checks each item's permission on its own and reports the ones it cannot
		/// delete.
		/// </summary>
		protected override bool IsEnablingPrerequisiteMet
		{
			get
			{
				bool enable = false;

				if (this.SelectedEntityCount == 1)
				{
					enable = this.CanDeleteSelectedLibraryItem;
				}
				else if (this.SelectedEntityCount > 1)
				{
					enable = true;
				}

				return enable;
			}
		}

		public override object Clone()
		{
			DeleteLibraryItemCommand command = new DeleteLibraryItemCommand(this.Module);
			this.CloneProperties(command);
			return command;
		}

		protected override ErrorCode ErrorCode
		{
			get
			{
				return LibraryModuleErrorCode.DeletingLibraryItemError;
			}
		}

		protected override void ExecuteCore(object sender, CommandExecutionEventArgs args)
		{
			string confirmationTitle = LibraryAddIn.Instance.Localizer.GetLabelLocalized(_DeleteItemsConfirmationTitleMetadataId);
			string confirmation;

			if (TDE.ActiveWindow is IEditor)
			{
				// The delete command is being executed from within the library item edit form.
				string resourceAllocationName = ((LibraryItemDetailWindow)this.ApplicationWindow).ResourceAllocation.Name;
				confirmation = LibraryAddIn.Instance.Localizer.GetLabelLocalized(_DeleteItemConfirmationMetadataId);
				confirmation = String.Format(confirmation, resourceAllocationName);
			}
			else
			{
				// Outside an editor the text is formatted with a localized item-name label, not
				// with the names of the selected items.
				string itemName = LibraryAddIn.Instance.Localizer.GetLabelLocalized(_ItemNameMetadataId);
				confirmation = LibraryAddIn.Instance.Localizer.GetLabelLocalized(_DeleteItemsConfirmationMetadataId);
				confirmation = String.Format(confirmation, itemName);
			}

			DialogResult result = TDE.ShowDialog(confirmation, confirmationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

			// Only DialogResult.No ends the command here; any other result goes on to the
			// deletion.
			if (result == DialogResult.No)
			{
				return;
			}

			// The session is opened before the try so that the finally can close it. Connect's
			// return value replaces it, so the finally closes the connected session that the using
			// block also disposes.
			DBSession dbSession = DBSession.OpenNew(TDE.Credentials);

			try
			{
				// Names are collected one per line for the final report. Items with an empty name
				// are skipped without being listed, so if every skipped item is unnamed, no report
				// is shown.
				System.Text.StringBuilder undeletableItems = new System.Text.StringBuilder();
				System.Text.StringBuilder lockedForOthersItems = new System.Text.StringBuilder();
				IdCollection ids = this.SelectedEntitiesIds;
				IdCollection deletedIds = new IdCollection();

				using (dbSession = dbSession.Connect())
				{
					foreach (int resourceAllocationId in ids)
					{
						// The permission is checked before the lock state, so an item the user may
						// not delete is reported as undeletable even if someone else holds its
						// lock.
						ResourceAllocationPermission permission = LibraryAddIn.Instance.LibraryModule.Service.GetResourceAllocationPermission(dbSession, resourceAllocationId);
						ResourceAllocation resourceAllocation = LibraryAddIn.Instance.LibraryModule.Service.GetResourceAllocation(dbSession, resourceAllocationId, true);

						if (!permission.CanBeDeleted)
						{
							if (!String.IsNullOrEmpty(resourceAllocation.Name))
							{
								undeletableItems.AppendLine(resourceAllocation.Name);
							}

							// The lock taken to delete it is given back, as the item stays.
							if (resourceAllocation.WasLocked && !resourceAllocation.WasAlreadyLockedBySelf)
							{
								LibraryAddIn.Instance.LibraryModule.Service.UnlockResourceAllocation(dbSession, resourceAllocation);
							}
						}
						else if (!resourceAllocation.WasLocked)
						{
							// Item could not be locked for deletion because it is locked for editing by
							// another user.
							if (!String.IsNullOrEmpty(resourceAllocation.Name))
							{
								lockedForOthersItems.AppendLine(resourceAllocation.Name);
							}
						}
						else
						{
							// The editor is looked up by the same window identifier that
							// LibraryItemDetailWindow builds for that id.
							IEditor editor = TDE.FindOpenedEditor(LibraryItemDetailWindow.BuildWindowIdentifier(resourceAllocationId));

							if (editor != null)
							{
								// Ask that the editor window be closed. If the user wants to continue with the operation,
								// the editor will be closed.
								editor.Close();
							}

							// If the editor window was closed
							editor = TDE.FindOpenedEditor(LibraryItemDetailWindow.BuildWindowIdentifier(resourceAllocationId));
							// If the user kept the editor open, the item is neither deleted nor
							// added to either report list.
							if (editor == null)
							{
								// Delete the item
								LibraryAddIn.Instance.LibraryModule.Service.DeleteResourceAllocation(dbSession, resourceAllocation);
								deletedIds.Add(resourceAllocationId);
							}
						}
					}

					// All deletions from the loop are saved together, and the event is raised only
					// after this save.
					dbSession.SaveChanges();
					// The event carries the ids of the deleted items only, so the skipped ones stay
					// in the listeners' lists.
					LibraryAddIn.Instance.LibraryModule.Events.LibraryItemsDeleted(null, new MultiLibraryItemsEventArgs(deletedIds));

					// Inform if there were any errors when deleting items
					if (undeletableItems.Length > 0 || lockedForOthersItems.Length > 0)
					{
						// The undeletable section comes first. When both sections are present,
						// they are separated by a blank line.
						System.Text.StringBuilder displayMessage = new System.Text.StringBuilder();

						if (undeletableItems.Length > 0)
						{
							string format = LibraryAddIn.Instance.Localizer.GetLabelLocalized(_UndeletableItemsErrorMetadataId);

							displayMessage.AppendFormat(format, undeletableItems);
						}

						if (lockedForOthersItems.Length > 0)
						{
							if (displayMessage.Length > 0)
							{
								// "{0}{0}" with NewLine gives two line breaks, which leaves one
								// empty line between the sections.
								displayMessage.Append(String.Format("{0}{0}", System.Environment.NewLine));
							}

							string format = LibraryAddIn.Instance.Localizer.GetLabelLocalized(_ItemsLockedForOthersErrorMetadataId);

							displayMessage.AppendFormat(format, lockedForOthersItems);
						}

						string displayTitle = LibraryAddIn.Instance.Localizer.GetLabelLocalized(_InformationDialogTitleMetadataId);

						TDE.ShowDialog(displayMessage.ToString(), displayTitle);
					}
				}
			}
			finally
			{
				// Runs on success, on a No-free exception inside the loop, or after the report, so
				// the session is always closed once a session was opened here.
				dbSession.Close();
			}
		}
	}
}
