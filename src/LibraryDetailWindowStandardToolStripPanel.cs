/*
 * Builds the tool strip for a library item detail window: a Save split button with Save and Save
 * and Close entries, then Delete, Check Out, Check In and Help buttons. Every click handler passes
 * its sender and event args unchanged to the detail window given to the constructor, and that
 * window does all the work. InitializeComponent registers metadata ids for the four plain buttons,
 * both on the strip and through a container on the panel. The two save menu items get their ids
 * later, when ApplyMetadata hands them to the detail window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BrariVan.Application.TechnicianClient.AddIn.Library.Properties;

namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
    /// <summary>
    /// Represents the standard tool strip panel for Library item detail window.
    /// </summary>
    internal class LibraryDetailWindowStandardToolStripPanel : Framework.WinForms.BrariVanToolStripPanel
    {
        #region Constructors

        /// <summary>
        /// Constructs an instance of <see cref="LibraryDetailWindowStandardToolStripPanel"/>.
        /// </summary>
        /// <param name="detailWindow"></param>
        public LibraryDetailWindowStandardToolStripPanel(LibraryItemDetailWindow detailWindow)
        {
            // The window is stored without a null check, so a null argument only fails once a
            // button is clicked.
            _detailWindow = detailWindow;
            InitializeComponent();
        }

        #endregion

        #region Overrridden Methods

        /// <see cref="Framework.WinForms.BrariVanToolStripPanel.ApplyMetadata"/>
        protected override void ApplyMetadata()
        {
            // The flag is set only after both calls return, so if either throws, the next call
            // retries both.
            if (!this.IsMetadataApplied)
            {
                // The save menu items are not among the metadata leaves built in
                // InitializeComponent, so their ids are applied here through the detail window.
                _detailWindow.ApplyMetadata(saveToolStripMenuItem, 549);
                _detailWindow.ApplyMetadata(saveAndCloseToolStripMenuItem,
                    550);

                this.IsMetadataApplied = true;
            }
        }

        /// <summary>
        /// Gets the instance of <see cref="Framework.WinForms.BrariVanToolStrip"/>
        /// associated with this tool strip panel.
        /// </summary>
        public override Framework.WinForms.BrariVanToolStrip ToolStrip
        {
            // Returns the single strip created in InitializeComponent, which is the only control
            // added to this panel.
            get { return this.libraryToolStrip; }
        }

        #endregion

        #region Tool Strip Button Events

        /// <summary>
        /// Handles the click event of <see cref="deleteToolStripButton"/>.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void deleteToolStripButton_Click(object sender, EventArgs e)
        {
            // None of the handlers do any work of their own; the detail window decides what each
            // command does.
            _detailWindow.OnDelete(sender, e);
        }

        /// <summary>
        /// Handles the click event of <see cref="checkOutToolStripButton"/>.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkOutToolStripButton_Click(object sender, EventArgs e)
        {
            _detailWindow.OnCheckOut(sender, e);
        }

        /// <summary>
        /// Handles the click event of <see cref="checkInToolStripButton"/>.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkInToolStripButton_Click(object sender, EventArgs e)
        {
            _detailWindow.OnCheckIn(sender, e);
        }

        /// <summary>
        /// Handles the click event of <see cref="saveToolStripMenuItem"/>.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Save is the split button's DefaultItem, so a click on the button part of the split
            // button also runs this handler.
            _detailWindow.OnSave(sender, e);
        }

        /// <summary>
        /// Handles the click event of <see cref="saveAndCloseToolStripMenuItem"/>.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void saveAndCloseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _detailWindow.OnSaveAndClose(sender, e);
        }

        /// <summary>
        /// Handles the click event of <see cref="helpToolStripButton"/>.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void helpToolStripButton_Click(object sender, EventArgs e)
        {
            _detailWindow.OnHelp(sender, e);
        }

        #endregion

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit dispose, while base disposal runs
            // in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer generated code

        /// <summary>
        /// Order matters here: BeginInit and SuspendLayout come before the items are set up.
        /// ConsolidateMetadataIds runs once the container is added to the panel.
        /// LoadComponentSettings restores saved settings by each SettingsKey before EndInit and the
        /// layout resumes.
        /// </summary>
        private void InitializeComponent()
        {
            Framework.WinForms.MetadataLeaf metadataLeaf1 =
                new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            Framework.WinForms.MetadataLeaf
                metadataLeaf2 = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            Framework.WinForms.MetadataLeaf
                metadataLeaf3 = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            Framework.WinForms.MetadataLeaf
                metadataLeaf4 = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            Framework.WinForms.MetadataContainer
                metadataContainer1 = new BrariVan.Application.Framework.WinForms.MetadataContainer();
            this.libraryToolStrip = new BrariVan.Application.Framework.WinForms.BrariVanToolStrip();
            this.saveToolStripSplitButton = new BrariVan.Application.Framework.WinForms.BrariVanToolStripSplitButton();
            this.saveToolStripMenuItem = new BrariVan.Application.Framework.WinForms.BrariVanToolStripMenuItem();
            this.saveAndCloseToolStripMenuItem = new BrariVan.Application.Framework.WinForms.BrariVanToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteToolStripButton = new BrariVan.Application.Framework.WinForms.BrariVanToolStripButton();
            this.checkOutToolStripButton = new BrariVan.Application.Framework.WinForms.BrariVanToolStripButton();
            this.checkInToolStripButton = new BrariVan.Application.Framework.WinForms.BrariVanToolStripButton();
            this.helpToolStripButton = new BrariVan.Application.Framework.WinForms.BrariVanToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.libraryToolStrip)).BeginInit();
            this.libraryToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // libraryToolStrip
            // 
            this.libraryToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.libraryToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripSplitButton,
            this.toolStripSeparator1,
            this.deleteToolStripButton,
            this.toolStripSeparator2,
            this.checkOutToolStripButton,
            this.checkInToolStripButton,
            this.toolStripSeparator3,
            this.helpToolStripButton});
            this.libraryToolStrip.Location = new System.Drawing.Point(0, 0);
            metadataLeaf1.ComponentName = null;
            metadataLeaf1.Id = 571;
            metadataLeaf1.ThisComponent = this.deleteToolStripButton;
            metadataLeaf2.ComponentName = null;
            metadataLeaf2.Id = 3334;
            metadataLeaf2.ThisComponent = this.checkInToolStripButton;
            metadataLeaf3.ComponentName = null;
            metadataLeaf3.Id = 3333;
            metadataLeaf3.ThisComponent = this.checkOutToolStripButton;
            metadataLeaf4.ComponentName = null;
            metadataLeaf4.Id = 584;
            metadataLeaf4.ThisComponent = this.helpToolStripButton;
            this.libraryToolStrip.MetadataIds.Add(metadataLeaf1);
            this.libraryToolStrip.MetadataIds.Add(metadataLeaf2);
            this.libraryToolStrip.MetadataIds.Add(metadataLeaf3);
            this.libraryToolStrip.MetadataIds.Add(metadataLeaf4);
            this.libraryToolStrip.Name = "libraryToolStrip";
            this.libraryToolStrip.SettingsKey = "LibraryItemDetailWindow.toolStripContainer1.standardToolStrip";
            this.libraryToolStrip.Size = new System.Drawing.Size(199, 25);
            this.libraryToolStrip.TabIndex = 0;
            this.libraryToolStrip.Text = "Standard Toolbar";
            this.libraryToolStrip.ToolStripMetadataId = 535;
            // 
            // saveToolStripSplitButton
            // 
            this.saveToolStripSplitButton.DefaultItem = this.saveToolStripMenuItem;
            this.saveToolStripSplitButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.saveAndCloseToolStripMenuItem});
            this.saveToolStripSplitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripSplitButton.Name = "saveToolStripSplitButton";
            this.saveToolStripSplitButton.SettingsKey = "LibraryDetailWindowSaveAndCloseButton";
            this.saveToolStripSplitButton.Size = new System.Drawing.Size(48, 22);
            this.saveToolStripSplitButton.Text = "Save";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Image = global::BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.Save_16x16;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAndCloseToolStripMenuItem
            // 
            this.saveAndCloseToolStripMenuItem.Image = global::BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.Save_And_Close;
            this.saveAndCloseToolStripMenuItem.Name = "saveAndCloseToolStripMenuItem";
            this.saveAndCloseToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.saveAndCloseToolStripMenuItem.Text = "Save and Close";
            this.saveAndCloseToolStripMenuItem.Click += new System.EventHandler(this.saveAndCloseToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // deleteToolStripButton
            // 
            this.deleteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deleteToolStripButton.Image = global::BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.library_delete;
            this.deleteToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.deleteToolStripButton.Name = "deleteToolStripButton";
            this.deleteToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.deleteToolStripButton.Text = "Delete WorkOrder";
            this.deleteToolStripButton.Click += new System.EventHandler(this.deleteToolStripButton_Click);
            // 
            // checkOutToolStripButton
            // 
            this.checkOutToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.checkOutToolStripButton.Image = global::BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.checkout;
            this.checkOutToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.checkOutToolStripButton.Name = "checkOutToolStripButton";
            this.checkOutToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.checkOutToolStripButton.Text = "Check Out";
            this.checkOutToolStripButton.Click += new System.EventHandler(this.checkOutToolStripButton_Click);
            // 
            // checkInToolStripButton
            // 
            this.checkInToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.checkInToolStripButton.Image = global::BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.checkin;
            this.checkInToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.checkInToolStripButton.Name = "checkInToolStripButton";
            this.checkInToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.checkInToolStripButton.Text = "Check In";
            this.checkInToolStripButton.Click += new System.EventHandler(this.checkInToolStripButton_Click);
            // 
            // helpToolStripButton
            // 
            this.helpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.helpToolStripButton.Image = global::BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.library_help;
            this.helpToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.helpToolStripButton.Name = "helpToolStripButton";
            this.helpToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.helpToolStripButton.Text = "Help";
            this.helpToolStripButton.Click += new System.EventHandler(this.helpToolStripButton_Click);
            // 
            // LibraryDetailWindowStandardToolStripPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.libraryToolStrip);
            metadataContainer1.ComponentName = "libraryToolStrip";
            metadataContainer1.MetadataIds.Add(metadataLeaf1);
            metadataContainer1.MetadataIds.Add(metadataLeaf2);
            metadataContainer1.MetadataIds.Add(metadataLeaf3);
            metadataContainer1.MetadataIds.Add(metadataLeaf4);
            metadataContainer1.ThisComponent = this.libraryToolStrip;
            this.MetadataIds.Add(metadataContainer1);
            this.Name = "LibraryDetailWindowStandardToolStripPanel";
            this.Size = new System.Drawing.Size(291, 49);
            this.ConsolidateMetadataIds();
            ((System.Configuration.IPersistComponentSettings)(this.libraryToolStrip)).LoadComponentSettings();
            ((System.ComponentModel.ISupportInitialize)(this.libraryToolStrip)).EndInit();
            this.libraryToolStrip.ResumeLayout(false);
            this.libraryToolStrip.PerformLayout();
            ((System.Configuration.IPersistComponentSettings)(this.saveToolStripSplitButton)).LoadComponentSettings();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.ComponentModel.IContainer components;
        private Framework.WinForms.BrariVanToolStrip libraryToolStrip;
        internal Framework.WinForms.BrariVanToolStripButton deleteToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        internal Framework.WinForms.BrariVanToolStripButton checkInToolStripButton;
        internal Framework.WinForms.BrariVanToolStripButton checkOutToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        internal Framework.WinForms.BrariVanToolStripButton helpToolStripButton;
        internal Framework.WinForms.BrariVanToolStripSplitButton saveToolStripSplitButton;
        internal Framework.WinForms.BrariVanToolStripMenuItem saveToolStripMenuItem;
        internal Framework.WinForms.BrariVanToolStripMenuItem saveAndCloseToolStripMenuItem;
        /// <summary>
        /// The detail window that receives every command from this panel and applies metadata to
        /// the save menu items.
        /// </summary>
        private LibraryItemDetailWindow _detailWindow;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        #endregion
    }
}
