using System;

using ActiproSoftware.SyntaxEditor;
using CodeSmith.Studio;

internal class CompositeSemanticParser : NamespaceAwareParser
{
	private const int LexicalStateDefault         = 1000;
	private const int LexicalStateTemplate        = 1001;
	private const int LexicalStateCode            = 1002;
	private const int LexicalStateHtml            = 1003;
	private const int LexicalStateScript          = 1006;
	private const int LexicalStateStyle           = 1007;
	private const int LexicalStateTextDoubleQuote = 1008;
	private const int LexicalStateTextSingleQuote = 1009;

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

	private ISyntaxEditorProxy m_templateLangaugeSemanticParser = null;
	private ISyntaxEditorProxy m_targetLangaugeSemanticParser   = null;
    private bool m_outlineTargetLanguage = true;
	public CompositeSemanticParser(ISyntaxEditorProxy templateLangaugeSemanticParser, ISyntaxEditorProxy targetLangaugeSemanticParser, bool outlineTargetLanguage)
	{
        m_templateLangaugeSemanticParser = templateLangaugeSemanticParser;
        m_templateLangaugeSemanticParser.ParentSemanticParser = this;
        m_templateLangaugeSemanticParser.SemanticContext = base.Context;
		m_targetLangaugeSemanticParser   = targetLangaugeSemanticParser;
		m_targetLangaugeSemanticParser.ParentSemanticParser = this;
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

    public new bool Context()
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

	public override void TriggerActivated(ActiproSoftware.SyntaxEditor.SyntaxEditor syntaxEditor, Trigger trigger)
	{
		if (m_templateLangaugeSemanticParser != null)
		    m_templateLangaugeSemanticParser.TriggerActivatedProxy(syntaxEditor, trigger);
		
		if (m_targetLangaugeSemanticParser != null)
			m_targetLangaugeSemanticParser.TriggerActivatedProxy(syntaxEditor, trigger);
	}
	
	public override void PreParse(Document document, DocumentModification modification)
	{
	    if (m_templateLangaugeSemanticParser != null)
            m_templateLangaugeSemanticParser.PreParseProxy(document, modification);
		
		if (m_targetLangaugeSemanticParser != null)
			m_targetLangaugeSemanticParser.PreParseProxy(document, modification);
	}
	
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

	public override void GetTokenOutliningAction(TokenStream tokenStream, ref string outliningKey, ref ActiproSoftware.SyntaxEditor.OutliningNodeAction tokenAction)
	{
		if (!Configuration.GetConfiguration().Outlining)
			return;
		
		int startOffset = tokenStream.Position;			
		Token token = tokenStream.Peek();
		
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
			
			case TokenCodeBlockBegin:
				int offset = tokenStream.Peek().StartOffset;
				int offset2 = 0;
					
				tokenStream.Position = startOffset + 1;
					
				while (!tokenStream.IsPastEnd && tokenStream.Peek().ID != TokenText)
					tokenStream.Read();
					
				offset2 = tokenStream.Peek().EndOffset;
					
				tokenStream.Position = startOffset;
				
				if (tokenStream.Document.OffsetToPosition(offset).Line != tokenStream.Document.OffsetToPosition(offset2).Line)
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
				int offset3 = 0;
				int offset4 = tokenStream.Peek().EndOffset;
					
				tokenStream.Position = startOffset - 1;
					
				while (tokenStream.Position > 1 && tokenStream.Peek().ID != TokenComment)
					tokenStream.ReadReverse();
					
				offset3 = tokenStream.Peek().StartOffset;
					
				tokenStream.Position = startOffset;
				
				if (tokenStream.Document.OffsetToPosition(offset3).Line != tokenStream.Document.OffsetToPosition(offset4).Line)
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
			
			case TokenExpressionBegin:
				outliningKey = ScriptKey;
				tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
				break;
			
			case TokenExpressionEnd:
				outliningKey = ScriptKey;
				tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
				break;
			
			case TokenStreamBegin:
				int offset5 = tokenStream.Peek().StartOffset;
				int offset6 = 0;
									
				tokenStream.Position = startOffset + 1;

				while (!tokenStream.IsPastEnd && tokenStream.Peek().LexicalState.ID != LexicalStateDefault)
					tokenStream.Read();
					
				offset6 = tokenStream.Peek().EndOffset;
					
				tokenStream.Position = startOffset;
				
				if (tokenStream.Document.OffsetToPosition(offset5).Line != tokenStream.Document.OffsetToPosition(offset6).Line)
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
				int offset7 = 0;
				int offset8 = tokenStream.Peek().EndOffset;
				
				tokenStream.Position = startOffset - 1;

				while (tokenStream.Position > 1 && tokenStream.Peek().LexicalState.ID != LexicalStateDefault)
				{
					tokenStream.ReadReverse();
				}
					
				offset7 = tokenStream.Peek().StartOffset;
					
				tokenStream.Position = startOffset;
				
				if (tokenStream.Document.OffsetToPosition(offset7).Line != tokenStream.Document.OffsetToPosition(offset8).Line)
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

			default:
				if (tokenAction != ActiproSoftware.SyntaxEditor.OutliningNodeAction.None)
				{						
					tokenStream.Position = startOffset;
					if (token.HasFlag(LexicalParseFlags.SingleLineCommentBegin))
					{
						if (tokenStream.Position > 0)
						{
							Token token2 = tokenStream.ReadReverse();
							if (token2.LexicalState.ID == LexicalStateTemplate)
							{
								outliningKey = null;
								tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.None;
							}
							else if (token2.LexicalState.ID == LexicalStateDefault)
							{
								outliningKey = null;
								tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.None;
							}
							else if (token2.LexicalState.ID == LexicalStateScript)
							{
								outliningKey = null;
								tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.None;
							}										
						}
					}
					else if (token.HasFlag(LexicalParseFlags.MultiLineCommentBegin))
					{
						tokenStream.Read();
						if (!tokenStream.IsPastEnd)
						{
							Token token2 = tokenStream.Peek();
							if (token2.LexicalState.ID == LexicalStateTemplate)
							{
								outliningKey = null;
								tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.None;
							}
							else if (token2.LexicalState.ID == LexicalStateDefault)
							{
								outliningKey = null;
								tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.None;
							}
							else if (token2.LexicalState.ID == LexicalStateStyle)
							{
								outliningKey = null;
								tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.None;
							}
						}
					}
				}
	
				break;
		}
			
		if ((tokenAction == ActiproSoftware.SyntaxEditor.OutliningNodeAction.None) && (m_templateLangaugeSemanticParser != null))
		{		
			if ((token.Language.Tag != null) && (token.Language.Tag.ToString() == "LanguageSemaicHighlighterName"))
			{
				tokenStream.Position = startOffset;
				m_templateLangaugeSemanticParser.GetTokenOutliningActionProxy(tokenStream, ref outliningKey, ref tokenAction);	
			}
			
		}
		if ((tokenAction == ActiproSoftware.SyntaxEditor.OutliningNodeAction.None) && (m_targetLangaugeSemanticParser != null) && (Context()))
		{
			if ((token.Language.Tag != null) && (token.Language.Tag.ToString() == "LanguageSemanticHighlighterNameVBS"))
			{
				tokenStream.Position = startOffset;
				m_targetLangaugeSemanticParser.GetTokenOutliningActionProxy(tokenStream, ref outliningKey, ref tokenAction);	
			}				
		}
	}

