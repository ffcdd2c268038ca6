/*
 * Lists the history entries of one ResourceAllocation in a grid whose settings are saved under a
 * fixed view key. The constructor stores the allocation. BindPanelToData then adds a UserName
 * column taken from each entry's AllocatedToInformation.Name, hides four raw fields, and hands the
 * History collection to the grid with the current credentials. The public Dispose() releases the
 * allocation and the grid before the panel.
 */
using System;
using System.Configuration;
using System.ComponentModel;

using BrariVan.Core.Localization;
using BrariVan.Core.BOM.Library;

using BrariVan.Application.TechnicianClient;
using BrariVan.Application.Framework.AOM;
using BrariVan.Application.Framework.WinForms;
using System.Windows.Forms;
using BrariVan.Core.BOM;

namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
    public class LibraryItemHistoryPanel : BrariVanPanel
    {

        #region Fields

        /// <summary>
        /// Must still be set when BindPanelToData runs.
        /// </summary>
        private ResourceAllocation _resourceAllocation;

        #endregion 

        #region Initialization

        public LibraryItemHistoryPanel(ResourceAllocation resourceAllocation, BrariVanForm parent)
            : base(parent)
        {
            this.InitializeComponent();
            _resourceAllocation = resourceAllocation;
        }

        /// <summary>
        /// Hides Component.Dispose rather than overriding it, so it runs only when called through
        /// this type; it drops the allocation, disposes the grid, then the panel itself.
        /// </summary>
        public void Dispose()
        {
            _resourceAllocation = null;
            if (_brariVanGrid1 != null)
            {
                _brariVanGrid1.Dispose();
                _brariVanGrid1 = null;
            }
            base.Dispose();
        }

        #endregion 

        #region Overrides / Methods

        protected override void BindPanelToData()
        {
            base.BindPanelToData();
            // ViewDefinitions[0] is the LibHist view added in InitializeComponent. The column and
            // hidden fields must be in place before InitializeGrid builds the grid, and each
            // further call appends them again.
            _brariVanGrid1.ViewDefinitions[0].UnboundFields.Add(new UnboundFieldObject("UserName", DevExpress.Data.UnboundColumnType.String, "AllocatedToInformation.Name"));
            _brariVanGrid1.ViewDefinitions[0].HiddenFields.Add(new FieldObject("AllocatedToInformation"));
            _brariVanGrid1.ViewDefinitions[0].HiddenFields.Add(new FieldObject("User"));
            _brariVanGrid1.ViewDefinitions[0].HiddenFields.Add(new FieldObject("Parent"));
            _brariVanGrid1.ViewDefinitions[0].HiddenFields.Add(new FieldObject("Comments"));
            // Both the grid and the allocation must be non-null here, which no longer holds after
            // Dispose().
            _brariVanGrid1.InitializeGrid(TDE.Credentials, _resourceAllocation.History);
        }

        #endregion

        #region DOT NET CODE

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
            // Only the base teardown does real work here, because components stays null in this
            // class: InitializeComponent never creates it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            BrariVan.Application.Framework.WinForms.MetadataContainer METADATAContainer1 = new BrariVan.Application.Framework.WinForms.MetadataContainer();
            BrariVan.Application.Framework.WinForms.MetadataLinkableContainer METADATALinkableContainer1 = new BrariVan.Application.Framework.WinForms.MetadataLinkableContainer();
            BrariVan.Application.Framework.WinForms.ViewDefinition viewDefinition1 = new ViewDefinition();
            BrariVan.Application.Framework.WinForms.MetadataContainer METADATAContainer2 = new BrariVan.Application.Framework.WinForms.MetadataContainer();
            this._brariVanGrid1 = new BrariVan.Application.Framework.WinForms.BrariVanGrid();
            this.SuspendLayout();
            // 
            // _brariVanGrid1
            // 
            this._brariVanGrid1.AllowPreviewing = false;
            this._brariVanGrid1.AllowViewManagement = false;
            this._brariVanGrid1.Dock = DockStyle.Fill;
            this._brariVanGrid1.Location = new System.Drawing.Point(0, 0);
            this._brariVanGrid1.Margin = new System.Windows.Forms.Padding(0);
            METADATAContainer1.ComponentName = "internalMenuStrip";
            METADATALinkableContainer1.ComponentName = null;
            METADATALinkableContainer1.Id = -1;
            METADATAContainer1.MetadataIds.Add(METADATALinkableContainer1);
            this._brariVanGrid1.MetadataIds.Add(METADATAContainer1);
            this._brariVanGrid1.Name = "_brariVanGrid1";
            this._brariVanGrid1.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this._brariVanGrid1.Renderer.Source = null;
            this._brariVanGrid1.SaveSettings = true;
            this._brariVanGrid1.ShowGroupPanel = false;
            this._brariVanGrid1.ShowIndicator = false;
            this._brariVanGrid1.ShowStatus = true;
            this._brariVanGrid1.Size = new System.Drawing.Size(387, 357);
            this._brariVanGrid1.TabIndex = 0;
            viewDefinition1.TableName = "LibHist";
            this._brariVanGrid1.ViewDefinitions.Add(viewDefinition1);
            this._brariVanGrid1.ViewKey = "LibraryItemHistoryGrid";
            this._brariVanGrid1.ConsolidateMetadataIds();
            // 
            // LibraryItemHistoryPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._brariVanGrid1);
            this.Margin = new System.Windows.Forms.Padding(0);
            METADATAContainer2.ComponentName = "BrariVanGrid";
            METADATAContainer2.MetadataIds.Add(METADATAContainer1);
            METADATAContainer2.ThisComponent = this._brariVanGrid1;
            this.MetadataIds.Add(METADATAContainer2);
            this.Name = "LibraryItemHistoryPanel";
            this.Size = new System.Drawing.Size(387, 357);
            this.ConsolidateMetadataIds();
            ((System.Configuration.IPersistComponentSettings)(this._brariVanGrid1)).LoadComponentSettings();
            this.ResumeLayout(false);
        }
        #endregion

        private BrariVanGrid _brariVanGrid1;

        #endregion

    }
}
