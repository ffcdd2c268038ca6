// Stand-in for the Inventory add-in: its master item listing dialog, its error codes and the product
// the dialog returns.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BrariVan.Application.Framework.AOM;
using BrariVan.Application.Framework.WinForms;
using BrariVan.Core.BOM.Inventory;
using BrariVan.Core.DataAccess;
using BrariVan.Framework.ErrorHandling;

namespace BrariVan.Core.BOM.Inventory
{
    public class ProductSummaryInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class Product
    {
        public Product() { SummaryInfo = new ProductSummaryInfo(); }
        public ProductSummaryInfo SummaryInfo { get; private set; }
    }
}

namespace BrariVan.Application.TechnicianClient.AddIn.Inventory
{
    public sealed class InventoryModuleErrorCode : ErrorCode
    {
        private InventoryModuleErrorCode(string code) : base(code) { }

        [DefaultErrorMessage("Error opening the master item listing")]
        public static readonly InventoryModuleErrorCode OpenMasterItemListing = new InventoryModuleErrorCode("Module.Inventory.001");

        [DefaultErrorMessage("Error creating a tracked item")]
        public static readonly InventoryModuleErrorCode NewTrackedItem = new InventoryModuleErrorCode("Module.Inventory.002");
    }

    /// <summary>Lists the master items; OK returns the chosen one as Product.</summary>
    public class ItemListingDialog : Form
    {
        private readonly BrariVanGrid _grid = new BrariVanGrid { Dock = DockStyle.Fill };

        public ItemListingDialog()
        {
            Text = "Master Items";
            Size = new Size(500, 360);
            var ok = new Button { Text = "OK", Dock = DockStyle.Right, DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 32 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Controls.Add(_grid);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            _grid.ViewDefinitions.Add(new ViewDefinition { TableName = "master_items" });
            _grid.ViewDefinitions[0].KeyFields.Add(new FieldObject("item_id") { IsPrimaryKey = true });
            _grid.ViewDefinitions[0].HiddenFields.Add(new FieldObject("item_id"));
            _grid.InitializeGrid(TDE.Credentials);
            _grid.DoubleClick += (s, e) => { DialogResult = DialogResult.OK; };
            FormClosing += (s, e) => { if (DialogResult == DialogResult.OK && Product == null) DialogResult = DialogResult.Cancel; };
        }

        public BrariVanGrid Grid { get { return _grid; } }

        /// <summary>The chosen master item.</summary>
        public Product Product
        {
            get
            {
                BrariVanDataRow row = _grid.SelectedDataRow;
                if (row == null) return null;
                var product = new Product();
                product.SummaryInfo.Id = (int)row["item_id"];
                product.SummaryInfo.Name = (string)row["name"];
                return product;
            }
        }
    }
}
