using BrariVan.Application.Framework.WinForms;

namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
    partial class LibraryItemDetailWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }        

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            BrariVan.Application.Framework.WinForms.MetadataLeaf metadataLeaf1 = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            BrariVan.Application.Framework.WinForms.MetadataLeaf metadataLeaf2 = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            BrariVan.Application.Framework.WinForms.MetadataLeaf metadataLeaf3 = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            BrariVan.Application.Framework.WinForms.MetadataLeaf metadataLeaf4 = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            BrariVan.Application.Framework.WinForms.MetadataLinkableContainer metadataLinkableContainer1 = new BrariVan.Application.Framework.WinForms.MetadataLinkableContainer();
            BrariVan.Application.Framework.WinForms.MetadataLinkableContainer metadataLinkableContainer2 = new BrariVan.Application.Framework.WinForms.MetadataLinkableContainer();
            BrariVan.Application.Framework.WinForms.MetadataLinkableContainer metadataLinkableContainer3 = new BrariVan.Application.Framework.WinForms.MetadataLinkableContainer();
            BrariVan.Application.Framework.WinForms.MetadataLinkableContainer metadataLinkableContainer4 = new BrariVan.Application.Framework.WinForms.MetadataLinkableContainer();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LibraryItemDetailWindow));
            BrariVan.Application.Framework.WinForms.MetadataContainer metadataContainer1 = new BrariVan.Application.Framework.WinForms.MetadataContainer();
            BrariVan.Application.Framework.WinForms.MetadataContainer metadataContainer2 = new BrariVan.Application.Framework.WinForms.MetadataContainer();
            BrariVan.Application.Framework.WinForms.MetadataContainer metadataContainer3 = new BrariVan.Application.Framework.WinForms.MetadataContainer();
            this.libraryItemHeaderPanel = new LibraryItemHeaderPanel();
            this.fileMenuItem = new BrariVanToolStripMenuItem();
            this.newMenuItem = new BrariVanToolStripMenuItem();
            this.newLibraryItemMenuItem = new BrariVanToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.saveMenuItem = new BrariVanToolStripMenuItem();
            this.saveAndClose = new BrariVanToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteMenuItem = new BrariVanToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.closeMenuItem = new BrariVanToolStripMenuItem();
            this.viewMenuItem = new BrariVanToolStripMenuItem();
            this.tabsMenuItem = new BrariVanToolStripMenuItem();
            this.tabsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.viewToolbarsMenuItem = new BrariVanToolStripMenuItem();
            this.actionMenuItem = new BrariVanToolStripMenuItem();
            this.checkOutMenuItem = new BrariVanToolStripMenuItem();
            this.checkInMenuItem = new BrariVanToolStripMenuItem();
            this.helpMenuItem = new BrariVanToolStripMenuItem();
            this.brarivanHelpMenuItem = new BrariVanToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutMenuItem = new BrariVanToolStripMenuItem();
            this.libraryItemStatusStrip = new BrariVanStatusStrip();
            this.resourceAllocationBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.libraryItemDetailMenuStrip = new BrariVanMenuStrip();
            this._brariVanTabControlPair = new BrariVanTabControlPair();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.libraryItemStatusStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.resourceAllocationBindingSource)).BeginInit();
            this.libraryItemDetailMenuStrip.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // libraryItemHeaderPanel
            // 
            this.libraryItemHeaderPanel.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.libraryItemHeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.libraryItemHeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.libraryItemHeaderPanel.Margin = new System.Windows.Forms.Padding(0);
            metadataLeaf1.ComponentName = "statusTextBox";
            metadataLeaf1.Id = 3347;
            metadataLeaf2.ComponentName = "assetNumberTextBox";
            metadataLeaf2.Id = 3346;
            metadataLeaf3.ComponentName = "serialNumberTextBox";
            metadataLeaf3.Id = 3345;
            metadataLeaf4.ComponentName = "libraryItemNameButtonEdit";
            metadataLeaf4.Id = 3344;
            this.libraryItemHeaderPanel.MetadataIds.Add(metadataLeaf1);
            this.libraryItemHeaderPanel.MetadataIds.Add(metadataLeaf2);
            this.libraryItemHeaderPanel.MetadataIds.Add(metadataLeaf3);
            this.libraryItemHeaderPanel.MetadataIds.Add(metadataLeaf4);
            this.libraryItemHeaderPanel.Name = "libraryItemHeaderPanel";
            this.libraryItemHeaderPanel.Padding = new System.Windows.Forms.Padding(10, 10, 5, 0);
            this.libraryItemHeaderPanel.Size = new System.Drawing.Size(852, 48);
            this.libraryItemHeaderPanel.TabIndex = 1;
            this.libraryItemHeaderPanel.TabStop = false;            
            this.libraryItemHeaderPanel.ConsolidateMetadataIds();
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newMenuItem,
            this.toolStripSeparator4,
            this.saveMenuItem,
            this.saveAndClose,
            this.toolStripSeparator5,
            this.deleteMenuItem,
            this.toolStripSeparator6,
            this.closeMenuItem});
            this.fileMenuItem.Name = "fileMenuItem";
            this.fileMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileMenuItem.Text = "&File";
            // 
            // newMenuItem
            // 
            this.newMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newLibraryItemMenuItem});
            this.newMenuItem.Name = "newMenuItem";
            this.newMenuItem.Size = new System.Drawing.Size(214, 22);
            this.newMenuItem.Text = "New";
            // 
            // newLibraryItemMenuItem
            // 
            this.newLibraryItemMenuItem.Image = global::BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.libraryitem;
            this.newLibraryItemMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newLibraryItemMenuItem.Name = "newLibraryItemMenuItem";
            this.newLibraryItemMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.newLibraryItemMenuItem.Size = new System.Drawing.Size(167, 22);
            this.newLibraryItemMenuItem.Text = "Library Item";
            this.newLibraryItemMenuItem.Click += new System.EventHandler(this.newLibraryItemMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(211, 6);
            // 
            // saveMenuItem
            // 
            this.saveMenuItem.Image = global::BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.Save_16x16;
            this.saveMenuItem.Name = "saveMenuItem";
            this.saveMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveMenuItem.Size = new System.Drawing.Size(214, 22);
            this.saveMenuItem.Text = "&Save";
            this.saveMenuItem.Click += new System.EventHandler(this.OnSave);
            // 
            // saveAndClose
            // 
            this.saveAndClose.Image = global::BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.Save_And_Close;
            this.saveAndClose.Name = "saveAndClose";
            this.saveAndClose.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.S)));
            this.saveAndClose.Size = new System.Drawing.Size(214, 22);
            this.saveAndClose.Text = "Save and Close";
            this.saveAndClose.Click += new System.EventHandler(this.OnSaveAndClose);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(211, 6);
            // 
            // deleteMenuItem
            // 
            this.deleteMenuItem.Image = global::BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.library_delete;
            this.deleteMenuItem.Name = "deleteMenuItem";
            this.deleteMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.deleteMenuItem.Size = new System.Drawing.Size(214, 22);
            this.deleteMenuItem.Text = "Delete";
            this.deleteMenuItem.Click += new System.EventHandler(this.OnDelete);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(211, 6);
            // 
            // closeMenuItem
            // 
            this.closeMenuItem.Name = "closeMenuItem";
            this.closeMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
            this.closeMenuItem.Size = new System.Drawing.Size(214, 22);
            this.closeMenuItem.Text = "&Close";
            this.closeMenuItem.Click += new System.EventHandler(this.closeMenuItem_Click);
            // 
            // viewMenuItem
            // 
            this.viewMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tabsMenuItem,
            this.viewToolbarsMenuItem});
            this.viewMenuItem.Name = "viewMenuItem";
            this.viewMenuItem.Size = new System.Drawing.Size(42, 20);
            this.viewMenuItem.Text = "View";
            // 
            // tabsMenuItem
            // 
            this.tabsMenuItem.DropDown = this.tabsContextMenuStrip;
            this.tabsMenuItem.Name = "tabsMenuItem";
            this.tabsMenuItem.Size = new System.Drawing.Size(118, 22);
            this.tabsMenuItem.Text = "Tabs";
            // 
            // tabsContextMenuStrip
            // 
            this.tabsContextMenuStrip.Name = "tabsContextMenuStrip";
            this.tabsContextMenuStrip.Size = new System.Drawing.Size(153, 26);
            // 
            // viewToolbarsMenuItem
            // 
            this.viewToolbarsMenuItem.Name = "viewToolbarsMenuItem";
            this.viewToolbarsMenuItem.Size = new System.Drawing.Size(118, 22);
            this.viewToolbarsMenuItem.Text = "Toolbars";
            // 
            // actionMenuItem
            // 
            this.actionMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.checkOutMenuItem,
            this.checkInMenuItem});
            this.actionMenuItem.Name = "actionMenuItem";
            this.actionMenuItem.Size = new System.Drawing.Size(54, 20);
            this.actionMenuItem.Text = "Actions";
            // 
            // checkOutMenuItem
            // 
            this.checkOutMenuItem.Image = global::BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.checkout;
            this.checkOutMenuItem.Name = "checkOutMenuItem";
            this.checkOutMenuItem.Size = new System.Drawing.Size(128, 22);
            this.checkOutMenuItem.Text = "Check Out";
            this.checkOutMenuItem.Click += new System.EventHandler(this.OnCheckOut);
            // 
            // checkInMenuItem
            // 
            this.checkInMenuItem.Image = global::BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.checkin;
            this.checkInMenuItem.Name = "checkInMenuItem";
            this.checkInMenuItem.Size = new System.Drawing.Size(128, 22);
            this.checkInMenuItem.Text = "Check In";
            this.checkInMenuItem.Click += new System.EventHandler(this.OnCheckIn);
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.brarivanHelpMenuItem,
            this.toolStripSeparator7,
            this.aboutMenuItem});
            this.helpMenuItem.Name = "helpMenuItem";
            this.helpMenuItem.Size = new System.Drawing.Size(41, 20);
            this.helpMenuItem.Text = "Help";
            // 
            // brarivanHelpMenuItem
            // 
            this.brarivanHelpMenuItem.Image = global::BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.library_help;
            this.brarivanHelpMenuItem.Name = "brarivanHelpMenuItem";
            this.brarivanHelpMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.brarivanHelpMenuItem.Size = new System.Drawing.Size(161, 22);
            this.brarivanHelpMenuItem.Text = "BrariVan! Help";
            this.brarivanHelpMenuItem.Click += new System.EventHandler(this.brarivanHelpMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(158, 6);
            // 
            // aboutMenuItem
            // 
            this.aboutMenuItem.Image = global::BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.BrariVan_16x16;
            this.aboutMenuItem.Name = "aboutMenuItem";
            this.aboutMenuItem.Size = new System.Drawing.Size(161, 22);
            this.aboutMenuItem.Text = "&About";
            this.aboutMenuItem.Click += new System.EventHandler(this.aboutMenuItem_Click);
            // 
            // libraryItemStatusStrip
            // 
            this.libraryItemStatusStrip.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.resourceAllocationBindingSource, "Status", true));
            this.libraryItemStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel});
            this.libraryItemStatusStrip.Location = new System.Drawing.Point(0, 379);
            this.libraryItemStatusStrip.Name = "libraryItemStatusStrip";
            this.libraryItemStatusStrip.Size = new System.Drawing.Size(852, 22);
            this.libraryItemStatusStrip.TabIndex = 0;
            this.libraryItemStatusStrip.Text = "brariVanStatusStrip1";
            // 
            // resourceAllocationBindingSource
            // 
            this.resourceAllocationBindingSource.DataSource = typeof(BrariVan.Core.BOM.Library.ResourceAllocation);
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // libraryItemDetailMenuStrip
            // 
            this.libraryItemDetailMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenuItem,
            this.viewMenuItem,
            this.actionMenuItem,
            this.helpMenuItem});
            this.libraryItemDetailMenuStrip.Location = new System.Drawing.Point(0, 0);
            metadataLinkableContainer1.ComponentName = null;
            metadataLinkableContainer1.Id = -1;
            metadataLinkableContainer1.ThisComponent = this.fileMenuItem;
            metadataLinkableContainer2.ComponentName = null;
            metadataLinkableContainer2.Id = -1;
            metadataLinkableContainer2.ThisComponent = this.viewMenuItem;
            metadataLinkableContainer3.ComponentName = null;
            metadataLinkableContainer3.Id = -1;
            metadataLinkableContainer3.ThisComponent = this.actionMenuItem;
            metadataLinkableContainer4.ComponentName = null;
            metadataLinkableContainer4.Id = -1;
            metadataLinkableContainer4.ThisComponent = this.helpMenuItem;
            this.libraryItemDetailMenuStrip.MetadataIds.Add(metadataLinkableContainer1);
            this.libraryItemDetailMenuStrip.MetadataIds.Add(metadataLinkableContainer2);
            this.libraryItemDetailMenuStrip.MetadataIds.Add(metadataLinkableContainer3);
            this.libraryItemDetailMenuStrip.MetadataIds.Add(metadataLinkableContainer4);
            this.libraryItemDetailMenuStrip.Name = "libraryItemDetailMenuStrip";
            this.libraryItemDetailMenuStrip.Size = new System.Drawing.Size(852, 24);
            this.libraryItemDetailMenuStrip.TabIndex = 0;
            this.libraryItemDetailMenuStrip.Text = "brariVanMenuStrip1";
            // 
            // _brariVanTabControlPair
            // 
            this._brariVanTabControlPair.Dock = System.Windows.Forms.DockStyle.Fill;
            this._brariVanTabControlPair.Location = new System.Drawing.Point(0, 48);
            this._brariVanTabControlPair.MainControlWidthPercentage = 50;
            this._brariVanTabControlPair.Margin = new System.Windows.Forms.Padding(0);
            this._brariVanTabControlPair.Name = "_brariVanTabControlPair";
            this._brariVanTabControlPair.Padding = new System.Windows.Forms.Padding(10, 15, 0, 10);
            this._brariVanTabControlPair.Size = new System.Drawing.Size(852, 331);
            this._brariVanTabControlPair.TabIndex = 2;
            this._brariVanTabControlPair.UserSettingsKey = "";
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            this.toolStripContainer1.ContentPanel.Controls.Add(this._brariVanTabControlPair);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.libraryItemHeaderPanel);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.libraryItemStatusStrip);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(852, 401);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 24);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(852, 426);
            this.toolStripContainer1.TabIndex = 3;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // LibraryItemDetailWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(852, 450);
            this.Controls.Add(this.toolStripContainer1);
            this.Controls.Add(this.libraryItemDetailMenuStrip);
            this.HelpContextId = 5002;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.libraryItemDetailMenuStrip;            
            metadataContainer1.ComponentName = "LibraryItemHeaderPanel";
            metadataContainer1.MetadataIds.Add(metadataLeaf1);
            metadataContainer1.MetadataIds.Add(metadataLeaf2);
            metadataContainer1.MetadataIds.Add(metadataLeaf3);
            metadataContainer1.MetadataIds.Add(metadataLeaf4);
            metadataContainer1.ThisComponent = this.libraryItemHeaderPanel;
            metadataContainer2.ComponentName = "libraryItemStatusStrip";
            metadataContainer2.ThisComponent = this.libraryItemStatusStrip;
            metadataContainer3.ComponentName = "libraryItemDetailMenuStrip";
            metadataContainer3.MetadataIds.Add(metadataLinkableContainer1);
            metadataContainer3.MetadataIds.Add(metadataLinkableContainer2);
            metadataContainer3.MetadataIds.Add(metadataLinkableContainer3);
            metadataContainer3.MetadataIds.Add(metadataLinkableContainer4);
            metadataContainer3.ThisComponent = this.libraryItemDetailMenuStrip;
            this.MetadataIds.Add(metadataContainer1);
            this.MetadataIds.Add(metadataContainer2);
            this.MetadataIds.Add(metadataContainer3);
            this.Name = "LibraryItemDetailWindow";
            this.Text = "LibraryItemDetailWindow";
            this.WindowCaption = "LibraryItemDetailWindow";
            this.libraryItemStatusStrip.ResumeLayout(false);
            this.libraryItemStatusStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.resourceAllocationBindingSource)).EndInit();
            this.libraryItemDetailMenuStrip.ResumeLayout(false);
            this.libraryItemDetailMenuStrip.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();            
            this.MinimumSize = new System.Drawing.Size(860, 477);
            this.ResumeLayout(false);
            this.PerformLayout();

        }        

        private BrariVanMenuStrip libraryItemDetailMenuStrip;
        private BrariVanStatusStrip libraryItemStatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private LibraryItemHeaderPanel libraryItemHeaderPanel;
        private BrariVanTabControlPair _brariVanTabControlPair;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.BindingSource resourceAllocationBindingSource;
        private BrariVanToolStripMenuItem fileMenuItem;
        private BrariVanToolStripMenuItem newMenuItem;
        private BrariVanToolStripMenuItem newLibraryItemMenuItem;
        private BrariVanToolStripMenuItem saveMenuItem;
        private BrariVanToolStripMenuItem saveAndClose;
        private BrariVanToolStripMenuItem deleteMenuItem;
        private BrariVanToolStripMenuItem closeMenuItem;
        private BrariVanToolStripMenuItem viewMenuItem;
        private BrariVanToolStripMenuItem viewToolbarsMenuItem;
        private BrariVanToolStripMenuItem actionMenuItem;
        private BrariVanToolStripMenuItem helpMenuItem;
        private BrariVanToolStripMenuItem checkOutMenuItem;
        private BrariVanToolStripMenuItem checkInMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private BrariVanToolStripMenuItem brarivanHelpMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private BrariVanToolStripMenuItem aboutMenuItem;
        private BrariVanToolStripMenuItem tabsMenuItem;
        private System.Windows.Forms.ContextMenuStrip tabsContextMenuStrip;
    }
}
