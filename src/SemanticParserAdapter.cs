/*
 * A NamespaceAwareParser that exposes its protected parsing hooks as public Proxy methods. Each of
 * them calls the base implementation directly. The inherited Context is reachable through
 * ISyntaxEditorProxy.SemanticContext. The parser also turns off automatic outlining and stores a
 * SemanticDefaultParser reference.
 */
using System;
using System.Xml.Serialization;

using ActiproSoftware.Shared;
using ActiproSoftware.SyntaxEditor;
using CodeSmith.Engine;

internal class SemanticParserAdapter : NamespaceAwareParser, ISyntaxEditorProxy
{
	private SemanticDefaultParser _parentSemanticParser = null;

	public override AutomaticOutliningSupportType AutomaticOutliningSupportType
	{
		get
		{
			// Returning None means the parser reports no automatic outlining support.
			return AutomaticOutliningSupportType.None;
		}
	}

	#region Parser Proxy Methods

	/// <summary>
	/// Each Proxy method calls base.X, so it always runs the inherited implementation.
	/// </summary>
	public void TriggerActivatedProxy(SyntaxEditor syntaxEditor, Trigger trigger)
	{
		base.TriggerActivated(syntaxEditor, trigger);
	}

	public void PreParseProxy(Document document, DocumentModification modification)
	{
		base.PreParse(document, modification);
	}

	public void GetTokenOutliningActionProxy(TokenStream tokenStream, ref String outliningKey, ref OutliningNodeAction tokenAction)
	{
		base.GetTokenOutliningAction(tokenStream, ref outliningKey, ref tokenAction);
	}

	public void PostParseProxy(Document document, DocumentModification modification)
	{
		base.PostParse(document, modification);
	}

	public void SetOutliningNodeCollapsedTextProxy(OutliningNode node)
	{
		base.SetOutliningNodeCollapsedText(node);
	}

	#endregion

	public SemanticDefaultParser ParentSemanticParser
	{
		get { return _parentSemanticParser; }
		set { _parentSemanticParser = value; }
	}

	/// <summary>
	/// This is an explicit interface member, so it can only be reached through an
	/// ISyntaxEditorProxy reference. It reads and writes the inherited Context.
	/// </summary>
	ParseContext ISyntaxEditorProxy.SemanticContext
	{
		get { return this.Context; }
		set { this.Context = value; }
	}
}
