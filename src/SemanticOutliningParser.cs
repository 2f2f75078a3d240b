/*
 * An outlining parser that turns off automatic outlining and marks regions by token key. A #macro
 * directive is paired with #end as a "CodeBlock" node, and comment start and end tokens form
 * "Comment" nodes, both collapsed to "...". Through ISyntaxEditorProxy it also exposes its parse
 * context and its protected parser hooks, so another object can drive them.
 */
using ActiproSoftware.SyntaxEditor;

internal class SemanticOutliningParser : NamespaceAwareParser, ISyntaxEditorProxy {
	public SemanticOutliningParser() {}

	public SemanticDefaultParser ParentSemanticParser {
		get {return parentSemanticParser;}
		set {parentSemanticParser = value;}
	}
	SemanticDefaultParser parentSemanticParser = null;

	ParseContext ISyntaxEditorProxy.SemanticContext {
		get {return Context;}
		set {Context = value;}
	}

	/// <summary>
	/// With no automatic support, the outlining nodes come only from GetTokenOutliningAction.
	/// </summary>
	public override AutomaticOutliningSupportType AutomaticOutliningSupportType {
		get {return AutomaticOutliningSupportType.None;}
	}

	public override void GetTokenOutliningAction(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction) {
		// The token is only peeked, not read, and a key not listed below leaves both ref arguments
		// as they were.
		Token startToken = tokenStream.Peek();

		switch(startToken.Key) {
			case "Directive.Start.#macro" : 
				outliningKey = "CodeBlock";
				tokenAction = OutliningNodeAction.Start;
				break;
			case "Directive.End.#end" :
				outliningKey = "CodeBlock";
				tokenAction = OutliningNodeAction.End;
				break;
			case "Comment.Start" :
				outliningKey = "Comment";
				tokenAction = OutliningNodeAction.Start;
				break;
			case "Comment.End" :
				outliningKey = "Comment";
				tokenAction = OutliningNodeAction.End;
				break;
		}
		
	}

	public override void SetOutliningNodeCollapsedText(OutliningNode node) {
		// The keys must match the outlining keys set in GetTokenOutliningAction; a node with any
		// other key keeps its default collapsed text.
		switch(node.ParseData.Key) {
			case "CodeBlock" : node.CollapsedText = "...";break;
			case "Comment" : node.CollapsedText = "...";break;
		}
	}

	#region Proxy Members
	/// <summary>
	/// Each proxy forwards straight to the matching protected member of the base parser, so outside
	/// callers get the same behavior as the parser itself.
	/// </summary>
	public void TriggerActivatedProxy(SyntaxEditor syntaxEditor, Trigger trigger) {TriggerActivated(syntaxEditor, trigger);}
	public void PreParseProxy(Document document, DocumentModification modification) {PreParse(document, modification);}
	public void GetTokenOutliningActionProxy(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction) {GetTokenOutliningAction(tokenStream, ref outliningKey, ref tokenAction);}
	public void PostParseProxy(Document document, DocumentModification modification) {PostParse(document, modification);}
	public void SetOutliningNodeCollapsedTextProxy(OutliningNode node) {SetOutliningNodeCollapsedText(node);}
	#endregion
}
