// Stand-in for the host's Windows Forms framework (BrariVan.Application.Framework.WinForms): forms,
// detail (editor) windows, panels and the metadata that names their captions.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using BrariVan.Application.Framework.AOM;
using BrariVan.Core.DataAccess;
using BrariVan.Core.Localization;

namespace BrariVan.Application.Framework.WinForms.Controls
{
    /// <summary>The add-in imports this namespace but uses none of its controls.</summary>
    public static class ControlsNamespace { }
}

namespace BrariVan.Application.Framework.WinForms
{
    /// <summary>Something that holds metadata ids (label ids of its captions).</summary>
    public interface IMetadataContainable
    {
        MetadataCollection MetadataIds { get; }
    }

    public class MetadataCollection : List<object> { }

    public class MetadataLeaf
    {
        public string ComponentName { get; set; }
        public int Id { get; set; }
        public object ThisComponent { get; set; }
    }

    public class MetadataLinkableContainer : MetadataLeaf
    {
    }

    public class MetadataContainer : MetadataLeaf
    {
        public MetadataContainer() { MetadataIds = new MetadataCollection(); }
        public MetadataCollection MetadataIds { get; private set; }
    }

    internal static class Metadata
    {
        /// <summary>Gives a control or item the label of a metadata id as its caption, when the label exists.</summary>
        public static void Apply(object component, int id)
        {
            if (TDE.Localizer == null || !TDE.Localizer.Contains(id)) return;
            string text = TDE.Localizer[id];
            if (component is ToolStripItem) ((ToolStripItem)component).Text = text;
            else if (component is BrariVanLabeledTextBox) ((BrariVanLabeledTextBox)component).Caption = text;
            else if (component is DevExpress.XtraNavBar.NavBarItem) ((DevExpress.XtraNavBar.NavBarItem)component).Caption = text;
            else if (component is DevExpress.XtraNavBar.NavBarGroup) ((DevExpress.XtraNavBar.NavBarGroup)component).Caption = text;
        }

        public static void ApplyAll(MetadataCollection ids)
        {
            foreach (object entry in ids)
            {
                var leaf = entry as MetadataLeaf;
                if (leaf != null && leaf.ThisComponent != null) Apply(leaf.ThisComponent, leaf.Id);
                var container = entry as MetadataContainer;
                if (container != null) ApplyAll(container.MetadataIds);
            }
        }
    }

    public class BrariVanForm : Form, IMetadataContainable
    {
        private readonly MetadataCollection _metadataIds = new MetadataCollection();

        public MetadataCollection MetadataIds { get { return _metadataIds; } }
        public Localizer Localizer { get { return TDE.Localizer; } }
        public int HelpContextId { get; set; }
        public string AutomaticMnemonics { get { return string.Empty; } }
        public string ReadOnlyLocalizedString { get { return "Read Only"; } }

        public string WindowCaption
        {
            get { return Text; }
            set { Text = value; }
        }

        public void ConsolidateMetadataIds() { }
        public void ApplyMetadata(object component, int metadataId) { Metadata.Apply(component, metadataId); }
        public void SetMetadataId(object component, int metadataId) { Metadata.Apply(component, metadataId); }
        public void Help() { TDE.ShowHelp(HelpContextId); }
        public void BrariVanHelp() { Help(); }
    }

    /// <summary>An editor window for one business object.</summary>
    public class BrariVanDetailWindow : BrariVanForm, IEditor
    {
        private readonly ApplicationCommandCollection _editorCommands = new ApplicationCommandCollection();
        private readonly CommandObserverCollection _editorCommandObservers = new CommandObserverCollection();
        private bool _bound;
        private bool _readOnly;

        public BrariVanDetailWindow() { }

        public BrariVanDetailWindow(object bomObject, EditableObjectChangeType changeType)
        {
            BomObject = bomObject;
            EditableObjectChangeType = changeType;
            var notifying = bomObject as INotifyPropertyChanged;
            if (notifying != null) notifying.PropertyChanged += (s, e) => { if (_bound) { IsDirty = true; ReadBoundValues(this); } };
            KeyPreview = true;
        }

        public object BomObject { get; private set; }
        public EditableObjectChangeType EditableObjectChangeType { get; set; }
        public string WindowIdentifier { get; protected set; }
        public bool IsDirty { get; set; }
        public DBSession DBSession { get; private set; }
        public ApplicationCommandCollection EditorCommands { get { return _editorCommands; } }
        public CommandObserverCollection EditorCommandObservers { get { return _editorCommandObservers; } }

