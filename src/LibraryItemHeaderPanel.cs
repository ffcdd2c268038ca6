/*
 * Shows the name, serial number, asset tag and status of one ResourceAllocation in a single
 * four-column row, bound through one BindingSource that the ResourceAllocation property repoints.
 * When TDE is running, the constructor builds a status-to-caption map from the add-in's localizer
 * and hooks the status binding's Format event, so the read-only status box shows localized text
 * instead of the enum value. The name box's button opens an item listing dialog and, on OK, copies
 * the chosen product's summary name into the allocation, wrapping any failure in an
 * ApplicationErrorException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using BrariVan.Application.Framework.AOM;
using BrariVan.Application.Framework.WinForms;
using BrariVan.Core.BOM.Library;
using BrariVan.Core.BOM.Inventory;
using BrariVan.Framework.ErrorHandling;
using BrariVan.Utility.Common;
using BrariVan.Application.TechnicianClient.AddIn.Inventory;

namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
    public class LibraryItemHeaderPanel : BrariVanPanel
    {

        #region Constants

        /// <summary>
        /// Localizer keys for the five status captions, each read once per panel in the
        /// constructor.
        /// </summary>
        private const int MetadataStatusIn = 3348;
        private const int MetadataStatusOut = 3349;
        private const int MetadataStatusOverdue = 3350;
        private const int MetadataStatusPendingIn = 8883;
        private const int MetadataStatusPendingOut = 8884;

        #endregion 

        #region Fields

        private ResourceAllocation _resource = null;

        /// <summary>
        /// Stays null when TDE is not running; the Format handler that reads it is attached only in
        /// that same case.
        /// </summary>
        private Dictionary<ResourceAllocationStatus, string> _statusDisplayValues = null;

        #endregion  

        #region Initialization

        /// <summary>
        /// Chains to the main constructor with a null parent form.
        /// </summary>
        public LibraryItemHeaderPanel()
            : this(null)
        {
        }

        public LibraryItemHeaderPanel(BrariVanForm parent)
            : base(parent)
        {
            this.InitializeComponent();
            // Without this branch no handler is attached, and the status box shows whatever the
            // binding's own formatting makes of the enum.
            if (TDE.IsRunning)
            {
                _statusDisplayValues = new Dictionary<ResourceAllocationStatus, string>();
                _statusDisplayValues.Add(ResourceAllocationStatus.In, LibraryAddIn.Instance.Localizer[MetadataStatusIn]);
                _statusDisplayValues.Add(ResourceAllocationStatus.Out, LibraryAddIn.Instance.Localizer[MetadataStatusOut]);
                _statusDisplayValues.Add(ResourceAllocationStatus.Overdue, LibraryAddIn.Instance.Localizer[MetadataStatusOverdue]);
                _statusDisplayValues.Add(ResourceAllocationStatus.PendingIn, LibraryAddIn.Instance.Localizer[MetadataStatusPendingIn]);
                _statusDisplayValues.Add(ResourceAllocationStatus.PendingOut, LibraryAddIn.Instance.Localizer[MetadataStatusPendingOut]);
                // The indexer finds the Status binding added in InitializeComponent, so this must
                // come after that call.
                this.statusTextBox.DataBindings["Text"].Format += new ConvertEventHandler(this.LibraryItemHeaderPanel_Format);
            }
        }

        #endregion 

        #region Properties

        internal ResourceAllocation ResourceAllocation
        {
            get { return _resource; }
            set
            {
                _resource = value;
                // Repointing the source refreshes every bound box and the History child source,
                // which draws from this one.
                this.resourceAllocationBindingSource.DataSource = _resource;
            }
        }

        #endregion 
        
        #region Eventing

        /// <summary>
        /// Replaces the raw enum with its localized caption; no status (a cleared header) is left
        /// as it is. A status missing from the map throws KeyNotFoundException, so any new status
        /// value needs an entry in the constructor.
        /// </summary>
        internal void LibraryItemHeaderPanel_Format(object sender, ConvertEventArgs e)
        {
            if (e.Value is ResourceAllocationStatus)
            {
                ResourceAllocationStatus status = (ResourceAllocationStatus)e.Value;
                e.Value = _statusDisplayValues[status];
            }
        }

        private void libraryItemNameButtonEdit_ButtonClick(object sender, EventArgs e)
        {
            this.SelectProductName();
        }

        #endregion 

        #region Private Methods

        private void SelectProductName()
        {
            try
            {
                // Starting at None means only an explicit OK from the dialog leads to a name being
                // copied.
                DialogResult result = DialogResult.None;
                ItemListingDialog productListDialog = null;
                Product product;
                // The wait cursor is released when the using block ends, whether normally or by
                // exception.
                using (WaitCursor cursor = new WaitCursor())
                {
                    try
                    {
                        productListDialog = new ItemListingDialog();
                        result = productListDialog.ShowDialog(this);
                    }
                    catch (Exception ex)
                    {
                        // A failure creating or showing the dialog is tagged
                        // OpenMasterItemListing; the outer catch then wraps that exception again
                        // as NewTrackedItem.
                        throw new ApplicationErrorException(ex, InventoryModuleErrorCode.OpenMasterItemListing);
                    }
                    if (result == DialogResult.OK)
                    {
                        // Writing Name assumes ResourceAllocation was set; with no allocation the
                        // null reference is caught and wrapped by the outer handler.
                        product = productListDialog.Product;
                        //New product selected. Populate this object's UI with the default data.
                        _resource.Name = product.SummaryInfo.Name;
                    }
                    // The selected Product has already been read above, before the dialog is
                    // disposed here.
                    productListDialog.Dispose();
                }

            }
            catch (Exception ex)
            {
                throw new ApplicationErrorException(ex, InventoryModuleErrorCode.NewTrackedItem);
            }
        }

        #endregion

        #region Designer Generated Code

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
            // Designer-created components, including both binding sources and the table organizer,
            // are disposed only on an explicit dispose.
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
            this.components = new System.ComponentModel.Container();
            BrariVan.Application.Framework.WinForms.MetadataLeaf METADATALeaf1 = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            BrariVan.Application.Framework.WinForms.MetadataLeaf METADATALeaf3 = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            BrariVan.Application.Framework.WinForms.MetadataLeaf METADATALeaf4 = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            BrariVan.Application.Framework.WinForms.MetadataLeaf METADATALeaf5 = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            this.statusTextBox = new BrariVan.Application.Framework.WinForms.BrariVanLabeledTextBox();
            this.resourceAllocationBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.assetNumberTextBox = new BrariVan.Application.Framework.WinForms.BrariVanLabeledTextBox();
            this.serialNumberTextBox = new BrariVan.Application.Framework.WinForms.BrariVanLabeledTextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.historyBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tableLayoutOrganizer1 = new BrariVan.Application.Framework.WinForms.TableLayoutOrganizer(this.components);
            this.libraryItemNameButtonEdit = new BrariVan.Application.Framework.WinForms.BrariVanLabeledButtonTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.resourceAllocationBindingSource)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.historyBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // statusTextBox
            // 
            this.statusTextBox.Caption = "Status:";
            this.statusTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.resourceAllocationBindingSource, "Status", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, ""));
            this.statusTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statusTextBox.ErrorIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.statusTextBox.FormKey = null;
            this.statusTextBox.HasPaddingForErrorIcon = true;
            this.statusTextBox.InheritReadOnly = false;
            this.statusTextBox.Location = new System.Drawing.Point(662, 0);
            this.statusTextBox.Margin = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.statusTextBox.Name = "statusTextBox";
            this.statusTextBox.ReadOnly = true;
            this.statusTextBox.Size = new System.Drawing.Size(213, 40);
            this.statusTextBox.TabIndex = 3;
            // 
            // resourceAllocationBindingSource
            // 
            this.resourceAllocationBindingSource.DataSource = typeof(BrariVan.Core.BOM.Library.ResourceAllocation);
            // 
            // assetNumberTextBox
            // 
            this.assetNumberTextBox.Caption = "Asset Number:";
            this.assetNumberTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.resourceAllocationBindingSource, "AssetTag", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, ""));
            this.assetNumberTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.assetNumberTextBox.ErrorIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.assetNumberTextBox.FormKey = null;
            this.assetNumberTextBox.HasPaddingForErrorIcon = true;
            this.assetNumberTextBox.Location = new System.Drawing.Point(444, 0);
            this.assetNumberTextBox.Margin = new System.Windows.Forms.Padding(8, 0, 2, 0);
            this.assetNumberTextBox.Name = "assetNumberTextBox";
            this.assetNumberTextBox.Size = new System.Drawing.Size(208, 40);
            this.assetNumberTextBox.TabIndex = 2;
            // 
            // serialNumberTextBox
            // 
            this.serialNumberTextBox.Caption = "Serial Number:";
            this.serialNumberTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.resourceAllocationBindingSource, "SerialNumber", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, ""));
            this.serialNumberTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serialNumberTextBox.ErrorIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.serialNumberTextBox.FormKey = null;
            this.serialNumberTextBox.HasPaddingForErrorIcon = true;
            this.serialNumberTextBox.Location = new System.Drawing.Point(226, 0);
            this.serialNumberTextBox.Margin = new System.Windows.Forms.Padding(8, 0, 2, 0);
            this.serialNumberTextBox.Name = "serialNumberTextBox";
            this.serialNumberTextBox.Size = new System.Drawing.Size(208, 40);
            this.serialNumberTextBox.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 28F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24F));
            this.tableLayoutPanel1.Controls.Add(this.statusTextBox, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.assetNumberTextBox, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.serialNumberTextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.libraryItemNameButtonEdit, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(875, 36);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // historyBindingSource
            // 
            this.historyBindingSource.DataMember = "History";
            this.historyBindingSource.DataSource = this.resourceAllocationBindingSource;
            // 
            // tableLayoutOrganizer1
            // 
            this.tableLayoutOrganizer1.IsSettingTabIndexes = true;
            // 
            // libraryItemNameButtonEdit
            // 
            this.libraryItemNameButtonEdit.Caption = "Library Item Name:";
            this.libraryItemNameButtonEdit.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.resourceAllocationBindingSource, "Name", true));
            this.libraryItemNameButtonEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.libraryItemNameButtonEdit.ErrorIconAlignment = System.Windows.Forms.ErrorIconAlignment.MiddleRight;
            this.libraryItemNameButtonEdit.FormKey = null;
            this.libraryItemNameButtonEdit.HasPaddingForErrorIcon = true;
            this.libraryItemNameButtonEdit.Location = new System.Drawing.Point(0, 0);
            this.libraryItemNameButtonEdit.Margin = new System.Windows.Forms.Padding(0);
            this.libraryItemNameButtonEdit.Name = "libraryItemNameButtonEdit";
            this.libraryItemNameButtonEdit.Size = new System.Drawing.Size(218, 40);
            this.libraryItemNameButtonEdit.TabIndex = 4;
            this.libraryItemNameButtonEdit.ButtonClick += new System.EventHandler(this.libraryItemNameButtonEdit_ButtonClick);
            // 
            // LibraryItemHeaderPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            METADATALeaf1.ComponentName = "BrariVanLabeledTextBox";
            METADATALeaf1.Id = 3347;
            METADATALeaf1.ThisComponent = this.statusTextBox;
            METADATALeaf3.ComponentName = "BrariVanLabeledTextBox";
            METADATALeaf3.Id = 3346;
            METADATALeaf3.ThisComponent = this.assetNumberTextBox;
            METADATALeaf4.ComponentName = "BrariVanLabeledTextBox";
            METADATALeaf4.Id = 3345;
            METADATALeaf4.ThisComponent = this.serialNumberTextBox;
            METADATALeaf5.ComponentName = "BrariVanLabeledButtonTextBox";
            METADATALeaf5.Id = 3344;
            METADATALeaf5.ThisComponent = this.libraryItemNameButtonEdit;
            this.MetadataIds.Add(METADATALeaf1);
            this.MetadataIds.Add(METADATALeaf3);
            this.MetadataIds.Add(METADATALeaf4);
            this.MetadataIds.Add(METADATALeaf5);
            this.Name = "LibraryItemHeaderPanel";
            this.Size = new System.Drawing.Size(875, 36);
            this.ConsolidateMetadataIds();
            ((System.ComponentModel.ISupportInitialize)(this.resourceAllocationBindingSource)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.historyBindingSource)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private TableLayoutPanel tableLayoutPanel1;
        private BrariVanLabeledTextBox serialNumberTextBox;
        private BrariVanLabeledTextBox statusTextBox;
        private BrariVanLabeledTextBox assetNumberTextBox;
        private BindingSource resourceAllocationBindingSource;
        /// <summary>
        /// Child source over the allocation's History member; it follows whatever
        /// resourceAllocationBindingSource points to.
        /// </summary>
        private BindingSource historyBindingSource;
        private TableLayoutOrganizer tableLayoutOrganizer1;
        private BrariVanLabeledButtonTextBox libraryItemNameButtonEdit;


        #endregion

    }
}
