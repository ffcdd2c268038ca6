/*
 * Runs a library text search and puts the resulting DataSet in Result. Missing or empty search
 * text gives an empty DataSet at once. Otherwise the search is started on a session and a modal
 * wait dialog is shown, which watches the search through a SearchEventHandler. If the user cancels
 * before completion, the search is aborted. Results are fetched only for a completed search, so a
 * cancelled one leaves Result null rather than an empty DataSet.
 */
using System.Data;
using System.Windows.Forms;

using BrariVan.Application.Framework.AOM;
using BrariVan.Application.Framework.WinForms;
using BrariVan.Business.Library;
using BrariVan.Core.Credential;
using BrariVan.Core.DataAccess;
using BrariVan.Core.Search;
using BrariVan.Core.Security;
using BrariVan.Framework.ErrorHandling;

namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
	[CommandHandler("SearchLibrary")]
	public class SearchLibraryCommand : SearchCommand
	{
		public SearchLibraryCommand(ApplicationModule module)
			: base(module)
		{
		}

		protected override void AuthorizeCommand()
		{
			this.ValidateExecutionAuthorization(LibrarySecurableOperations.View);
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
			SearchLibraryCommand command = new SearchLibraryCommand(this.Module);
			this.CloneProperties(command);
			return command;
		}

		protected override ErrorCode ErrorCode
		{
			get
			{
				return LibraryModuleErrorCode.SearchLibraryError;
			}
		}

		protected override void ExecuteCore(object sender, CommandExecutionEventArgs args)
		{
			if (base.Data == null)
			{
				// Initialize empty dataset to avoid system generated error.
				base.Result = new DataSet();

				return;
			}

			string searchText = base.Data as string; // given search text 
			if (searchText.Length <= 0)
			{
				// Initialize empty dataset to avoid system generated error.
				base.Result = new DataSet();

				return;
			}

			DataSet resultDataSet = null;

			using (BrariVan.Business.Library.Library library = LibraryFactory.GetInstance(TDE.Credentials))
			{
				DBSession dbSession = DBSession.OpenNew(TDE.Credentials);

				try
				{
					using (dbSession = dbSession.Connect())
					{
						// The handler is wrapped for the wait dialog before Search starts, so the
						// dialog can follow progress from the start.
						SearchHandler searchHandler = library.SearchLibrary(dbSession, searchText);
						SearchEventHandler searchEventHandler = new SearchEventHandler(searchHandler);
						searchHandler.Search();
						Form parentForm = sender as Form;
						// The wait dialog stays until the search finishes or the user cancels.
						SearchWaitDialog waitDlg = new SearchWaitDialog(parentForm, searchEventHandler);
						waitDlg.ShowDialog(parentForm);
						// The search is aborted only when the dialog was cancelled and the search
						// has not completed. A search that finished just as the user cancelled
						// still returns its results.
						if (waitDlg.DialogCanceled && !searchEventHandler.IsCompleted)
						{
							searchHandler.AbortSearch();
						}

						if (searchEventHandler.IsCompleted)
						{
							// This uses the same session the search ran on, before the session is
							// closed in the finally.
							resultDataSet = library.GetLibrarySearchResults(dbSession, searchHandler);
						}
					}
				}
				finally
				{
					dbSession.Close();
				}
			}

			// This is null when the search did not complete.
			base.Result = resultDataSet;
		}
	}
}