        /// <summary>A read-only window shows its bound controls read-only.</summary>
        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; if (_bound) ApplyReadOnly(this); }
        }

        public virtual void CreateWindowIdentifier() { }
        protected virtual void PreApplyMetadata() { }
        protected virtual void PostApplyMetadata() { }
        protected virtual void BindFormToData() { }
        protected virtual void PostBindFormToData() { }
        protected virtual void SetControlDefaults(IMetadataContainable container) { }
        protected virtual void DisposeCore() { }
        public virtual void Persist() { }
        public virtual void NotifyEditableObjectChanged(EditableObjectChangeType editableObjectChangeType) { }

        public virtual bool ShouldPromptToSave(bool shouldAlwaysPromptToSaveNew)
        {
            return shouldAlwaysPromptToSaveNew && !ReadOnly;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (_bound) return;
            PreApplyMetadata();
            Metadata.ApplyAll(MetadataIds);
            foreach (BrariVanPanel panel in BrariVanPanel.FindPanels(this)) SetControlDefaults(panel);
            PostApplyMetadata();
            BindFormToData();
            foreach (BrariVanPanel panel in BrariVanPanel.FindPanels(this)) panel.Bind();
            PostBindFormToData();
            TreatEmptyTextAsNull(this);
            _bound = true;
            IsDirty = false;
            if (ReadOnly) ApplyReadOnly(this);
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            TDE.ActiveWindow = this;
        }

        void IEditor.Activate()
        {
            TDE.ActiveWindow = this;
            base.Activate();
        }

        /// <summary>Validates, writes the object through Persist in one connected session, and tells the listeners.</summary>
        public bool Save()
        {
            if (ReadOnly || !ValidateChildren()) return false;
            DBSession = DBSession.OpenNew(TDE.Credentials);
            try
            {
                using (DBSession.Connect())
                {
                    DBSession.BeginTransaction();
                    Persist();
                    DBSession.CommitTransaction();
                }
            }
            catch
            {
                if (DBSession.CurrentTransaction != null) DBSession.RollbackTransaction();
                throw;
            }
            finally
            {
                DBSession.Close();
            }
            IsDirty = false;
            EditableObjectChangeType changeType = EditableObjectChangeType == EditableObjectChangeType.Add ? EditableObjectChangeType.Add : EditableObjectChangeType.Modify;
            EditableObjectChangeType = EditableObjectChangeType.Modify;
            CreateWindowIdentifier();
            NotifyEditableObjectChanged(changeType);
            return true;
        }

        public void SaveAndClose()
        {
            if (Save()) Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.Cancel || !_bound || !ShouldPromptToSave(IsDirty)) return;
            DialogResult answer = TDE.ShowDialog("Do you want to save the changes?", Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (answer == DialogResult.Cancel || (answer == DialogResult.Yes && !Save())) e.Cancel = true;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            TDE.EditorClosed(this);
            DisposeCore();
        }

        /// <summary>An empty text box bound to a text property gives null, so opening and leaving an empty field changes nothing.</summary>
        private static void TreatEmptyTextAsNull(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                foreach (Binding binding in control.DataBindings)
                {
                    PropertyDescriptor property = binding.BindingManagerBase == null ? null
                        : binding.BindingManagerBase.GetItemProperties().Find(binding.BindingMemberInfo.BindingField, true);
                    if (property == null || property.PropertyType != typeof(string)) continue;
                    binding.Parse += (s, e) => { if (e.Value as string == string.Empty) e.Value = null; };
                }
                TreatEmptyTextAsNull(control);
            }
        }

        /// <summary>Shows the bound object's values again in every bound control.</summary>
        private static void ReadBoundValues(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                foreach (Binding binding in control.DataBindings) binding.ReadValue();
                ReadBoundValues(control);
            }
        }

        private static void ApplyReadOnly(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is BrariVanLabeledTextBox) ((BrariVanLabeledTextBox)control).ReadOnly = true;
                else if (control is TextBoxBase) ((TextBoxBase)control).ReadOnly = true;
                else if (control is ComboBox || control is DateTimePicker || control is Button) control.Enabled = false;
                else ApplyReadOnly(control);
            }
        }
    }

    /// <summary>A panel of a form, bound to its data once when the form is shown.</summary>
    public class BrariVanPanel : UserControl, IMetadataContainable
    {
        private readonly MetadataCollection _metadataIds = new MetadataCollection();

        public BrariVanPanel() { }
        public BrariVanPanel(BrariVanForm parent) { ParentBrariVanForm = parent; }

        public BrariVanForm ParentBrariVanForm { get; private set; }
        public MetadataCollection MetadataIds { get { return _metadataIds; } }

        public void ConsolidateMetadataIds() { }
        public void SetMetadataId(object component, int metadataId) { Metadata.Apply(component, metadataId); }

        protected virtual void PreBindPanelToData() { }
        protected virtual void BindPanelToData() { }
        protected virtual void BeginApplyMetadata() { }
        protected virtual void EndApplyMetadata() { }

        /// <summary>Applies the panel's captions and binds it to its data.</summary>
        public void Bind()
        {
            BeginApplyMetadata();
            Metadata.ApplyAll(MetadataIds);
            EndApplyMetadata();
            PreBindPanelToData();
            BindPanelToData();
        }

        internal static List<BrariVanPanel> FindPanels(Control parent)
        {
            var panels = new List<BrariVanPanel>();
            foreach (Control control in parent.Controls)
            {
                if (control is BrariVanPanel) panels.Add((BrariVanPanel)control);
                panels.AddRange(FindPanels(control));
            }
            return panels;
        }
    }

    /// <summary>Shows the wait cursor while it lives.</summary>
    public sealed class WaitCursor : IDisposable
    {
        private readonly Cursor _previous;

        public WaitCursor()
        {
            _previous = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose() { Cursor.Current = _previous; }
    }

    /// <summary>Sets tab indexes of a table layout; nothing to do here.</summary>
    public class TableLayoutOrganizer : Component
    {
        public TableLayoutOrganizer(IContainer container) { container.Add(this); }
        public bool IsSettingTabIndexes { get; set; }
    }
}
