/*
 * Acts as the editor's semantic parser for template documents that mix template markup with an
 * embedded template language and a target language. Parse, trigger and collapsed-text events go
 * first to the template-language proxy and then to the target-language proxy. Outlining for
 * template constructs is decided here by token ID, and only tokens left without an outlining
 * action are offered to the matching sub-parser. Assembly and Import directives found while
 * parsing are added to the shared context, alongside assemblies and namespaces preloaded by the
 * constructor, to support IntelliPrompt.
 */
using System;

using ActiproSoftware.SyntaxEditor;
using CodeSmith.Studio;

internal class CompositeSemanticParser : NamespaceAwareParser
{
	/// <summary>
	/// These IDs must match the lexical states of the language definition loaded into the editor.
	/// Every check below compares against them.
	/// </summary>
	private const int LexicalStateDefault         = 1000;
	private const int LexicalStateTemplate        = 1001;
	private const int LexicalStateCode            = 1002;
	private const int LexicalStateHtml            = 1003;
	private const int LexicalStateScript          = 1006;
	private const int LexicalStateStyle           = 1007;
	private const int LexicalStateTextDoubleQuote = 1008;
	private const int LexicalStateTextSingleQuote = 1009;

	/// <summary>
	/// Token IDs from the same language definition. The code-block pair is matched by these exact
	/// values.
	/// </summary>
	private const int TokenComment          = 1000;
	private const int TokenText             = 1002;
	private const int TokenDirectiveBegin   = 1003;
	private const int TokenDirectiveEnd     = 1005;
	private const int TokenExpressionBegin  = 1006;
	private const int TokenExpressionEnd    = 1008;
	private const int TokenStreamBegin      = 1009;
	private const int TokenStreamEnd        = 1011;
	private const int TokenAttributeValue   = 1027;
	private const int TokenDirectiveName    = 1030;
	private const int TokenAttributeName    = 1031;
	private const int TokenCodeBlockBegin   = 453453;
	private const int TokenCodeBlockEnd     = 345345435;

	// The keys of the template's regions, as the main window's collapse command names them.
	private static readonly string DirectiveGroupKey = StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒭᓒᓛᓎᓌᓝᓒᓟᓎᒰᓛᓘᓞᓙ");
	private static readonly string CodeBlockKey = StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓍᓎᒫᓕᓘᓌᓔ");
	private static readonly string ScriptKey = StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒼᓌᓛᓒᓙᓝ");

	/// <summary>
	/// Both proxies are dereferenced in the constructor, so neither may be null there, even though
	/// later methods test for null.
	/// </summary>
	private ISyntaxEditorProxy m_templateLanguageSemanticParser = null;
	private ISyntaxEditorProxy m_targetLanguageSemanticParser   = null;
    /// <summary>
    /// When false, tokens of the target language never get outlining from the target parser.
    /// </summary>
    private bool m_outlineTargetLanguage = true;
	public CompositeSemanticParser(ISyntaxEditorProxy templateLanguageSemanticParser, ISyntaxEditorProxy targetLanguageSemanticParser, bool outlineTargetLanguage)
	{
        m_templateLanguageSemanticParser = templateLanguageSemanticParser;
        m_templateLanguageSemanticParser.ParentSemanticParser = this;
        // The template-language proxy shares this parser's context, so assemblies and namespaces
        // found in directives here are visible to it.
        m_templateLanguageSemanticParser.SemanticContext = base.Context;
		m_targetLanguageSemanticParser   = targetLanguageSemanticParser;
		m_targetLanguageSemanticParser.ParentSemanticParser = this;
	    m_outlineTargetLanguage          = outlineTargetLanguage;

		base.Context.Add(System.Reflection.Assembly.LoadWithPartialName("CodeSmith.Engine"));
		base.Context.Add(System.Reflection.Assembly.LoadWithPartialName("SchemaExplorer"));
		base.Context.Add(System.Reflection.Assembly.LoadWithPartialName("SchemaExplorer.CommandLine"));
		base.Context.Add(System.Reflection.Assembly.LoadWithPartialName("SchemaExplorer.NLightCommandBuilder"));
		base.Context.Add(System.Reflection.Assembly.LoadWithPartialName("SchemaExplorer.SqlCommandBuilders"));
        base.Context.Add(System.Reflection.Assembly.LoadWithPartialName("SchemaExplorer.RegularExpressionCommandBuilder"));
		base.Context.Add(System.Reflection.Assembly.LoadWithPartialName("CodeSmith.BaseTemplates"));
		base.Context.Add(System.Reflection.Assembly.LoadWithPartialName("CodeSmith.BaseTemplates.CommandLine"));

		base.Context.Add("CodeSmith.Engine");
		base.Context.Add("SchemaExplorer.NLightCommandBuilder");
		base.Context.Add("SchemaExplorer.SqlCommandBuilders");
		base.Context.Add("SchemaExplorer.RegularExpressionCommandBuilder");
		base.Context.Add("CodeSmith.BaseTemplates");
		base.Context.Add("SchemaExplorer");
	}