	public override void AssignSemanticParseData(ActiproSoftware.SyntaxEditor.Document document, int startOffset, int endOffset, bool includeSubParsers)
	{
		if (!Configuration.GetConfiguration().EnableIntelliPrompt)
			return;

		TokenStream stream = document.GetTokenStream(document.Tokens.IndexOf(startOffset));

		for ( Token token = stream.Peek(); token.EndOffset <= endOffset && !stream.IsPastEnd; token = stream.Peek())
		{
			if (token.ID == TokenAttributeValue)
			{
				string variableType = String.Empty;
				string variableName = String.Empty;
				string variableText = document.GetTokenText(token).Trim();

				int originalPosition = stream.Position;
	
				while (stream.Position > 0 && token.ID != TokenAttributeName)
				{
					stream.ReadReverse();
					token = stream.Peek();	
				}
				
				variableName = document.GetTokenText(token).Trim();
					
				while (stream.Position > 0 && token.ID != TokenDirectiveName)
				{
					stream.ReadReverse();
					token = stream.Peek();	
				}

				variableType = document.GetTokenText(token).Trim();
					
				if (variableType.Length > 0 && variableName.Length > 0)
				{
					if (String.Compare(variableType, "Assembly", true) == 0 && String.Compare(variableName, "Load", true) == 0)
					{
						string variableName2 = String.Empty;
						
						while (String.Compare(variableName2, "LoadWithPartialName", true) != 0 && token.ID != TokenDirectiveEnd && !stream.IsPastEnd)
						{
							while (!stream.IsPastEnd && token.ID != TokenAttributeName && token.ID != TokenDirectiveEnd)
							{
								stream.Read();
								token = stream.Peek();
							}

							if (token.ID == TokenAttributeName)
							{
								variableName2 = document.GetTokenText(token).Trim();
								stream.Read();
								token = stream.Peek();
							}
						}

						while (!stream.IsPastEnd && token.ID != TokenAttributeValue && token.ID != TokenDirectiveEnd)
						{
							stream.Read();
							token = stream.Peek();
						}
						
						string variableName3 = document.GetTokenText(token).Trim();
						if (variableText.Length > 0 && variableName3.Length > 0)
						{
							int index = base.Context.Variables.IndexOfKey(variableText);
					
							if (index >= 0)
								base.Context.Variables[index] = new CodeSmith.Studio.Variable(variableText, variableName3);
							else
								base.Context.Add(new CodeSmith.Studio.Variable(variableText, variableName3));
						}
					}

					if (String.Compare(variableType, "Assembly", true) == 0 && String.Compare(variableName, "LoadWithPartialName", true) == 0)
					{
						string variableName2 = String.Empty;
						
						while (String.Compare(variableName2, "Load", true) != 0 && token.ID != TokenDirectiveEnd && !stream.IsPastEnd)
						{
							while (!stream.IsPastEnd && token.ID != TokenAttributeName && token.ID != TokenDirectiveEnd)
							{
								stream.Read();
								token = stream.Peek();	
							}	
							
							if (token.ID == TokenAttributeName)
							{
								variableName2 = document.GetTokenText(token).Trim();
								stream.Read();
								token = stream.Peek();
							}
						}
				
						while (!stream.IsPastEnd && token.ID != TokenAttributeValue && token.ID != TokenDirectiveEnd)
						{
							stream.Read();
							token = stream.Peek();
						}
						
						string variableName3 = document.GetTokenText(token).Trim();
						if (variableName3.Length > 0 && variableText.Length > 0)
						{
							int index = base.Context.Variables.IndexOfKey(variableName3);
					
							if (index >= 0)
								base.Context.Variables[index] = new CodeSmith.Studio.Variable(variableName3, variableText);
							else
								base.Context.Add(new CodeSmith.Studio.Variable(variableName3, variableText));
						}
					}
					else if (String.Compare(variableType, "Assembly", true) == 0 && String.Compare(variableName, "Load", true) == 0)
					{
						if (variableText.Length > 0)
						{
							System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadWithPartialName(variableText);
							if (assembly != null && !base.Context.Assemblies.Contains(assembly))
							{
								base.Context.Add(assembly);
							}
						}
					}
					else if (String.Compare(variableType, "Import", true) == 0 && String.Compare(variableName, "Namespace", true) == 0)
					{
						if (variableText.Length > 0 && !base.Context.Namespaces.Contains(variableText))
						{
							base.Context.Add(variableText);
						}
					}
					stream.Position = originalPosition;
				}
			}
			stream.Read();
		}

		if (includeSubParsers)
		{				
			NamespaceAwareParser languageSemanticParser1 = m_templateLangaugeSemanticParser as NamespaceAwareParser;
			if (languageSemanticParser1 != null)
				languageSemanticParser1.AssignSemanticParseData(document, startOffset, endOffset, includeSubParsers);
		}
	}
	
