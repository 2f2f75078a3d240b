using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using SchemaExplorer;
using CodeSmith.Engine;
using ActiproSoftware.SyntaxEditor;

/// <summary>
/// Caches template properties parsed from an editor document. Values are only as current as the
/// last constructor or Refresh call.
/// </summary>
class SourceDocumentTracker : CodeSmith.Engine.ICodeTemplateInfo {
	private ActiproSoftware.SyntaxEditor.Document document;
	private System.DateTime dateCreated;
	private System.DateTime dateModified;
	private int contentHashCode;
	private System.EventHandler languageChanged;

	private string content = string.Empty;
	private string fullPath = string.Empty;
	private string codeBehind = string.Empty;
	private string language = string.Empty;
	private string targetLanguage = string.Empty;
	private string responseEncoding = string.Empty;
	private string description = string.Empty;
	private string fileName = string.Empty;
	private string directoryName = string.Empty;

	/// <summary>
	/// Initializes a new instance of the <see cref="SourceDocumentTracker"/> class.
	/// </summary>
	/// <param name="document">The document holding the template text.</param>
	/// <param name="fullPath">The full path of the template file.</param>
	public SourceDocumentTracker(ActiproSoftware.SyntaxEditor.Document document, string fullPath) {
		this.document = document;
		this.fullPath = fullPath;
		this.ReadTemplateInfo();
	}

	/// <summary>
	/// Gets the document.
	/// </summary>
	/// <value>The document.</value>
	public ActiproSoftware.SyntaxEditor.Document GetDocument() {
		return this.document;
	}

	/// <summary>
	/// Gets or sets the full path.
	/// </summary>
	/// <value>The full path.</value>
	public string FullPath {
		get {
			return this.fullPath;
		}
		// Setting the path re-reads all template info, so DirectoryName, FileName and the dates
		// follow the new path. This can also raise LanguageChanged.
		set {
			this.fullPath = value;
			this.Refresh();
		}
	}

	/// <summary>
	/// Gets the file name.
	/// </summary>
	/// <value>The file name.</value>
	public string FileName {
		get {
			return this.fileName;
		}
	}

	/// <summary>
	/// Gets the directory name.
	/// </summary>
	/// <value>The directory name.</value>
	public string DirectoryName {
		get {
			return this.directoryName;
		}
	}

	/// <summary>
	/// Gets the code behind.
	/// </summary>
	/// <value>The code behind.</value>
	public string CodeBehind {
		get {
			return this.codeBehind;
		}
	}

	/// <summary>
	/// Gets the language.
	/// </summary>
	/// <value>The language.</value>
	public string Language {
		get {
			return this.language;
		}
	}

	/// <summary>
	/// Gets the target language.
	/// </summary>
	/// <value>The target language.</value>
	public string TargetLanguage {
		get {
			return this.targetLanguage;
		}
	}

	/// <summary>
	/// Gets the response encoding.
	/// </summary>
	/// <value>The response encoding.</value>
	public string ResponseEncoding {
		get {
			return this.responseEncoding;
		}
	}

	/// <summary>
	/// Gets the description.
	/// </summary>
	/// <value>The description.</value>
	public string Description {
		get {
			return this.description;
		}
	}

	/// <summary>
	/// Gets the date created.
	/// </summary>
	/// <value>The date created.</value>
	public DateTime DateCreated {
		get {
			return this.dateCreated;
		}
	}

	/// <summary>
	/// Gets the date modified.
	/// </summary>
	/// <value>The date modified.</value>
	public DateTime DateModified {
		get {
			return this.dateModified;
		}
	}

	/// <summary>
	/// Occurs when [language changed].
	/// </summary>
	public event EventHandler LanguageChanged {
		add {
			this.languageChanged += value;
		}
		remove {
			this.languageChanged -= value;
		}
	}

	/// <summary>
	/// Raises the <see cref="E:LanguageChanged"/> event.
	/// </summary>
	/// <param name="e">An <see cref="T:EventArgs"/> that contains the event data.</param>
	protected virtual void OnLanguageChanged(EventArgs e) {
		if (this.languageChanged != null) {
			this.languageChanged(this, e);
		}
	}

	/// <summary>
	/// Gets the content.
	/// </summary>
	/// <returns>The template text.</returns>
	public string GetContent() {
		return this.content;
	}

	/// <summary>
	/// Serves as a hash function for a particular type.
	/// </summary>
	/// <returns>
	/// A hash code for the current <see cref="T:System.Object"/>.
	/// </returns>
	public override int GetHashCode() {
		return this.contentHashCode;
	}

	/// <summary>
	/// Refreshes the file properties.
	/// </summary>
	public void Refresh() {
		this.ReadTemplateInfo();
	}