    public bool GetOutlineTarget()
    {
        return m_outlineTargetLanguage;
    }

    public void SetOutlineTarget(bool value)
    {
        m_outlineTargetLanguage = value;
    }

	public override ActiproSoftware.SyntaxEditor.AutomaticOutliningSupportType AutomaticOutliningSupportType
	{
		get
		{
			return ActiproSoftware.SyntaxEditor.AutomaticOutliningSupportType.None;
		}
	}

	/// <summary>
	/// Each proxy gets the same trigger, the template language first.
	/// </summary>
	public override void TriggerActivated(ActiproSoftware.SyntaxEditor.SyntaxEditor syntaxEditor, Trigger trigger)
	{
		if (m_templateLanguageSemanticParser != null)
		    m_templateLanguageSemanticParser.TriggerActivatedProxy(syntaxEditor, trigger);
		
		if (m_targetLanguageSemanticParser != null)
			m_targetLanguageSemanticParser.TriggerActivatedProxy(syntaxEditor, trigger);
	}
	
	public override void PreParse(Document document, DocumentModification modification)
	{
	    if (m_templateLanguageSemanticParser != null)
            m_templateLanguageSemanticParser.PreParseProxy(document, modification);
		
		if (m_targetLanguageSemanticParser != null)
			m_targetLanguageSemanticParser.PreParseProxy(document, modification);
	}
	
