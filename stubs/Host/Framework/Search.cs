// Stand-in for the host's search UI (BrariVan.Application.Framework.WinForms): the module search
// dialog, the search wait dialog and the search tool strip.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BrariVan.Application.Framework.AOM;
using BrariVan.Core.Search;

namespace BrariVan.Application.Framework.WinForms
{
    /// <summary>Searches one module: Search runs the item's search command and lists its result; Open runs its edit command.</summary>
    public class ModuleSearchDialog : BrariVanForm
    {
        private readonly TextBox _searchText = new TextBox { Dock = DockStyle.Fill };
        private readonly Button _searchButton = new Button { Text = "Search", Dock = DockStyle.Right };
        private readonly Button _openButton = new Button { Text = "Open", Dock = DockStyle.Right };
        private readonly Button _cancelButton = new Button { Text = "Close", Dock = DockStyle.Right };
        private readonly BrariVanGrid _resultGrid = new BrariVanGrid { Dock = DockStyle.Fill };
        private EntitySearchItem _entitySearchItem;

        public ModuleSearchDialog()
        {
            Size = new Size(640, 420);
            var top = new Panel { Dock = DockStyle.Top, Height = 28, Padding = new Padding(4) };
            top.Controls.Add(_searchText);
            top.Controls.Add(_searchButton);
            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 32, Padding = new Padding(4) };
            bottom.Controls.Add(_openButton);
            bottom.Controls.Add(_cancelButton);
            Controls.Add(_resultGrid);
            Controls.Add(top);
            Controls.Add(bottom);
            AcceptButton = _searchButton;
            _searchButton.Click += (s, e) => Search();
            _openButton.Click += (s, e) => OpenSelected();
            _cancelButton.Click += (s, e) => Close();
            _resultGrid.DoubleClick += (s, e) => OpenSelected();
        }

        public EntitySearchItem EntitySearchItem
        {
            get { return _entitySearchItem; }
            set
            {
                _entitySearchItem = value;
                Text = value.DisplayName;
                HelpContextId = value.HelpContextId;
                if (value.EntitySearchMetadata != null) ApplyMetadata(this, value.EntitySearchMetadata.FormId);
                _resultGrid.ViewDefinitions.Clear();
                var view = new ViewDefinition { TableName = value.GridTableName };
                foreach (string field in value.HiddenFields) view.HiddenFields.Add(new FieldObject(field));
                var conversion = value.Module.Commands[value.DataRowConversionCommandName] as GetEntityFromDataRowCommand;
                if (conversion != null) view.KeyFields.Add(new FieldObject(conversion.KeyField) { IsPrimaryKey = true });
                _resultGrid.ViewDefinitions.Add(view);
            }
        }

        public string SearchText { get { return _searchText.Text; } set { _searchText.Text = value; } }
        public BrariVanGrid ResultGrid { get { return _resultGrid; } }

        /// <summary>Runs the search command with the text and shows its result table.</summary>
        public void Search()
        {
            var command = (SearchCommand)_entitySearchItem.Module.Commands[_entitySearchItem.SearchCommandName];
            command.ApplicationWindow = this;
            command.Execute(_searchText.Text);
            var result = command.Result as DataSet;
            if (result == null) return;
            _resultGrid.ShowTable(result.Tables.Contains(_entitySearchItem.GridTableName) ? result.Tables[_entitySearchItem.GridTableName] : new DataTable(_entitySearchItem.GridTableName));
        }

        /// <summary>Runs the edit command on the chosen result rows.</summary>
        public void OpenSelected()
        {
            ApplicationCommand command = _entitySearchItem.Module.Commands[_entitySearchItem.EditCommandName];
            command.Data = _resultGrid;
            if (command.Enabled) command.Execute(_resultGrid);
        }
    }

    /// <summary>Shown by its caller, waits for a running search and closes when it completes (at once when it already has); Cancel stops waiting.</summary>
    public class SearchWaitDialog : Form
    {
        public SearchWaitDialog(Form parent, SearchEventHandler searchEventHandler)
        {
            Text = "Searching...";
            Size = new Size(260, 110);
            var cancel = new Button { Text = "Cancel", Dock = DockStyle.Bottom };
            cancel.Click += (s, e) => { DialogCanceled = true; Close(); };
            Controls.Add(cancel);
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) => { if (searchEventHandler.IsCompleted) Close(); };
            Load += (s, e) => { if (searchEventHandler.IsCompleted) Close(); else timer.Start(); };
            FormClosed += (s, e) => timer.Dispose();
        }

        public bool DialogCanceled { get; private set; }
    }

    /// <summary>A tool strip with a search box: Enter opens the module search dialog of the selected item with the text.</summary>
    public class BrariVanSearchToolStripPanel : BrariVanToolStripPanel
    {
        private readonly BrariVanToolStrip _toolStrip = new BrariVanToolStrip { Text = "Search Toolbar" };
        private readonly ToolStripTextBox _searchBox = new SearchTextBox { Name = "searchToolStripTextBox" };

        public BrariVanSearchToolStripPanel(string settingsKey)
        {
            _toolStrip.SettingsKey = settingsKey;
            _toolStrip.Items.Add(new ToolStripLabel("Search:"));
            _toolStrip.Items.Add(_searchBox);
            _searchBox.KeyUp += (s, e) => { if (e.KeyCode == Keys.Return) OpenSearch(); };
            Controls.Add(_toolStrip);
        }

        public EntitySearchItem SelectedEntitySearchItem { get; set; }
        public override BrariVanToolStrip ToolStrip { get { return _toolStrip; } }
        public ToolStripTextBox SearchBox { get { return _searchBox; } }

        /// <summary>A text box of fixed width that fills its place on the strip (Mono sizes a plain one to nothing).</summary>
        private sealed class SearchTextBox : ToolStripTextBox
        {
            public override Size GetPreferredSize(Size constrainingSize) { return new Size(180, 22); }

            protected override void OnBoundsChanged()
            {
                base.OnBoundsChanged();
                Control.Bounds = Bounds;
            }
        }

        public ModuleSearchDialog OpenSearch()
        {
            var dialog = new ModuleSearchDialog { EntitySearchItem = SelectedEntitySearchItem, SearchText = _searchBox.Text };
            dialog.Show();
            dialog.Search();
            return dialog;
        }
    }
}
