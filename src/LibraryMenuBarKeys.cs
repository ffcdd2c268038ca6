/*
 * Holds the menu command constants for the Library add-in, grouped per command as a dotted
 * menu.command key string, an int id and a Keys shortcut built by OR-ing a key code with modifier
 * flags.
 */
using System.Windows.Forms;

namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
	#region Constants

	public class LibraryMenuBarKeys
	{
		public const string NewLibraryItem = "File.NewLibraryItem";
		public const int NewLibraryItemId = 3330;
		public const Keys NewLibraryItemShortcutKeys = Keys.N | Keys.Control;

		public const string OpenLibraryItem = "File.OpenLibraryItem";
		public const int OpenLibraryItemId = 1882;
		public const Keys OpenLibraryItemShortcutKeys = Keys.O | Keys.Control;

		public const string Exit = "File.Exit";
		/// <summary>
		/// Exit has a key and an id but no shortcut constant.
		/// </summary>
		public const int ExitId = 524;

		public const string PrintReport = "File.PrintReport";
		public const int PrintReportId = 3852;
		public const Keys PrintShortcutKeys = Keys.P | Keys.Control;

		/// <summary>
		/// Has no id or shortcut, unlike the command entries around it.
		/// </summary>
		public const string OpenPrintSeparator = "OpenPrintSeparator";

		public const string CheckOutLibraryItem = "Edit.CheckOutLibraryItem";
		public const int CheckOutLibraryItemId = 3331;
		/// <summary>
		/// Adding Shift keeps this Ctrl+Shift+O chord distinct from the Ctrl+O open shortcut above.
		/// </summary>
		public const Keys CheckOutLibraryItemShortcutKeys = Keys.O | Keys.Shift | Keys.Control;

		public const string CheckInLibraryItem = "Edit.CheckInLibraryItem";
		public const int CheckInLibraryItemId = 3332;
		public const Keys CheckInLibraryItemShortcutKeys = Keys.I | Keys.Shift | Keys.Control;

		public const string DeleteLibraryItem = "Edit.DeleteLibraryItem";
		public const int DeleteLibraryItemId = 526;
		/// <summary>
		/// The Delete key alone, with no modifier flag.
		/// </summary>
		public const Keys DeleteLibraryItemShortcutKeys = Keys.Delete;

		public const string SearchLibrary = "Tools.Search";
		public const int SearchLibraryId = 536;
		public const Keys SearchLibraryShortcutKeys = Keys.F | Keys.Shift | Keys.Control;
	}

	#endregion
}
