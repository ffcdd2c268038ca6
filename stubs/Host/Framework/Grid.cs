// Stand-in for the host's data grid (BrariVan.Application.Framework.WinForms.BrariVanGrid): shows a
// table of its view definition read through DBSession, or a list of objects, on a plain DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrariVan.Core.Credential;
using BrariVan.Core.DataAccess;

namespace BrariVan.Application.Framework.WinForms
{
    public class FieldObject
    {
        public FieldObject() { }
        public FieldObject(string fieldName) { FieldName = fieldName; }
        public string FieldName { get; set; }
        public bool IsPrimaryKey { get; set; }
    }

    public class UnboundFieldObject : FieldObject
    {
        public UnboundFieldObject(string fieldName, DevExpress.Data.UnboundColumnType columnType, string expression) : base(fieldName)
        {
            ColumnType = columnType;
            Expression = expression;
        }

        public DevExpress.Data.UnboundColumnType ColumnType { get; private set; }
        /// <summary>A property path of the row object, e.g. "AllocatedToInformation.Name".</summary>
        public string Expression { get; private set; }
    }

    /// <summary>Which table a grid shows and which of its fields are keys or hidden.</summary>
    public class ViewDefinition
    {
        public ViewDefinition()
        {
            HiddenFields = new List<FieldObject>();
            KeyFields = new List<FieldObject>();
            UnboundFields = new List<UnboundFieldObject>();
        }

        public string TableName { get; set; }
        public List<FieldObject> HiddenFields { get; private set; }
        public List<FieldObject> KeyFields { get; private set; }
        public List<UnboundFieldObject> UnboundFields { get; private set; }
        public bool HideKeyFields { get; set; }
        public int MaxRows { get; set; }

        public bool IsHidden(string field)
        {
            return HiddenFields.Any(f => string.Equals(f.FieldName, field, StringComparison.OrdinalIgnoreCase))
                || (HideKeyFields && KeyFields.Any(f => string.Equals(f.FieldName, field, StringComparison.OrdinalIgnoreCase)));
        }

        public string PrimaryKeyField
        {
            get { FieldObject key = KeyFields.FirstOrDefault(f => f.IsPrimaryKey); return key == null ? null : key.FieldName; }
        }
    }

    /// <summary>One row of a grid.</summary>
    public class BrariVanDataRow
    {
        public BrariVanDataRow(DataRow row) { Row = row; }
        public DataRow Row { get; private set; }
        public object this[string field] { get { return Row[field]; } }
    }

    public class GridRenderer
    {
        public object Source { get; set; }
    }

    public class BrariVanGrid : UserControl, IMetadataContainable, IPersistComponentSettings
    {
        private readonly DataGridView _view = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = true, RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells
        };
        private readonly MetadataCollection _metadataIds = new MetadataCollection();
        private readonly List<ViewDefinition> _viewDefinitions = new List<ViewDefinition>();
        private Credentials _credentials;
        private DataTable _table;

