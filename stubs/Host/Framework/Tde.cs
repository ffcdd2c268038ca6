// Stand-in for the host's application object model entry point (TDE), its security and its labels:
// the running client's user, add-ins, open windows, dialogs and the label table.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using BrariVan.Core.Credential;
using BrariVan.Core.DataAccess;
using BrariVan.Core.Localization;
using BrariVan.Core.Security;

namespace BrariVan.Core.Localization
{
    /// <summary>Label texts read from the host's label table.</summary>
    public class Localizer
    {
        private readonly Dictionary<int, string> _labels = new Dictionary<int, string>();

        public void Load(DBSession session)
        {
            _labels.Clear();
            foreach (DataRow row in session.Select("SELECT label_id, label_text FROM labels").Rows)
            {
                _labels[(int)row["label_id"]] = (string)row["label_text"];
            }
        }

        public bool Contains(int id) { return _labels.ContainsKey(id); }

        public string this[int id] { get { return GetLabelLocalized(id); } }

        public string GetLabelLocalized(int id)
        {
            string text;
            return _labels.TryGetValue(id, out text) ? text : "#" + id;
        }
    }
}

namespace BrariVan.Core.Security
{
    /// <summary>The signed-in user's rights, read from the host's user tables.</summary>
    public class SecurityManager
    {
        private readonly HashSet<string> _granted = new HashSet<string>();
        // The modules register their operations once per run; signing in again keeps them.
        private static readonly SecurableOperationCollection _registered = new SecurableOperationCollection();

        public UserInformation User { get; private set; }
        public List<UserInformation> Users { get; private set; }

        public void Load(DBSession session, string userName)
        {
            Users = new List<UserInformation>();
            foreach (DataRow row in session.Select("SELECT user_id, user_name, phone_ext, is_admin FROM users ORDER BY user_name").Rows)
            {
                var user = new UserInformation { Id = (int)row["user_id"], Name = (string)row["user_name"], PhoneExtension = row["phone_ext"] as string, IsAdministrator = (bool)row["is_admin"] };
                Users.Add(user);
                if (user.Name == userName) User = user;
            }
            if (User == null) throw new InvalidOperationException("Unknown user: " + userName);
            _granted.Clear();
            foreach (DataRow row in session.Select("SELECT operation FROM user_operations WHERE user_name = @p0", userName).Rows)
            {
                _granted.Add((string)row["operation"]);
            }
        }

        public bool IsAdministrator() { return User != null && User.IsAdministrator; }

        public bool IsAuthorizedForExecution(SecurableOperation operation)
        {
            return operation == null || IsAdministrator() || _granted.Contains(operation.Name);
        }

        public void RegisterSecurableOperations(SecurableOperationCollection operations)
        {
            if (operations != null) _registered.AddRange(operations);
        }

        public SecurableOperationCollection RegisteredOperations { get { return _registered; } }
    }
}

namespace BrariVan.Application.Framework.AOM
{
    /// <summary>The running client: user, add-ins, active console and windows, dialogs.</summary>
    public static class TDE
    {
        private static readonly List<IEditor> _openedEditors = new List<IEditor>();

        public static Credentials Credentials { get; private set; }
        public static SecurityManager Security { get; private set; }
        public static Localizer Localizer { get; private set; }
        public static AddInCollection AddIns { get; private set; }
        public static IApplicationConsole ActiveApplicationConsole { get; set; }
        public static object ActiveWindow { get; set; }
        public static bool IsRunning { get; private set; }
        public static IntegrationServices Integration { get; private set; }

        /// <summary>Answers dialogs instead of the user when set (tests); gets message, title and buttons.</summary>
        public static Func<string, string, MessageBoxButtons, DialogResult> DialogResponder { get; set; }

        static TDE()
        {
            AddIns = new AddInCollection();
            Integration = new IntegrationServices();
        }

        /// <summary>Signs the user in: credentials, rights and labels from the database.</summary>
        public static void Start(string userName)
        {
            SignIn(userName);
            AddIns.Clear();
            _openedEditors.Clear();
            ActiveWindow = null;
            IsRunning = true;
        }

        /// <summary>Reads the user's rights and the labels again for another user.</summary>
        public static void SignIn(string userName)
        {
            Credentials = new Credentials(userName);
            Security = new SecurityManager();
            Localizer = new Localizer();
            DBSession session = DBSession.OpenNew(Credentials);
            try
            {
                using (session.Connect())
                {
                    Security.Load(session, userName);
                    Localizer.Load(session);
                }
            }
            finally
            {
                session.Close();
            }
        }

        public static void Stop()
        {
            foreach (IEditor editor in _openedEditors.ToArray()) editor.Close();
            IsRunning = false;
        }

        public static DialogResult ShowDialog(string message, string title)
        {
            return ShowDialog(message, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult ShowDialog(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            if (DialogResponder != null) return DialogResponder(message, title, buttons);
            return MessageBox.Show(message, title, buttons, icon);
        }

        public static IEditor FindOpenedEditor(string windowIdentifier)
        {
            return _openedEditors.Find(e => e.WindowIdentifier == windowIdentifier);
        }

        public static IList<IEditor> OpenedEditors { get { return _openedEditors.AsReadOnly(); } }

        internal static void EditorOpened(IEditor editor) { if (!_openedEditors.Contains(editor)) _openedEditors.Add(editor); }

        internal static void EditorClosed(IEditor editor)
        {
            _openedEditors.Remove(editor);
            if (ActiveWindow == editor) ActiveWindow = ActiveApplicationConsole == null ? null : ActiveApplicationConsole.ActiveExplorer;
        }

        /// <summary>Shows the help topic of a help context id.</summary>
        public static void ShowHelp(int helpContextId)
        {
            ShowDialog(string.Format("Help topic {0}", helpContextId), "Help");
        }
    }

    public class IntegrationServices
    {
        public void ShowHelpAboutDialog() { TDE.ShowDialog("Technician Client (host stand-in)", "About"); }
    }

    public interface IApplicationConsole
    {
        string Identifier { get; }
        IExplorer ActiveExplorer { get; }
    }

    public class AddInCollection : Dictionary<string, ApplicationAddIn>
    {
        public new ApplicationAddIn this[string key]
        {
            // A key that is not present gives null here, unlike the indexer of Dictionary, which
            // throws KeyNotFoundException.
            get { ApplicationAddIn addIn; return TryGetValue(key, out addIn) ? addIn : null; }
            set { base[key] = value; }
        }
    }
}
