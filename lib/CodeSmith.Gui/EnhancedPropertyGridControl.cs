/*
 * Wraps a PropertyGrid so that edits of the selected object are reported through one event. When
 * enabled at construction, it adds a context menu that moves a CodeTemplate's property values to
 * and from the clipboard or an XML file. Every menu action acts only when the selected object is a
 * CodeTemplate, and reports failures through ErrorDialog with the exception text as details. Every
 * path that can change the template's values, grid edits and restores alike, ends by raising
 * SelectedObjectChanged.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using CodeSmith.Engine;

namespace CodeSmith.Gui
{
	/// <summary>
	/// A property grid that reports edits of its object and, when made with property-set support,
	/// copies, pastes, saves and loads a template's property values as XML.
	/// </summary>
	public class EnhancedPropertyGridControl : UserControl
	{
		public delegate void SelectedObjectChangedEventHandler(object sender, EventArgs e);

		/// <summary>
		/// Raised when the values of the selected object were changed through this control.
		/// </summary>
		public event SelectedObjectChangedEventHandler SelectedObjectChanged;

		private const string FileFilter = "Property set files (*.xml)|*.xml|All files (*.*)|*.*";

		private PropertyGrid propertyGrid;
		private bool propertySetXMLSupportEnabled;

		public EnhancedPropertyGridControl() : this(false)
		{
		}

		/// <summary>
		/// The choice is fixed for the control's life: the menu is built only here, and the
		/// matching property has no setter.
		/// </summary>
		public EnhancedPropertyGridControl(bool propertySetXMLSupportEnabled)
		{
			this.propertySetXMLSupportEnabled = propertySetXMLSupportEnabled;

			this.propertyGrid = new PropertyGrid();
			this.propertyGrid.Dock = DockStyle.Fill;
			this.propertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(this.PropertyGrid_PropertyValueChanged);
			this.Controls.Add(this.propertyGrid);

			if (propertySetXMLSupportEnabled)
			{
				ContextMenuStrip menu = new ContextMenuStrip();
				menu.Items.Add("Copy Property Set XML", null, new EventHandler(this.CopyPropertySetXMLMenuItem_Click));
				menu.Items.Add("Paste Property Set XML", null, new EventHandler(this.PastePropertySetXMLMenuItem_Click));
				menu.Items.Add(new ToolStripSeparator());
				menu.Items.Add("Save Property Set XML...", null, new EventHandler(this.SavePropertySetXMLMenuItem_Click));
				menu.Items.Add("Load Property Set XML...", null, new EventHandler(this.LoadPropertySetXMLMenuItem_Click));
				// Opening is cancelled unless a CodeTemplate is selected, so the menu never
				// appears for other objects.
				menu.Opening += new CancelEventHandler(this.Menu_Opening);
				this.propertyGrid.ContextMenuStrip = menu;
			}
		}

		public object SelectedObject
		{
			get { return this.propertyGrid.SelectedObject; }
			set { this.propertyGrid.SelectedObject = value; }
		}

		public bool PropertySetXMLSupportEnabled
		{
			get { return this.propertySetXMLSupportEnabled; }
		}

		/// <summary>
		/// Selects the first property of the grid (the first one of the first category).
		/// </summary>
		public void MoveToFirstProperty()
		{
			// With nothing selected in the grid there is no item to climb from, so nothing
			// happens.
			GridItem item = this.propertyGrid.SelectedGridItem;
			if (item == null)
				return;
			// Climbs to the root so the search covers the whole grid, not just the current
			// category.
			while (item.Parent != null)
				item = item.Parent;

			GridItem first = FindFirstProperty(item);
			if (first != null)
				first.Select();
		}

		/// <summary>
		/// Public so a host can invoke the menu actions directly; each one rechecks the selected
		/// object itself.
		/// </summary>
		public void CopyPropertySetXMLMenuItem_Click(object sender, EventArgs e)
		{
			CodeTemplate template = this.SelectedObject as CodeTemplate;
			if (template != null)
				Clipboard.SetText(template.SavePropertiesToXml());
		}

		public void PastePropertySetXMLMenuItem_Click(object sender, EventArgs e)
		{
			CodeTemplate template = this.SelectedObject as CodeTemplate;
			// Non-text clipboard content is ignored.
			if (template != null && Clipboard.ContainsText())
				this.RestoreProperties(template, Clipboard.GetText());
		}

		public void SavePropertySetXMLMenuItem_Click(object sender, EventArgs e)
		{
			CodeTemplate template = this.SelectedObject as CodeTemplate;
			if (template == null)
				return;

			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = FileFilter;
				// DefaultExt adds ".xml" when the user types a name without an extension.
				dialog.DefaultExt = "xml";
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				try
				{
					File.WriteAllText(dialog.FileName, template.SavePropertiesToXml());
				}
				catch (Exception ex)
				{
					ErrorDialog.Show(this, "The property set could not be saved: " + ex.Message, ex.ToString());
				}
			}
		}

		public void LoadPropertySetXMLMenuItem_Click(object sender, EventArgs e)
		{
			CodeTemplate template = this.SelectedObject as CodeTemplate;
			if (template == null)
				return;

			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = FileFilter;
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				// Read errors stop here; errors while applying the XML are reported by
				// RestoreProperties.
				string xml;
				try
				{
					xml = File.ReadAllText(dialog.FileName);
				}
				catch (Exception ex)
				{
					ErrorDialog.Show(this, "The property set could not be read: " + ex.Message, ex.ToString());
					return;
				}
				this.RestoreProperties(template, xml);
			}
		}

		/// <summary>
		/// Applies a property set to the template; values set before an invalid one stay set.
		/// </summary>
		private void RestoreProperties(CodeTemplate template, string xml)
		{
			try
			{
				template.RestorePropertiesFromXml(xml);
			}
			catch (Exception ex)
			{
				ErrorDialog.Show(this, "The property set could not be applied: " + ex.Message, ex.ToString());
			}
			// Refresh and the event run even after a failure, because the template may already
			// hold some of the new values.
			this.propertyGrid.Refresh();
			this.OnSelectedObjectChanged();
		}

		/// <summary>
		/// Depth-first in display order: category items are descended into, and the first
		/// Property-type item found is returned. Returns null if the subtree holds none.
		/// </summary>
		private static GridItem FindFirstProperty(GridItem parent)
		{
			foreach (GridItem child in parent.GridItems)
			{
				if (child.GridItemType == GridItemType.Property)
					return child;
				GridItem found = FindFirstProperty(child);
				if (found != null)
					return found;
			}
			return null;
		}

		private void OnSelectedObjectChanged()
		{
			if (this.SelectedObjectChanged != null)
				this.SelectedObjectChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Grid edits and restored property sets raise the same event, so listeners need not tell
		/// them apart.
		/// </summary>
		private void PropertyGrid_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
		{
			this.OnSelectedObjectChanged();
		}

		private void Menu_Opening(object sender, CancelEventArgs e)
		{
			e.Cancel = !(this.SelectedObject is CodeTemplate);
		}
	}
}
