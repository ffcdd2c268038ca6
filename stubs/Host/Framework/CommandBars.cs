// Stand-in for the host console's command bars (BrariVan.Application.Framework.AOM): the main menu,
// the navigation bar and the explorer base class that adds its items to them.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using BrariVan.Application.Framework.WinForms;

namespace BrariVan.Application.Framework.AOM
{
    public enum CommandBarName
    {
        MenuBar,
        NavigationBar
    }

    /// <summary>The menu bar and navigation bar of one console window.</summary>
    public class CommandBarCollection
    {
        private readonly Dictionary<CommandBarName, object> _bars = new Dictionary<CommandBarName, object>();

        public CommandBarCollection(string consoleIdentifier, Form parentForm, ToolStripContainer toolStripContainer)
        {
            ConsoleIdentifier = consoleIdentifier;
            ParentForm = parentForm;
            ToolStripContainer = toolStripContainer;
        }

        public string ConsoleIdentifier { get; private set; }
        public Form ParentForm { get; private set; }
        public ToolStripContainer ToolStripContainer { get; private set; }

        public object this[CommandBarName name]
        {
            get { return _bars[name]; }
            set { _bars[name] = value; }
        }
    }

    public class ItemEventArgs : EventArgs
    {
        public ItemEventArgs(MenuBarItem item) { Item = item; }
        public MenuBarItem Item { get; private set; }
    }

    /// <summary>Top-level menus of the main menu strip, by key ("File", "Edit", ...).</summary>
    public class MainMenuBar
    {
        private readonly MenuStrip _menuStrip;
        private readonly Dictionary<string, MenuBarItem> _menus = new Dictionary<string, MenuBarItem>();

        public MainMenuBar(MenuStrip menuStrip) { _menuStrip = menuStrip; }

        public MenuBarItem AddMenu(string key, string caption)
        {
            var item = new MenuBarItem(key, -1, new BrariVanToolStripMenuItem { Text = caption, Name = key });
            _menuStrip.Items.Add(item.WindowsTag);
            _menus[key] = item;
            return item;
        }

        public MenuBarItem this[string key] { get { return _menus[key]; } }
    }

    public class MenuBarItemCollection : Collection<MenuBarItem>
    {
        private readonly MenuBarItem _owner;
        internal MenuBarItemCollection(MenuBarItem owner) { _owner = owner; }

        protected override void ClearItems()
        {
            foreach (MenuBarItem item in this) _owner.WindowsTag.DropDownItems.Remove(item.Tag);
            base.ClearItems();
        }

        protected override void RemoveItem(int index)
        {
            _owner.WindowsTag.DropDownItems.Remove(this[index].Tag);
            base.RemoveItem(index);
        }
    }

    /// <summary>A menu or menu item of the main menu; WindowsTag is its tool strip menu item.</summary>
    public class MenuBarItem
    {
        private readonly ToolStripItem _item;

        internal MenuBarItem(string key, int metadataId, ToolStripItem item)
        {
            Key = key;
            MetadataId = metadataId;
            _item = item;
            Items = new MenuBarItemCollection(this);
            if (item is ToolStripMenuItem) item.Click += (s, e) => { if (Click != null) Click(this, new ItemEventArgs(this)); };
        }

        public string Key { get; private set; }
        public int MetadataId { get; private set; }
        public MenuBarItemCollection Items { get; private set; }
        public event EventHandler<ItemEventArgs> Click;

        internal ToolStripItem Tag { get { return _item; } }
        public BrariVanToolStripMenuItem WindowsTag { get { return _item as BrariVanToolStripMenuItem; } }

        /// <summary>What a command observer enables.</summary>
        public ToolStripItem CommandObserver { get { return _item; } }

        public Keys ShortcutKeys
        {
            get { return WindowsTag.ShortcutKeys; }
            set { WindowsTag.ShortcutKeys = value; }
        }

        public MenuBarItem this[string key]
        {
            get
            {
                foreach (MenuBarItem item in Items) if (item.Key == key) return item;
                return null;
            }
        }

        public MenuBarItem Add(string key, int metadataId) { return Add(key, metadataId, null, -1); }
        public MenuBarItem Add(string key, int metadataId, Image image) { return Add(key, metadataId, image, -1); }

        public MenuBarItem Add(string key, int metadataId, Image image, int index)
        {
            var menuItem = new BrariVanToolStripMenuItem { Name = key, Image = image, Text = Caption(key, metadataId) };
            return Insert(new MenuBarItem(key, metadataId, menuItem), index);
        }

        public MenuBarItem AddSeparator(string key) { return AddSeparator(key, -1); }

        public MenuBarItem AddSeparator(string key, int index)
        {
            return Insert(new MenuBarItem(key, -1, new ToolStripSeparator { Name = key }), index);
        }

        public void Remove(string key)
        {
            MenuBarItem item = this[key];
            if (item != null) Items.Remove(item);
        }