	/// <summary>
	/// Reads the template properties from the document text.
	/// </summary>
	private void ReadTemplateInfo() {
		// Content is captured first because every other property is parsed from this same snapshot
		// of the editor text; editor changes made afterwards are not seen until Refresh runs.
		this.content = this.GetDocument().GetText(LineEndStyle.Default);
		CodeTemplateInfo codeTemplateInfo = new CodeTemplateInfo(this.content, this.fullPath);

		this.fileName = codeTemplateInfo.FileName;
		this.dateCreated = codeTemplateInfo.DateCreated;
		this.dateModified = codeTemplateInfo.DateModified;
		this.directoryName = codeTemplateInfo.DirectoryName;
		// Compare before overwriting: the old value is needed to detect a change. The field starts
		// as an empty string, so the first read from the constructor raises the event whenever the
		// template declares a non-empty language.
		bool languageChanged = !this.language.Equals(codeTemplateInfo.Language);
		this.language = codeTemplateInfo.Language;
		bool targetLanguageChanged = !this.targetLanguage.Equals(codeTemplateInfo.TargetLanguage);
		this.targetLanguage = codeTemplateInfo.TargetLanguage;
		this.responseEncoding = codeTemplateInfo.ResponseEncoding;
		this.description = codeTemplateInfo.Description;
		this.codeBehind = codeTemplateInfo.CodeBehind;
		this.contentHashCode = codeTemplateInfo.ContentHashCode;

		// Raised once after every field is updated, so handlers reading Language or TargetLanguage
		// see the new values. A change to either one fires a single event.
		if (languageChanged || targetLanguageChanged)
			this.OnLanguageChanged(EventArgs.Empty);
	}
}
abstract class ExplorerTreeNode : System.Windows.Forms.TreeNode {
	private bool itemsRefreshed = false;
	private bool childrenPopulated = false;

	#region Protected Methods
	/// <summary>
	/// Populates the child nodes of this node.
	/// </summary>
	public abstract void PopulateNodes();

	/// <summary>
	/// Gets or sets a value indicating whether [items refreshed].
	/// </summary>
	/// <value><c>true</c> if [items refreshed]; otherwise, <c>false</c>.</value>
	public bool ItemsRefreshed() {
		return itemsRefreshed;
	}
	public void SetItemsRefreshed(bool refreshed) {
		itemsRefreshed = refreshed;
	}

	/// <summary>
	/// Gets or sets a value indicating whether [children populated].
	/// </summary>
	/// <value><c>true</c> if [children populated]; otherwise, <c>false</c>.</value>
	public bool ChildrenPopulated() {
		return childrenPopulated;
	}
	public void SetChildrenPopulated(bool populated) {
		childrenPopulated = populated;
	}

	/// <summary>
	/// Adds a placeholder child node so the node can be expanded before it is populated.
	/// </summary>
	protected void AddPlaceholderNode() {
		this.Nodes.Add(new System.Windows.Forms.TreeNode(StringDecoder.Decode("ᒭᓞᓖᓖᓢᒷᓘᓍᓎ")));
	}

	/// <summary>
	/// If the node is not populated, do it now.
	/// </summary>
	public void EnsurePopulated() {
		if (!this.ChildrenPopulated()) {
			this.PopulateNodes();
			this.SetChildrenPopulated(true);
		}
	}

	/// <summary>
	/// Gives the node a context menu whose one entry reads its children from the database again.
	/// </summary>
	protected void SetupContextMenu()
	{
		this.ContextMenu = new ContextMenu(new MenuItem[] { new MenuItem("Refresh", new EventHandler(this.RefreshNodes)) });
	}

	private void RefreshNodes(object sender, EventArgs e)
	{
		this.PopulateNodes();
		this.SetChildrenPopulated(true);
		this.Expand();
	}
	#endregion
}
class ViewsNode : ExplorerTreeNode {
	private SchemaExplorer.DatabaseSchema database;

	public ViewsNode(DatabaseSchema database) {
		this.Text = StringDecoder.Decode("ᒿᓒᓎᓠᓜ");
		// The selected image uses the same index, so the icon does not change when the node is
		// selected.
		this.ImageIndex = 10;
		this.SelectedImageIndex = 10;
		this.database = database;
		// The constructor marks the items as already refreshed. Child nodes are still built
		// lazily, on the first EnsurePopulated call.
		this.SetItemsRefreshed(true);
		this.AddPlaceholderNode();
	}

	#region Properties
	/// <summary>
	/// Gets the database whose views this node lists.
	/// </summary>
	public DatabaseSchema Database() {
		return this.database;
	}
	#endregion

	#region Public Methods
	public override void PopulateNodes() {
		// Removes the placeholder and any earlier children, so repeated population does not
		// duplicate nodes.
		Nodes.Clear();
		// Sorting a new collection built from the views leaves the database's own Views collection
		// in its original order.
		ViewSchemaCollection views = new ViewSchemaCollection(this.Database().Views);
		PropertyComparer comparer = new PropertyComparer(StringDecoder.Decode("ᒯᓞᓕᓕᒷᓊᓖᓎ"));
		views.Sort(comparer);

		for (int i = 0; i < views.Count; i++) {
			Nodes.Add(new ViewTreeNode(views[i]));
		}
	}
	#endregion
}