	/// <summary>
	/// Looks at the first non-whitespace token on the line. It counts the line as part of a
	/// directive or comment run when that token is HTML, code or quoted text, or is a directive
	/// start or comment token.
	/// </summary>
	private bool IsBetweenCodeTags(Document document, int lineIndex)
	{
		int offset = document.Lines[lineIndex].StartOffset;
			
		TextStream stream = document.GetTextStream(offset);
		
		while (stream.CurrentToken.IsWhitespace)
		{
			stream.GoToNextToken();
		}
		
		if (stream.CurrentToken.LexicalState.ID == LexicalStateHtml || 
			stream.CurrentToken.ID == TokenDirectiveBegin || 
			stream.CurrentToken.LexicalState.ID == LexicalStateCode || 
			stream.CurrentToken.LexicalState.ID == LexicalStateTextSingleQuote ||
			stream.CurrentToken.LexicalState.ID == LexicalStateTextDoubleQuote || 
			stream.CurrentToken.ID == TokenComment)
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Peeks at the token without consuming it. Every case that scans moves the stream and then
	/// resets it to startOffset, so the editor continues from its own position.
	/// </summary>
	public override void GetTokenOutliningAction(TokenStream tokenStream, ref string outliningKey, ref ActiproSoftware.SyntaxEditor.OutliningNodeAction tokenAction)
	{
		if (!Configuration.GetConfiguration().Outlining)
			return;
		
		int startOffset = tokenStream.Position;			
		Token token = tokenStream.Peek();
		
		// HTML tokens other than text get no outlining at all and are not offered to the
		// sub-parsers.
		if (token.LexicalState.ID == LexicalStateHtml && token.ID != TokenText)
		{
			return;
		}
					
		switch (token.ID)
		{
			case TokenComment:
			case TokenDirectiveBegin:
				// Determine the start/end lines
                int commentStartLine = 0;
                int commentEndLine = 0;
				int commentLine;
				
				int commentStartTokenLine = tokenStream.Document.OffsetToPosition(token.StartOffset).Line;
				if (commentStartTokenLine == 0)
					commentStartLine = 0;
				else
				{
					commentLine = commentStartTokenLine - 1;

					while (commentLine >= 0 && IsBetweenCodeTags(tokenStream.Document, commentLine))
						commentLine--;

					commentStartLine = commentLine + 1;     
				}
				// Find last line in the current block	
				commentLine = commentStartTokenLine + 1;
				
				while (commentLine <= tokenStream.Document.Lines.Count - 1 && IsBetweenCodeTags(tokenStream.Document, commentLine))
					commentLine ++;
					
				commentEndLine = commentLine - 1; 
				
				if (commentEndLine - commentStartLine > 0)
				{
					if (commentStartLine == commentStartTokenLine) 
					{
						outliningKey = DirectiveGroupKey;
						tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
					}
				}
				break;
		
			case TokenText:
			case TokenDirectiveEnd:
				
				// Determine the start/end lines
				int startLine = 0;
				int endLine = 0;
				int line;

				int startTokenLine = tokenStream.Document.OffsetToPosition(token.StartOffset).Line;
				if (startTokenLine == 0)
					startLine = 0;
				else
				{
					// Go up to find the beginning
					line = startTokenLine - 1;

					while (line >= 0 && IsBetweenCodeTags(tokenStream.Document, line))
						line--;

					startLine = line + 1;     
				}
				// Find last line in the current block	
				line = startTokenLine + 1;
				
				while (line <= tokenStream.Document.Lines.Count - 1 && IsBetweenCodeTags(tokenStream.Document, line))
					line ++;
					
				endLine = line - 1; 
				
				if (endLine - startLine > 0 && endLine <= startTokenLine)
				{
					outliningKey = DirectiveGroupKey;
					tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;					
				}				

				break;
			
			// Reads forward from the next token to the first text token. A node starts only if
			// that token ends on a different line from the block's start.
			case TokenCodeBlockBegin:
				int codeBlockStart = tokenStream.Peek().StartOffset;
				int codeBlockEnd = 0;
					
				tokenStream.Position = startOffset + 1;
					
				while (!tokenStream.IsPastEnd && tokenStream.Peek().ID != TokenText)
					tokenStream.Read();
					
				codeBlockEnd = tokenStream.Peek().EndOffset;
					
				tokenStream.Position = startOffset;
				
				if (tokenStream.Document.OffsetToPosition(codeBlockStart).Line != tokenStream.Document.OffsetToPosition(codeBlockEnd).Line)
				{
					outliningKey = "CodeStudio_UserDefinedOutliningNodeStyle";
					tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
				}
				else
				{
					outliningKey = null;
					tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.None;
				}
				break;
			
			case TokenCodeBlockEnd:
				int closedCodeBlockStart = 0;
				int closedCodeBlockEnd = tokenStream.Peek().EndOffset;
					
				// Scans backward to the nearest comment token and stops at position 1, then
				// compares its line with this token's end.
				tokenStream.Position = startOffset - 1;
					
				while (tokenStream.Position > 1 && tokenStream.Peek().ID != TokenComment)
					tokenStream.ReadReverse();
					
				closedCodeBlockStart = tokenStream.Peek().StartOffset;
					
				tokenStream.Position = startOffset;
				
				if (tokenStream.Document.OffsetToPosition(closedCodeBlockStart).Line != tokenStream.Document.OffsetToPosition(closedCodeBlockEnd).Line)
				{
					outliningKey = "CodeStudio_UserDefinedOutliningNodeStyle";
					tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
				}
				else
				{
					outliningKey = null;
					tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.None;
				}
				break;
			
			// Expression tags always open and close a node, even on a single line.
			case TokenExpressionBegin:
				outliningKey = ScriptKey;
				tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
				break;
			
			case TokenExpressionEnd:
				outliningKey = ScriptKey;
				tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
				break;
			
			case TokenStreamBegin:
				int streamStart = tokenStream.Peek().StartOffset;
				int streamEnd = 0;
									
				tokenStream.Position = startOffset + 1;

				// The stream block ends at the first token back in the default lexical state. A
				// node is made only when that token ends on another line.
				while (!tokenStream.IsPastEnd && tokenStream.Peek().LexicalState.ID != LexicalStateDefault)
					tokenStream.Read();
					
				streamEnd = tokenStream.Peek().EndOffset;
					
				tokenStream.Position = startOffset;
				
				if (tokenStream.Document.OffsetToPosition(streamStart).Line != tokenStream.Document.OffsetToPosition(streamEnd).Line)
				{
					outliningKey = CodeBlockKey;
					tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
				}
				else
				{
					outliningKey = null;
					tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.None;
				}
				break;
				
			case TokenStreamEnd:
				int closedStreamStart = 0;
				int closedStreamEnd = tokenStream.Peek().EndOffset;
				
				tokenStream.Position = startOffset - 1;

				while (tokenStream.Position > 1 && tokenStream.Peek().LexicalState.ID != LexicalStateDefault)
				{
					tokenStream.ReadReverse();
				}
					
				closedStreamStart = tokenStream.Peek().StartOffset;
					
				tokenStream.Position = startOffset;
				
				if (tokenStream.Document.OffsetToPosition(closedStreamStart).Line != tokenStream.Document.OffsetToPosition(closedStreamEnd).Line)
				{
					outliningKey = CodeBlockKey;
					tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
				}
				else
				{
					outliningKey = null;
					tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.None;
				}
				break;

			// Acts only when the caller passed in a non-None action. Comment starts whose
			// neighbouring token is in the template, default, script or style states lose that
			// action, so such comments are not outlined.
			default:
				if (tokenAction != ActiproSoftware.SyntaxEditor.OutliningNodeAction.None)
				{						
					tokenStream.Position = startOffset;
					if (token.HasFlag(LexicalParseFlags.SingleLineCommentBegin))
					{
						if (tokenStream.Position > 0)
						{
							Token adjacentToken = tokenStream.ReadReverse();
							if (adjacentToken.LexicalState.ID == LexicalStateTemplate)
							{
								outliningKey = null;
								tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.None;
							}
							else if (adjacentToken.LexicalState.ID == LexicalStateDefault)
							{
								outliningKey = null;
								tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.None;
							}
							else if (adjacentToken.LexicalState.ID == LexicalStateScript)
							{
								outliningKey = null;
								tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.None;
							}										
						}
					}
					else if (token.HasFlag(LexicalParseFlags.MultiLineCommentBegin))
					{
						// For a multi-line comment start, the token after it is checked. A
						// single-line comment start instead checks the token before it.
						tokenStream.Read();
						if (!tokenStream.IsPastEnd)
						{
							Token adjacentToken = tokenStream.Peek();
							if (adjacentToken.LexicalState.ID == LexicalStateTemplate)
							{
								outliningKey = null;
								tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.None;
							}
							else if (adjacentToken.LexicalState.ID == LexicalStateDefault)
							{
								outliningKey = null;
								tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.None;
							}
							else if (adjacentToken.LexicalState.ID == LexicalStateStyle)
							{
								outliningKey = null;
								tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.None;
							}
						}
					}
				}
	
				break;
		}
			
		// The tag tests route a token to the sub-parser that owns its language. The position is
		// reset first because the cases above may have moved the stream. The target parser is
		// consulted only when the template parser left the action as None and target outlining is
		// on.
		if ((tokenAction == ActiproSoftware.SyntaxEditor.OutliningNodeAction.None) && (m_templateLanguageSemanticParser != null))
		{		
			if ((token.Language.Tag != null) && (token.Language.Tag.ToString() == "LanguageSemaicHighlighterName"))
			{
				tokenStream.Position = startOffset;
				m_templateLanguageSemanticParser.GetTokenOutliningActionProxy(tokenStream, ref outliningKey, ref tokenAction);	
			}
			
		}
		if ((tokenAction == ActiproSoftware.SyntaxEditor.OutliningNodeAction.None) && (m_targetLanguageSemanticParser != null) && (GetOutlineTarget()))
		{
			if ((token.Language.Tag != null) && (token.Language.Tag.ToString() == "LanguageSemanticHighlighterNameVBS"))
			{
				tokenStream.Position = startOffset;
				m_targetLanguageSemanticParser.GetTokenOutliningActionProxy(tokenStream, ref outliningKey, ref tokenAction);	
			}				
		}
	}

	/// <summary>
	/// Walks the tokens between the offsets. For each attribute value it reads backward to the
	/// attribute name and the directive name, updates the context from Assembly and Import
	/// directives, and then restores the position. Does nothing when IntelliPrompt is turned off.
	/// </summary>
	public override void AssignSemanticParseData(ActiproSoftware.SyntaxEditor.Document document, int startOffset, int endOffset, bool includeSubParsers)
	{
		if (!Configuration.GetConfiguration().EnableIntelliPrompt)
			return;

		TokenStream stream = document.GetTokenStream(document.Tokens.IndexOf(startOffset));

		for ( Token token = stream.Peek(); token.EndOffset <= endOffset && !stream.IsPastEnd; token = stream.Peek())
		{
			// The value text is captured before the backward walk because the token variable is
			// reused for each token passed.
			if (token.ID == TokenAttributeValue)
			{
				string directiveName = String.Empty;
				string attributeName = String.Empty;
				string attributeValue = document.GetTokenText(token).Trim();

				int originalPosition = stream.Position;
	
				while (stream.Position > 0 && token.ID != TokenAttributeName)
				{
					stream.ReadReverse();
					token = stream.Peek();	
				}
				
				attributeName = document.GetTokenText(token).Trim();
					
				while (stream.Position > 0 && token.ID != TokenDirectiveName)
				{
					stream.ReadReverse();
					token = stream.Peek();	
				}

				directiveName = document.GetTokenText(token).Trim();
					
				if (directiveName.Length > 0 && attributeName.Length > 0)
				{
					// For Assembly Load, the same directive is searched forward for a
					// LoadWithPartialName value. Load="X" LoadWithPartialName="Y" stores the
					// variable (X, Y), replacing any entry whose key is already X. The Load branch
					// further down then runs as well.
					if (String.Compare(directiveName, "Assembly", true) == 0 && String.Compare(attributeName, "Load", true) == 0)
					{
						string otherAttributeName = String.Empty;
						
						while (String.Compare(otherAttributeName, "LoadWithPartialName", true) != 0 && token.ID != TokenDirectiveEnd && !stream.IsPastEnd)
						{
							while (!stream.IsPastEnd && token.ID != TokenAttributeName && token.ID != TokenDirectiveEnd)
							{
								stream.Read();
								token = stream.Peek();
							}

							if (token.ID == TokenAttributeName)
							{
								otherAttributeName = document.GetTokenText(token).Trim();
								stream.Read();
								token = stream.Peek();
							}
						}

						while (!stream.IsPastEnd && token.ID != TokenAttributeValue && token.ID != TokenDirectiveEnd)
						{
							stream.Read();
							token = stream.Peek();
						}
						
						string otherAttributeValue = document.GetTokenText(token).Trim();
						if (attributeValue.Length > 0 && otherAttributeValue.Length > 0)
						{
							int index = base.Context.Variables.IndexOfKey(attributeValue);
					
							if (index >= 0)
								base.Context.Variables[index] = new CodeSmith.Studio.Variable(attributeValue, otherAttributeValue);
							else
								base.Context.Add(new CodeSmith.Studio.Variable(attributeValue, otherAttributeValue));
						}
					}

					// The mirror case: the Load value found later in the directive becomes the key
					// and this LoadWithPartialName value becomes the mapped value.
					if (String.Compare(directiveName, "Assembly", true) == 0 && String.Compare(attributeName, "LoadWithPartialName", true) == 0)
					{
						string otherAttributeName = String.Empty;
						
						while (String.Compare(otherAttributeName, "Load", true) != 0 && token.ID != TokenDirectiveEnd && !stream.IsPastEnd)
						{
							while (!stream.IsPastEnd && token.ID != TokenAttributeName && token.ID != TokenDirectiveEnd)
							{
								stream.Read();
								token = stream.Peek();	
							}	
							
							if (token.ID == TokenAttributeName)
							{
								otherAttributeName = document.GetTokenText(token).Trim();
								stream.Read();
								token = stream.Peek();
							}
						}
				
						while (!stream.IsPastEnd && token.ID != TokenAttributeValue && token.ID != TokenDirectiveEnd)
						{
							stream.Read();
							token = stream.Peek();
						}
						
						string otherAttributeValue = document.GetTokenText(token).Trim();
						if (otherAttributeValue.Length > 0 && attributeValue.Length > 0)
						{
							int index = base.Context.Variables.IndexOfKey(otherAttributeValue);
					
							if (index >= 0)
								base.Context.Variables[index] = new CodeSmith.Studio.Variable(otherAttributeValue, attributeValue);
							else
								base.Context.Add(new CodeSmith.Studio.Variable(otherAttributeValue, attributeValue));
						}
					}
					else if (String.Compare(directiveName, "Assembly", true) == 0 && String.Compare(attributeName, "Load", true) == 0)
					{
						// Loads by partial name and adds the assembly only if the load returned
						// one that is not already in the context.
						if (attributeValue.Length > 0)
						{
							System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadWithPartialName(attributeValue);
							if (assembly != null && !base.Context.Assemblies.Contains(assembly))
							{
								base.Context.Add(assembly);
							}
						}
					}
					else if (String.Compare(directiveName, "Import", true) == 0 && String.Compare(attributeName, "Namespace", true) == 0)
					{
						// Each imported namespace is added once.
						if (attributeValue.Length > 0 && !base.Context.Namespaces.Contains(attributeValue))
						{
							base.Context.Add(attributeValue);
						}
					}
					// Returns to the attribute value, so the Read below resumes the forward walk
					// from there.
					stream.Position = originalPosition;
				}
			}
			stream.Read();
		}

		// Passes the same range on to the template-language parser when it is namespace-aware.
		if (includeSubParsers)
		{				
			NamespaceAwareParser templateLanguageParser = m_templateLanguageSemanticParser as NamespaceAwareParser;
			if (templateLanguageParser != null)
				templateLanguageParser.AssignSemanticParseData(document, startOffset, endOffset, includeSubParsers);
		}
	}
	
	public override void PostParse(Document document, DocumentModification modification)
	{
		// Rescans asynchronously from one character before the edit to its insertion end, without
		// sub-parsers, so directives touched by the edit update the context.
		if (Configuration.GetConfiguration().EnableIntelliPrompt)
			AssignAsync(document, modification.StartOffset - 1, modification.InsertionEndOffset, false);

	    if (m_templateLanguageSemanticParser != null)
            m_templateLanguageSemanticParser.PostParseProxy(document, modification);

		if (m_targetLanguageSemanticParser != null)
			m_targetLanguageSemanticParser.PostParseProxy(document, modification);
	}

	/// <summary>
	/// Sets the collapsed text for this parser's own keys: "[...]" for groups and blocks, and for
	/// script nodes a tag pair built from the node name, so the name "script" gives
	/// "&lt;script&gt;...&lt;/script&gt;".
	/// </summary>
	public override void SetOutliningNodeCollapsedText(ActiproSoftware.SyntaxEditor.OutliningNode node)
	{
		string key = node.ParseData.Key;
		if (key == DirectiveGroupKey || key == CodeBlockKey || key == "CodeStudio_UserDefinedOutliningNodeStyle")
			node.CollapsedText = "[...]";
		else if (key == ScriptKey)
			node.CollapsedText = "<" + node.ParseData.Name + ">...</" + node.ParseData.Name + ">";

		// Both proxies are then called for every node, whatever its key.
		if (m_templateLanguageSemanticParser != null)
            m_templateLanguageSemanticParser.SetOutliningNodeCollapsedTextProxy(node);

		if (m_targetLanguageSemanticParser != null)
			m_targetLanguageSemanticParser.SetOutliningNodeCollapsedTextProxy(node);
	}
}
