/*
 * Opens an editor for each selected library item. More than five selected items first need a
 * Yes/No warning. An item that already has an open editor has that editor activated. Any other
 * item is loaded through its own short database session, wrapped as an entity marked Edit, and
 * activated after the session is closed. An exception anywhere in the loop is rethrown as an
 * application error with the opening error code.
 */
using System;
using System.Windows.Forms;

using BrariVan.Application.Framework.AOM;
using BrariVan.Application.Framework.WinForms;
using BrariVan.Core.BOM.Library;
using BrariVan.Core.DataAccess;
using BrariVan.Core.Security;
using BrariVan.Framework.ErrorHandling;

namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
	[CommandHandler("OpenLibraryItem")]
	public class OpenLibraryItemCommand : LibraryItemCommand
	{
		private const int _WarnOnEditingManyRowsMessageMetadataId = 798;
		private const int _WarnOnEditingManyRowsMessageTitleMetadataId = 797;
		/// <summary>
		/// The warning appears only above this count: six selected items ask first, five do not.
		/// </summary>
		private const int _WarnOnEditingManyRowsThreshold = 5;

		public OpenLibraryItemCommand(ApplicationModule module)
			: base(module)
		{
		}

		protected override void AuthorizeCommand()
		{
			base.AuthorizeCommand();
		}

		protected override bool IsEnablingPrerequisiteMet
		{
			get
			{
				bool enable = false;

				// Any non-empty selection enables opening; several items can be opened at once.
				if (this.SelectedEntityCount >= 1)
				{
					enable = true;
				}

				return enable;
			}
		}

		public override object Clone()
		{
			OpenLibraryItemCommand command = new OpenLibraryItemCommand(this.Module);
			this.CloneProperties(command);
			return command;
		}

		protected override ErrorCode ErrorCode
		{
			get
			{
				return LibraryModuleErrorCode.OpeningLibraryItemError;
			}
		}

		protected override void ExecuteCore(object sender, CommandExecutionEventArgs args)
		{
			DialogResult dialogResult;
			if (this.SelectedEntitiesIds.Count > _WarnOnEditingManyRowsThreshold)
			{
				// The selected count is passed as the message argument.
				dialogResult = LibraryAddIn.Instance.ShowDialog(_WarnOnEditingManyRowsMessageMetadataId,
												_WarnOnEditingManyRowsMessageTitleMetadataId,
												MessageBoxButtons.YesNo,
												MessageBoxIcon.Warning,
												this.SelectedEntitiesIds.Count);

				if (dialogResult == DialogResult.No)
				{
					return;
				}
			}

			using (new WaitCursor())
			{
				// If this command is executed when the Browse Library form
				// is active, then refresh those contents
				if (TDE.ActiveWindow != null &&
					TDE.ActiveWindow is LibraryExplorer)
				{
					((LibraryExplorer)TDE.ActiveWindow).BrowseControl.ParentForm.Refresh();
				}

				try
				{
					foreach (int resourceAllocationId in this.SelectedEntitiesIds)
					{
						IEditor editor = TDE.FindOpenedEditor(LibraryItemDetailWindow.BuildWindowIdentifier(resourceAllocationId));

						// An item that is already being edited is brought forward without reading
						// it again.
						if (editor != null)
						{
							editor.Activate();
							continue;
						}

						// Each item not yet open gets its own session. It is closed in the finally
						// before entity.Activate, so the editor is opened after the connection has
						// been released.
						DBSession dbSession = DBSession.OpenNew(TDE.Credentials);

						ResourceAllocation resourceAllocation;
						LibraryItemEntity entity;
						try
						{
							using (dbSession = dbSession.Connect())
							{
								resourceAllocation = LibraryAddIn.Instance.LibraryModule.Service.GetResourceAllocation(dbSession, resourceAllocationId, true);
								entity = new LibraryItemEntity(resourceAllocation, EditableObjectChangeType.Edit);
							}
						}
						finally
						{
							if (dbSession != null)
							{
								dbSession.Close();
							}
						}
						
						entity.Activate();
					}
				}
				catch (Exception error)
				{
					// Editors opened for earlier ids in the loop stay open when a later id fails.
					throw new ApplicationErrorException(error, LibraryModuleErrorCode.OpeningLibraryItemError);
				}
			}
		}
	}
}
