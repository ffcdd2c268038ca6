namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
    using BrariVan.Core.DataAccess;
    using BrariVan.Application.Framework.AOM;
    using BrariVan.Application.Framework.WinForms;
    using BrariVan.Business.Library;
    
    
    partial class LibraryBrowsePanel
    {
        
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        
        private BrariVanGrid libraryGrid;
        
        private BrariVanContextMenuStrip libraryGridContextMenuStrip;
        private BrariVanToolStripMenuItem newLibraryItemToolStripMenuItem;
        private BrariVanToolStripMenuItem openLibraryItemToolStripMenuItem;
        private BrariVanToolStripMenuItem deleteLibraryItemToolStripMenuItem;
        private BrariVanToolStripMenuItem checkOutLibraryItemToolStripMenuItem;
        private BrariVanToolStripMenuItem checkInLibraryItemToolStripMenuItem;
        private BrariVanToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

        private System.EventHandler<EditableObjectSelectionChangeEventArgs> _librarySelectionChange;
        public event System.EventHandler<EditableObjectSelectionChangeEventArgs> LibrarySelectionChange
        {
            add
            {
                System.EventHandler<EditableObjectSelectionChangeEventArgs> priorHandler =
                    _librarySelectionChange;

                System.EventHandler<EditableObjectSelectionChangeEventArgs> newHandler =
                    (System.EventHandler<EditableObjectSelectionChangeEventArgs>)
                    System.Delegate.Combine(priorHandler, value);
                System.EventHandler<EditableObjectSelectionChangeEventArgs> currentPriorHandler =
                    System.Threading.Interlocked.CompareExchange(
                    ref _librarySelectionChange, newHandler, priorHandler);
                while ((object)currentPriorHandler != (object)priorHandler)
                {
                    priorHandler = currentPriorHandler;
                    newHandler = (System.EventHandler<EditableObjectSelectionChangeEventArgs>)
                        System.Delegate.Combine(priorHandler, value);
                    currentPriorHandler = System.Threading.Interlocked.CompareExchange(
                        ref _librarySelectionChange, newHandler, priorHandler);
                }
            }
            remove
            {
                System.EventHandler<EditableObjectSelectionChangeEventArgs> priorHandler =
                    _librarySelectionChange;

                System.EventHandler<EditableObjectSelectionChangeEventArgs> newHandler =
                    (System.EventHandler<EditableObjectSelectionChangeEventArgs>)
                    System.Delegate.Remove(priorHandler, value);
                System.EventHandler<EditableObjectSelectionChangeEventArgs> currentPriorHandler =
                    System.Threading.Interlocked.CompareExchange(
                    ref _librarySelectionChange, newHandler, priorHandler);
                while ((object)currentPriorHandler != (object)priorHandler)
                {
                    priorHandler = currentPriorHandler;
                    newHandler = (System.EventHandler<EditableObjectSelectionChangeEventArgs>)
                        System.Delegate.Remove(priorHandler, value);
                    currentPriorHandler = System.Threading.Interlocked.CompareExchange(
                        ref _librarySelectionChange, newHandler, priorHandler);
                }
            }
        }
        
        /// <summary>
        /// The embedded library grid.
        /// </summary>
        public BrariVanGrid LibraryGrid
        {
            get
            {
                return libraryGrid;
            }
        }
        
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
        
        #region Component Designer generated code
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LibraryBrowsePanel));
            BrariVan.Application.Framework.WinForms.MetadataContainer metadataContainer149 = new BrariVan.Application.Framework.WinForms.MetadataContainer();
            BrariVan.Application.Framework.WinForms.MetadataLinkableContainer metadataLinkableContainer138 = new BrariVan.Application.Framework.WinForms.MetadataLinkableContainer();
            BrariVan.Application.Framework.WinForms.ViewDefinition viewDefinition1 = new BrariVan.Application.Framework.WinForms.ViewDefinition();
            BrariVan.Application.Framework.WinForms.FieldObject fieldObject1 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.FieldObject fieldObject2 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.FieldObject fieldObject3 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.FieldObject fieldObject4 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.FieldObject fieldObject5 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.FieldObject fieldObject6 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.FieldObject fieldObject7 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.FieldObject fieldObject8 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.FieldObject fieldObject9 = new BrariVan.Application.Framework.WinForms.FieldObject();
            BrariVan.Application.Framework.WinForms.MetadataLinkableContainer metadataLinkableContainer139 = new BrariVan.Application.Framework.WinForms.MetadataLinkableContainer();
            BrariVan.Application.Framework.WinForms.MetadataLinkableContainer metadataLinkableContainer140 = new BrariVan.Application.Framework.WinForms.MetadataLinkableContainer();
            BrariVan.Application.Framework.WinForms.MetadataLinkableContainer metadataLinkableContainer141 = new BrariVan.Application.Framework.WinForms.MetadataLinkableContainer();
            BrariVan.Application.Framework.WinForms.MetadataLinkableContainer metadataLinkableContainer142 = new BrariVan.Application.Framework.WinForms.MetadataLinkableContainer();
            BrariVan.Application.Framework.WinForms.MetadataLinkableContainer metadataLinkableContainer143 = new BrariVan.Application.Framework.WinForms.MetadataLinkableContainer();
            BrariVan.Application.Framework.WinForms.MetadataLinkableContainer metadataLinkableContainer144 = new BrariVan.Application.Framework.WinForms.MetadataLinkableContainer();
            BrariVan.Application.Framework.WinForms.MetadataLinkableContainer metadataLinkableContainer145 = new BrariVan.Application.Framework.WinForms.MetadataLinkableContainer();
            BrariVan.Application.Framework.WinForms.MetadataLinkableContainer metadataLinkableContainer146 = new BrariVan.Application.Framework.WinForms.MetadataLinkableContainer();
            BrariVan.Application.Framework.WinForms.MetadataLinkableContainer metadataLinkableContainer147 = new BrariVan.Application.Framework.WinForms.MetadataLinkableContainer();
            BrariVan.Application.Framework.WinForms.MetadataContainer metadataContainer148 = new BrariVan.Application.Framework.WinForms.MetadataContainer();
            this.newLibraryItemToolStripMenuItem = new BrariVan.Application.Framework.WinForms.BrariVanToolStripMenuItem();
            this.openLibraryItemToolStripMenuItem = new BrariVan.Application.Framework.WinForms.BrariVanToolStripMenuItem();
            this.printToolStripMenuItem = new BrariVan.Application.Framework.WinForms.BrariVanToolStripMenuItem();
            this.deleteLibraryItemToolStripMenuItem = new BrariVan.Application.Framework.WinForms.BrariVanToolStripMenuItem();
            this.checkOutLibraryItemToolStripMenuItem = new BrariVan.Application.Framework.WinForms.BrariVanToolStripMenuItem();
            this.checkInLibraryItemToolStripMenuItem = new BrariVan.Application.Framework.WinForms.BrariVanToolStripMenuItem();
            this.libraryGrid = new BrariVan.Application.Framework.WinForms.BrariVanGrid();
            this.libraryGridContextMenuStrip = new BrariVan.Application.Framework.WinForms.BrariVanContextMenuStrip(this.components);
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.libraryGridContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // newLibraryItemToolStripMenuItem
            // 
            this.newLibraryItemToolStripMenuItem.Enabled = false;
            this.newLibraryItemToolStripMenuItem.Image = global::BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.libraryitem;
            this.newLibraryItemToolStripMenuItem.Name = "newLibraryItemToolStripMenuItem";
            this.newLibraryItemToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.newLibraryItemToolStripMenuItem.Text = "_New";
            this.newLibraryItemToolStripMenuItem.Click += new System.EventHandler(this.newLibraryItemToolStripMenuItem_Click);
            // 
            // openLibraryItemToolStripMenuItem
            // 
            this.openLibraryItemToolStripMenuItem.Enabled = false;
            this.openLibraryItemToolStripMenuItem.Image = global::BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.Open_16x16;
            this.openLibraryItemToolStripMenuItem.Name = "openLibraryItemToolStripMenuItem";
            this.openLibraryItemToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.openLibraryItemToolStripMenuItem.Text = "_Open";
            this.openLibraryItemToolStripMenuItem.Click += new System.EventHandler(this.openLibraryItemToolStripMenuItem_Click);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Enabled = false;
            this.printToolStripMenuItem.Image = global::BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.library_print;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.printToolStripMenuItem.Text = "_Print Report...";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // deleteLibraryItemToolStripMenuItem
            // 
            this.deleteLibraryItemToolStripMenuItem.Enabled = false;
            this.deleteLibraryItemToolStripMenuItem.Image = global::BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.library_delete;
            this.deleteLibraryItemToolStripMenuItem.Name = "deleteLibraryItemToolStripMenuItem";
            this.deleteLibraryItemToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.deleteLibraryItemToolStripMenuItem.Text = "_Delete";
            this.deleteLibraryItemToolStripMenuItem.Click += new System.EventHandler(this.deleteLibraryItemToolStripMenuItem_Click);
            // 
            // checkOutLibraryItemToolStripMenuItem
            // 
            this.checkOutLibraryItemToolStripMenuItem.Enabled = false;
            this.checkOutLibraryItemToolStripMenuItem.Image = global::BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.checkout;
            this.checkOutLibraryItemToolStripMenuItem.Name = "checkOutLibraryItemToolStripMenuItem";
            this.checkOutLibraryItemToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.checkOutLibraryItemToolStripMenuItem.Text = "_Check Out";
            this.checkOutLibraryItemToolStripMenuItem.Click += new System.EventHandler(this.checkOutLibraryItemToolStripMenuItem_Click);
            // 
            // checkInLibraryItemToolStripMenuItem
            // 
            this.checkInLibraryItemToolStripMenuItem.Enabled = false;
            this.checkInLibraryItemToolStripMenuItem.Image = global::BrariVan.Application.TechnicianClient.AddIn.Library.Properties.Resources.checkin;
            this.checkInLibraryItemToolStripMenuItem.Name = "checkInLibraryItemToolStripMenuItem";
            this.checkInLibraryItemToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.checkInLibraryItemToolStripMenuItem.Text = "_Check In";
            this.checkInLibraryItemToolStripMenuItem.Click += new System.EventHandler(this.checkInLibraryItemToolStripMenuItem_Click);
            // 
            // libraryGrid
            // 
            this.libraryGrid.AllowPreviewing = false;
            this.libraryGrid.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.libraryGrid.ContextMenuStrip = this.libraryGridContextMenuStrip;
            this.libraryGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.libraryGrid.Location = new System.Drawing.Point(0, 0);
            this.libraryGrid.Name = "libraryGrid";
            metadataContainer149.ComponentName = "internalMenuStrip";
            metadataLinkableContainer138.ComponentName = null;
            metadataLinkableContainer138.Id = -1;
            metadataContainer149.MetadataIds.Add(metadataLinkableContainer138);
            this.libraryGrid.MetadataIds.Add(metadataContainer149);
            this.libraryGrid.PreviewPaneLocation = BrariVan.Application.Framework.WinForms.PreviewLocation.Bottom;
            this.libraryGrid.Renderer.Source = null;
            this.libraryGrid.SaveSettings = true;
            this.libraryGrid.ShowIndicator = false;
            this.libraryGrid.ShowStatus = true;
            this.libraryGrid.Size = new System.Drawing.Size(500, 448);
            this.libraryGrid.TabIndex = 0;
            fieldObject1.FieldName = "PHONE_EXT";
            fieldObject2.FieldName = "PermitDelete";
            fieldObject3.FieldName = "PermitModify";
            fieldObject4.FieldName = "SessionId";
            viewDefinition1.HiddenFields.Add(fieldObject1);
            viewDefinition1.HiddenFields.Add(fieldObject2);
            viewDefinition1.HiddenFields.Add(fieldObject3);
            viewDefinition1.HiddenFields.Add(fieldObject4);
            viewDefinition1.HideKeyFields = false;
            fieldObject5.FieldName = "LIB_ID";
            fieldObject5.IsPrimaryKey = true;
            fieldObject6.FieldName = "PermitDelete";
            fieldObject7.FieldName = "PermitModify";
            fieldObject8.FieldName = "ComputedLibraryStatusId";
            fieldObject9.FieldName = "ITEM";
            viewDefinition1.KeyFields.Add(fieldObject5);
            viewDefinition1.KeyFields.Add(fieldObject6);
            viewDefinition1.KeyFields.Add(fieldObject7);
            viewDefinition1.KeyFields.Add(fieldObject8);
            viewDefinition1.KeyFields.Add(fieldObject9);
            viewDefinition1.MaxRows = 5000;
            viewDefinition1.TableName = "vLibraryBrowse";
            this.libraryGrid.ViewDefinitions.Add(viewDefinition1);
            this.libraryGrid.ViewKey = "LibraryBrowse.LibraryBrowseGrid";
            this.libraryGrid.DoubleClick += new System.EventHandler(this.libraryGrid_DoubleClick);
            this.libraryGrid.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.libraryGrid_SelectionChanged);
            this.libraryGrid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.libraryGrid_KeyUp);
            this.libraryGrid.ConsolidateMetadataIds();
            // 
            // libraryGridContextMenuStrip
            // 
            this.libraryGridContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newLibraryItemToolStripMenuItem,
            this.openLibraryItemToolStripMenuItem,
            this.printToolStripMenuItem,
            this.deleteLibraryItemToolStripMenuItem,
            this.toolStripSeparator1,
            this.checkOutLibraryItemToolStripMenuItem,
            this.checkInLibraryItemToolStripMenuItem});
            metadataLinkableContainer139.ComponentName = null;
            metadataLinkableContainer139.Id = -1;
            metadataLinkableContainer139.ThisComponent = this.newLibraryItemToolStripMenuItem;
            metadataLinkableContainer140.ComponentName = null;
            metadataLinkableContainer140.Id = -1;
            metadataLinkableContainer140.ThisComponent = this.openLibraryItemToolStripMenuItem;
            metadataLinkableContainer141.ComponentName = null;
            metadataLinkableContainer141.Id = -1;
            metadataLinkableContainer141.ThisComponent = this.printToolStripMenuItem;
            metadataLinkableContainer142.ComponentName = null;
            metadataLinkableContainer142.Id = -1;
            metadataLinkableContainer142.ThisComponent = this.deleteLibraryItemToolStripMenuItem;
            metadataLinkableContainer143.ComponentName = null;
            metadataLinkableContainer143.Id = -1;
            metadataLinkableContainer143.ThisComponent = this.checkOutLibraryItemToolStripMenuItem;
            metadataLinkableContainer144.ComponentName = null;
            metadataLinkableContainer144.Id = -1;
            metadataLinkableContainer144.ThisComponent = this.checkInLibraryItemToolStripMenuItem;
            metadataLinkableContainer145.ComponentName = null;
            metadataLinkableContainer145.Id = -1;
            metadataLinkableContainer145.ThisComponent = null;
            metadataLinkableContainer146.ComponentName = null;
            metadataLinkableContainer146.Id = -1;
            metadataLinkableContainer146.ThisComponent = null;
            this.libraryGridContextMenuStrip.MetadataIds.Add(metadataLinkableContainer139);
            this.libraryGridContextMenuStrip.MetadataIds.Add(metadataLinkableContainer140);
            this.libraryGridContextMenuStrip.MetadataIds.Add(metadataLinkableContainer141);
            this.libraryGridContextMenuStrip.MetadataIds.Add(metadataLinkableContainer142);
            this.libraryGridContextMenuStrip.MetadataIds.Add(metadataLinkableContainer143);
            this.libraryGridContextMenuStrip.MetadataIds.Add(metadataLinkableContainer144);
            this.libraryGridContextMenuStrip.MetadataIds.Add(metadataLinkableContainer145);
            this.libraryGridContextMenuStrip.MetadataIds.Add(metadataLinkableContainer146);
            this.libraryGridContextMenuStrip.Name = "workOrderGridContextMenuStrip";
            this.libraryGridContextMenuStrip.Size = new System.Drawing.Size(162, 142);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(158, 6);
            // 
            // LibraryBrowsePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.libraryGrid);
            metadataContainer148.ComponentName = "BrariVanGrid";
            metadataContainer148.MetadataIds.Add(metadataContainer149);
            metadataContainer148.ThisComponent = this.libraryGrid;
            this.MetadataIds.Add(metadataContainer148);
            this.Name = "LibraryBrowsePanel";
            this.Size = new System.Drawing.Size(500, 448);
            this.ConsolidateMetadataIds();
            this.libraryGrid.LoadComponentSettings();
            this.libraryGridContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