        public BrariVanGrid()
        {
            Controls.Add(_view);
            Renderer = new GridRenderer();
            _view.SelectionChanged += (s, e) => { if (SelectionChanged != null) SelectionChanged(this, new DevExpress.Data.SelectionChangedEventArgs()); };
            _view.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) OnDoubleClick(e); };
            _view.KeyUp += (s, e) => OnKeyUp(e);
            _view.KeyDown += (s, e) => { if (e.KeyCode == Keys.Return) e.Handled = true; };
            _view.DataBindingComplete += (s, e) => HideColumns();
            _view.CellMouseDown += (s, e) =>
            {
                if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && !_view.Rows[e.RowIndex].Selected)
                {
                    _view.ClearSelection();
                    _view.Rows[e.RowIndex].Selected = true;
                }
            };
        }

        public event DevExpress.Data.SelectionChangedEventHandler SelectionChanged;

        public DataGridView GridView { get { return _view; } }
        public MetadataCollection MetadataIds { get { return _metadataIds; } }
        public List<ViewDefinition> ViewDefinitions { get { return _viewDefinitions; } }
        public string ViewKey { get; set; }
        public bool AllowPreviewing { get; set; }
        public bool AllowViewManagement { get; set; }
        public bool AllowAutoRefresh { get; set; }
        public PreviewLocation PreviewPaneLocation { get; set; }
        public GridRenderer Renderer { get; private set; }
        public bool SaveSettings { get; set; }
        public string SettingsKey { get; set; }
        public bool ShowGroupPanel { get; set; }
        public bool ShowIndicator { get; set; }
        public bool ShowStatus { get; set; }
        public DataTable Table { get { return _table; } }

        public override ContextMenuStrip ContextMenuStrip
        {
            get { return _view.ContextMenuStrip; }
            set { _view.ContextMenuStrip = value; }
        }

        public void ConsolidateMetadataIds() { }
        public void LoadComponentSettings() { }
        public void SaveComponentSettings() { }
        public void ResetComponentSettings() { }

        private ViewDefinition View { get { return _viewDefinitions.Count > 0 ? _viewDefinitions[0] : new ViewDefinition(); } }

        /// <summary>Loads the view definition's table, at most MaxRows rows.</summary>
        public void InitializeGrid(Credentials credentials)
        {
            _credentials = credentials;
            ShowTable(Read(null));
        }

        /// <summary>Shows a list of objects: their public properties, less the hidden ones, plus the unbound fields.</summary>
        public void InitializeGrid(Credentials credentials, IEnumerable list)
        {
            _credentials = credentials;
            var table = new DataTable(View.TableName);
            var items = list == null ? new List<object>() : list.Cast<object>().ToList();
            PropertyInfo[] properties = items.Count == 0 ? new PropertyInfo[0] : items[0].GetType().GetProperties();
            foreach (PropertyInfo property in properties)
            {
                table.Columns.Add(property.Name, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);
            }
            foreach (UnboundFieldObject field in View.UnboundFields) table.Columns.Add(field.FieldName, typeof(object));
            foreach (object item in items)
            {
                DataRow row = table.NewRow();
                foreach (PropertyInfo property in properties) row[property.Name] = property.GetValue(item, null) ?? DBNull.Value;
                foreach (UnboundFieldObject field in View.UnboundFields) row[field.FieldName] = Evaluate(item, field.Expression) ?? DBNull.Value;
                table.Rows.Add(row);
            }
            ShowTable(table);
        }

        /// <summary>Shows a table that was read elsewhere (search results).</summary>
        public void ShowTable(DataTable table)
        {
            _table = table;
            _view.DataSource = table;
            HideColumns();
        }

        private static object Evaluate(object item, string path)
        {
            foreach (string name in path.Split('.'))
            {
                if (item == null) return null;
                PropertyInfo property = item.GetType().GetProperty(name);
                item = property == null ? null : property.GetValue(item, null);
            }
            return item;
        }

        private DataTable Read(int[] ids)
        {
            DBSession session = DBSession.OpenNew(_credentials);
            try
            {
                using (session.Connect())
                {
                    string sql = "SELECT * FROM " + View.TableName;
                    if (ids != null) return session.Select(sql + " WHERE \"" + View.PrimaryKeyField + "\" = ANY(@p0)", (object)ids);
                    return View.MaxRows > 0 ? session.Select(sql + " LIMIT @p0", View.MaxRows) : session.Select(sql);
                }
            }
            finally
            {
                session.Close();
            }
        }

        private void HideColumns()
        {
            foreach (DataGridViewColumn column in _view.Columns) column.Visible = !View.IsHidden(column.DataPropertyName);
        }

        public BrariVanDataRow[] SelectedDataRows
        {
            get
            {
                return _view.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index)
                    .Select(r => r.DataBoundItem as DataRowView).Where(r => r != null && IsLive(r.Row))
                    .Select(r => new BrariVanDataRow(r.Row)).ToArray();
            }
        }

        public BrariVanDataRow SelectedDataRow
        {
            get
            {
                DataGridViewRow current = _view.CurrentRow != null && _view.CurrentRow.Selected ? _view.CurrentRow : _view.SelectedRows.Cast<DataGridViewRow>().FirstOrDefault();
                var item = current == null ? null : current.DataBoundItem as DataRowView;
                return item == null || !IsLive(item.Row) ? SelectedDataRows.FirstOrDefault() : new BrariVanDataRow(item.Row);
            }
        }

        public int SelectedDataRowCount { get { return SelectedDataRows.Length; } }

        private static bool IsLive(DataRow row)
        {
            return row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Detached;
        }

        /// <summary>Selects the rows whose primary key is among the ids.</summary>
        public void SelectRows(params int[] ids)
        {
            _view.ClearSelection();
            foreach (DataGridViewRow row in _view.Rows)
            {
                var item = row.DataBoundItem as DataRowView;
                if (item != null && ids.Contains(Convert.ToInt32(item.Row[View.PrimaryKeyField])))
                {
                    row.Selected = true;
                    _view.CurrentCell = row.Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible) ?? _view.CurrentCell;
                    row.Selected = true;
                }
            }
            foreach (DataGridViewRow row in _view.Rows)
            {
                var item = row.DataBoundItem as DataRowView;
                row.Selected = item != null && ids.Contains(Convert.ToInt32(item.Row[View.PrimaryKeyField]));
            }
        }

        private DataRow FindRow(int id)
        {
            if (_table == null) return null;
            string key = View.PrimaryKeyField;
            return _table.Rows.Cast<DataRow>().FirstOrDefault(r => IsLive(r) && Convert.ToInt32(r[key]) == id);
        }

        /// <summary>Reads those rows again by primary key: changed rows are updated, new ones added, vanished ones removed.</summary>
        public void RefreshData(int[] ids)
        {
            if (_table == null || ids == null || ids.Length == 0) return;
            DataTable fresh = Read(ids);
            string key = View.PrimaryKeyField;
            foreach (int id in ids)
            {
                DataRow row = FindRow(id);
                DataRow read = fresh.Rows.Cast<DataRow>().FirstOrDefault(r => Convert.ToInt32(r[key]) == id);
                if (read == null)
                {
                    if (row != null) row.Delete();
                }
                else if (row == null) _table.ImportRow(read);
                else row.ItemArray = read.ItemArray;
            }
            _table.AcceptChanges();
        }

        public void DeleteRows(int[] ids)
        {
            if (ids == null) return;
            foreach (int id in ids)
            {
                DataRow row = FindRow(id);
                if (row != null) row.Delete();
            }
            _table.AcceptChanges();
        }

        /// <summary>The grid's items for the View menu.</summary>
        public ToolStripItem[] ViewMenuItems
        {
            get
            {
                var refresh = new ToolStripMenuItem("Refresh", null, (s, e) => ShowTable(Read(null)), Keys.F5);
                return new ToolStripItem[] { refresh };
            }
        }
    }
}
