/*
 * Sets up a SyntaxEditor semantic parser with a default set of framework assemblies and namespaces
 * in its parse context. It runs semantic-data assignment and variable parsing either directly or
 * on background threads. The async methods wrap the virtual AssignSemanticParseData and
 * ParseVariables in delegates and queue them with BeginInvoke, so they have an effect only when a
 * derived class overrides those hooks. The whole-document variants pass 0 through Length - 1 as
 * the range.
 */
using System.Reflection;
using ActiproSoftware.SyntaxEditor;
using CodeSmith.Studio;

internal class NamespaceAwareParser : SemanticDefaultParser
{
	#region Protected Fields

	/// <summary>
	/// Holds the assemblies and namespaces used for resolution. It is created here so the
	/// constructor can fill it before any caller replaces it through Context.
	/// </summary>
	protected ParseContext parseContext = new ParseContext();

	#endregion

	public NamespaceAwareParser() : base() 
	{
		Context.Assemblies.Add(Assembly.LoadWithPartialName("System"));
		Context.Assemblies.Add(Assembly.LoadWithPartialName("System.Configuration"));
		Context.Assemblies.Add(Assembly.LoadWithPartialName("System.Data"));
		Context.Assemblies.Add(Assembly.LoadWithPartialName("System.EnterpriseServices"));
		Context.Assemblies.Add(Assembly.LoadWithPartialName("System.Runtime.Remoting"));
		Context.Assemblies.Add(Assembly.LoadWithPartialName("System.Security"));
		Context.Assemblies.Add(Assembly.LoadWithPartialName("System.Web.Services"));
		Context.Assemblies.Add(Assembly.LoadWithPartialName("System.Xml"));
		Context.Namespaces.Add("System");
		Context.Namespaces.Add("System.Configuration");
		Context.Namespaces.Add("System.Collections");
		Context.Namespaces.Add("System.Data.SqlClient");
		Context.Namespaces.Add("System.Diagnostics");
		Context.Namespaces.Add("System.Xml");
	}

	#region Public Properties

	public ParseContext Context
	{
		get { return parseContext; }
		// Assigning a new context drops the defaults the constructor added.
		set { parseContext = value; }
	}

	#endregion

	#region Overrides

	public void InvalidateDocument(Document document)
	{
		InvalidateSemanticParseData(document, 0, document.Length -1);
	}

	public virtual void InvalidateSemanticParseData(Document document, int startOffset, int endOffset)
	{
		// Clears the data on every token of the document, so the next assignment pass starts from
		// scratch.
		for(int i = 0; i < document.Tokens.Count; i++)
		{
			document.Tokens[i].SemanticParseData = null;
		}
	}

	public void AssignAsync(ActiproSoftware.SyntaxEditor.Document document, int startOffset, int endOffset, bool includeSubParsers)
	{
		AssignSemanticParseDataDelegate work = new AssignSemanticParseDataDelegate(AssignSemanticParseDataHandler);
		// Runs on a thread-pool thread and returns at once. No callback is passed, so the caller
		// gets no signal when the work ends.
		work.BeginInvoke(document, startOffset, endOffset, includeSubParsers, null, null);
	}

	public void AssignFullAsync(Document document)
	{
		AssignSemanticParseDataDelegate work = new AssignSemanticParseDataDelegate(AssignSemanticParseDataHandler);
		work.BeginInvoke(document, 0, document.Length-1, true, null, null);
	}
	
	public void ParseVariablesAsync(Document document, int startOffset, int endOffset)
	{
		ParseVariablesDelegate work = new ParseVariablesDelegate(ParseVariables);
		work.BeginInvoke(document, startOffset, endOffset,  null, null);
	}

	public void ParseAllVariablesAsync(Document document)
	{
		ParseVariablesDelegate work = new ParseVariablesDelegate(ParseVariables);
		work.BeginInvoke(document, 0, document.Length - 1, null, null);
	}
			
	public void AssignTokenData(ActiproSoftware.SyntaxEditor.Document document, ActiproSoftware.SyntaxEditor.Token token)
	{
		// Narrows the range to this one token's start and end offsets and includes sub-parsers.
		AssignSemanticParseData(document, token.StartOffset, token.EndOffset, true);
	}

	public virtual void AssignSemanticParseData(ActiproSoftware.SyntaxEditor.Document document, int startOffset, int endOffset, bool includeSubParsers)	
	{
		
	}

	public virtual void ParseVariables(Document document, int startOffset, int endOffset)
	{
		
	}

	#endregion

	#region Private Methods

	private void AssignSemanticParseDataHandler(Document document, int startOffset, int endOffset, bool includeSubParsers)
	{
		AssignSemanticParseData(document, startOffset, endOffset, includeSubParsers);
	}

	#endregion
}
