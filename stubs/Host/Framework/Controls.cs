// Stand-in for the host's Windows Forms controls (BrariVan.Application.Framework.WinForms): tool strips,
// menus, labeled boxes, memo, tab pair, tool strip panels and the toolbar manager, on plain Windows Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace BrariVan.Application.Framework.WinForms
{
    public class BrariVanToolStrip : ToolStrip, IMetadataContainable, IPersistComponentSettings, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        private readonly MetadataCollection _metadataIds = new MetadataCollection();
        public MetadataCollection MetadataIds { get { return _metadataIds; } }
        public string SettingsKey { get; set; }
        public int ToolStripMetadataId { get; set; }
        public bool SaveSettings { get; set; }
        /// <summary>
        /// These three methods are empty in this stub, so no settings are ever loaded, saved or
        /// reset, whatever SaveSettings and SettingsKey hold; IPersistComponentSettings itself
        /// describes these methods as loading, saving and resetting the component's stored
        /// settings.
        /// </summary>
        public void LoadComponentSettings() { }
        public void SaveComponentSettings() { }
        public void ResetComponentSettings() { }
    }

    public class BrariVanToolStripButton : ToolStripButton
    {
    }

    public class BrariVanToolStripSplitButton : ToolStripSplitButton, IPersistComponentSettings
    {
        public BrariVanToolStripSplitButton()
        {
            ButtonClick += (s, e) => { if (DefaultItem != null) DefaultItem.PerformClick(); };
        }

        public string SettingsKey { get; set; }
        public bool SaveSettings { get; set; }
        /// <summary>
        /// As with BrariVanToolStrip, these three methods are empty in this stub, so SaveSettings
        /// and SettingsKey have no effect; IPersistComponentSettings describes them as loading,
        /// saving and resetting the component's stored settings.
        /// </summary>
        public void LoadComponentSettings() { }
        public void SaveComponentSettings() { }
        public void ResetComponentSettings() { }
    }

    public class BrariVanToolStripMenuItem : ToolStripMenuItem
    {
        public void SetMetadataId(object component, int metadataId) { Metadata.Apply(component, metadataId); }
        public void AutomaticallyAssignReusableMnemonics(string mnemonics) { }
    }

    public class BrariVanContextMenuStrip : ContextMenuStrip, IMetadataContainable
    {
        private readonly MetadataCollection _metadataIds = new MetadataCollection();
        public BrariVanContextMenuStrip(IContainer container) : base(container) { }
        public MetadataCollection MetadataIds { get { return _metadataIds; } }
    }

    public class BrariVanMenuStrip : MenuStrip, IMetadataContainable
    {
        private readonly MetadataCollection _metadataIds = new MetadataCollection();
        public MetadataCollection MetadataIds { get { return _metadataIds; } }
    }

    public class BrariVanStatusStrip : StatusStrip
    {
    }

    public class BrariVanMemo : TextBox
    {
    }

    /// <summary>A caption above a text box; Text is the box's text and can be bound.</summary>
    public class BrariVanLabeledTextBox : UserControl
    {
        private readonly Label _label = new Label { Dock = DockStyle.Top, Height = 16 };
        protected readonly TextBox _textBox = new TextBox { Dock = DockStyle.Top };

        public BrariVanLabeledTextBox()
        {
            Controls.Add(_textBox);
            Controls.Add(_label);
            _textBox.TextChanged += (s, e) => OnTextChanged(e);
        }

        public string Caption { get { return _label.Text; } set { _label.Text = value; } }
        public bool ReadOnly { get { return _textBox.ReadOnly; } set { _textBox.ReadOnly = value; } }
        public bool InheritReadOnly { get; set; }
        public string FormKey { get; set; }
        public bool HasPaddingForErrorIcon { get; set; }
        public ErrorIconAlignment ErrorIconAlignment { get; set; }

        /// <summary>A read-only box has nothing to write back, so it is not validated.</summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            if (!ReadOnly) base.OnValidating(e);
        }

        [Bindable(true), Browsable(true)]
        public override string Text
        {
            get { return _textBox.Text; }
            set { _textBox.Text = value; }
        }
    }

    /// <summary>A labeled text box with a button beside the box.</summary>
    public class BrariVanLabeledButtonTextBox : BrariVanLabeledTextBox
    {
        private readonly Button _button = new Button { Text = "...", Dock = DockStyle.Right, Width = 28 };

        public BrariVanLabeledButtonTextBox()
        {
            _textBox.Controls.Add(_button);
            _button.Click += (s, e) => { if (ButtonClick != null) ButtonClick(this, e); };
        }

        public event EventHandler ButtonClick;
        public void PerformButtonClick() { _button.PerformClick(); }
    }

    public class BrariVanTabPage : TabPage
    {
        public BrariVanTabPage(string caption, string name, Control panel) : base(caption)
        {
            Name = name;
            panel.Dock = DockStyle.Fill;
            Controls.Add(panel);
        }
    }

    public class BrariVanTabControl : TabControl
    {
        public string PreferredTabPageName { get; set; }
    }

    /// <summary>Two tab controls side by side.</summary>
    public class BrariVanTabControlPair : UserControl
    {
        public enum TabControlsPresent { MainTabControl, SecondaryTabControl }

        private readonly SplitContainer _split = new SplitContainer { Dock = DockStyle.Fill };

        public BrariVanTabControlPair()
        {
            MainTabControl = new BrariVanTabControl { Dock = DockStyle.Fill };
            SecondaryTabControl = new BrariVanTabControl { Dock = DockStyle.Fill };
            _split.Panel1.Controls.Add(MainTabControl);
            _split.Panel2.Controls.Add(SecondaryTabControl);
            Controls.Add(_split);
        }

        public BrariVanTabControl MainTabControl { get; private set; }
        public BrariVanTabControl SecondaryTabControl { get; private set; }
        public string UserSettingsKey { get; set; }
        public int MainControlWidthPercentage { get; set; }

        public void AddPage(BrariVanTabPage page, TabControlsPresent where)
        {
            (where == TabControlsPresent.MainTabControl ? MainTabControl : SecondaryTabControl).TabPages.Add(page);
        }

        /// <summary>A menu of the tab pages; choosing one selects it.</summary>
        public ContextMenuStrip GetTabMenu(IContainer container)
        {
            var menu = new ContextMenuStrip(container);
            foreach (BrariVanTabControl tabs in new[] { MainTabControl, SecondaryTabControl })
            {
                foreach (TabPage page in tabs.TabPages)
                {
                    TabControl owner = tabs;
                    TabPage target = page;
                    menu.Items.Add(page.Text, null, (s, e) => owner.SelectedTab = target);
                }
            }
            return menu;
        }
    }

    public class BrariVanNavBarGroup : DevExpress.XtraNavBar.NavBarGroup
    {
    }

    public class BrariVanNavBarItem : DevExpress.XtraNavBar.NavBarItem
    {
    }

    public enum PreviewLocation { Bottom, Right }

    /// <summary>A panel that holds one tool strip for a toolbar manager.</summary>
    public abstract class BrariVanToolStripPanel : UserControl, IMetadataContainable
    {
        private readonly MetadataCollection _metadataIds = new MetadataCollection();
        public MetadataCollection MetadataIds { get { return _metadataIds; } }
        public abstract BrariVanToolStrip ToolStrip { get; }
        protected bool IsMetadataApplied { get; set; }
        protected virtual void ApplyMetadata() { }
        public void ConsolidateMetadataIds() { }
        internal void ApplyPanelMetadata() { Metadata.ApplyAll(MetadataIds); ApplyMetadata(); }
        protected void CleanupPanelResources() { }
    }

    /// <summary>Puts tool strips, one a row, at the top of a tool strip container's content and lists them in a View > Toolbars menu.</summary>
    public class ToolbarManager : IDisposable
    {
        private readonly ToolStripContainer _container;
        private readonly List<ToolStrip> _strips = new List<ToolStrip>();

        public ToolbarManager(ToolStripContainer container) { _container = container; }

        public IList<ToolStrip> ToolStrips { get { return _strips.AsReadOnly(); } }

        public void BuildToolbar(params BrariVanToolStripPanel[] panels)
        {
            foreach (BrariVanToolStripPanel panel in panels)
            {
                panel.ApplyPanelMetadata();
                ToolStrip strip = panel.ToolStrip;
                if (_strips.Contains(strip)) continue;
                _strips.Add(strip);
                strip.Dock = DockStyle.Top;
                _container.ContentPanel.Controls.Add(strip);
                if (_strips.Count > 1)
                {
                    // Docked controls at the back come first: each new strip goes below the ones before it.
                    _container.ContentPanel.Controls.SetChildIndex(strip, _container.ContentPanel.Controls.GetChildIndex(_strips[_strips.Count - 2]));
                }
            }
        }

        public void BuildToolbar(ToolStripMenuItem viewToolbarsMenuItem, params BrariVanToolStripPanel[] panels)
        {
            BuildToolbar(panels);
            BuildViewToolbarsMenu(viewToolbarsMenuItem);
        }

        public void BuildViewToolbarsMenu(ToolStripMenuItem menuItem)
        {
            menuItem.DropDownItems.Clear();
            foreach (ToolStrip strip in _strips)
            {
                ToolStrip target = strip;
                var item = new ToolStripMenuItem(strip.Text) { Checked = strip.Visible || !strip.IsHandleCreated, CheckOnClick = true };
                item.CheckedChanged += (s, e) => target.Visible = item.Checked;
                menuItem.DropDownItems.Add(item);
            }
        }

        public void CleanUp()
        {
            foreach (ToolStrip strip in _strips) _container.ContentPanel.Controls.Remove(strip);
            _strips.Clear();
        }

        public void Dispose() { CleanUp(); }
    }
}
