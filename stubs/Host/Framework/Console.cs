// Stand-in for the host program's console window and start-up: signs the user in, loads the add-ins
// and their modules, and shows the menus, toolbars, navigation bar and the chosen module's explorer.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BrariVan.Application.Framework.AOM;
using BrariVan.Application.Framework.WinForms;

namespace BrariVan.Application.TechnicianClient
{
    public class TechnicianClientConsole : BrariVanForm, IApplicationConsole
    {
        private readonly MenuStrip _menuStrip = new MenuStrip();
        private readonly ToolStripContainer _toolStripContainer = new ToolStripContainer { Dock = DockStyle.Fill };
        private readonly SplitContainer _split = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1, SplitterDistance = 200 };
        private readonly Panel _navigationPanel = new Panel { Dock = DockStyle.Fill };
        private readonly FlowLayoutPanel _moduleButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.TopDown, AutoSize = true, WrapContents = false };
        private readonly Dictionary<ApplicationModule, IExplorer> _explorers = new Dictionary<ApplicationModule, IExplorer>();
        private readonly MainNavigationBar _navigationBar = new MainNavigationBar();

        public TechnicianClientConsole()
        {
            Identifier = "Console1";
            Text = "Technician Client - " + TDE.Credentials.UserName;
            Size = new Size(1100, 700);
            KeyPreview = true;
            _split.Panel1.Controls.Add(_navigationPanel);
            _split.Panel1.Controls.Add(_moduleButtons);
            _toolStripContainer.ContentPanel.Controls.Add(_split);
            Controls.Add(_toolStripContainer);
            Controls.Add(_menuStrip);
            MainMenuStrip = _menuStrip;

            var menuBar = new MainMenuBar(_menuStrip);
            MenuBarItem file = menuBar.AddMenu("File", "&File");
            file.Add("File.New", 520);
            file.AddSeparator("File.ExitSeparator");
            file.Add("File.Exit", 524).Click += (s, e) => Close();
            menuBar.AddMenu("Edit", "&Edit");
            menuBar.AddMenu("View", "&View");
            menuBar.AddMenu("Tools", "&Tools");
            MenuBarItem help = menuBar.AddMenu("Help", "&Help");
            MenuBarItem helpItem = help.Add("Help.Help", 547);
            helpItem.ShortcutKeys = Keys.F1;
            helpItem.Click += (s, e) => ShowActiveHelp();
            help.Add("Help.About", 548).Click += (s, e) => TDE.Integration.ShowHelpAboutDialog();

            CommandBars = new CommandBarCollection(Identifier, this, _toolStripContainer);
            CommandBars[CommandBarName.MenuBar] = menuBar;
            CommandBars[CommandBarName.NavigationBar] = _navigationBar;
            _navigationBar.ContainerControlAdded += (s, e) => ShowNavigationPanel();
            Activated += (s, e) => { TDE.ActiveApplicationConsole = this; if (ActiveExplorer != null) TDE.ActiveWindow = ActiveExplorer; };
            TDE.ActiveApplicationConsole = this;
        }

        public string Identifier { get; private set; }
        public CommandBarCollection CommandBars { get; private set; }
        public IExplorer ActiveExplorer { get; private set; }
        public MainNavigationBar NavigationBar { get { return _navigationBar; } }
        public MenuStrip MenuStrip { get { return _menuStrip; } }
        public ToolStripContainer ToolStripContainer { get { return _toolStripContainer; } }
        public Control ExplorerArea { get { return _split.Panel2; } }
        public IEnumerable<Control> ModuleButtons { get { foreach (Control c in _moduleButtons.Controls) yield return c; } }

        /// <summary>Adds each visible module's menu items and navigation button.</summary>
        public void AddModules(IEnumerable<ApplicationAddIn> addIns)
        {
            foreach (ApplicationAddIn addIn in addIns)
            {
                foreach (ApplicationModule module in addIn.Modules)
                {
                    if (!module.IsVisible) continue;
                    module.AddCommonMenuItems(CommandBars);
                    NavigationBarItem item = module.CreateNavigationBarItem();
                    if (item == null) continue;
                    _navigationBar.Add(item);
                    var button = new Button { Text = item.Caption, Width = 190, Height = 36, Image = item.Image == null ? null : item.Image.ToBitmap(), TextImageRelation = TextImageRelation.ImageBeforeText, Name = module.Name };
                    ApplicationModule target = module;
                    button.Click += (s, e) => ShowModule(target);
                    _moduleButtons.Controls.Add(button);
                }
            }
        }

        /// <summary>Shows a module's explorer, creating it the first time; the explorer shown before is deactivated.</summary>
        public IExplorer ShowModule(ApplicationModule module)
        {
            IExplorer explorer;
            if (!_explorers.TryGetValue(module, out explorer))
            {
                explorer = module.CreateExplorer(CommandBars);
                if (explorer == null) return null;
                _explorers[module] = explorer;
                explorer.Initialize();
            }
            if (ActiveExplorer == explorer) return explorer;
            if (ActiveExplorer != null)
            {
                ActiveExplorer.Deactivate();
                ExplorerArea.Controls.Clear();
            }
            ActiveExplorer = explorer;
            explorer.Activate();
            Control browse = explorer.BrowseControl;
            browse.Dock = DockStyle.Fill;
            ExplorerArea.Controls.Add(browse);
            var panel = browse as BrariVanPanel;
            if (panel != null) panel.Bind();
            ShowNavigationPanel();
            return explorer;
        }

        private void ShowNavigationPanel()
        {
            _navigationPanel.Controls.Clear();
            if (ActiveExplorer == null) return;
            NavigationBarItem item = _navigationBar[ActiveExplorer.Module.Name];
            if (item != null && item.ContainerControl != null)
            {
                item.ContainerControl.Dock = DockStyle.Fill;
                _navigationPanel.Controls.Add(item.ContainerControl);
                var panel = item.ContainerControl as BrariVanPanel;
                if (panel != null) panel.Bind();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _split.SplitterDistance = 200;
        }

        /// <summary>Runs the enabled menu item whose shortcut the keys are, wherever it sits in the menus.</summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            ToolStripMenuItem item = FindShortcut(_menuStrip.Items, keyData);
            if (item == null) return base.ProcessCmdKey(ref msg, keyData);
            item.PerformClick();
            return true;
        }

        private static ToolStripMenuItem FindShortcut(ToolStripItemCollection items, Keys keys)
        {
            foreach (ToolStripItem entry in items)
            {
                var item = entry as ToolStripMenuItem;
                if (item == null || !item.Enabled) continue;
                if (item.ShortcutKeys == keys) return item;
                ToolStripMenuItem found = FindShortcut(item.DropDownItems, keys);
                if (found != null) return found;
            }
            return null;
        }

        private void ShowActiveHelp()
        {
            var explorer = ActiveExplorer as BrariVanApplicationExplorer;
            TDE.ShowHelp(explorer == null ? HelpContextId : explorer.HelpContextId);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            TDE.Stop();
        }
    }

    /// <summary>The host's start-up: sign-in, add-ins, modules, console.</summary>
    public static class ClientStartup
    {
        public static TechnicianClientConsole Start(string userName, params ApplicationAddIn[] addIns)
        {
            TDE.Start(userName);
            return Load(addIns);
        }

        /// <summary>Registers the add-ins under their keys, loads their modules and builds a console for the signed-in user.</summary>
        public static TechnicianClientConsole Load(params ApplicationAddIn[] addIns)
        {
            foreach (ApplicationAddIn addIn in addIns) TDE.AddIns[addIn.GetType().FullName] = addIn;
            foreach (ApplicationAddIn addIn in addIns)
            {
                addIn.Initialize();
                addIn.LoadModules();
            }
            foreach (ApplicationAddIn addIn in addIns)
            {
                foreach (ApplicationModule module in addIn.Modules)
                {
                    module.RegisterSecureableOperations();
                    module.Initialize();
                }
            }
            var console = new TechnicianClientConsole();
            console.AddModules(addIns);
            return console;
        }
    }
}
