using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BrariVan.Application.Framework.AOM;
using BrariVan.Application.Framework.WinForms;
using BrariVan.Application.TechnicianClient;
using BrariVan.Application.TechnicianClient.AddIn.Administration;
using BrariVan.Application.TechnicianClient.AddIn.Library;
using BrariVan.Core.DataAccess;
using Xunit;

namespace BrariVan.Library.Tests
{
    /// <summary>
    /// The client as a user runs it: started by the host's start-up path for "admin" on its own UI
    /// thread, the Library explorer shown. Dialogs are answered from a queue and recorded.
    /// </summary>
    public sealed class ClientFixture : IDisposable
    {
        private readonly Thread _uiThread;
        private readonly Queue<DialogResult> _answers = new Queue<DialogResult>();

        public ClientFixture()
        {
            var ready = new ManualResetEventSlim();
            Exception failure = null;
            _uiThread = new Thread(() =>
            {
                try
                {
                    TDE.DialogResponder = Respond;
                    AddIn = new LibraryAddIn();
                    Administration = new AdministrationAddIn();
                    Console = ClientStartup.Start("admin", AddIn, Administration);
                    Console.Show();
                    Explorer = (LibraryExplorer)Console.ShowModule(AddIn.LibraryModule);
                }
                catch (Exception error)
                {
                    failure = error;
                }
                ready.Set();
                if (failure == null) System.Windows.Forms.Application.Run(Console);
            });
            _uiThread.SetApartmentState(ApartmentState.STA);
            _uiThread.IsBackground = true;
            _uiThread.Start();
            ready.Wait();
            if (failure != null) throw new InvalidOperationException("The client did not start.", failure);
        }

        public LibraryAddIn AddIn { get; private set; }
        public AdministrationAddIn Administration { get; private set; }
        public TechnicianClientConsole Console { get; private set; }
        public LibraryExplorer Explorer { get; private set; }
        public List<string> Dialogs { get; } = new List<string>();

        public BrariVanGrid Grid { get { return ((LibraryBrowsePanel)Explorer.BrowseControl).LibraryGrid; } }

        /// <summary>Queues the answers the next dialogs get; unqueued ones get OK, Yes or No (save prompt).</summary>
        public void Answer(params DialogResult[] answers)
        {
            foreach (DialogResult answer in answers) _answers.Enqueue(answer);
        }

        private DialogResult Respond(string message, string title, MessageBoxButtons buttons)
        {
            Dialogs.Add(title + ": " + message);
            if (_answers.Count > 0) return _answers.Dequeue();
            if (buttons == MessageBoxButtons.YesNo) return DialogResult.Yes;
            if (buttons == MessageBoxButtons.YesNoCancel) return DialogResult.No;
            return DialogResult.OK;
        }

        /// <summary>Runs on the UI thread, as the user's clicks do.</summary>
        public void Ui(Action action)
        {
            Console.Invoke(action);
        }

        public T Ui<T>(Func<T> function)
        {
            T result = default(T);
            Console.Invoke((Action)(() => result = function()));
            return result;
        }

        /// <summary>Closes every window but the console, reloads the demo rows and the grid, forgets the dialogs.</summary>
        public void Reset()
        {
            Ui(() =>
            {
                _answers.Clear();
                var forms = System.Windows.Forms.Application.OpenForms.Cast<Form>().Concat(TDE.OpenedEditors.Cast<Form>());
                foreach (Form form in forms.Where(f => f != Console).Distinct().ToList())
                {
                    _answers.Enqueue(DialogResult.No);
                    form.Close();
                    _answers.Clear();
                }
                Sql(File.ReadAllText(Path.Combine(RepositoryRoot, "stubs", "sql", "demo.sql")));
                Grid.GridView.DataSource = null;
                Grid.InitializeGrid(TDE.Credentials);
                Grid.GridView.ClearSelection();
                TDE.ActiveWindow = Explorer;
                Dialogs.Clear();
            });
        }

