/*
 * A schema-tree node for one table. It shows the table's text with image 8 and starts with a
 * placeholder child; PopulateNodes later swaps in one ColumnTreeNode per column.
 */
using CodeSmith.Engine;
using SchemaExplorer;
using System.Drawing.Design;
using System.Windows.Forms;

internal class TableNode : SchemaTreeNodeBase {
    private TableSchema table;

    public TableNode(TableSchema table) {
        base.Text = table.ToString();
        base.ImageIndex = 8;
        base.SelectedImageIndex = 8;
        this.table = table;
        this.SetItemsRefreshed(true);
        this.AddPlaceholderNode();
    }

    public TableSchema Table {
        get {
            return this.table;
        }
    }

    public override SchemaObjectBase SchemaObject {
        get {
            return this.Table;
        }
    }

    public override void PopulateNodes() {
        // Clearing first drops the placeholder, so repeated calls rebuild the column list rather
        // than duplicating it.
        base.Nodes.Clear();
        ColumnSchemaCollection columns = new ColumnSchemaCollection(this.Table.Columns);
        for(int i = 0; i < columns.Count; i++) {
            base.Nodes.Add(new ColumnTreeNode(columns[i]));
        }
    }
}
