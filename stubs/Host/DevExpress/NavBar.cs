// Stand-in for DevExpress XtraNavBar (a commercial library not served by any package registry).
// It holds only the members the add-in calls, drawn with plain System.Windows.Forms controls:
// each visible group is a caption header (click to expand or collapse) followed, when expanded,
// by one row per item link: the item's SmallImage and a LinkLabel with its Caption.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraNavBar.ViewInfo;

namespace DevExpress.XtraNavBar.ViewInfo
{
    public abstract class BaseViewInfoRegistrator
    {
    }

    /// <summary>Selects the explorer-bar look; the stand-in has only one look.</summary>
    public class XPExplorerBarViewInfoRegistrator : BaseViewInfoRegistrator
    {
    }
}

namespace DevExpress.XtraNavBar
{
    public enum NavBarGroupStyle { Default, LargeIconsText, SmallIconsText, SmallIconsList, ControlContainer }

    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

    public class NavBarLinkEventArgs : EventArgs
    {
        public NavBarLinkEventArgs(NavBarItemLink link) { Link = link; }

        public NavBarItemLink Link { get; }
    }

    /// <summary>A list that reports every change to its owner.</summary>
    public abstract class NavBarCollection<T> : Collection<T>
    {
        private readonly Action _changed;

        protected NavBarCollection(Action changed) { _changed = changed; }

        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); _changed(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); _changed(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); _changed(); }
        protected override void ClearItems() { base.ClearItems(); _changed(); }
    }

    public class NavBarGroupCollection : NavBarCollection<NavBarGroup>
    {
        internal NavBarGroupCollection(Action changed) : base(changed) { }
    }

    public class NavBarItemCollection : NavBarCollection<NavBarItem>
    {
        internal NavBarItemCollection(Action changed) : base(changed) { }
    }

    public class NavBarItemLinkCollection : NavBarCollection<NavBarItemLink>
    {
        internal NavBarItemLinkCollection(Action changed) : base(changed) { }
    }

    public class NavBarItemLink
    {
        public NavBarItemLink(NavBarItem item)
        {
            Item = item;
            item?.RememberLink(this);
        }

        public NavBarItem Item { get; }
    }

    public class NavBarItem : Component
    {
        private string _caption;
        private Image _smallImage;
        private bool _enabled = true;
        private NavBarItemLink _firstLink;

        public string Caption { get => _caption; set { if (_caption != value) { _caption = value; OnChanged(); } } }
        public string Name { get; set; }
        public Image SmallImage { get => _smallImage; set { if (_smallImage != value) { _smallImage = value; OnChanged(); } } }
        public bool Enabled { get => _enabled; set { if (_enabled != value) { _enabled = value; OnChanged(); } } }
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public event NavBarLinkEventHandler LinkClicked;

        /// <summary>Raised when Caption, SmallImage or Enabled changes.</summary>
        internal event EventHandler Changed;

        /// <summary>Raises LinkClicked, as a click on the item's link does; does nothing while disabled.</summary>
        public void PerformClick() => RaiseLinkClicked(_firstLink ?? new NavBarItemLink(this));

        internal void RaiseLinkClicked(NavBarItemLink link)
        {
            if (Enabled)
                LinkClicked?.Invoke(this, new NavBarLinkEventArgs(link));
        }

        internal void RememberLink(NavBarItemLink link) { if (_firstLink == null) _firstLink = link; }

        private void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
    }

    public class NavBarGroup : Component
    {
        private string _caption;
        private bool _expanded;
        private bool _visible = true;

        public NavBarGroup() { ItemLinks = new NavBarItemLinkCollection(OnChanged); }

        public string Caption { get => _caption; set { if (_caption != value) { _caption = value; OnChanged(); } } }
        public string Name { get; set; }
        public bool Expanded { get => _expanded; set { if (_expanded != value) { _expanded = value; OnChanged(); } } }
        public bool Visible { get => _visible; set { if (_visible != value) { _visible = value; OnChanged(); } } }
        /// <summary>
        /// GroupStyle is only stored here, and every expanded group draws its links the same way,
        /// with SmallImage and Caption; in DevExpress this property chooses how the group shows its
        /// content: large icons with text, small icons with text, a small-icon list, or a hosted
        /// control container.
        /// </summary>
        public NavBarGroupStyle GroupStyle { get; set; }
        public NavBarItemLinkCollection ItemLinks { get; }

        /// <summary>Raised when Caption, Expanded, Visible or ItemLinks changes.</summary>
        internal event EventHandler Changed;

        private void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
    }

    public class NavBarControl : Control, ISupportInitialize
    {
        private readonly FlowLayoutPanel _panel;
        private readonly List<NavBarGroup> _watchedGroups = new List<NavBarGroup>();
        private readonly List<NavBarItem> _watchedItems = new List<NavBarItem>();
        private int _updateCount;

        public NavBarControl()
        {
            Groups = new NavBarGroupCollection(OnContentChanged);
            Items = new NavBarItemCollection(OnContentChanged);
            _panel = new FlowLayoutPanel
            {
                Dock = DockStyle.Fill,
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false,
                AutoScroll = true,
                BackColor = SystemColors.Window,
            };
            _panel.ClientSizeChanged += (s, e) => FitWidths();
            Controls.Add(_panel);
        }

        public NavBarGroupCollection Groups { get; }
        public NavBarItemCollection Items { get; }
        public NavBarGroup ActiveGroup { get; set; }
        public BaseViewInfoRegistrator View { get; set; } = new XPExplorerBarViewInfoRegistrator();

        /// <summary>Holds back re-rendering until the matching EndUpdate.</summary>
        public void BeginUpdate() => _updateCount++;

        public void EndUpdate()
        {
            if (_updateCount > 0)
                _updateCount--;
            if (_updateCount == 0)
                Render();
        }

        public void BeginInit() => BeginUpdate();
        public void EndInit() => EndUpdate();

        private void OnContentChanged()
        {
            if (_updateCount == 0)
                Render();
        }

        private void OnPartChanged(object sender, EventArgs e) => OnContentChanged();

        private void Render()
        {
            if (IsDisposed)
                return;
            Watch();
            Control[] old = _panel.Controls.Cast<Control>().ToArray();
            _panel.SuspendLayout();
            _panel.Controls.Clear();
            foreach (NavBarGroup group in Groups.Where(g => g != null && g.Visible))
            {
                _panel.Controls.Add(CreateHeader(group));
                if (!group.Expanded)
                    continue;
                foreach (NavBarItemLink link in group.ItemLinks.Where(l => l?.Item != null))
                    _panel.Controls.Add(CreateLinkRow(link));
            }
            FitWidths();
            _panel.ResumeLayout();

            // The old controls may be the ones whose click caused this render: dispose them afterwards.
            if (IsHandleCreated)
                BeginInvoke((Action)(() => { foreach (Control c in old) c.Dispose(); }));
            else
                foreach (Control c in old) c.Dispose();
        }

        /// <summary>Listens to every group of the control and every item it holds or links.</summary>
        private void Watch()
        {
            Unwatch();
            _watchedGroups.AddRange(Groups.Where(g => g != null).Distinct());
            _watchedItems.AddRange(Items.Concat(_watchedGroups.SelectMany(g => g.ItemLinks).Select(l => l?.Item))
                .Where(i => i != null).Distinct());
            foreach (NavBarGroup g in _watchedGroups) g.Changed += OnPartChanged;
            foreach (NavBarItem i in _watchedItems) i.Changed += OnPartChanged;
        }

        private void Unwatch()
        {
            foreach (NavBarGroup g in _watchedGroups) g.Changed -= OnPartChanged;
            foreach (NavBarItem i in _watchedItems) i.Changed -= OnPartChanged;
            _watchedGroups.Clear();
            _watchedItems.Clear();
        }

        private Control CreateHeader(NavBarGroup group)
        {
            var header = new Label
            {
                Text = group.Caption,
                Tag = group,
                AutoSize = false,
                Height = 24,
                TextAlign = ContentAlignment.MiddleLeft,
                Font = new Font(Font, FontStyle.Bold),
                BackColor = SystemColors.ActiveCaption,
                ForeColor = SystemColors.ActiveCaptionText,
                Cursor = Cursors.Hand,
                Margin = new Padding(4, 6, 4, 2),
            };
            header.Click += (s, e) => group.Expanded = !group.Expanded;
            return header;
        }

        private Control CreateLinkRow(NavBarItemLink link)
        {
            NavBarItem item = link.Item;
            var row = new Panel { Tag = link, Height = 22, Margin = new Padding(12, 0, 4, 0) };
            var label = new LinkLabel
            {
                Text = item.Caption,
                Tag = link,
                Dock = DockStyle.Fill,
                AutoSize = false,
                Enabled = item.Enabled,
                TextAlign = ToContentAlignment(item.Appearance),
            };
            label.LinkClicked += (s, e) => item.RaiseLinkClicked(link);
            var picture = new PictureBox { Dock = DockStyle.Left, Width = 20, SizeMode = PictureBoxSizeMode.CenterImage };
            if (item.SmallImage != null)
            {
                picture.Image = item.Enabled ? item.SmallImage : ToolStripRenderer.CreateDisabledImage(item.SmallImage);
                if (!item.Enabled)
                    picture.Disposed += (s, e) => picture.Image?.Dispose();
            }
            picture.Click += (s, e) => item.RaiseLinkClicked(link);
            row.Controls.Add(label);   // docked last: fills what the picture leaves
            row.Controls.Add(picture);
            return row;
        }

        private static ContentAlignment ToContentAlignment(AppearanceObject appearance)
        {
            if (!appearance.Options.UseTextOptions)
                return ContentAlignment.MiddleLeft;
            switch (appearance.TextOptions.HAlignment)
            {
                case HorzAlignment.Center: return ContentAlignment.MiddleCenter;
                case HorzAlignment.Far: return ContentAlignment.MiddleRight;
                default: return ContentAlignment.MiddleLeft;
            }
        }

        private void FitWidths()
        {
            foreach (Control c in _panel.Controls)
                c.Width = Math.Max(0, _panel.ClientSize.Width - c.Margin.Horizontal);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Unwatch();
            base.Dispose(disposing);
        }
    }
}