	public override void PostParse(Document document, DocumentModification modification)
	{
		if (Configuration.GetConfiguration().EnableIntelliPrompt)
			AssignAsync(document, modification.StartOffset - 1, modification.InsertionEndOffset, false);

	    if (m_templateLangaugeSemanticParser != null)
            m_templateLangaugeSemanticParser.PostParseProxy(document, modification);

		if (m_targetLangaugeSemanticParser != null)
			m_targetLangaugeSemanticParser.PostParseProxy(document, modification);
	}

	public override void SetOutliningNodeCollapsedText(ActiproSoftware.SyntaxEditor.OutliningNode node)
	{
		string key = node.ParseData.Key;
		if (key == DirectiveGroupKey || key == CodeBlockKey || key == "CodeStudio_UserDefinedOutliningNodeStyle")
			node.CollapsedText = "[...]";
		else if (key == ScriptKey)
			node.CollapsedText = "<" + node.ParseData.Name + ">...</" + node.ParseData.Name + ">";

		if (m_templateLangaugeSemanticParser != null)
            m_templateLangaugeSemanticParser.SetOutliningNodeCollapsedTextProxy(node);

		if (m_targetLangaugeSemanticParser != null)
			m_targetLangaugeSemanticParser.SetOutliningNodeCollapsedTextProxy(node);
	}
}
