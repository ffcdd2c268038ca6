/*
 * Builds a DevExpress navigation bar panel for a LibraryExplorer, with a Tasks group of
 * library-item commands and a See Also group of administration links. The constructor must run
 * InitializeComponent, then BuildNavBarItems, then SetUpCommands: the first creates the
 * NavBarControl, the second fills it and sets the item fields, and the third hands those fields to
 * the explorer's command observers. Task links run named commands from the explorer. See Also
 * links open a named panel through the administration add-in's console command. Each group and
 * item gets a metadata id, and the bar's updates are suspended while the base panel applies
 * metadata.
 */
namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using DevExpress.Utils;
	using DevExpress.XtraNavBar;
	using BrariVan.Application.Framework.AOM;
	using BrariVan.Application.Framework.WinForms;
	using BrariVan.Application.TechnicianClient.AddIn.Administration;

	/// <summary>
	/// Hosts one NavBarControl docked to fill the panel. Each link is a BrariVanNavBarItem bound to
	/// a string command key.
	/// </summary>
	public class LibraryNavigationBar : BrariVanPanel
	{
		/// <summary>
		/// Metadata ids given to SetMetadataId for each item and group. They are public, so other
		/// code can refer to the same entries.
		/// </summary>
		public const int NewLibraryItemMetadataId = 3336;
		public const int OpenLibraryItemMetadataId = 3337;
		public const int PrintMetadataId = 3852;
		public const int DeleteLibraryItemMetadataId = 3338;
		public const int CheckOutLibraryItemMetadataId = 3339;
		public const int CheckInLibraryItemMetadataId = 3340;
		public const int UsersMetadataId = 3342;
		public const int MasterItemsMetadataId = 3343;
		public const int SeeAlsoNavBarGroupMetadataId = 3754;
		public const int TasksNavBarGroupMetadataId = 427;

		/// <summary>
		/// Gives access to both ExplorerCommands and ExplorerCommandObservers, keyed by the same
		/// strings. The constructor uses it without a null check.
		/// </summary>
		LibraryExplorer _libraryExplorer = null;

		BrariVanNavBarItem _newLibraryItemNavBarItem = null;
		BrariVanNavBarItem _openLibraryItemNavBarItem = null;
		BrariVanNavBarItem _printNavBarItem = null;
		BrariVanNavBarItem _deleteLibraryNavBarItem = null;
		BrariVanNavBarItem _checkOutLibraryItemNavBarItem = null;
		BrariVanNavBarItem _checkInLibraryItemNavBarItem = null;
		/// <summary>
		/// The Users and Master Items fields stay null when the current user is not an
		/// administrator, because BuildSeeAlsoItems returns before creating them.
		/// </summary>
		BrariVanNavBarItem _usersNavBarItem = null;
		BrariVanNavBarItem _masterItemsNavBarItem = null;

		// Required designer variable.
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraNavBar.NavBarControl libraryBrowseNavBar;

		public LibraryNavigationBar(LibraryExplorer libraryExplorer)
		{
			_libraryExplorer = libraryExplorer;
			// Must come first, because libraryBrowseNavBar is only created inside
			// InitializeComponent.
			this.InitializeComponent();

			BuildNavBarItems();

			// Must follow BuildNavBarItems, since the observer fields it registers are null until
			// then.
			SetUpCommands();
		}

		private void BuildNavBarItems()
		{
			// Both collections are emptied, so the bar holds only the groups and items built
			// below.
			this.libraryBrowseNavBar.Groups.Clear();
			this.libraryBrowseNavBar.Items.Clear();

			// Build Tasks group
			BrariVanNavBarGroup tasksNavBarGroup = BuildNavBarGroup("tasksNavBarGroup", "Tasks", TasksNavBarGroupMetadataId, this.libraryBrowseNavBar);
			// BuildNavBarGroup creates groups collapsed, so the Tasks group is expanded here.
			tasksNavBarGroup.Expanded = true;

			_newLibraryItemNavBarItem = BuildNavBarItem("newLibraryItemNavBarItem", "New Library Item", BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.libraryitem, NewLibraryItemMetadataId, this.libraryBrowseNavBar, tasksNavBarGroup);
			_newLibraryItemNavBarItem.LinkClicked += new NavBarLinkEventHandler(newLibraryItemNavBarItem_LinkClicked);

			_openLibraryItemNavBarItem = BuildNavBarItem("openLibraryItemNavBarItem", "Open Library Item", BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.Open_16x16, OpenLibraryItemMetadataId, this.libraryBrowseNavBar, tasksNavBarGroup);
			_openLibraryItemNavBarItem.LinkClicked += new NavBarLinkEventHandler(openLibraryItemNavBarItem_LinkClicked);

			_printNavBarItem = BuildNavBarItem("printNavBarItem", "Print Report", BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.library_print, PrintMetadataId, this.libraryBrowseNavBar, tasksNavBarGroup);
			_printNavBarItem.LinkClicked += new NavBarLinkEventHandler(_printNavBarItem_LinkClicked);

			_deleteLibraryNavBarItem = BuildNavBarItem("deleteLibraryItemNavBarItem", "Delete Library Item", BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.library_delete, DeleteLibraryItemMetadataId, this.libraryBrowseNavBar, tasksNavBarGroup);
			_deleteLibraryNavBarItem.LinkClicked += new NavBarLinkEventHandler(deleteLibraryNavBarItem_LinkClicked);

			_checkOutLibraryItemNavBarItem = BuildNavBarItem("checkOutLibraryItemNavBarItem", "Check Out Library Item", BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.checkout, CheckOutLibraryItemMetadataId, this.libraryBrowseNavBar, tasksNavBarGroup);
			_checkOutLibraryItemNavBarItem.LinkClicked += new NavBarLinkEventHandler(checkOutLibraryItemNavBarItem_LinkClicked);

			_checkInLibraryItemNavBarItem = BuildNavBarItem("checkInLibraryItemNavBarItem", "Check In Library Item", BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.checkin, CheckInLibraryItemMetadataId, this.libraryBrowseNavBar, tasksNavBarGroup);
			_checkInLibraryItemNavBarItem.LinkClicked += new NavBarLinkEventHandler(checkInLibraryItemNavBarItem_LinkClicked);
            
			// Build See Also group
			BrariVanNavBarGroup seeAlsoNavBarGroup = BuildNavBarGroup("librarySeeAlsoNavBarGroup", "See Also", SeeAlsoNavBarGroupMetadataId, this.libraryBrowseNavBar);
			seeAlsoNavBarGroup.Expanded = true;
			// For a non-administrator this adds nothing, which leaves ItemLinks.Count at 0 for the
			// check below.
			BuildSeeAlsoItems(seeAlsoNavBarGroup);
			// Hide the group if there are no items
			if (seeAlsoNavBarGroup.ItemLinks.Count == 0)
			{
				// An empty See Also header would show with no links, so it is hidden instead.
				seeAlsoNavBarGroup.Visible = false;
			}

			// Set Tasks group as the active one
			this.libraryBrowseNavBar.ActiveGroup = tasksNavBarGroup;
		}

		private void BuildSeeAlsoItems(BrariVanNavBarGroup seeAlsoNavBarGroup)
		{
			// Only administrators get the Users and Master Items links.
			bool isAdministrator = TDE.Security.IsAdministrator();
			if (!isAdministrator)
			{
				return;
			}

			_usersNavBarItem = BuildNavBarItem("usersNavBarItem", "Users", BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.user_16, UsersMetadataId, this.libraryBrowseNavBar, seeAlsoNavBarGroup);
			_usersNavBarItem.LinkClicked += new NavBarLinkEventHandler(usersNavBarItem_LinkClicked);
			// BuildNavBarItem creates every item disabled. These two are re-enabled here because,
			// unlike the task items, they are not registered with any command observer.
			_usersNavBarItem.Enabled = true;

			_masterItemsNavBarItem = BuildNavBarItem("masterItemsNavBarItem", "Master Items", BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.MasterItems_16x16, MasterItemsMetadataId, this.libraryBrowseNavBar, seeAlsoNavBarGroup);
			_masterItemsNavBarItem.LinkClicked += new NavBarLinkEventHandler(masterItemsNavBarItem_LinkClicked);
			_masterItemsNavBarItem.Enabled = true;
        }

		void masterItemsNavBarItem_LinkClicked(object sender, NavBarLinkEventArgs e)
		{
			// The string is the panel name handed to the administration console, not a command
			// key.
			OpenConfigPanel("MasterItemBaseDataPanel");
		}

		void usersNavBarItem_LinkClicked(object sender, NavBarLinkEventArgs e)
		{
			OpenConfigPanel("UserBaseDataConfigurationPanel");
		}

		void checkInLibraryItemNavBarItem_LinkClicked(object sender, NavBarLinkEventArgs e)
		{
			// The task handlers pass null as the command parameter.
			_libraryExplorer.ExplorerCommands["CheckInLibraryItem"].Execute(null);
		}

		void _printNavBarItem_LinkClicked(object sender, NavBarLinkEventArgs e)
		{
			// Only the print handler passes the panel itself as the parameter of SelectReport.
			_libraryExplorer.ExplorerCommands["SelectReport"].Execute(this);
		}

		void checkOutLibraryItemNavBarItem_LinkClicked(object sender, NavBarLinkEventArgs e)
		{
			_libraryExplorer.ExplorerCommands["CheckOutLibraryItem"].Execute(null);
		}

		void deleteLibraryNavBarItem_LinkClicked(object sender, NavBarLinkEventArgs e)
		{
			_libraryExplorer.ExplorerCommands["DeleteLibraryItem"].Execute(null);
		}

		void openLibraryItemNavBarItem_LinkClicked(object sender, NavBarLinkEventArgs e)
		{
			_libraryExplorer.ExplorerCommands["OpenLibraryItem"].Execute(null);
		}

		void newLibraryItemNavBarItem_LinkClicked(object sender, NavBarLinkEventArgs e)
		{
			_libraryExplorer.ExplorerCommands["NewLibraryItem"].Execute(null);
		}

		private void SetUpCommands()
		{
			// The keys match those used in the click handlers, so each item observes the same
			// command it executes. Only the six task items are registered.
			_libraryExplorer.ExplorerCommandObservers["NewLibraryItem"].Add(_newLibraryItemNavBarItem);
			_libraryExplorer.ExplorerCommandObservers["OpenLibraryItem"].Add(_openLibraryItemNavBarItem);
			_libraryExplorer.ExplorerCommandObservers["DeleteLibraryItem"].Add(_deleteLibraryNavBarItem);
			_libraryExplorer.ExplorerCommandObservers["CheckOutLibraryItem"].Add(_checkOutLibraryItemNavBarItem);
			_libraryExplorer.ExplorerCommandObservers["CheckInLibraryItem"].Add(_checkInLibraryItemNavBarItem);
			_libraryExplorer.ExplorerCommandObservers["SelectReport"].Add(_printNavBarItem);
		}

		private BrariVanNavBarGroup BuildNavBarGroup(
			string name,
			string caption,
			int metadataId,
			NavBarControl navBarControl)
		{
			BrariVanNavBarGroup navBarGroup = new BrariVanNavBarGroup();
			navBarGroup.Caption = caption;
			// New groups start collapsed, and each caller expands its own group.
			navBarGroup.Expanded = false;
			// Small icons with text suit the 16x16 images passed to BuildNavBarItem.
			navBarGroup.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
			navBarGroup.Name = name;

			// The group is added to the control before SetMetadataId is called, so it already
			// belongs to the bar when its id is set.
			navBarControl.Groups.Add(navBarGroup);

			this.SetMetadataId(navBarGroup, metadataId);

			return navBarGroup;
		}

		private BrariVanNavBarItem BuildNavBarItem(
			string name,
			string caption,
			Image image,
			int metadataId,
			NavBarControl navBarControl,
			BrariVanNavBarGroup navBarGroup)
		{
			BrariVanNavBarItem navBarItem = new BrariVanNavBarItem();
			navBarItem.Appearance.Options.UseTextOptions = true;
			// Left-aligns the caption; UseTextOptions must be true for this text option to apply.
			navBarItem.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
			navBarItem.Caption = caption;
			navBarItem.Name = name;
			navBarItem.SmallImage = image;
			// Items start disabled. Anything that should be clickable must be enabled later,
			// either directly or through a command observer.
			navBarItem.Enabled = false;

			// An item is both registered in the control's Items collection and linked into the
			// group; the ItemLinks entry is what BuildNavBarItems counts to decide whether See
			// Also is shown.
			navBarControl.Items.Add(navBarItem);
			navBarGroup.ItemLinks.Add(new NavBarItemLink(navBarItem));

			this.SetMetadataId(navBarItem, metadataId);

			return navBarItem;
		}

		private void OpenConfigPanel(string panelName)
		{
			// The "as" cast gives null if the command is missing or of another type, and in that
			// case the click does nothing.
			DisplayAdministrationConsole administrationConsole =
				AdministrationAddIn.Instance.AdministrationModule.Commands["DisplayAdministrationConsole"] as DisplayAdministrationConsole;

			if (administrationConsole != null)
			{
				// The panel name is set on the command object before Execute, so this run opens
				// the requested panel.
				administrationConsole.PanelToOpenName = panelName;
				administrationConsole.Execute(null);
			}
		}

		protected override void BeginApplyMetadata()
		{
			// Paired with EndApplyMetadata, this batches nav bar changes made while the base panel
			// applies metadata; leaving out either call leaves the bar's update count unbalanced.
			this.libraryBrowseNavBar.BeginUpdate();
		}

		protected override void EndApplyMetadata()
		{
			this.libraryBrowseNavBar.EndUpdate();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			// Always calls the base dispose, whether or not components exists.
			base.Dispose(disposing);
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.libraryBrowseNavBar = new DevExpress.XtraNavBar.NavBarControl();
			((System.ComponentModel.ISupportInitialize)(this.libraryBrowseNavBar)).BeginInit();
			this.SuspendLayout();
			// 
			// libraryBrowseNavBar
			// 
			this.libraryBrowseNavBar.ActiveGroup = null;
			this.libraryBrowseNavBar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.libraryBrowseNavBar.Location = new System.Drawing.Point(0, 0);
			this.libraryBrowseNavBar.Name = "libraryBrowseNavBar";
			this.libraryBrowseNavBar.Size = new System.Drawing.Size(181, 190);
			this.libraryBrowseNavBar.TabIndex = 1;
			this.libraryBrowseNavBar.Text = "navBarControl1";
			this.libraryBrowseNavBar.View = new DevExpress.XtraNavBar.ViewInfo.XPExplorerBarViewInfoRegistrator();
			// 
			// LibraryNavigationBar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.libraryBrowseNavBar);
			this.Name = "LibraryNavigationBar";
			this.ConsolidateMetadataIds();
			((System.ComponentModel.ISupportInitialize)(this.libraryBrowseNavBar)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
