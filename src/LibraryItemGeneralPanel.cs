/*
 * A WinForms panel that shows and edits one ResourceAllocation: a user drop-down for the
 * allocatee, a read-only check-out date and a due-date picker, in a two-column table.
 * BindPanelToData fills the drop-down from TDE.Security.Users, then RefreshBindings copies the
 * allocation's values into the controls, and UpdateState decides whether they can be edited. User
 * edits go through the two change handlers straight into the allocation object. The _refreshing
 * flag stops values that the code itself puts into the controls from being written back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using BrariVan.Core.BOM.Library;
using BrariVan.Core.Security;

using BrariVan.Application.Framework.AOM;
using BrariVan.Application.Framework.WinForms;

namespace BrariVan.Application.TechnicianClient.AddIn.Library
{
    /// <summary>
    /// General tab of the library item editor: who the item is allocated to, when it was checked
    /// out and when it is due back.
    /// </summary>
    public class LibraryItemGeneralPanel : BrariVanPanel
    {

        #region Fields

        private ResourceAllocation _resourceAllocation;
        private LibraryItemDetailWindow _detailWindow;
        /// <summary>
        /// Set while code, not the user, is changing the controls; both change handlers return at
        /// once while it is true.
        /// </summary>
        private bool _refreshing;

        #endregion

        #region Initialization

        public LibraryItemGeneralPanel(ResourceAllocation resourceAllocation, LibraryItemDetailWindow parent)
            : base(parent)
        {
            this.InitializeComponent();
            _resourceAllocation = resourceAllocation;
            _detailWindow = parent;
        }

        #endregion

        #region Overrides / Methods

        protected override void BindPanelToData()
        {
            base.BindPanelToData();
            // Assigning DataSource can select the first user and raise SelectedIndexChanged;
            // without the flag that user would be written into the allocation.
            _refreshing = true;
            allocatedToComboBox.DisplayMember = "Name";
            allocatedToComboBox.ValueMember = "Id";
            allocatedToComboBox.DataSource = TDE.Security.Users;
            _refreshing = false;
            // This must run after DataSource is set, so that SelectedValue can find the allocated
            // user's id among the list items.
            RefreshBindings();
            UpdateState();
        }

        /// <summary>
        /// Reads the allocation, check out date and due date of the item into the controls again.
        /// </summary>
        public void RefreshBindings()
        {
            _refreshing = true;
            if (_resourceAllocation.AllocatedToId.HasValue)
            {
                allocatedToComboBox.SelectedValue = _resourceAllocation.AllocatedToId.Value;
            }
            else
            {
                allocatedToComboBox.SelectedIndex = -1;
            }
            checkOutDateTextBox.Text = _resourceAllocation.CheckOutDate.HasValue ? _resourceAllocation.CheckOutDate.Value.ToString("g") : string.Empty;
            // A missing due date shows today. UpdateState, which runs next in BindPanelToData, may
            // then store that date in the allocation.
            dueDatePicker.Value = _resourceAllocation.DueDate.HasValue ? _resourceAllocation.DueDate.Value : DateTime.Today;
            _refreshing = false;
        }

        /// <summary>
        /// Allocated To and Due Date can be changed only while the item is being checked out in a
        /// window that is not read-only.
        /// </summary>
        public void UpdateState()
        {
            // Both conditions are needed. For example, an item that is not PendingOut stays locked
            // even in a window that is not read-only.
            bool editable = !_detailWindow.ReadOnly && _resourceAllocation.Status == ResourceAllocationStatus.PendingOut;
            allocatedToComboBox.Enabled = editable;
            dueDatePicker.Enabled = editable;

            // The date shown is the due date, also when the user keeps it.
            if (editable && !_resourceAllocation.DueDate.HasValue)
            {
                // This changes the allocation just by opening an editable panel, so a user who
                // never touches the picker still saves today's date.
                _resourceAllocation.DueDate = dueDatePicker.Value.Date;
            }
        }

        private void allocatedToComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_refreshing) return;
            UserInformation user = allocatedToComboBox.SelectedItem as UserInformation;
            // A cleared selection gives a null item. The id and the user information are then
            // cleared together, so they stay in step.
            _resourceAllocation.AllocatedToId = user == null ? (int?)null : user.Id;
            _resourceAllocation.AllocatedToInformation = user;
        }

        private void dueDatePicker_ValueChanged(object sender, EventArgs e)
        {
            if (_refreshing) return;
            // Only the date part is stored, without the picker's time of day.
            _resourceAllocation.DueDate = dueDatePicker.Value.Date;
        }

        #endregion

        #region DOT NET CODE

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            _resourceAllocation = null;
            _detailWindow = null;
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.layoutPanel = new TableLayoutPanel();
            this.allocatedToLabel = new Label();
            this.allocatedToComboBox = new ComboBox();
            this.checkOutDateLabel = new Label();
            this.checkOutDateTextBox = new TextBox();
            this.dueDateLabel = new Label();
            this.dueDatePicker = new DateTimePicker();
            this.layoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // labels and editors
            // 
            this.allocatedToLabel.Text = "Allocated To:";
            this.allocatedToLabel.AutoSize = true;
            this.allocatedToComboBox.Name = "allocatedToComboBox";
            this.allocatedToComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.allocatedToComboBox.Dock = DockStyle.Fill;
            this.allocatedToComboBox.SelectedIndexChanged += new EventHandler(this.allocatedToComboBox_SelectedIndexChanged);
            this.checkOutDateLabel.Text = "Check Out Date:";
            this.checkOutDateLabel.AutoSize = true;
            this.checkOutDateTextBox.Name = "checkOutDateTextBox";
            this.checkOutDateTextBox.ReadOnly = true;
            this.checkOutDateTextBox.Dock = DockStyle.Fill;
            this.dueDateLabel.Text = "Due Date:";
            this.dueDateLabel.AutoSize = true;
            this.dueDatePicker.Name = "dueDatePicker";
            this.dueDatePicker.Format = DateTimePickerFormat.Short;
            this.dueDatePicker.Dock = DockStyle.Fill;
            this.dueDatePicker.ValueChanged += new EventHandler(this.dueDatePicker_ValueChanged);
            // 
            // layoutPanel
            // 
            this.layoutPanel.ColumnCount = 2;
            this.layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.layoutPanel.Controls.Add(this.allocatedToLabel, 0, 0);
            this.layoutPanel.Controls.Add(this.allocatedToComboBox, 1, 0);
            this.layoutPanel.Controls.Add(this.checkOutDateLabel, 0, 1);
            this.layoutPanel.Controls.Add(this.checkOutDateTextBox, 1, 1);
            this.layoutPanel.Controls.Add(this.dueDateLabel, 0, 2);
            this.layoutPanel.Controls.Add(this.dueDatePicker, 1, 2);
            this.layoutPanel.Dock = DockStyle.Fill;
            this.layoutPanel.Padding = new Padding(5);
            this.layoutPanel.RowCount = 4;
            this.layoutPanel.Name = "layoutPanel";
            // 
            // LibraryItemGeneralPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.layoutPanel);
            this.Margin = new Padding(0);
            this.Name = "LibraryItemGeneralPanel";
            this.Size = new Size(330, 340);
            this.layoutPanel.ResumeLayout(false);
            this.layoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private TableLayoutPanel layoutPanel;
        private Label allocatedToLabel;
        private ComboBox allocatedToComboBox;
        private Label checkOutDateLabel;
        private TextBox checkOutDateTextBox;
        private Label dueDateLabel;
        private DateTimePicker dueDatePicker;

        #endregion

    }
}
