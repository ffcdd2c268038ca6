/*
 * Opens an editor for a new library item. It requires the Add operation, wraps a new, unsaved
 * ResourceAllocation in a LibraryItemEntity marked as New, and activates that entity. Enabling is
 * left to the base command.
 */
using BrariVan.Application.Framework.AOM;
using BrariVan.Application.Framework.WinForms;
using BrariVan.Business.Library;
using BrariVan.Core.BOM.Library;
using BrariVan.Framework.ErrorHandling;

namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
	[CommandHandler("NewLibraryItem")]
	public class NewLibraryItemCommand : CreateEntityCommand
	{
		#region Constructor
		
		public NewLibraryItemCommand(ApplicationModule module)
			: base(module)
		{
		}

		#endregion

		protected override void AuthorizeCommand()
		{
			this.ValidateExecutionAuthorization(LibrarySecurableOperations.Add);
		}

		protected override bool IsEnablingPrerequisiteMet
		{
			get
			{
				return base.IsEnablingPrerequisiteMet;
			}
		}

		public override object Clone()
		{
			NewLibraryItemCommand command = new NewLibraryItemCommand(this.Module);
			this.CloneProperties(command);
			return command;
		}

		protected override ErrorCode ErrorCode
		{
			get
			{
				return LibraryModuleErrorCode.CreatingLibraryItemError;
			}
		}

		protected override void ExecuteCore(object sender, CommandExecutionEventArgs args)
		{
			using (new WaitCursor())
			{
				// Nothing is read from the database; the item exists only in memory until it is
				// saved elsewhere.
				ResourceAllocation resourceAllocation = new ResourceAllocation();
				LibraryItemEntity entity = new LibraryItemEntity(resourceAllocation, EditableObjectChangeType.New);
				entity.Activate();
			}
		}
	}
}
