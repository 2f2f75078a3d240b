/*
 * Declares the shared delegates and interfaces that the studio's parts use to talk to each other.
 * It covers handler delegates for web browser events, callbacks for parsing a range of a document,
 * and typed collection, list and enumerator contracts for variables, strings, language entries,
 * language map entries and assemblies. It also defines contracts for editor features such as quick
 * info, member lists, member resolution and parser hooks, and for document windows that open,
 * save, navigate and use the clipboard. LookupTables gathers static hashtables that any code in
 * the assembly can read and fill.
 */
using ActiproSoftware.SyntaxEditor;
namespace CodeSmith.Studio {
	/// <summary>
	/// Callback that attaches semantic parse data to the text between two offsets of a document;
	/// includeSubParsers tells the target whether nested parsers take part.
	/// </summary>
	public delegate void AssignSemanticParseDataDelegate(Document document, int startOffset, int endOffset, bool includeSubParsers);
	/// <summary>
	/// Choice of what to do with a code-behind file when its document opens: open it, skip it, or
	/// ask the user.
	/// </summary>
	public enum CodeBehindOpenOptions { AlwaysOpen, NeverOpen, PromptToOpen }
	/// <summary>
	/// Each delegate from here to the WindowSetWidth handler follows the standard .NET event shape
	/// of a sender plus one typed argument object, with one delegate per browser event.
	/// </summary>
	public delegate void DWebBrowserEvents2_BeforeNavigate2EventHandler(object sender, DWebBrowserEvents2_BeforeNavigate2Event e);
	public delegate void DWebBrowserEvents2_ClientToHostWindowEventHandler(object sender, DWebBrowserEvents2_ClientToHostWindowEvent e);
	public delegate void DWebBrowserEvents2_CommandStateChangeEventHandler(object sender, DWebBrowserEvents2_CommandStateChangeEvent e);
	public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object sender, DWebBrowserEvents2_DocumentCompleteEvent e);
	public delegate void DWebBrowserEvents2_FileDownloadEventHandler(object sender, DWebBrowserEvents2_FileDownloadEvent e);
	public delegate void DWebBrowserEvents2_NavigateComplete2EventHandler(object sender, DWebBrowserEvents2_NavigateComplete2Event e);
	public delegate void DWebBrowserEvents2_NavigateErrorEventHandler(object sender, DWebBrowserEvents2_NavigateErrorEvent e);
	public delegate void DWebBrowserEvents2_NewWindow2EventHandler(object sender, DWebBrowserEvents2_NewWindow2Event e);
	public delegate void DWebBrowserEvents2_OnFullScreenEventHandler(object sender, DWebBrowserEvents2_OnFullScreenEvent e);
	public delegate void DWebBrowserEvents2_OnMenuBarEventHandler(object sender, DWebBrowserEvents2_OnMenuBarEvent e);
	public delegate void DWebBrowserEvents2_OnStatusBarEventHandler(object sender, DWebBrowserEvents2_OnStatusBarEvent e);
	public delegate void DWebBrowserEvents2_OnTheaterModeEventHandler(object sender, DWebBrowserEvents2_OnTheaterModeEvent e);
	public delegate void DWebBrowserEvents2_OnToolBarEventHandler(object sender, DWebBrowserEvents2_OnToolBarEvent e);
	public delegate void DWebBrowserEvents2_OnVisibleEventHandler(object sender, DWebBrowserEvents2_OnVisibleEvent e);
	public delegate void DWebBrowserEvents2_PrintTemplateInstantiationEventHandler(object sender, DWebBrowserEvents2_PrintTemplateInstantiationEvent e);
	public delegate void DWebBrowserEvents2_PrintTemplateTeardownEventHandler(object sender, DWebBrowserEvents2_PrintTemplateTeardownEvent e);
	public delegate void DWebBrowserEvents2_PrivacyImpactedStateChangeEventHandler(object sender, DWebBrowserEvents2_PrivacyImpactedStateChangeEvent e);
	public delegate void DWebBrowserEvents2_ProgressChangeEventHandler(object sender, DWebBrowserEvents2_ProgressChangeEvent e);
	public delegate void DWebBrowserEvents2_PropertyChangeEventHandler(object sender, DWebBrowserEvents2_PropertyChangeEvent e);
	public delegate void DWebBrowserEvents2_SetSecureLockIconEventHandler(object sender, DWebBrowserEvents2_SetSecureLockIconEvent e);
	public delegate void DWebBrowserEvents2_StatusTextChangeEventHandler(object sender, DWebBrowserEvents2_StatusTextChangeEvent e);
	public delegate void DWebBrowserEvents2_TitleChangeEventHandler(object sender, DWebBrowserEvents2_TitleChangeEvent e);
	public delegate void DWebBrowserEvents2_UpdatePageStatusEventHandler(object sender, DWebBrowserEvents2_UpdatePageStatusEvent e);
	public delegate void DWebBrowserEvents2_WindowClosingEventHandler(object sender, DWebBrowserEvents2_WindowClosingEvent e);
	public delegate void DWebBrowserEvents2_WindowSetHeightEventHandler(object sender, DWebBrowserEvents2_WindowSetHeightEvent e);
	public delegate void DWebBrowserEvents2_WindowSetLeftEventHandler(object sender, DWebBrowserEvents2_WindowSetLeftEvent e);
	public delegate void DWebBrowserEvents2_WindowSetResizableEventHandler(object sender, DWebBrowserEvents2_WindowSetResizableEvent e);
	public delegate void DWebBrowserEvents2_WindowSetTopEventHandler(object sender, DWebBrowserEvents2_WindowSetTopEvent e);
	public delegate void DWebBrowserEvents2_WindowSetWidthEventHandler(object sender, DWebBrowserEvents2_WindowSetWidthEvent e);
	/// <summary>A strongly-typed collection of <see cref="Variable"/> objects.</summary>
	public interface IVariableCollection
	{
		int Count
		{
			get;
		}
		bool IsSynchronized
		{
			get;
		}
		/// <summary>
		/// With IsSynchronized, gives callers the object to lock on when a collection is shared
		/// between threads.
		/// </summary>
		object SyncRoot
		{
			get;
		}
		/// <summary>
		/// Copies the items into the given array starting at arrayIndex, so the array needs room
		/// for Count items from that position.
		/// </summary>
		void CopyTo(Variable[] array, int arrayIndex);
		/// <summary>
		/// Returns the typed enumerator, which lets foreach walk the collection as Variable items
		/// without casting.
		/// </summary>
		IVariableEnumerator GetEnumerator();
	}
	/// <summary>Supports strongly-typed iteration over an <see cref="IVariableCollection"/>.</summary>
	public interface IVariableEnumerator
	{
		Variable Current
		{
			get;
		}
		/// <summary>
		/// In the usual enumerator contract, MoveNext must return true before Current is read, and
		/// Reset goes back to before the first item.
		/// </summary>
		bool MoveNext();
		void Reset();
	}
	/// <summary>A strongly-typed list of <see cref="Variable"/> objects.</summary>
	public interface IVariableList : IVariableCollection
	{
		bool IsFixedSize
		{
			get;
		}
		bool IsReadOnly
		{
			get;
		}
		/// <summary>
		/// Indexer typed to Variable, so reads and writes by position need no cast.
		/// </summary>
		new Variable this[int index]
		{
			get;
			set;
		}
		int Add(Variable value);
		void Clear();
		bool Contains(Variable value);
		int IndexOf(Variable value);
		void Insert(int index, Variable value);
		void Remove(Variable value);
		void RemoveAt(int index);
	}
	/// <summary>
	/// Callback that parses variables in the text between two offsets of a document; unlike the
	/// semantic parse callback, it has no sub-parser flag.
	/// </summary>
	public delegate void ParseVariablesDelegate(Document document, int startOffset, int endOffset);
	/// <summary>
	/// Callback run after a parse, given the document and the modification that led to it.
	/// </summary>
	public delegate void PostParse(Document document, ActiproSoftware.SyntaxEditor.DocumentModification modification);
}
/// <summary>
/// Each field has no initializer, so it starts as null and has to be assigned a Hashtable before
/// any lookup or add; otherwise the call throws NullReferenceException.
/// </summary>
internal class LookupTables {
	/// <summary>
	/// Static, so one table per field is shared by every caller; Hashtable itself is safe for many
	/// readers but only one writer at a time.
	/// </summary>
	internal static System.Collections.Hashtable TypeCache;
	internal static System.Collections.Hashtable AssemblyCache;
	internal static System.Collections.Hashtable ControlCache;
	internal static System.Collections.Hashtable VBTypeKeywordSwitch;
	internal static System.Collections.Hashtable VBTypeNameSwitch;
	internal static System.Collections.Hashtable OutliningActionSwitch;
	internal static System.Collections.Hashtable CSharpTypeKeywordSwitch;
	internal static System.Collections.Hashtable CSharpFullTypeSwitch;
}
/// <summary>
/// String counterpart of the Variable collection contract, with the same count, lock and copy
/// members.
/// </summary>
internal interface IStringCollection
{
	int Count
	{
		get;
	}
	bool IsSynchronized
	{
		get;
	}
	object SyncRoot
	{
		get;
	}
	void CopyTo(string[] array, int arrayIndex);
	IStringEnumerator GetEnumerator();
}
internal interface IStringList : IStringCollection
{
	bool IsFixedSize
	{
		get;
	}
	bool IsReadOnly
	{
		get;
	}
	new string this[int index]
	{
		get;
		set;
	}
	int Add(string value);
	void Clear();
	bool Contains(string value);
	int IndexOf(string value);
	void Insert(int index, string value);
	void Remove(string value);
	void RemoveAt(int index);
}
internal interface IStringEnumerator
{
	string Current
	{
		get;
	}
	bool MoveNext();
	void Reset();
}
/// <summary>
/// Contract for a compile-and-run unit; the overload without a flag and the one with forceRecompile
/// let callers choose between a normal and a forced build.
/// </summary>
internal interface ICompiler
{
	bool Compile();
	bool Compile(bool forceRecompile);
	void Run();
	/// <summary>
	/// Reports whether a compile is needed, which callers can check before calling Compile without
	/// forcing.
	/// </summary>
	bool NeedsRecompile
	{
		get;
	}
	/// <summary>
	/// Settable writer for compiler messages, so the host can send output to any TextWriter it
	/// picks.
	/// </summary>
	System.IO.TextWriter CompilerOutputWriter
	{
		get;
		set;
	}
}
internal interface IPageNavigator
{
	void PageUp();
	void PageDown();
}
internal interface ILanguageEntryCollection
{
	int Count
	{
		get;
	}
	bool IsSynchronized
	{
		get;
	}
	object SyncRoot
	{
		get;
	}
	void CopyTo(LanguageEntry[] array, int arrayIndex);
	ILanguageEntryEnumerator GetEnumerator();
}
internal interface ILanguageEntryList : ILanguageEntryCollection
{
	bool IsFixedSize
	{
		get;
	}
	bool IsReadOnly
	{
		get;
	}
	/// <summary>
	/// Typed LanguageEntry indexer that hides any base indexer of the same signature.
	/// </summary>
	new LanguageEntry this[int index]
	{
		get;
		set;
	}
	int Add(LanguageEntry value);
	void Clear();
	bool Contains(LanguageEntry value);
	int IndexOf(LanguageEntry value);
	void Insert(int index, LanguageEntry value);
	void Remove(LanguageEntry value);
	void RemoveAt(int index);
}
internal interface ILanguageEntryEnumerator
{
	LanguageEntry Current
	{
		get;
	}
	bool MoveNext();
	void Reset();
}
internal interface ILanguageMapEntryCollection
{
	int Count
	{
		get;
	}
	bool IsSynchronized
	{
		get;
	}
	object SyncRoot
	{
		get;
	}
	void CopyTo(LanguageMapEntry[] array, int arrayIndex);
	ILanguageMapEntryEnumerator GetEnumerator();
}
/// <summary>
/// Map from string keys to LanguageEntry values; it also counts and enumerates as LanguageMapEntry
/// items through its base contract.
/// </summary>
internal interface ILanguageMap : ILanguageMapEntryCollection
{
	bool IsFixedSize
	{
		get;
	}
	bool IsReadOnly
	{
		get;
	}
	LanguageEntry this[string key]
	{
		get;
		set;
	}
	/// <summary>
	/// Keys and Values come back as the typed string and LanguageEntry collections rather than as
	/// untyped ICollection objects.
	/// </summary>
	IStringCollection Keys
	{
		get;
	}
	ILanguageEntryCollection Values
	{
		get;
	}
	void Add(string key, LanguageEntry value);
	void Clear();
	bool Contains(string key);
	void Remove(string key);
}
internal interface ILanguageMapEntryList : ILanguageMapEntryCollection
{
	bool IsFixedSize
	{
		get;
	}
	bool IsReadOnly
	{
		get;
	}
	new LanguageMapEntry this[int index]
	{
		get;
		set;
	}
	int Add(LanguageMapEntry entry);
	void Clear();
	bool Contains(LanguageMapEntry entry);
	int IndexOf(LanguageMapEntry entry);
	void Insert(int index, LanguageMapEntry entry);
	void Remove(LanguageMapEntry entry);
	void RemoveAt(int index);
}
/// <summary>
/// Besides Current, exposes Entry, Key and Value, in the manner of a dictionary enumerator, so a
/// loop can read the key and the value of the current pair directly.
/// </summary>
internal interface ILanguageMapEntryEnumerator
{
	LanguageMapEntry Current
	{
		get;
	}
	LanguageMapEntry Entry
	{
		get;
	}
	string Key
	{
		get;
	}
	LanguageEntry Value
	{
		get;
	}
	bool MoveNext();
	void Reset();
}
/// <summary>A strongly-typed list of <see cref="System.Reflection.Assembly"/> objects.</summary>
internal interface IAssemblyList : IAssemblyCollection
{
	bool IsFixedSize
	{
		get;
	}
	bool IsReadOnly
	{
		get;
	}
	new System.Reflection.Assembly this[int index]
	{
		get;
		set;
	}
	int Add(System.Reflection.Assembly value);
	void Clear();
	bool Contains(System.Reflection.Assembly value);
	int IndexOf(System.Reflection.Assembly value);
	void Insert(int index, System.Reflection.Assembly value);
	void Remove(System.Reflection.Assembly value);
	void RemoveAt(int index);
}
/// <summary>Supports strongly-typed iteration over an <see cref="IAssemblyCollection"/>.</summary>
internal interface IAssemblyEnumerator
{
	System.Reflection.Assembly Current
	{
		get;
	}
	bool MoveNext();
	void Reset();
}
/// <summary>Provides interaction with IntelliPrompt.</summary>
internal interface IQuickInfoProvider
{
	string GetQuickInfo();
}
/// <summary>Provides support for IntelliPrompt List Members.</summary>
internal interface IMemberListProvider
{
	/// <summary>
	/// Both methods fill the IntelliPrompt list passed in rather than returning a new one; one is
	/// for ordinary members and one for indexer members.
	/// </summary>
	void PopulateMemberList(IntelliPromptMemberList memberList);
	void PopulateIndexerMemberList(IntelliPromptMemberList memberList);
}
/// <summary>Provides support for IntelliPrompt Member Resolution.</summary>
internal interface ISemanticMemberResolver
{
	/// <summary>
	/// Resolves the member at the given token to semantic parse data; ignoreCase allows matching
	/// that ignores letter case.
	/// </summary>
	ISemanticParseData ResolveMember(Document document, Token token, bool ignoreCase);
	ISemanticParseData ResolveIndexerMember(Document document, Token token, bool ignoreCase);
}
/// <summary>
/// Hooks that a syntax editor language forwards to: trigger activation, the steps before and after
/// a parse, outlining decisions and collapsed-node text.
/// </summary>
internal interface ISyntaxEditorProxy
{
	void TriggerActivatedProxy(SyntaxEditor syntaxEditor, Trigger trigger);
	void PreParseProxy(Document document, DocumentModification modification);
	/// <summary>
	/// outliningKey and tokenAction are passed by ref, so the implementer can read the current
	/// values and replace them for the caller.
	/// </summary>
	void GetTokenOutliningActionProxy(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction);
	void PostParseProxy(Document document, DocumentModification modification);
	void SetOutliningNodeCollapsedTextProxy(OutliningNode node);
	/// <summary>
	/// Settable parent parser and parse context, so one proxy can be linked to the semantic parser
	/// and context it works with.
	/// </summary>
	SemanticDefaultParser ParentSemanticParser
	{
		get;
		set;
	}
	ParseContext SemanticContext
	{
		get;
		set;
	}
}
internal interface IMainFormHost
{
	CodeSmith.Studio.MainForm MainForm
	{
		get;
		set;
	}
}
/// <summary>
/// Contract for a document window: open from a path, report that path, link to the main form, apply
/// settings, report focus and refresh its title.
/// </summary>
internal interface IDocumentView
{
	void Open(string path);
	string FilePath
	{
		get;
	}
	/// <summary>
	/// Same shape as IMainFormHost's property, though this interface does not inherit from it.
	/// </summary>
	CodeSmith.Studio.MainForm MainForm
	{
		get;
		set;
	}
	void ApplyConfigurationSettings();
	bool IsDocumentFocused();
	void UpdateDocumentTitle();
}
internal interface IClipboardOperations
{
	void Cut();
	void Copy();
	void Paste();
}
internal interface ILineNavigator
{
	int LineCount
	{
		get;
	}
	int CurrentLine
	{
		get;
	}
	/// <summary>
	/// Moves to a line and column; LineCount and CurrentLine give the range and the starting point
	/// for that move.
	/// </summary>
	void GoToLine(int line, int column);
}
/// <summary>
/// Builds on IDocumentView, so any savable document also supplies Open, FilePath and the other view
/// members.
/// </summary>
internal interface ISavableDocument : IDocumentView
{
	void Save();
	void SaveAs(string path);
	/// <summary>
	/// Tells whether the document has unsaved changes, which callers can check before Save or
	/// before closing.
	/// </summary>
	bool IsDirty
	{
		get;
	}
}
internal interface IPropertyObjectHolder
{
	/// <summary>
	/// Holds any object as an untyped property; readers must cast it to the type they expect.
	/// </summary>
	object PropertyObject
	{
		get;
		set;
	}
}