        private MenuBarItem Insert(MenuBarItem item, int index)
        {
            ToolStripItemCollection dropDown = WindowsTag.DropDownItems;
            if (index < 0 || index > dropDown.Count) dropDown.Add(item.Tag);
            else dropDown.Insert(index, item.Tag);
            Items.Add(item);
            return item;
        }

        private static string Caption(string key, int metadataId)
        {
            if (TDE.Localizer != null && TDE.Localizer.Contains(metadataId)) return TDE.Localizer[metadataId];
            int dot = key.LastIndexOf('.');
            return dot < 0 ? key : key.Substring(dot + 1);
        }
    }

    /// <summary>A module's button on the navigation bar.</summary>
    public class NavigationBarItem
    {
        public NavigationBarItem(ApplicationModule module, Icon image)
        {
            Module = module;
            Image = image;
        }

        public ApplicationModule Module { get; private set; }
        public Icon Image { get; private set; }
        public Control ContainerControl { get; internal set; }

        public string Caption
        {
            get { return TDE.Localizer.Contains(Module.NameMetadataId) ? TDE.Localizer[Module.NameMetadataId] : Module.Name; }
        }
    }

    /// <summary>The console's module buttons; each may hold a panel shown above them while its module is chosen.</summary>
    public class MainNavigationBar
    {
        private readonly Dictionary<string, NavigationBarItem> _items = new Dictionary<string, NavigationBarItem>();

        public event EventHandler<EventArgs> ContainerControlAdded;

        public void Add(NavigationBarItem item) { _items[item.Module.Name] = item; }

        public IEnumerable<NavigationBarItem> Items { get { return _items.Values; } }

        public NavigationBarItem this[string moduleName]
        {
            get { NavigationBarItem item; return _items.TryGetValue(moduleName, out item) ? item : null; }
        }

        public void AddContainerControl(NavigationBarItem item, Control control)
        {
            item.ContainerControl = control;
            if (ContainerControlAdded != null) ContainerControlAdded(item, EventArgs.Empty);
        }
    }

    /// <summary>Base of a module's explorer: its commands, menus, toolbars and browse control in a console.</summary>
    public abstract class BrariVanApplicationExplorer : IExplorer
    {
        protected ToolbarManager _toolbarManager;
        private readonly ApplicationCommandCollection _explorerCommands = new ApplicationCommandCollection();
        private readonly CommandObserverCollection _explorerCommandObservers = new CommandObserverCollection();

        protected BrariVanApplicationExplorer(ApplicationModule module, CommandBarCollection commandBars)
        {
            Module = module;
            CommandBars = commandBars;
            _toolbarManager = new ToolbarManager(commandBars.ToolStripContainer);
        }

        public ApplicationModule Module { get; private set; }
        public CommandBarCollection CommandBars { get; private set; }
        public int HelpContextId { get; set; }
        public NavigationBarItem NavigationBarItem { get; set; }
        public ApplicationCommandCollection ExplorerCommands { get { return _explorerCommands; } }
        public CommandObserverCollection ExplorerCommandObservers { get { return _explorerCommandObservers; } }
        public BrariVanForm Form { get { return CommandBars.ParentForm as BrariVanForm; } }

        public abstract UserControl NavigationBarPanel { get; }
        public abstract UserControl BrowseControl { get; }
        public abstract object BrowseGrid { get; }
        public abstract EntityCollection Entities { get; }
        public abstract EntityCollection SelectedEntities { get; }
        public abstract ExplorerViewCollection Views { get; }

        protected abstract void InitializeCore();
        protected abstract void ActivateCore();
        protected abstract void DeactivateCore();
        protected virtual void CloseCore() { Dispose(); }
        protected virtual void DisposeCore() { _toolbarManager.CleanUp(); }

        public void Initialize() { InitializeCore(); }

        public void Activate()
        {
            ActivateCore();
            TDE.ActiveWindow = this;
        }

        public void Deactivate() { DeactivateCore(); }
        public void Close() { CloseCore(); }
        public void Dispose() { DisposeCore(); }

        public void Help() { TDE.ShowHelp(HelpContextId); }

        protected void ExecuteCommand(string commandName)
        {
            ApplicationCommand command = ExplorerCommands[commandName];
            if (command != null && command.Enabled) command.Execute(null);
        }

        protected void ValidateCommandsState(int selectedCount) { ExplorerCommands.ValidateCommandsState(); }

        protected void RegisterMenuItem(MenuBarItem menu, string key, int metadataId, Image image, string commandName,
            EventHandler<ItemEventArgs> handler, Keys shortcutKeys, int index)
        {
            MenuBarItem item = menu.Add(key, metadataId, image, index);
            item.ShortcutKeys = shortcutKeys;
            item.Click += handler;
            ExplorerCommandObservers[commandName].Add(item.CommandObserver);
        }

        protected void UnRegisterMenuItem(MenuBarItem menu, string key, string commandName, EventHandler<ItemEventArgs> handler)
        {
            MenuBarItem item = menu[key];
            if (item == null) return;
            item.Click -= handler;
            ExplorerCommandObservers[commandName].Remove(item.CommandObserver);
            menu.Remove(key);
        }
    }
}
