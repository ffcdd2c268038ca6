// Stand-in for the Administration add-in: its reporting module's SelectReport command (a report of
// the active explorer's grid rows) and its administration module's console (users, master items).
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BrariVan.Application.Framework.AOM;
using BrariVan.Application.Framework.WinForms;
using BrariVan.Business.Administration;
using BrariVan.Core.DataAccess;
using BrariVan.Framework.ErrorHandling;

namespace BrariVan.Business.Administration
{
    public sealed class AdministrationErrorCode : ErrorCode
    {
        private AdministrationErrorCode(string code) : base(code) { }

        [DefaultErrorMessage("Error printing a report")]
        public static readonly AdministrationErrorCode ReportError = new AdministrationErrorCode("Module.Administration.001");

        [DefaultErrorMessage("Error opening the administration console")]
        public static readonly AdministrationErrorCode ConsoleError = new AdministrationErrorCode("Module.Administration.002");
    }
}

namespace BrariVan.Application.TechnicianClient.AddIn.Administration
{
    public sealed class AdministrationAddIn : ApplicationAddIn
    {
        public static readonly string Key = typeof(AdministrationAddIn).FullName;

        public static AdministrationAddIn Instance { get { return TDE.AddIns[Key] as AdministrationAddIn; } }

        public ReportingModule ReportingModule { get; private set; }
        public AdministrationModule AdministrationModule { get; private set; }

        protected override void InitializeCore() { }
        protected override void DisposeCore() { }

        public override void LoadModules()
        {
            ReportingModule = (ReportingModule)AddModule(new ReportingModule(this));
            AdministrationModule = (AdministrationModule)AddModule(new AdministrationModule(this));
        }
    }

    /// <summary>Holds the reporting commands; it has no explorer of its own.</summary>
    public sealed class ReportingModule : ApplicationModule
    {
        public ReportingModule(ApplicationAddIn addIn) : base(typeof(ReportingModule).FullName, addIn) { }
        protected override void InitializeCore() { IsVisible = false; }
        protected override void LoadCommands() { Commands.Add(new ReportingCommand(this)); }
        protected override void DisposeCore() { }
    }

    /// <summary>Holds the administration console command; it has no explorer of its own.</summary>
    public sealed class AdministrationModule : ApplicationModule
    {
        public AdministrationModule(ApplicationAddIn addIn) : base(typeof(AdministrationModule).FullName, addIn) { }
        protected override void InitializeCore() { IsVisible = false; }
        protected override void LoadCommands() { Commands.Add(new DisplayAdministrationConsole(this)); }
        protected override void DisposeCore() { }
    }

    /// <summary>Shows a report of the rows of the explorer it serves.</summary>
    [CommandHandler("SelectReport")]
    public class ReportingCommand : ApplicationCommand
    {
        public ReportingCommand(ApplicationModule module) : base(module) { }

        protected override ErrorCode ErrorCode { get { return AdministrationErrorCode.ReportError; } }

        protected override bool IsEnablingPrerequisiteMet { get { return ApplicationWindow is IExplorer; } }

        public override object Clone()
        {
            var command = new ReportingCommand(Module);
            CloneProperties(command);
            return command;
        }

        /// <summary>The last report shown, as text.</summary>
        public static string LastReport { get; private set; }

        protected override void ExecuteCore(object sender, CommandExecutionEventArgs args)
        {
            var explorer = (IExplorer)ApplicationWindow;
            var grid = (BrariVanGrid)explorer.BrowseGrid;
            DataTable table = grid.Table;
            var columns = grid.GridView.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).Select(c => c.DataPropertyName).ToList();
            var report = new StringBuilder();
            report.AppendLine(TDE.Localizer.Contains(explorer.Module.NameMetadataId) ? TDE.Localizer[explorer.Module.NameMetadataId] : explorer.Module.Name);
            report.AppendLine(string.Join("\t", columns));
            foreach (DataRow row in table.Rows) report.AppendLine(string.Join("\t", columns.Select(c => Convert.ToString(row[c]))));
            report.AppendLine(string.Format("{0} rows", table.Rows.Count));
            LastReport = report.ToString();
            var form = new Form { Text = "Report", Size = new Size(800, 500) };
            form.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9), Text = LastReport });
            form.Show();
        }
    }

    /// <summary>Opens the administration console at the page PanelToOpenName names.</summary>
    [CommandHandler("DisplayAdministrationConsole")]
    public class DisplayAdministrationConsole : ApplicationCommand
    {
        public DisplayAdministrationConsole(ApplicationModule module) : base(module) { }

        public string PanelToOpenName { get; set; }

        /// <summary>The last console opened.</summary>
        public static Form LastConsole { get; private set; }

        protected override ErrorCode ErrorCode { get { return AdministrationErrorCode.ConsoleError; } }

        public override object Clone()
        {
            var command = new DisplayAdministrationConsole(Module);
            CloneProperties(command);
            command.PanelToOpenName = PanelToOpenName;
            return command;
        }

        protected override void ExecuteCore(object sender, CommandExecutionEventArgs args)
        {
            string sql = PanelToOpenName == "UserBaseDataConfigurationPanel"
                ? "SELECT user_name AS \"User\", phone_ext AS \"Phone Ext\", is_admin AS \"Administrator\" FROM users ORDER BY user_name"
                : "SELECT name AS \"Master Item\", description AS \"Description\" FROM master_items ORDER BY name";
            DataTable table;
            DBSession session = DBSession.OpenNew(TDE.Credentials);
            try
            {
                using (session.Connect()) table = session.Select(sql);
            }
            finally
            {
                session.Close();
            }
            var grid = new BrariVanGrid { Dock = DockStyle.Fill };
            grid.ShowTable(table);
            var form = new Form { Text = "Administration Console - " + PanelToOpenName, Size = new Size(600, 400), Name = PanelToOpenName };
            form.Controls.Add(grid);
            LastConsole = form;
            form.Show();
        }
    }
}
