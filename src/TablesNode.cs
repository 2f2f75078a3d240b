/*
 * An explorer tree node that lists a database's tables. The constructor adds a placeholder child,
 * so the real children are only built when PopulateNodes runs. PopulateNodes copies the tables
 * into a new collection, sorts it by Name, and adds one TableNode for each table.
 */
using ActiproSoftware.SyntaxEditor;
using SchemaExplorer;
using System;
using System.Windows.Forms;

internal class TablesNode : ExplorerTreeNode
{
        private DatabaseSchema database;

        public TablesNode(DatabaseSchema database)
        {
                this.Text = "Tables";
                this.ImageIndex = 7;
                this.SelectedImageIndex = 7;
                this.database = database;

                base.AddPlaceholderNode();

                this.SetupContextMenu();
        }

        
        public override void PopulateNodes()
        {
                // Clearing first removes the placeholder and any earlier children, so populating
                // again does not add duplicate nodes.
                this.Nodes.Clear();

                TableSchemaCollection tables = new TableSchemaCollection(this.Database.Tables);
                tables.Sort(new PropertyComparer("Name"));
                for(int i = 0; i < tables.Count; i++)
                        this.Nodes.Add(new TableNode(tables[i]));
        }
        
        public DatabaseSchema Database
        {
                get {return database;}
        }
}
