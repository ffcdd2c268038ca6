// Stand-in for the host's application object model (BrariVan.Application.Framework.AOM): add-ins,
// modules, commands and their observers, entities and editors, explorers, search items.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using BrariVan.Core.Localization;
using BrariVan.Core.Security;
using BrariVan.Framework.ErrorHandling;
using BrariVan.Utility.Common.Logging;
using DevExpress.XtraNavBar;

namespace BrariVan.Application.Framework.AOM
{
    public abstract class ApplicationAddIn
    {
        private readonly List<ApplicationModule> _modules = new List<ApplicationModule>();

        public virtual int NameMetadataId { get { return -1; } }
        public Localizer Localizer { get { return TDE.Localizer; } }
        public IList<ApplicationModule> Modules { get { return _modules; } }

        protected abstract void InitializeCore();
        protected abstract void DisposeCore();
        public abstract void LoadModules();

        public void Initialize() { InitializeCore(); }
        public void Dispose() { DisposeCore(); }

        public ApplicationModule AddModule(ApplicationModule module)
        {
            _modules.Add(module);
            return module;
        }

        /// <summary>Shows a message whose text and title are labels; the text is formatted with the arguments.</summary>
        public DialogResult ShowDialog(int messageId, int titleId, MessageBoxButtons buttons, MessageBoxIcon icon, params object[] args)
        {
            return TDE.ShowDialog(string.Format(Localizer.GetLabelLocalized(messageId), args), Localizer.GetLabelLocalized(titleId), buttons, icon);
        }
    }

    public abstract class ApplicationModule
    {
        private readonly ApplicationCommandCollection _commands = new ApplicationCommandCollection(true);
        private readonly Dictionary<string, ApplicationCommand> _menuItemsCommands = new Dictionary<string, ApplicationCommand>();
        private readonly Dictionary<string, CommandObserver> _menuItemsCommandObservers = new Dictionary<string, CommandObserver>();
        private readonly List<EntitySearchItem> _entitySearchItems = new List<EntitySearchItem>();

        protected ApplicationModule(string key, ApplicationAddIn addIn)
        {
            Key = key;
            AddIn = addIn;
            IsVisible = true;
        }

        public string Key { get; private set; }
        public string Name { get { return Key; } }
        public ApplicationAddIn AddIn { get; private set; }
        public bool IsVisible { get; protected set; }
        public virtual int NameMetadataId { get { return -1; } }
        public virtual int MenuNameMetadataId { get { return -1; } }

        /// <summary>The module's registered commands; looking one up by name gives a fresh clone to bind to a window.</summary>
        public ApplicationCommandCollection Commands { get { return _commands; } }
        public Dictionary<string, ApplicationCommand> MenuItemsCommands { get { return _menuItemsCommands; } }
        public Dictionary<string, CommandObserver> MenuItemsCommandObservers { get { return _menuItemsCommandObservers; } }
        public List<EntitySearchItem> EntitySearchItems { get { return _entitySearchItems; } }
        public SecurableOperationCollection SecureableOperations { get; protected set; }

        public void Initialize()
        {
            InitializeCore();
            LoadCommands();
        }

        public void Dispose() { DisposeCore(); }

        protected abstract void InitializeCore();
        protected abstract void LoadCommands();
        protected abstract void DisposeCore();
        public virtual void RegisterSecureableOperations() { }
        public virtual void AddCommonMenuItems(CommandBarCollection commandBars) { }
        public virtual IExplorer CreateExplorer(CommandBarCollection commandBars) { return null; }
        public virtual NavigationBarItem CreateNavigationBarItem() { return null; }

