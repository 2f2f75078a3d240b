/*
 * Dialog that edits the list of data sources. The copies are kept in _items and shown in _list at
 * matching indexes, and edits in the fields write straight into the selected copy. The _showing
 * flag stops programmatic updates of the fields and of the list from feeding back into each other.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SchemaExplorer.Design
{
	/// <summary>
	/// Dialog to add, edit and remove data sources and to test a connection. The edits are made on
	/// copies and saved to the data-source file only when the user presses OK.
	/// </summary>
	public class DataSourceManagerUI : Form
	{
		private readonly DataSourceCollection _items = new DataSourceCollection();
		private readonly ListBox _list = new ListBox();
		private readonly TextBox _name = new TextBox();
		private readonly ComboBox _provider = new ComboBox();
		private readonly TextBox _connectionString = new TextBox();
		/// <summary>
		/// True while code, not the user, is changing the fields or a list item; the change
		/// handlers return early, so a half-updated set of fields is never written back.
		/// </summary>
		private bool _showing;

		public DataSourceManagerUI()
		{
			Text = "Data Sources";
			ClientSize = new Size(560, 260);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;

			_list.SetBounds(10, 10, 180, 200);
			_list.SelectedIndexChanged += delegate
			{
				if (!_showing)
				{
					ShowSelected();
				}
			};
			Controls.Add(_list);
			_provider.DropDownStyle = ComboBoxStyle.DropDownList;
			// The combo box holds provider names; a data source stores the chosen name, and
			// TestConnection looks the provider up by it.
			foreach (IDbSchemaProvider provider in DataSourceManager.Providers)
			{
				_provider.Items.Add(provider.Name);
			}
			_connectionString.Multiline = true;
			_connectionString.ScrollBars = ScrollBars.Vertical;
			AddField("Name:", _name, 10, 20);
			AddField("Provider:", _provider, 40, 20);
			AddField("Connection string:", _connectionString, 70, 100);
			_name.TextChanged += delegate { EditSelected(); };
			_provider.SelectedIndexChanged += delegate { EditSelected(); };
			_connectionString.TextChanged += delegate { EditSelected(); };

			AddButton("Add", 10, 220, delegate { AddDataSource(); });
			AddButton("Remove", 100, 220, delegate { RemoveDataSource(); });
			AddButton("Test", 200, 180, delegate { TestConnection(); });
			Button ok = AddButton("OK", 380, 220, delegate { SaveAndClose(); });
			Button cancel = AddButton("Cancel", 470, 220, null);
			cancel.DialogResult = DialogResult.Cancel;
			AcceptButton = ok;
			CancelButton = cancel;

			foreach (DataSource dataSource in DataSourceManager.DataSources)
			{
				// Copies, so edits and Cancel leave the manager's own entries untouched until
				// SaveAndClose.
				_items.Add(new DataSource(dataSource.Name, dataSource.Provider, dataSource.ConnectionString));
				_list.Items.Add(_items[_items.Count - 1]);
			}
			if (_items.Count > 0)
			{
				// Selecting index 0 already fills the fields through the list handler; the call
				// after it covers an empty list by clearing and disabling the fields.
				_list.SelectedIndex = 0;
			}
			ShowSelected();
		}

		private DataSource Selected
		{
			get { return _list.SelectedIndex < 0 ? null : _items[_list.SelectedIndex]; }
		}

		private void AddField(string label, Control box, int top, int height)
		{
			Label caption = new Label();
			caption.Text = label;
			caption.SetBounds(200, top + 3, 110, 20);
			box.SetBounds(310, top, 240, height);
			Controls.Add(caption);
			Controls.Add(box);
		}

		private Button AddButton(string text, int left, int top, EventHandler click)
		{
			Button button = new Button();
			button.Text = text;
			button.SetBounds(left, top, 80, 25);
			if (click != null)
			{
				button.Click += click;
			}
			Controls.Add(button);
			return button;
		}

		private void ShowSelected()
		{
			DataSource dataSource = Selected;
			_showing = true;
			_name.Text = dataSource == null ? "" : dataSource.Name;
			_provider.SelectedItem = dataSource == null ? null : dataSource.Provider;
			_connectionString.Text = dataSource == null ? "" : dataSource.ConnectionString;
			// With no selection the fields are disabled, so typing can't edit anything.
			_name.Enabled = _provider.Enabled = _connectionString.Enabled = dataSource != null;
			_showing = false;
		}

		private void EditSelected()
		{
			DataSource dataSource = Selected;
			if (_showing || dataSource == null)
			{
				return;
			}
			dataSource.Name = _name.Text;
			dataSource.Provider = (string)_provider.SelectedItem;
			dataSource.ConnectionString = _connectionString.Text;
			_showing = true;
			// Reassigning the same object at its index makes the list redraw its text, for example
			// after the name changed; _showing keeps the selection handler from reloading the
			// fields mid-edit.
			_list.Items[_list.SelectedIndex] = dataSource;
			_showing = false;
		}

		private void AddDataSource()
		{
			// New entries always start with the first registered provider and its default
			// connection string.
			IDbSchemaProvider provider = DataSourceManager.Providers[0];
			DataSource dataSource = new DataSource("New data source", provider.Name, provider.DefaultConnectionString);
			_items.Add(dataSource);
			_list.Items.Add(dataSource);
			// Selecting the new index fills the fields through the list handler.
			_list.SelectedIndex = _items.Count - 1;
			_name.Focus();
			_name.SelectAll();
		}

		private void RemoveDataSource()
		{
			int index = _list.SelectedIndex;
			if (index >= 0)
			{
				_items.RemoveAt(index);
				_list.Items.RemoveAt(index);
				// Keeps the selection at the same position or moves it to the new last item:
				// removing index 2 of 3 selects 1, and removing the only item gives -1, meaning no
				// selection. ShowSelected then refreshes the fields whether or not the list raised
				// a change event.
				_list.SelectedIndex = Math.Min(index, _items.Count - 1);
				ShowSelected();
			}
		}

		private void TestConnection()
		{
			DataSource dataSource = Selected;
			if (dataSource == null)
			{
				return;
			}
			// The wait cursor is restored in finally, whether the test succeeds or throws.
			Cursor = Cursors.WaitCursor;
			try
			{
				DataSourceManager.GetProvider(dataSource.Provider).TestConnection(dataSource.ConnectionString);
				MessageBox.Show(this, "The connection succeeded.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception e)
			{
				MessageBox.Show(this, "The connection failed: " + e.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private void SaveAndClose()
		{
			// Replaces the manager's whole collection with the edited copies, keeping their order,
			// then persists it.
			DataSourceManager.DataSources.Clear();
			DataSourceManager.DataSources.AddRange(_items);
			DataSourceManager.Save();
			// Setting DialogResult closes the modal form. The OK button has no DialogResult of its
			// own, so the form closes only after saving; Cancel closes without reaching this.
			DialogResult = DialogResult.OK;
		}
	}
}
