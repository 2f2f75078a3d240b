/*
 * Supplies code outlining for the editor without automatic outlining. For each token it builds a
 * lookup string from the token's language key and token key and looks it up in a shared table to
 * get an action number. That number picks an outlining key and whether the token starts or ends a
 * node. Collapsed nodes with three of the outlining keys get a replacement caption. The proxy
 * methods expose the base class's protected parser steps through ISyntaxEditorProxy.
 */
using System.Windows.Forms;
using System.Collections;

using ActiproSoftware.SyntaxEditor;

/// <summary>
/// Semantic parser that provides outlining for template syntax.
/// </summary>
internal class DataSemanticParser : NamespaceAwareParser, ISyntaxEditorProxy
{
	#region Private Members

	private SemanticDefaultParser _parentParser = null;

	#endregion

	#region Constructor

	/// <summary>
	/// Initializes a new instance of the DataSemanticParser class.
	/// </summary>
	public DataSemanticParser()
	{
	}

	#endregion

	#region Overridden Methods and Properties

	/// <summary>
	/// Outlining nodes come only from the token actions below.
	/// </summary>
	public override AutomaticOutliningSupportType AutomaticOutliningSupportType 
	{
		get { return AutomaticOutliningSupportType.None; }
	}

	public override void GetTokenOutliningAction(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction)
	{
		// The table is built once on first use and then shared through LookupTables.OutliningActionSwitch by
		// every instance.
		if(LookupTables.OutliningActionSwitch == null)
		{
			// Capacity 20 with load factor 0.5 holds the ten entries without growing. Even action
			// numbers start a node and the following odd number ends the same outlining key.
			Hashtable newActionHash = new Hashtable(20,0.5f);
			newActionHash.Add(StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓖᓖᓎᓗᓝᒼᓝᓊᓛᓝᒽᓘᓔᓎᓗ"),0);
			newActionHash.Add(StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓖᓖᓎᓗᓝᒮᓗᓍᒽᓘᓔᓎᓗ"),1);
			newActionHash.Add(StringDecoder.Decode("ᒬᒼᒼᓈᒹᓛᓘᓙᓎᓛᓝᓢᒼᓝᓊᓛᓝᒽᓘᓔᓎᓗ"),2);
			newActionHash.Add(StringDecoder.Decode("ᒬᒼᒼᓈᒹᓛᓘᓙᓎᓛᓝᓢᒮᓗᓍᒽᓘᓔᓎᓗ"),3);
			newActionHash.Add(StringDecoder.Decode("ᒬᒼᒼᓈᒬᓘᓖᓖᓎᓗᓝᒼᓝᓊᓛᓝᒽᓘᓔᓎᓗ"),4);
			newActionHash.Add(StringDecoder.Decode("ᒬᒼᒼᓈᒬᓘᓖᓖᓎᓗᓝᒮᓗᓍᒽᓘᓔᓎᓗ"),5);
			newActionHash.Add(StringDecoder.Decode("ᒳᒼᓌᓛᓒᓙᓝᓈᒸᓙᓎᓗᒬᓞᓛᓕᓢᒫᓛᓊᓌᓎᒽᓘᓔᓎᓗ"),6);
			newActionHash.Add(StringDecoder.Decode("ᒳᒼᓌᓛᓒᓙᓝᓈᒬᓕᓘᓜᓎᒬᓞᓛᓕᓢᒫᓛᓊᓌᓎᒽᓘᓔᓎᓗ"),7);
			newActionHash.Add(StringDecoder.Decode("ᒳᒼᓌᓛᓒᓙᓝᓈᒶᓞᓕᓝᓒᒵᓒᓗᓎᒬᓘᓖᓖᓎᓗᓝᒼᓝᓊᓛᓝᒽᓘᓔᓎᓗ"),8);
			newActionHash.Add(StringDecoder.Decode("ᒳᒼᓌᓛᓒᓙᓝᓈᒶᓞᓕᓝᓒᒵᓒᓗᓎᒬᓘᓖᓖᓎᓗᓝᒮᓗᓍᒽᓘᓔᓎᓗ"),9);

			LookupTables.OutliningActionSwitch = newActionHash;
		}

		// Look for tokens with outlining keys
		Token token = tokenStream.Peek();
		// The lookup string is the language key, a separator from StringDecoder.Decode, then the
		// token key, and it must match the table entries exactly.
		string key = string.Concat(token.Language.Key,StringDecoder.Decode("ᓈ"),token.Key);

		object action = LookupTables.OutliningActionSwitch[key];
		// Tokens not in the table leave outliningKey and tokenAction as the caller passed them.
		if(action == null)
			return;

		switch((int)action)
		{
			case 0:
				outliningKey = StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓖᓖᓎᓗᓝ");
				tokenAction = OutliningNodeAction.Start;
				break;
			case 1:
				outliningKey = StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓖᓖᓎᓗᓝ");
				tokenAction = OutliningNodeAction.End;
				break;
			case 2:
				outliningKey = StringDecoder.Decode("ᒬᒼᒼᓈᒹᓛᓘᓙᓎᓛᓝᓢᒫᓕᓘᓌᓔ");
				tokenAction = OutliningNodeAction.Start;
				break;
			case 3:
				outliningKey = StringDecoder.Decode("ᒬᒼᒼᓈᒹᓛᓘᓙᓎᓛᓝᓢᒫᓕᓘᓌᓔ");
				tokenAction = OutliningNodeAction.End;
				break;
			case 4:
				outliningKey = StringDecoder.Decode("ᒬᒼᒼᓈᒬᓘᓖᓖᓎᓗᓝ");
				tokenAction = OutliningNodeAction.Start;
				break;
			case 5:
				outliningKey = StringDecoder.Decode("ᒬᒼᒼᓈᒬᓘᓖᓖᓎᓗᓝ");
				tokenAction = OutliningNodeAction.End;
				break;
			case 6:
				outliningKey = StringDecoder.Decode("ᒳᒼᓌᓛᓒᓙᓝᓈᒬᓘᓍᓎᒫᓕᓘᓌᓔ");
				tokenAction = OutliningNodeAction.Start;
				break;
			case 7:
				outliningKey = StringDecoder.Decode("ᒳᒼᓌᓛᓒᓙᓝᓈᒬᓘᓍᓎᒫᓕᓘᓌᓔ");
				tokenAction = OutliningNodeAction.End;
				break;
			case 8:
				outliningKey = StringDecoder.Decode("ᒳᒼᓌᓛᓒᓙᓝᓈᒶᓞᓕᓝᓒᒵᓒᓗᓎᒬᓘᓖᓖᓎᓗᓝ");
				tokenAction = OutliningNodeAction.Start;
				break;
			case 9:
				outliningKey = StringDecoder.Decode("ᒳᒼᓌᓛᓒᓙᓝᓈᒶᓞᓕᓝᓒᒵᓒᓗᓎᒬᓘᓖᓖᓎᓗᓝ");
				tokenAction = OutliningNodeAction.End;
				break;
		}
	}

	public override void SetOutliningNodeCollapsedText(OutliningNode node)
	{
		// Keys other than the three compared here leave CollapsedText unchanged. Two of those keys
		// get the same caption.
		string key = node.ParseData.Key;
		if(key == null)
			return;

		if(key == StringDecoder.Decode("ᒬᒼᒼᓈᒬᓘᓖᓖᓎᓗᓝ"))
			node.CollapsedText = StringDecoder.Decode("ᒘᒓᒓᒘ");
		else if(key == StringDecoder.Decode("ᒬᒼᒼᓈᒹᓛᓘᓙᓎᓛᓝᓢᒫᓕᓘᓌᓔ"))
			node.CollapsedText = StringDecoder.Decode("ᓤᒗᒗᒗᓦ");
		else if(key == StringDecoder.Decode("ᒳᒼᓌᓛᓒᓙᓝᓈᒶᓞᓕᓝᓒᒵᓒᓗᓎᒬᓘᓖᓖᓎᓗᓝ"))
			node.CollapsedText = StringDecoder.Decode("ᒘᒓᒓᒘ");
	}

	#region Exposing Protected Methods

	public void TriggerActivatedProxy(SyntaxEditor syntaxEditor,Trigger trigger)
	{
		base.TriggerActivated(syntaxEditor, trigger);
	}

	public void PreParseProxy(Document document, DocumentModification modification)
	{
		base.PreParse(document, modification);
	}

	/// <summary>
	/// Calls this class's override, so the table lookup applies, whereas the other proxies call the
	/// base implementation directly.
	/// </summary>
	public void GetTokenOutliningActionProxy(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction)
	{
		GetTokenOutliningAction(tokenStream, ref outliningKey, ref tokenAction);
	}

	public void PostParseProxy(Document document, DocumentModification modification)
	{
		base.PostParse(document,modification);
	}

	public void SetOutliningNodeCollapsedTextProxy(OutliningNode node)
	{
		// Goes to the base implementation and so skips the collapsed captions set by the override
		// above.
		base.SetOutliningNodeCollapsedText(node);
	}

	#endregion

	public SemanticDefaultParser ParentSemanticParser
	{
		get { return _parentParser; }
		set { _parentParser = value; }
	}

	/// <summary>
	/// The explicit interface property reads and writes the inherited Context.
	/// </summary>
	ParseContext ISyntaxEditorProxy.SemanticContext
	{
		get { return Context; }
		set { Context = value; }
	}

	#endregion
}