        public string FormatMenuCommandKey(string consoleIdentifier, string commandName)
        {
            return consoleIdentifier + "." + commandName;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CommandHandlerAttribute : Attribute
    {
        public CommandHandlerAttribute(string name) { Name = name; }
        public string Name { get; private set; }
    }

    public class CommandExecutionEventArgs : EventArgs
    {
        public CommandExecutionEventArgs(object data) { Data = data; }
        public object Data { get; private set; }
    }

    public sealed class CommandErrorCode : ErrorCode
    {
        private CommandErrorCode(string code) : base(code) { }

        [DefaultErrorMessage("Invalid property value: {0}")]
        public static readonly CommandErrorCode InvalidPropertyValue = new CommandErrorCode("Command.001");

        [DefaultErrorMessage("You are not authorized to perform this operation ({0}).")]
        public static readonly CommandErrorCode NotAuthorized = new CommandErrorCode("Command.002");
    }

    public sealed class AddInErrorCode : ErrorCode
    {
        private AddInErrorCode(string code) : base(code) { }

        [DefaultErrorMessage("The {0} module is not initialized.")]
        public static readonly AddInErrorCode ModuleNotInitialized = new AddInErrorCode("AddIn.001");
    }

    [Serializable]
    public class ApplicationErrorException : BaseException
    {
        public ApplicationErrorException(ErrorCode code, params object[] parameters) : base(code, parameters) { }
        public ApplicationErrorException(Exception wrappedException, ErrorCode code, params object[] parameters) : base(wrappedException, code, parameters) { }
    }

    /// <summary>Thrown by ValidateExecutionAuthorization when the user lacks the operation.</summary>
    [Serializable]
    public class CommandAuthorizationException : ApplicationErrorException
    {
        public CommandAuthorizationException(SecurableOperation operation) : base(CommandErrorCode.NotAuthorized, operation.Name) { }
    }

    public abstract class ApplicationCommand : ICloneable
    {
        private readonly List<CommandObserver> _observers = new List<CommandObserver>();
        protected object _result;

        protected ApplicationCommand(ApplicationModule module) { Module = module; }

        public ApplicationModule Module { get; private set; }
        public object ApplicationWindow { get; set; }
        public object Data { get; set; }

        public string Name
        {
            get
            {
                var attribute = (CommandHandlerAttribute)Attribute.GetCustomAttribute(GetType(), typeof(CommandHandlerAttribute));
                return attribute == null ? GetType().Name : attribute.Name;
            }
        }

        protected abstract ErrorCode ErrorCode { get; }
        protected virtual bool IsEnablingPrerequisiteMet { get { return true; } }
        protected virtual void AuthorizeCommand() { }
        protected abstract void ExecuteCore(object sender, CommandExecutionEventArgs args);
        public abstract object Clone();

        protected void CloneProperties(ApplicationCommand command)
        {
            command.ApplicationWindow = ApplicationWindow;
            command.Data = Data;
        }

        protected void ValidateExecutionAuthorization(SecurableOperation operation)
        {
            if (!TDE.Security.IsAuthorizedForExecution(operation)) throw new CommandAuthorizationException(operation);
        }

        /// <summary>Authorized for the user and its prerequisite met.</summary>
        public bool Enabled
        {
            get
            {
                try
                {
                    AuthorizeCommand();
                    return IsEnablingPrerequisiteMet;
                }
                catch (CommandAuthorizationException)
                {
                    return false;
                }
            }
        }

        /// <summary>Runs the command with data; a failure is shown to the user with the command's error message.</summary>
        public void Execute(object data)
        {
            Data = data;
            try
            {
                AuthorizeCommand();
                ExecuteCore(ApplicationWindow, new CommandExecutionEventArgs(data));
            }
            catch (CommandAuthorizationException error)
            {
                TDE.ShowDialog(error.Message, "Not authorized", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception error)
            {
                Log.Error(error, ErrorCode.DefaultMessage);
                TDE.ShowDialog(ErrorCode.DefaultMessage + Environment.NewLine + (error.InnerException ?? error).Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        internal void AddObserver(CommandObserver observer) { if (!_observers.Contains(observer)) _observers.Add(observer); }

        /// <summary>Pushes the enabled state to every item that observes this command.</summary>
        public void ValidateState()
        {
            bool enabled = Enabled;
            foreach (CommandObserver observer in _observers) observer.SetEnabled(enabled);
        }
    }

    public abstract class CreateEntityCommand : ApplicationCommand
    {
        protected CreateEntityCommand(ApplicationModule module) : base(module) { }
    }

    public abstract class SearchCommand : ApplicationCommand
    {
        protected SearchCommand(ApplicationModule module) : base(module) { }
        public object Result { get { return _result; } set { _result = value; } }
    }

    public abstract class GetEntityFromDataRowCommand : ApplicationCommand
    {
        protected GetEntityFromDataRowCommand(ApplicationModule module) : base(module) { }
        public string KeyField { get; set; }
    }

    /// <summary>Keeps menu items, tool strip items and navigation links enabled as their command allows.</summary>
    public class CommandObserver
    {
        private readonly List<object> _items = new List<object>();

        public CommandObserver(ApplicationCommand command)
        {
            Command = command;
            command.AddObserver(this);
        }

        public ApplicationCommand Command { get; private set; }

        public void Add(object item)
        {
            if (item == null || _items.Contains(item)) return;
            _items.Add(item);
            SetEnabled(item, Command.Enabled);
        }

        public void Remove(object item) { _items.Remove(item); }

        internal void SetEnabled(bool enabled)
        {
            foreach (object item in _items.ToArray()) SetEnabled(item, enabled);
        }

        private static void SetEnabled(object item, bool enabled)
        {
            if (item is ToolStripItem) ((ToolStripItem)item).Enabled = enabled;
            else if (item is NavBarItem) ((NavBarItem)item).Enabled = enabled;
            else if (item is Control) ((Control)item).Enabled = enabled;
            else if (item is CommandObserver) ((CommandObserver)item).SetEnabled(enabled);
        }
    }

    public class CommandObserverCollection : Dictionary<string, CommandObserver>
    {
    }

    public class ApplicationCommandCollection : Collection<ApplicationCommand>
    {
        private readonly bool _clonesOnLookup;

        public ApplicationCommandCollection() : this(false) { }
        public ApplicationCommandCollection(bool clonesOnLookup) { _clonesOnLookup = clonesOnLookup; }

        public ApplicationCommand this[string name]
        {
            get
            {
                foreach (ApplicationCommand command in this)
                {
                    if (command.Name == name) return _clonesOnLookup ? (ApplicationCommand)command.Clone() : command;
                }
                return null;
            }
        }

        public void ValidateCommandsState()
        {
            foreach (ApplicationCommand command in this) command.ValidateState();
        }
    }

    public enum EditableObjectChangeType
    {
        Add = 1,
        Modify = 2,
        Delete = 3,
        New = Add,
        Edit = Modify,
        Update = Modify
    }

    public class EditableObjectChangeEventArgs : EventArgs
    {
        public EditableObjectChangeEventArgs(object editableObject, EditableObjectChangeType changeType)
        {
            EditableObject = editableObject;
            EditableObjectChangeType = changeType;
        }

        public object EditableObject { get; private set; }
        public EditableObjectChangeType EditableObjectChangeType { get; private set; }
    }

    public class EditableObjectSelectionChangeEventArgs : EventArgs
    {
        private readonly List<int> _ids = new List<int>();
        public void Add(int id) { _ids.Add(id); }
        public IList<int> SelectedObjectIds { get { return _ids; } }
    }

    public interface IEditor
    {
        string WindowIdentifier { get; }
        void Activate();
        void Close();
    }

    public interface IExplorer
    {
        ApplicationModule Module { get; }
        UserControl NavigationBarPanel { get; }
        UserControl BrowseControl { get; }
        object BrowseGrid { get; }
        void Initialize();
        void Activate();
        void Deactivate();
        void Close();
    }

    public class EntityCollection : List<object> { }
    public class ExplorerViewCollection : List<object> { }

    /// <summary>Opens the editor of a business object.</summary>
    public abstract class ApplicationEntity
    {
        protected ApplicationEntity(object bomObject, EditableObjectChangeType changeType)
        {
            BomObject = bomObject;
            ChangeType = changeType;
        }

        public object BomObject { get; private set; }
        public EditableObjectChangeType ChangeType { get; private set; }

        protected abstract IEditor CreateEditorCore();

        /// <summary>Brings forward the open editor of the object, or creates and shows one.</summary>
        public IEditor Activate()
        {
            IEditor editor = CreateEditorCore();
            IEditor opened = TDE.FindOpenedEditor(editor.WindowIdentifier);
            if (opened != null)
            {
                opened.Activate();
                return opened;
            }
            TDE.EditorOpened(editor);
            ((Form)editor).Show();
            editor.Activate();
            return editor;
        }
    }

    public class EntitySearchItem
    {
        public EntitySearchItem() { HiddenFields = new List<string>(); }

        public string Key { get; set; }
        public bool IsVisible { get; set; }
        public string DisplayName { get; set; }
        public string CreateCommandName { get; set; }
        public string DataRowConversionCommandName { get; set; }
        public string EditCommandName { get; set; }
        public string SearchCommandName { get; set; }
        public EntitySearchMetadata EntitySearchMetadata { get; set; }
        public string GridTableName { get; set; }
        public string GridViewKey { get; set; }
        public bool AllowPreviewing { get; set; }
        public string ShowItemPreviewCommandName { get; set; }
        public SecurableOperation AddOnTheFlySecurableOperation { get; set; }
        public bool MultiSelectOnEntitySearchDialog { get; set; }
        public bool ShowNewButtonOnEntitySearchDialog { get; set; }
        public bool ShowSystemViewDropDownOnEntitySearchDialog { get; set; }
        public string DefaultViewNameForSystemViewDropDownOnEntitySearchDialog { get; set; }
        public bool ShowAllResultsOnStartupOnEntitySearchDialog { get; set; }
        public int HelpContextId { get; set; }
        public Image Image { get; set; }
        public List<string> HiddenFields { get; private set; }
        public ApplicationModule Module { get; set; }
    }

    public class EntitySearchMetadata
    {
        public int FormId { get; set; }
        public int SearchTextBoxId { get; set; }
        public int SearchButtonId { get; set; }
        public int NewButtinId { get; set; }
        public int GridLabelId { get; set; }
        public int HelpButtonId { get; set; }
        public int AcceptButtonIdForModuleSearch { get; set; }
        public int CancelButtonId { get; set; }
        public int SearchInComboBoxId { get; set; }
        public int DescriptionLabelId { get; set; }
        public int GridViewComboBoxId { get; set; }
        public int AcceptButtonIdForEntitySearch { get; set; }
    }
}
