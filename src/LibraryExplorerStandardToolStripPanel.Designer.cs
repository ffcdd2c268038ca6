using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BrariVan.Application.Framework.WinForms;

namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
    internal partial class LibraryExplorerStandardToolStripPanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// This strip is what the ToolStrip property returns, and it holds the items in display
        /// order.
        /// </summary>
        private BrariVanToolStrip libraryToolStrip;
        private BrariVanToolStripSplitButton newToolStripSplitButton;
        private BrariVanToolStripMenuItem newLibraryItemToolStripMenuItem;
        private BrariVanToolStripButton openToolStripButton;
        private ToolStripSeparator toolStripSeparator1;
        private BrariVanToolStripButton deleteToolStripButton;
        private ToolStripSeparator toolStripSeparator2;
        private BrariVanToolStripButton checkInToolStripButton;
        private BrariVanToolStripButton checkOutToolStripButton;
        private ToolStripSeparator toolStripSeparator3;
        private BrariVanToolStripButton helpToolStripButton;
        /// <summary>
        /// The print button observes the "SelectReport" command, a literal rather than one of the
        /// library command names.
        /// </summary>
        private BrariVanToolStripButton printToolStripButton;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposed by its parent or through IDisposable, the panel still leaves the explorer's
            // commands and clicks first: Dispose() lets go of the explorer and comes back here.
            if (disposing && _libraryExplorer != null)
            {
                Dispose();
                return;
            }
            // components stays null unless the designer adds a component to it, so the null check
            // is required before disposing it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always call the base so the toolbar and its child items are disposed with the panel.
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            MetadataLeaf metadataLeaf1 = new MetadataLeaf();
            MetadataLeaf metadataLeaf2 = new MetadataLeaf();
            MetadataLeaf metadataLeaf3 = new MetadataLeaf();
            MetadataLeaf metadataLeaf4 = new MetadataLeaf();
            MetadataLeaf metadataLeaf5 = new MetadataLeaf();
            MetadataLeaf metadataLeaf6 = new MetadataLeaf();
            MetadataLeaf metadataLeaf7 = new MetadataLeaf();
            MetadataContainer metadataContainer1 = new MetadataContainer();
            newToolStripSplitButton = new BrariVanToolStripSplitButton();
            newLibraryItemToolStripMenuItem = new BrariVanToolStripMenuItem();
            openToolStripButton = new BrariVanToolStripButton();
            deleteToolStripButton = new BrariVanToolStripButton();
            printToolStripButton = new BrariVanToolStripButton();
            checkInToolStripButton = new BrariVanToolStripButton();
            checkOutToolStripButton = new BrariVanToolStripButton();
            helpToolStripButton = new BrariVanToolStripButton();
            libraryToolStrip = new BrariVanToolStrip();
            toolStripSeparator1 = new ToolStripSeparator();
            toolStripSeparator2 = new ToolStripSeparator();
            toolStripSeparator3 = new ToolStripSeparator();
            ((ISupportInitialize)libraryToolStrip).BeginInit();
            libraryToolStrip.SuspendLayout();
            SuspendLayout();
            // 
            // newToolStripSplitButton
            // 
            newToolStripSplitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            newToolStripSplitButton.DefaultItem = newLibraryItemToolStripMenuItem;
            newToolStripSplitButton.DropDownItems.AddRange(new ToolStripItem[] { newLibraryItemToolStripMenuItem });
            newToolStripSplitButton.Name = "newToolStripSplitButton";
            newToolStripSplitButton.SettingsKey = "LibraryExplorerStandardToolStripPanel.newToolStripSplitButton";
            newToolStripSplitButton.Size = new System.Drawing.Size(77, 22);
            newToolStripSplitButton.Text = "Library Item";
            // 
            // newLibraryItemToolStripMenuItem
            // 
            newLibraryItemToolStripMenuItem.Image = global::BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.libraryitem;
            newLibraryItemToolStripMenuItem.Name = "newLibraryItemToolStripMenuItem";
            newLibraryItemToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
            newLibraryItemToolStripMenuItem.Text = "Library Item";
            // 
            // openToolStripButton
            // 
            openToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            openToolStripButton.Image = global::BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.Open_16x16;
            openToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            openToolStripButton.Name = "openToolStripButton";
            openToolStripButton.Size = new System.Drawing.Size(23, 22);
            openToolStripButton.Text = "OpenLibraryItem";
            // 
            // deleteToolStripButton
            // 
            deleteToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            deleteToolStripButton.Image = global::BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.library_delete;
            deleteToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            deleteToolStripButton.Name = "deleteToolStripButton";
            deleteToolStripButton.Size = new System.Drawing.Size(23, 22);
            deleteToolStripButton.Text = "Delete WorkOrder";
            // 
            // printToolStripButton
            // 
            printToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            printToolStripButton.Image = global::BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.library_print;
            printToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            printToolStripButton.Name = "printToolStripButton";
            printToolStripButton.Size = new System.Drawing.Size(23, 22);
            printToolStripButton.Text = "Print";
            // 
            // checkInToolStripButton
            // 
            checkInToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            checkInToolStripButton.Image = global::BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.checkin;
            checkInToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            checkInToolStripButton.Name = "checkInToolStripButton";
            checkInToolStripButton.Size = new System.Drawing.Size(23, 22);
            checkInToolStripButton.Text = "Check In";
            // 
            // checkOutToolStripButton
            // 
            checkOutToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            checkOutToolStripButton.Image = global::BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.checkout;
            checkOutToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            checkOutToolStripButton.Name = "checkOutToolStripButton";
            checkOutToolStripButton.Size = new System.Drawing.Size(23, 22);
            checkOutToolStripButton.Text = "Check Out";
            // 
            // helpToolStripButton
            // 
            helpToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            helpToolStripButton.Image = BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.library_help;
            helpToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            helpToolStripButton.Name = "helpToolStripButton";
            helpToolStripButton.Size = new System.Drawing.Size(23, 22);
            helpToolStripButton.Text = "Help";
            // 
            // libraryToolStrip
            // 
            libraryToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            libraryToolStrip.Items.AddRange(new ToolStripItem[] {
            newToolStripSplitButton,
            openToolStripButton,
            toolStripSeparator1,
            deleteToolStripButton,
            printToolStripButton,
            toolStripSeparator2,
            checkInToolStripButton,
            checkOutToolStripButton,
            toolStripSeparator3,
            helpToolStripButton});
            libraryToolStrip.Location = new System.Drawing.Point(0, 0);
            metadataLeaf1.ComponentName = null;
            metadataLeaf1.Id = -1;
            metadataLeaf1.ThisComponent = newToolStripSplitButton;
            metadataLeaf2.ComponentName = null;
            metadataLeaf2.Id = 568;
            metadataLeaf2.ThisComponent = openToolStripButton;
            metadataLeaf3.ComponentName = null;
            metadataLeaf3.Id = 571;
            metadataLeaf3.ThisComponent = deleteToolStripButton;
            metadataLeaf4.ComponentName = null;
            metadataLeaf4.Id = 569;
            metadataLeaf4.ThisComponent = printToolStripButton;
            metadataLeaf5.ComponentName = null;
            metadataLeaf5.Id = 3334;
            metadataLeaf5.ThisComponent = checkInToolStripButton;
            metadataLeaf6.ComponentName = null;
            metadataLeaf6.Id = 3333;
            metadataLeaf6.ThisComponent = checkOutToolStripButton;
            metadataLeaf7.ComponentName = null;
            metadataLeaf7.Id = 584;
            metadataLeaf7.ThisComponent = helpToolStripButton;
            libraryToolStrip.MetadataIds.Add(metadataLeaf1);
            libraryToolStrip.MetadataIds.Add(metadataLeaf2);
            libraryToolStrip.MetadataIds.Add(metadataLeaf3);
            libraryToolStrip.MetadataIds.Add(metadataLeaf4);
            libraryToolStrip.MetadataIds.Add(metadataLeaf5);
            libraryToolStrip.MetadataIds.Add(metadataLeaf6);
            libraryToolStrip.MetadataIds.Add(metadataLeaf7);
            libraryToolStrip.Name = "libraryToolStrip";
            libraryToolStrip.SettingsKey = "LibraryToolbar.libraryToolStripContainer.libraryToolStrip";
            libraryToolStrip.Size = new System.Drawing.Size(274, 25);
            libraryToolStrip.TabIndex = 0;
            libraryToolStrip.Text = "Standard Toolbar";
            libraryToolStrip.ToolStripMetadataId = 535;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // LibraryExplorerStandardToolStripPanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(libraryToolStrip);
            metadataContainer1.ComponentName = "libraryToolStrip";
            metadataContainer1.MetadataIds.Add(metadataLeaf1);
            metadataContainer1.MetadataIds.Add(metadataLeaf2);
            metadataContainer1.MetadataIds.Add(metadataLeaf3);
            metadataContainer1.MetadataIds.Add(metadataLeaf4);
            metadataContainer1.MetadataIds.Add(metadataLeaf5);
            metadataContainer1.MetadataIds.Add(metadataLeaf6);
            metadataContainer1.MetadataIds.Add(metadataLeaf7);
            metadataContainer1.ThisComponent = libraryToolStrip;
            MetadataIds.Add(metadataContainer1);
            Name = "LibraryExplorerStandardToolStripPanel";
            Size = new System.Drawing.Size(295, 49);
            ConsolidateMetadataIds();
            ((System.Configuration.IPersistComponentSettings)this.newToolStripSplitButton).LoadComponentSettings();
            ((System.Configuration.IPersistComponentSettings)this.libraryToolStrip).LoadComponentSettings();
            ((ISupportInitialize)libraryToolStrip).EndInit();
            libraryToolStrip.ResumeLayout(false);
            libraryToolStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