        public static string RepositoryRoot
        {
            get
            {
                string directory = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(directory, "BrariVan.Library.slnx"))) directory = Path.GetDirectoryName(directory);
                return directory;
            }
        }

        /// <summary>Runs SQL in its own session and returns the first column of the first row.</summary>
        public static object Sql(string sql, params object[] args)
        {
            DBSession session = DBSession.OpenNew(TDE.Credentials);
            try
            {
                using (session.Connect())
                {
                    return session.Scalar(sql, args);
                }
            }
            finally
            {
                session.Close();
            }
        }

        /// <summary>The id of the library item with that name.</summary>
        public static int IdOf(string name)
        {
            return Convert.ToInt32(Sql("SELECT \"LIB_ID\" FROM vLibraryBrowse WHERE \"ITEM\" = @p0", name));
        }

        /// <summary>Selects the grid rows of the named items, as a click (and Ctrl+click) does.</summary>
        public void Select(params string[] names)
        {
            Ui(() =>
            {
                FocusExplorer();
                Grid.SelectRows(names.Select(IdOf).ToArray());
            });
        }

        /// <summary>A menu item of the console's main menu, by the keys of its path ("Edit", "Edit.CheckOutLibraryItem").</summary>
        public ToolStripMenuItem MenuItem(params string[] path)
        {
            ToolStripItemCollection items = Console.MenuStrip.Items;
            ToolStripMenuItem item = null;
            foreach (string key in path)
            {
                item = (ToolStripMenuItem)items[key];
                items = item.DropDownItems;
            }
            return item;
        }

        /// <summary>An item of the console's tool strips, by name.</summary>
        public ToolStripItem ToolButton(string name)
        {
            return Console.ToolStripContainer.ContentPanel.Controls.OfType<ToolStrip>()
                .SelectMany(s => s.Items.Cast<ToolStripItem>()).First(i => i.Name == name);
        }

        /// <summary>The open editor of the named item, or null.</summary>
        public static LibraryItemDetailWindow Editor(string name)
        {
            return TDE.OpenedEditors.OfType<LibraryItemDetailWindow>().FirstOrDefault(e => e.ResourceAllocation.Name == name);
        }

        /// <summary>A control of a form or panel, by name, searched through its children.</summary>
        public static T Find<T>(Control parent, string name) where T : class
        {
            Control[] found = parent.Controls.Find(name, true);
            return found.Length == 0 ? null : found[0] as T;
        }

        /// <summary>A menu item of an editor's menu strip, by name, searched through the drop-downs.</summary>
        public static ToolStripMenuItem EditorMenuItem(Form editor, string name)
        {
            var pending = new Stack<ToolStripItem>(editor.MainMenuStrip.Items.Cast<ToolStripItem>());
            while (pending.Count > 0)
            {
                var item = pending.Pop() as ToolStripMenuItem;
                if (item == null) continue;
                if (item.Name == name) return item;
                foreach (ToolStripItem child in item.DropDownItems) pending.Push(child);
            }
            return null;
        }

        /// <summary>Types into a bound control: sets its text and writes it to the bound object, as leaving the box does.</summary>
        public static void Type(Control control, string text)
        {
            control.Text = text;
            control.DataBindings["Text"].WriteValue();
        }

        /// <summary>The focus goes back to the console and its explorer.</summary>
        public void FocusExplorer()
        {
            TDE.ActiveWindow = Explorer;
        }

        /// <summary>Signs admin in again and puts the fixture's add-ins back under their keys.</summary>
        public void Restore()
        {
            TDE.SignIn("admin");
            TDE.ActiveApplicationConsole = Console;
            TDE.AddIns[AddIn.GetType().FullName] = AddIn;
            TDE.AddIns[Administration.GetType().FullName] = Administration;
        }

        public void Dispose()
        {
            Ui(() => Console.Close());
        }
    }

    [CollectionDefinition("Client")]
    public class ClientCollection : ICollectionFixture<ClientFixture>
    {
    }
}
