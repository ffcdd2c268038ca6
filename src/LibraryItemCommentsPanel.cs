/*
 * Shows the comments of one ResourceAllocation in a multiline, vertically scrolling memo, nested
 * inside two fill-docked panels and bound through a BindingSource to the allocation's Comments
 * property. The constructor only stores the allocation, and the binding source receives it in
 * BindPanelToData. Until then the designer's type-only data source leaves the memo empty.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BrariVan.Core.Localization;
using BrariVan.Core.BOM.Library;

using BrariVan.Application.TechnicianClient;
using BrariVan.Application.Framework.AOM;
using BrariVan.Application.Framework.WinForms;

namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
    public class LibraryItemCommentsPanel : BrariVanPanel
    {

        #region Fields

        /// <summary>
        /// Held from construction until BindPanelToData hands it to the binding source.
        /// </summary>
        private ResourceAllocation _resourceAllocation;

        #endregion 

        #region Initialization

        public LibraryItemCommentsPanel(ResourceAllocation resourceAllocation, BrariVanForm parent)
            : base(parent)
        {
            this.InitializeComponent();
            _resourceAllocation = resourceAllocation;
        }

        #endregion 

        #region Overrides / Methods

        protected override void BindPanelToData()
        {
            base.BindPanelToData();
            // Replacing the type placeholder set in InitializeComponent with the instance makes
            // the memo show that allocation's Comments, and write edits back to it on validation.
            this.resourceAllocationBindingSource.DataSource = _resourceAllocation;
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
            // Designer-created components, including the binding source, are disposed only on an
            // explicit dispose, not from the finalizer.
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
            BrariVan.Application.Framework.WinForms.MetadataLeaf METADATALeaf6 = new BrariVan.Application.Framework.WinForms.MetadataLeaf();
            resourceCommentsMemo = new BrariVanMemo();
            resourceAllocationBindingSource = new BindingSource(components);
            rightMarginPanel = new Panel();
            hiddenPanel = new Panel();
            ((System.ComponentModel.ISupportInitialize)resourceAllocationBindingSource).BeginInit();
            rightMarginPanel.SuspendLayout();
            hiddenPanel.SuspendLayout();
            SuspendLayout();
            // 
            // resourceComments
            // 
            resourceCommentsMemo.DataBindings.Add(new Binding("Text", resourceAllocationBindingSource, "Comments", true));
            resourceCommentsMemo.Dock = DockStyle.Fill;
            resourceCommentsMemo.Location = new Point(0, 0);
            resourceCommentsMemo.Margin = new Padding(0);
            resourceCommentsMemo.Multiline = true;
            resourceCommentsMemo.Name = "resourceCommentsMemo";
            resourceCommentsMemo.ScrollBars = ScrollBars.Vertical;
            resourceCommentsMemo.Size = new Size(325, 340);
            resourceCommentsMemo.TabIndex = 0;
            // 
            // resourceAllocationBindingSource
            // 
            resourceAllocationBindingSource.DataSource = typeof(ResourceAllocation);
            // 
            // rightMarginPanel
            // 
            rightMarginPanel.Controls.Add(hiddenPanel);
            rightMarginPanel.Dock = DockStyle.Fill;
            rightMarginPanel.Location = new Point(0, 0);
            rightMarginPanel.Margin = new Padding(0);
            rightMarginPanel.Name = "rightMarginPanel";
            rightMarginPanel.Padding = new Padding(0, 0, 5, 0);
            rightMarginPanel.Size = new Size(330, 340);
            rightMarginPanel.TabIndex = 1;
            // 
            // hiddenPanel
            // 
            this.hiddenPanel.BackColor = System.Drawing.Color.White;
            this.hiddenPanel.Controls.Add(this.resourceCommentsMemo);
            this.hiddenPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hiddenPanel.Location = new System.Drawing.Point(0, 0);
            this.hiddenPanel.Margin = new System.Windows.Forms.Padding(0);
            this.hiddenPanel.Name = "hiddenPanel";
            this.hiddenPanel.Size = new System.Drawing.Size(325, 340);
            this.hiddenPanel.TabIndex = 1;
            // 
            // LibraryItemCommentsPanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(rightMarginPanel);
            Margin = new Padding(0);
            METADATALeaf6.ComponentName = "resourceCommentsMemo";
            METADATALeaf6.Id = 3352;

            METADATALeaf6.ThisComponent = this.resourceCommentsMemo;
            this.MetadataIds.Add(METADATALeaf6);
            Name = "LibraryItemCommentsPanel";
            Size = new Size(330, 340);
            this.ConsolidateMetadataIds();
            ((System.ComponentModel.ISupportInitialize)this.resourceAllocationBindingSource).EndInit();
            rightMarginPanel.ResumeLayout(false);
            hiddenPanel.ResumeLayout(false);
            hiddenPanel.PerformLayout();
            ResumeLayout(false);

        }
        #endregion

        BrariVanMemo resourceCommentsMemo;
        private System.Windows.Forms.BindingSource resourceAllocationBindingSource;
        private System.Windows.Forms.Panel rightMarginPanel;
        private System.Windows.Forms.Panel hiddenPanel;

        #endregion

    }

}
