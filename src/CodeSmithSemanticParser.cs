/*
 * Gives a VB template editor code folding, labels for folded blocks, and member data for
 * completion. GetTokenOutliningAction marks block keywords and region directives as outlining
 * start and end points, and SetOutliningNodeCollapsedText labels the nodes that result. After each
 * edit PostParse calls ParseVariables, which adds each declared name and its type to the shared
 * Context and clears member data on the tokens it scans. AssignSemanticParseData walks dotted
 * chains: it seeds the head through CreateSemanticData, which searches Context, and resolves each
 * later name through the data of the link before it. The Proxy members and SemanticContext make
 * these overrides and Context reachable through ISyntaxEditorProxy.
 */
using CodeSmith.Studio;

/// <summary>
/// Semantic parser for VB code: folds blocks and regions, labels folded nodes,
/// records declared variables and attaches member data to dotted expressions for completion.
/// </summary>
internal class CodeSmithSemanticParser : NamespaceAwareParser, ISyntaxEditorProxy
{
	/// <summary>
	/// Read only by CreateSemanticData, which casts it to CompositeSemanticParser to find the
	/// template type; while it is null or any other parser type, Me and MyBase resolve to nothing.
	/// </summary>
	private ActiproSoftware.SyntaxEditor.SemanticDefaultParser _parentSemanticDefaultParser = null;

	public CodeSmithSemanticParser()
	{
	}

	/// <summary>
	/// No automatic outlining is reported, so folds come only from the per-token actions that
	/// GetTokenOutliningAction returns.
	/// </summary>
	public override ActiproSoftware.SyntaxEditor.AutomaticOutliningSupportType AutomaticOutliningSupportType
	{
		get
		{
			return ActiproSoftware.SyntaxEditor.AutomaticOutliningSupportType.None;
		}
	}

	/// <summary>
	/// Each block keyword and its End keyword assign the same outlining key, one as Start and the
	/// other as End, so the editor can pair them into one node; region directive starts and ends
	/// pair the same way. Unlisted tokens, PreProcessorDirectiveEnd included, leave both ref
	/// arguments as passed in, and so do all tokens when outlining is off in the configuration.
	/// </summary>
	public override void GetTokenOutliningAction(ActiproSoftware.SyntaxEditor.TokenStream tokenStream, ref string outliningKey, ref ActiproSoftware.SyntaxEditor.OutliningNodeAction tokenAction)
	{
		if (!CodeSmith.Studio.Configuration.GetConfiguration().Outlining)
		{
			return;
		}
		switch (tokenStream.Peek().ID)
		{
		case VBTokens.SubReservedWord:
			outliningKey = StringDecoder.Decode("ᒼᓞᓋᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
			break;
		case VBTokens.EndSubReservedWord:
			outliningKey = StringDecoder.Decode("ᒼᓞᓋᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
			break;
		case VBTokens.FunctionReservedWord:
			outliningKey = StringDecoder.Decode("ᒯᓞᓗᓌᓝᓒᓘᓗᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
			break;
		case VBTokens.EndFunctionReservedWord:
			outliningKey = StringDecoder.Decode("ᒯᓞᓗᓌᓝᓒᓘᓗᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
			break;
		case VBTokens.PropertyReservedWord:
			outliningKey = StringDecoder.Decode("ᒹᓛᓘᓙᓎᓛᓝᓢᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
			break;
		case VBTokens.EndPropertyReservedWord:
			outliningKey = StringDecoder.Decode("ᒹᓛᓘᓙᓎᓛᓝᓢᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
			break;
		case VBTokens.ClassReservedWord:
			outliningKey = StringDecoder.Decode("ᒬᓕᓊᓜᓜᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
			break;
		case VBTokens.EndClassReservedWord:
			outliningKey = StringDecoder.Decode("ᒬᓕᓊᓜᓜᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
			break;
		case VBTokens.InterfaceReservedWord:
			outliningKey = StringDecoder.Decode("ᒲᓗᓝᓎᓛᓏᓊᓌᓎᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
			break;
		case VBTokens.EndInterfaceReservedWord:
			outliningKey = StringDecoder.Decode("ᒲᓗᓝᓎᓛᓏᓊᓌᓎᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
			break;
		case VBTokens.EnumReservedWord:
			outliningKey = StringDecoder.Decode("ᒮᓗᓞᓖᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
			break;
		case VBTokens.EndEnumReservedWord:
			outliningKey = StringDecoder.Decode("ᒮᓗᓞᓖᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
			break;
		case VBTokens.StructureReservedWord:
			outliningKey = StringDecoder.Decode("ᒼᓝᓛᓞᓌᓝᓞᓛᓎᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
			break;
		case VBTokens.EndStructureReservedWord:
			outliningKey = StringDecoder.Decode("ᒼᓝᓛᓞᓌᓝᓞᓛᓎᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
			break;
		case VBTokens.ModuleReservedWord:
			outliningKey = StringDecoder.Decode("ᒶᓘᓍᓞᓕᓎᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
			break;
		case VBTokens.EndModuleReservedWord:
			outliningKey = StringDecoder.Decode("ᒶᓘᓍᓞᓕᓎᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
			break;
		case VBTokens.NamespaceReservedWord:
			outliningKey = StringDecoder.Decode("ᒷᓊᓖᓎᓜᓙᓊᓌᓎᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
			break;
		case VBTokens.EndNamespaceReservedWord:
			outliningKey = StringDecoder.Decode("ᒷᓊᓖᓎᓜᓙᓊᓌᓎᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
			break;
		case VBTokens.RegionPreProcessorDirectiveStart:
			outliningKey = StringDecoder.Decode("ᒻᓎᓐᓒᓘᓗᒹᓛᓎᒹᓛᓘᓌᓎᓜᓜᓘᓛᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
			break;
		case VBTokens.EndRegionPreProcessorDirectiveStart:
			outliningKey = StringDecoder.Decode("ᒻᓎᓐᓒᓘᓗᒹᓛᓎᒹᓛᓘᓌᓎᓜᓜᓘᓛᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
			break;
		case VBTokens.PreProcessorDirectiveEnd:
			break;
		}
	}

	/// <summary>
	/// Fills SemanticParseData so completion can list members. An identifier is treated as the last
	/// link of a possible dotted chain. The stream walks back to the head of the chain, then
	/// forward link by link; each link's data must implement ISemanticMemberResolver to resolve the
	/// next name. NativeType, Boolean, Me and MyBase tokens get their data straight from
	/// CreateSemanticData.
	/// </summary>
	public override void AssignSemanticParseData(ActiproSoftware.SyntaxEditor.Document document, int startOffset, int endOffset, bool includeSubParsers)
	{
		if (!CodeSmith.Studio.Configuration.GetConfiguration().EnableIntelliPrompt)
		{
			return;
		}
		ActiproSoftware.SyntaxEditor.TokenStream tokenStream = document.GetTokenStream(document.Tokens.IndexOf(startOffset));
		ActiproSoftware.SyntaxEditor.Token token = tokenStream.Peek();
		int parenthesisDepth = 0;
		// Scans forward from startOffset; past endOffset it keeps going until a line end or a
		// closing parenthesis is reached with the parenthesis nesting count back at zero, so a
		// statement cut by the range is finished.
		while (!tokenStream.IsPastEnd && (token.StartOffset < endOffset || token.ID != VBTokens.LineTerminator && token.ID != VBTokens.CloseParenthesis || parenthesisDepth != 0))
		{
			if (token.ID == VBTokens.OpenParenthesis)
			{
				parenthesisDepth++;
			}
			if (token.ID == VBTokens.CloseParenthesis)
			{
				parenthesisDepth--;
			}
			// Tokens that already carry data are left alone, so an identifier that an earlier
			// chain resolved is not resolved again.
			if (token.SemanticParseData == null)
			{
				if (token.ID == VBTokens.Identifier)
				{
					int position = tokenStream.Position;
					bool separatorSeen = false;
					// Walks backwards across a dotted chain (identifiers, separators and bracketed
					// groups) until a token is found that already has semantic data, or the chain
					// or the document begins.
					while (tokenStream.Position >= 0 && token.SemanticParseData == null)
					{
						bool isChainToken = token.ID == VBTokens.Identifier || token.ID == VBTokens.Whitespace || token.ID == VBTokens.NativeType || token.ID == VBTokens.Boolean || (token.ID == VBTokens.CloseParenthesis && separatorSeen) || (token.ID == VBTokens.Punctuation && document.GetTokenText(token) == StringDecoder.Decode("ᒗ")) || (token.ID == VBTokens.ReservedWord && document.GetTokenText(token) == StringDecoder.Decode("ᓝᓑᓒᓜ"));
						if (!isChainToken)
						{
							break;
						}
						// Two name-like tokens may only be adjacent when a separator lies between
						// them; separatorSeen records that one was seen, and a second name without
						// one ends the chain.
						if (tokenStream.Position < position && (token.ID == VBTokens.Identifier || token.ID == VBTokens.NativeType || token.ID == VBTokens.Boolean))
						{
							if (!separatorSeen)
							{
								break;
							}
							separatorSeen = false;
						}
						if (token.ID == VBTokens.Punctuation && document.GetTokenText(token) == StringDecoder.Decode("ᒗ"))
						{
							separatorSeen = true;
						}
						if (token.ID == VBTokens.CloseParenthesis)
						{
							// A bracketed group such as an argument list is crossed as a whole
							// with FindMatchingId, so its contents are not tested as chain tokens.
							SyntaxHelper.FindMatchingId(tokenStream, VBTokens.OpenParenthesis, VBTokens.CloseParenthesis, false);
						}
						// Stops on the first token of the document instead of reading before it.
						if (tokenStream.Position == 0)
						{
							break;
						}
						tokenStream.ReadReverse();
						token = tokenStream.Peek();
					}
					// The backward walk ends on the token that broke the chain or on one that
					// already has data; reading forward to the next name-like token, never past
					// position, places the stream on the chain head.
					while (!tokenStream.IsPastEnd && tokenStream.Position <= position && token.ID != VBTokens.Identifier && token.ID != VBTokens.NativeType && token.ID != VBTokens.Boolean)
					{
						tokenStream.Read();
						token = tokenStream.Peek();
					}
					// A head before position means there is a chain to resolve, otherwise the
					// identifier stands alone. Example: resolving c in a.b.c gives a its data from
					// CreateSemanticData, b through a's resolver, and c through b's.
					if (tokenStream.Position < position)
					{
						while (tokenStream.Position <= position)
						{
							ActiproSoftware.SyntaxEditor.Token previousToken = token;
							tokenStream.Read();
							token = tokenStream.Peek();
							// Moves to the next identifier over separators and whitespace; an open
							// parenthesis is jumped to its match so argument names are not taken
							// as links.
							while (!tokenStream.IsPastEnd && tokenStream.Position <= position && token.ID != VBTokens.Identifier)
							{
								if (token.ID == VBTokens.OpenParenthesis)
								{
									SyntaxHelper.FindMatchingId(tokenStream, VBTokens.OpenParenthesis, VBTokens.CloseParenthesis, true);
								}
								tokenStream.Read();
								token = tokenStream.Peek();
							}
							ActiproSoftware.SyntaxEditor.Token symbolToken = tokenStream.Peek();
							// Only the chain head can arrive here without data, because each later
							// link gets its data from the resolver in the step before.
							if (previousToken.SemanticParseData == null)
							{
								previousToken.SemanticParseData = CreateSemanticData(previousToken, document);
							}
							ISemanticMemberResolver resolver = previousToken.SemanticParseData as ISemanticMemberResolver;
							// A link that cannot resolve members ends this chain only.
							if (resolver == null)
							{
								break;
							}
							// symbolToken and token are the same token here. A null result stops
							// the chain, so later links stay without data.
							token.SemanticParseData = resolver.ResolveMember(document, symbolToken, true);
							if (token.SemanticParseData == null)
							{
								break;
							}
							tokenStream.Read();
						}
					}
					else
					{
						token.SemanticParseData = CreateSemanticData(token, document);
					}
					// Putting the stream back on the identifier makes the outer Read continue with
					// the token after it.
					tokenStream.Position = position;
					token = tokenStream.Peek();
				}
				else if (token.ID == VBTokens.NativeType || token.ID == VBTokens.Boolean || token.ID == VBTokens.Me || token.ID == VBTokens.MyBase)
				{
					token.SemanticParseData = CreateSemanticData(token, document);
				}
			}
			tokenStream.Read();
			token = tokenStream.Peek();
		}
	}

	/// <summary>
	/// Resolves one token on its own, with no chain context. An identifier is looked up through
	/// SyntaxHelper.ResolveSymbol against Context, which holds the variables ParseVariables found.
	/// A type keyword maps to a fixed CLR type, and Boolean, Me and MyBase each have their own
	/// rule. The result is null when nothing matches, for example an identifier Context does not
	/// know.
	/// </summary>
	public ActiproSoftware.SyntaxEditor.ISemanticParseData CreateSemanticData(ActiproSoftware.SyntaxEditor.Token token, ActiproSoftware.SyntaxEditor.Document document)
	{
		// The table is built on the first call and shared through LookupTables. Its twelve keys
		// map to the indexes of the switch below, so a new type needs both a key and a case.
		if (LookupTables.VBTypeKeywordSwitch == null)
		{
			System.Collections.Hashtable hashtable = new System.Collections.Hashtable(24, 0.5f);
			hashtable.Add(StringDecoder.Decode("ᓋᓘᓘᓕᓎᓊᓗ"), 0);
			hashtable.Add(StringDecoder.Decode("ᓋᓢᓝᓎ"), 1);
			hashtable.Add(StringDecoder.Decode("ᓌᓑᓊᓛ"), 2);
			hashtable.Add(StringDecoder.Decode("ᓍᓊᓝᓎ"), 3);
			hashtable.Add(StringDecoder.Decode("ᓍᓎᓌᓒᓖᓊᓕ"), 4);
			hashtable.Add(StringDecoder.Decode("ᓍᓘᓞᓋᓕᓎ"), 5);
			hashtable.Add(StringDecoder.Decode("ᓒᓗᓝᓎᓐᓎᓛ"), 6);
			hashtable.Add(StringDecoder.Decode("ᓕᓘᓗᓐ"), 7);
			hashtable.Add(StringDecoder.Decode("ᓘᓋᓓᓎᓌᓝ"), 8);
			hashtable.Add(StringDecoder.Decode("ᓜᓑᓘᓛᓝ"), 9);
			hashtable.Add(StringDecoder.Decode("ᓜᓒᓗᓐᓕᓎ"), 10);
			hashtable.Add(StringDecoder.Decode("ᓜᓝᓛᓒᓗᓐ"), 11);
			LookupTables.VBTypeKeywordSwitch = hashtable;
		}
		if (token.ID == VBTokens.Identifier && Context != null)
		{
			ActiproSoftware.SyntaxEditor.ISemanticParseData data = SyntaxHelper.ResolveSymbol(Context, token, document, true);
			if (data != null)
			{
				return data;
			}
		}
		if (token.ID == VBTokens.NativeType)
		{
			// Lowercasing makes the lookup ignore case, as VB keywords do; text missing from the
			// table leaves keywordIndex null and falls through to the checks below.
			string key = document.GetTokenText(token).ToLower();
			if (key != null)
			{
				object keywordIndex = LookupTables.VBTypeKeywordSwitch[key];
				if (keywordIndex != null)
				{
					switch ((int)keywordIndex)
					{
					case 0:
						return new ReflectionParseData(typeof(bool), false);
					case 1:
						return new ReflectionParseData(typeof(byte), false);
					case 2:
						return new ReflectionParseData(typeof(char), false);
					case 3:
						return new ReflectionParseData(typeof(System.DateTime), false);
					case 4:
						return new ReflectionParseData(typeof(decimal), false);
					case 5:
						return new ReflectionParseData(typeof(double), false);
					case 6:
						return new ReflectionParseData(typeof(int), false);
					case 7:
						return new ReflectionParseData(typeof(long), false);
					case 8:
						return new ReflectionParseData(typeof(object), false);
					case 9:
						return new ReflectionParseData(typeof(short), false);
					case 10:
						return new ReflectionParseData(typeof(float), false);
					case 11:
						return new ReflectionParseData(typeof(string), false);
					}
				}
			}
		}
		if (token.ID == VBTokens.Boolean)
		{
			// Every Boolean token maps to the same type; the second argument differs from the
			// keyword types above.
			return new ReflectionParseData(typeof(bool), true);
		}
		if (token.ID == VBTokens.Me)
		{
			// Me needs a CompositeSemanticParser parent. With a known template type the result is
			// that type with private access, without one it is CodeTemplate with protected access,
			// and with any other parent the method ends up returning null.
			CompositeSemanticParser parser = ParentSemanticParser as CompositeSemanticParser;
			if (parser != null && parser.Context.TemplateType != null)
			{
				return new ReflectionParseData(parser.Context.TemplateType, true, MemberAccess.Private);
			}
			if (parser != null)
			{
				return new ReflectionParseData(typeof(CodeSmith.Engine.CodeTemplate), true, MemberAccess.Protected);
			}
		}
		if (token.ID == VBTokens.MyBase)
		{
			CompositeSemanticParser parser = ParentSemanticParser as CompositeSemanticParser;
			if (parser != null && parser.Context.TemplateType != null)
			{
				// MyBase resolves to the base type of the template type, with protected
				// access, where Me gives the template type itself with private access.
				return new ReflectionParseData(parser.Context.TemplateType.BaseType, true, MemberAccess.Protected);
			}
			if (parser != null)
			{
				return new ReflectionParseData(typeof(CodeSmith.Engine.CodeTemplate), true, MemberAccess.Protected);
			}
		}
		return null;
	}

	/// <summary>
	/// Adds local declarations to Context, scanning from startOffset to endOffset and finishing a
	/// statement that the range cuts, and clears SemanticParseData on every token it passes. An
	/// identifier is read two ways: as the start of a name list, reading forward past the type
	/// keyword to the type; or as the type itself, reading back to the names. Each name is added as
	/// a Variable with its type name and token index.
	/// </summary>
	public override void ParseVariables(ActiproSoftware.SyntaxEditor.Document document, int startOffset, int endOffset)
	{
		if (!CodeSmith.Studio.Configuration.GetConfiguration().EnableIntelliPrompt)
		{
			return;
		}
		ActiproSoftware.SyntaxEditor.TokenStream tokenStream = document.GetTokenStream(document.Tokens.IndexOf(startOffset));
		ActiproSoftware.SyntaxEditor.Token token = tokenStream.Peek();
		int parenthesisDepth = 0;
		while (!tokenStream.IsPastEnd && (token.EndOffset <= endOffset || token.ID != VBTokens.LineTerminator && token.ID != VBTokens.CloseParenthesis || parenthesisDepth != 0))
		{
			if (token.ID == VBTokens.OpenParenthesis)
			{
				parenthesisDepth++;
			}
			if (token.ID == VBTokens.CloseParenthesis)
			{
				parenthesisDepth--;
			}
			token.SemanticParseData = null;
			if (token.ID == VBTokens.Identifier || token.ID == VBTokens.NativeType)
			{
				string variableName = string.Empty;
				int tokenIndex = -1;
				string typeText = string.Empty;
				int position = tokenStream.Position;
				string tokenText = document.GetTokenText(token);
				// Starting true lets the first name through; after that, each further name needs a
				// list separator before it.
				bool separatorSeen = true;
				bool typeKeywordFound = false;
				if (token.ID == VBTokens.Identifier)
				{
					// Reads forward over a comma-separated name list up to the keyword that
					// introduces the type; typeKeywordFound records that this keyword was found.
					while (!tokenStream.IsPastEnd && token.ID != VBTokens.LineTerminator && (token.IsWhitespace || token.ID == VBTokens.Identifier || token.ID == VBTokens.NativeType || (token.ID == VBTokens.ReservedWord && document.GetTokenText(token).ToLower() == StringDecoder.Decode("ᓊᓜ")) || (token.ID == VBTokens.Punctuation && document.GetTokenText(token) == StringDecoder.Decode("ᒕ"))))
					{
						if (token.ID == VBTokens.Identifier || token.ID == VBTokens.NativeType)
						{
							if (!separatorSeen)
							{
								break;
							}
							separatorSeen = false;
						}
						if (token.ID == VBTokens.Punctuation && document.GetTokenText(token) == StringDecoder.Decode("ᒕ"))
						{
							separatorSeen = true;
						}
						if (token.ID == VBTokens.ReservedWord && document.GetTokenText(token).ToLower() == StringDecoder.Decode("ᓊᓜ"))
						{
							typeKeywordFound = true;
						}
						tokenStream.Read();
						token = tokenStream.Peek();
					}
				}
				// The forward reading worked: the stream moved, the type keyword was met, and it
				// stopped on a name-like token, which becomes the type. Only the name at position
				// is recorded here. Example: in a declaration of x, y followed by the keyword and
				// T, visiting x records x with T, and visiting y later records y with T.
				if (tokenStream.Position != position && typeKeywordFound && (token.ID == VBTokens.Identifier || token.ID == VBTokens.NativeType))
				{
					tokenIndex = position;
					variableName = tokenText;
					int typeStartOffset = token.StartOffset;
					int typeEndOffset = token.EndOffset;
					// The type may be dotted, so reading stops at the first token that is not a
					// name, whitespace or separator. It then steps back one token, so
					// typeEndOffset is the end of the last type token, before some characters are
					// removed from the text.
					while (!tokenStream.IsPastEnd && token.ID != VBTokens.LineTerminator && (token.IsWhitespace || token.ID == VBTokens.Identifier || token.ID == VBTokens.NativeType || (token.ID == VBTokens.Punctuation && document.GetTokenText(token) == StringDecoder.Decode("ᒗ"))))
					{
						tokenStream.Read();
						token = tokenStream.Peek();
					}
					tokenStream.ReadReverse();
					token = tokenStream.Peek();
					typeEndOffset = token.EndOffset;
					typeText = document.GetSubstring(typeStartOffset, typeEndOffset - typeStartOffset + 1).Replace(StringDecoder.Decode("ᒉ"), StringDecoder.Decode("")).Replace(StringDecoder.Decode("ᑳ"), StringDecoder.Decode("")).Replace(StringDecoder.Decode("ᑲ"), StringDecoder.Decode(""));
					if (variableName.Length > 0 && typeText.Length > 0 && tokenIndex >= 0)
					{
						// GetTypeName swaps a keyword type for its mapped name; any other type
						// text is stored as written.
						Context.Add(new CodeSmith.Studio.Variable(variableName, GetTypeName(typeText), tokenIndex));
					}
				}
				else
				{
					// A NativeType token never reads forward, so keyword types are handled only
					// here. Treating the token as the type, the walk goes back over whitespace and
					// the keyword and stops at the first other identifier, the last declared name.
					tokenStream.Position = position;
					token = tokenStream.Peek();
					while (tokenStream.Position > 0 && token.ID != VBTokens.LineTerminator && (token.IsWhitespace || token.ID == VBTokens.Identifier || token.ID == VBTokens.NativeType || (token.ID == VBTokens.ReservedWord && document.GetTokenText(token).ToLower() == StringDecoder.Decode("ᓊᓜ"))))
					{
						if (token.ID == VBTokens.Identifier && tokenStream.Position != position)
						{
							break;
						}
						if (token.ID == VBTokens.ReservedWord && document.GetTokenText(token).ToLower() == StringDecoder.Decode("ᓊᓜ"))
						{
							typeKeywordFound = true;
						}
						tokenStream.ReadReverse();
						token = tokenStream.Peek();
					}
					if (tokenStream.Position != position && typeKeywordFound && token.ID == VBTokens.Identifier)
					{
						int lastNamePosition = tokenStream.Position;
						tokenStream.Position = position;
						token = tokenStream.Peek();
						int typeStartOffset = token.StartOffset;
						int typeEndOffset = token.EndOffset;
						while (!tokenStream.IsPastEnd && token.ID != VBTokens.LineTerminator && (token.IsWhitespace || token.ID == VBTokens.Identifier || token.ID == VBTokens.NativeType || (token.ID == VBTokens.Punctuation && document.GetTokenText(token) == StringDecoder.Decode("ᒗ"))))
						{
							tokenStream.Read();
							token = tokenStream.Peek();
						}
						tokenStream.ReadReverse();
						token = tokenStream.Peek();
						typeEndOffset = token.EndOffset;
						typeText = document.GetSubstring(typeStartOffset, typeEndOffset - typeStartOffset + 1).Replace(StringDecoder.Decode("ᒉ"), StringDecoder.Decode("")).Replace(StringDecoder.Decode("ᑳ"), StringDecoder.Decode("")).Replace(StringDecoder.Decode("ᑲ"), StringDecoder.Decode(""));
						tokenStream.Position = lastNamePosition;
						token = tokenStream.Peek();
						separatorSeen = true;
						// Walks the name list backwards, adding each name with the same type; it
						// stops at a name with no separator before it. Example: visiting T after
						// x, y adds y, then x.
						while (separatorSeen && token.ID == VBTokens.Identifier)
						{
							tokenIndex = tokenStream.Position;
							variableName = document.GetTokenText(token);
							if (variableName.Length > 0 && typeText.Length > 0 && tokenIndex >= 0)
							{
								Context.Add(new CodeSmith.Studio.Variable(variableName, GetTypeName(typeText), tokenIndex));
							}
							tokenStream.ReadReverse();
							token = tokenStream.Peek();
							separatorSeen = false;
							while (tokenStream.Position > 0 && token.ID != VBTokens.LineTerminator && (token.IsWhitespace || (token.ID == VBTokens.Punctuation && document.GetTokenText(token) == StringDecoder.Decode("ᒕ"))))
							{
								if (token.ID == VBTokens.Punctuation && document.GetTokenText(token) == StringDecoder.Decode("ᒕ"))
								{
									separatorSeen = true;
								}
								tokenStream.ReadReverse();
								token = tokenStream.Peek();
							}
						}
					}
				}
				// Returning to position lets the outer loop visit every token of the declaration
				// in turn.
				tokenStream.Position = position;
			}
			tokenStream.Read();
			token = tokenStream.Peek();
		}
	}

	public override void PostParse(ActiproSoftware.SyntaxEditor.Document document, ActiproSoftware.SyntaxEditor.DocumentModification modification)
	{
		// On an idle pass regions are auto-collapsed and all variables are re-parsed
		// asynchronously, not just the edited range.
		if (modification.HasFlag(ActiproSoftware.SyntaxEditor.DocumentModificationFlags.Idle) && CodeSmith.Studio.Configuration.GetConfiguration().AutoCollapseRegions)
		{
			document.Outlining.RootNode.CollapseDescendants(StringDecoder.Decode("ᒻᓎᓐᓒᓘᓗᒹᓛᓎᒹᓛᓘᓌᓎᓜᓜᓘᓛᒭᓒᓛᓎᓌᓝᓒᓟᓎ"));
		}
		// Region collapsing above runs even when IntelliPrompt is off; variable parsing below does
		// not.
		if (!CodeSmith.Studio.Configuration.GetConfiguration().EnableIntelliPrompt)
		{
			return;
		}
		if (!modification.HasFlag(ActiproSoftware.SyntaxEditor.DocumentModificationFlags.Idle))
		{
			// Outside idle passes only the edited span is scanned again, starting one character
			// before the change so the token at its start is included.
			ParseVariables(document, modification.StartOffset - 1, modification.InsertionEndOffset);
			return;
		}
		ParseAllVariablesAsync(document);
	}

	/// <summary>
	/// Maps declared type text to the name stored with a Variable. A lowercased keyword type found
	/// in a second shared table, built once with the same keys and indexes as CreateSemanticData's,
	/// is replaced by its fixed name. Anything else, dotted names included, is returned as written.
	/// </summary>
	private string GetTypeName(string sTypeName)
	{
		if (LookupTables.VBTypeNameSwitch == null)
		{
			System.Collections.Hashtable hashtable = new System.Collections.Hashtable(24, 0.5f);
			hashtable.Add(StringDecoder.Decode("ᓋᓘᓘᓕᓎᓊᓗ"), 0);
			hashtable.Add(StringDecoder.Decode("ᓋᓢᓝᓎ"), 1);
			hashtable.Add(StringDecoder.Decode("ᓌᓑᓊᓛ"), 2);
			hashtable.Add(StringDecoder.Decode("ᓍᓊᓝᓎ"), 3);
			hashtable.Add(StringDecoder.Decode("ᓍᓎᓌᓒᓖᓊᓕ"), 4);
			hashtable.Add(StringDecoder.Decode("ᓍᓘᓞᓋᓕᓎ"), 5);
			hashtable.Add(StringDecoder.Decode("ᓒᓗᓝᓎᓐᓎᓛ"), 6);
			hashtable.Add(StringDecoder.Decode("ᓕᓘᓗᓐ"), 7);
			hashtable.Add(StringDecoder.Decode("ᓘᓋᓓᓎᓌᓝ"), 8);
			hashtable.Add(StringDecoder.Decode("ᓜᓑᓘᓛᓝ"), 9);
			hashtable.Add(StringDecoder.Decode("ᓜᓒᓗᓐᓕᓎ"), 10);
			hashtable.Add(StringDecoder.Decode("ᓜᓝᓛᓒᓗᓐ"), 11);
			LookupTables.VBTypeNameSwitch = hashtable;
		}
		string key = sTypeName.ToLower();
		if (key != null)
		{
			object typeIndex = LookupTables.VBTypeNameSwitch[key];
			if (typeIndex != null)
			{
				switch ((int)typeIndex)
				{
				case 0:
					return StringDecoder.Decode("ᒼᓢᓜᓝᓎᓖᒗᒫᓘᓘᓕᓎᓊᓗ");
				case 1:
					return StringDecoder.Decode("ᒼᓢᓜᓝᓎᓖᒗᒫᓢᓝᓎ");
				case 2:
					return StringDecoder.Decode("ᒼᓢᓜᓝᓎᓖᒗᒬᓑᓊᓛ");
				case 3:
					return StringDecoder.Decode("ᒼᓢᓜᓝᓎᓖᒗᒭᓊᓝᓎᒽᓒᓖᓎ");
				case 4:
					return StringDecoder.Decode("ᒼᓢᓜᓝᓎᓖᒗᒭᓎᓌᓒᓖᓊᓕ");
				case 5:
					return StringDecoder.Decode("ᒼᓢᓜᓝᓎᓖᒗᒭᓘᓞᓋᓕᓎ");
				case 6:
					return StringDecoder.Decode("ᒼᓢᓜᓝᓎᓖᒗᒲᓗᓝᒜᒛ");
				case 7:
					return StringDecoder.Decode("ᒼᓢᓜᓝᓎᓖᒗᒲᓗᓝᒟᒝ");
				case 8:
					return StringDecoder.Decode("ᒼᓢᓜᓝᓎᓖᒗᒸᓋᓓᓎᓌᓝ");
				case 9:
					return StringDecoder.Decode("ᒼᓢᓜᓝᓎᓖᒗᒲᓗᓝᒚᒟ");
				case 10:
					return StringDecoder.Decode("ᒼᓢᓜᓝᓎᓖᒗᒼᓒᓗᓐᓕᓎ");
				case 11:
					return StringDecoder.Decode("ᒼᓢᓜᓝᓎᓖᒗᒼᓝᓛᓒᓗᓐ");
				}
			}
		}
		return sTypeName;
	}

	/// <summary>
	/// Sets the label of a folded node from the token at its start offset. Block keywords format
	/// the name that follows them, and region starts use the directive's text; any other start
	/// token leaves CollapsedText as it was.
	/// </summary>
	public override void SetOutliningNodeCollapsedText(ActiproSoftware.SyntaxEditor.OutliningNode node)
	{
		ActiproSoftware.SyntaxEditor.TokenCollection tokens = node.Document.Tokens;
		int tokenIndex = tokens.IndexOf(node.StartOffset);
		ActiproSoftware.SyntaxEditor.Token token = tokens[tokenIndex];
		int startTokenId = token.ID;
		string blockName = default(string);
		switch (startTokenId)
		{
		case VBTokens.SubReservedWord:
		case VBTokens.FunctionReservedWord:
		case VBTokens.PropertyReservedWord:
		case VBTokens.ClassReservedWord:
		case VBTokens.InterfaceReservedWord:
		case VBTokens.EnumReservedWord:
		case VBTokens.StructureReservedWord:
		case VBTokens.ModuleReservedWord:
		case VBTokens.NamespaceReservedWord:
		{
			blockName = string.Empty;
			// For block keywords the label is the first token after the keyword that is not
			// whitespace, a line end or an open parenthesis, often the block's name; it stays
			// empty if none is found.
			while (++tokenIndex < tokens.Count)
			{
				token = tokens[tokenIndex];
				if (token.IsWhitespace)
				{
					continue;
				}
				switch (token.ID)
				{
				case VBTokens.LineTerminator:
					continue;
				case VBTokens.OpenParenthesis:
					continue;
				}
				blockName = node.Document.GetTokenText(tokens[tokenIndex]);
				break;
			}
			// Each of the nine block kinds formats the trimmed name with its own pattern.
			switch (startTokenId)
			{
			default:
				return;
			case VBTokens.FunctionReservedWord:
				node.CollapsedText = string.Format(StringDecoder.Decode("ᒯᓞᓗᓌᓝᓒᓘᓗᒉᓤᒙᓦᒑᒒ"), blockName.Trim());
				return;
			case VBTokens.PropertyReservedWord:
				node.CollapsedText = string.Format(StringDecoder.Decode("ᒹᓛᓘᓙᓎᓛᓝᓢᒉᓤᒙᓦᒑᒒ"), blockName.Trim());
				return;
			case VBTokens.SubReservedWord:
				node.CollapsedText = string.Format(StringDecoder.Decode("ᒼᓞᓋᒉᓤᒙᓦᒑᒒ"), blockName.Trim());
				return;
			case VBTokens.ClassReservedWord:
				node.CollapsedText = string.Format(StringDecoder.Decode("ᒬᓕᓊᓜᓜᒉᓤᒙᓦ"), blockName.Trim());
				return;
			case VBTokens.InterfaceReservedWord:
				node.CollapsedText = string.Format(StringDecoder.Decode("ᒲᓗᓝᓎᓛᓏᓊᓌᓎᒉᓤᒙᓦ"), blockName.Trim());
				return;
			case VBTokens.EnumReservedWord:
				node.CollapsedText = string.Format(StringDecoder.Decode("ᒮᓗᓞᓖᒉᓤᒙᓦ"), blockName.Trim());
				return;
			case VBTokens.StructureReservedWord:
				node.CollapsedText = string.Format(StringDecoder.Decode("ᒼᓝᓛᓞᓌᓝᓞᓛᓎᒉᓤᒙᓦ"), blockName.Trim());
				return;
			case VBTokens.ModuleReservedWord:
				node.CollapsedText = string.Format(StringDecoder.Decode("ᒶᓘᓍᓞᓕᓎᒉᓤᒙᓦ"), blockName.Trim());
				return;
			case VBTokens.NamespaceReservedWord:
				node.CollapsedText = string.Format(StringDecoder.Decode("ᒷᓊᓖᓎᓜᓙᓊᓌᓎᒉᓤᒙᓦ"), blockName.Trim());
				return;
			}
		}
		case VBTokens.RegionPreProcessorDirectiveStart:
		{
			string regionName = string.Empty;
			// For regions the label is all text up to the directive's end token; quotes on either
			// end are removed, and an empty result gets a placeholder label.
			while (++tokenIndex < tokens.Count)
			{
				token = tokens[tokenIndex];
				if (token.ID == VBTokens.PreProcessorDirectiveEnd)
				{
					break;
				}
				regionName += node.Document.GetTokenText(tokens[tokenIndex]);
			}
			regionName = regionName.Trim();
			if (regionName.StartsWith(StringDecoder.Decode("ᒋ")))
			{
				regionName = regionName.Substring(1);
			}
			if (regionName.EndsWith(StringDecoder.Decode("ᒋ")))
			{
				regionName = regionName.Substring(0, regionName.Length - 1);
			}
			if (regionName.Length == 0)
			{
				regionName = StringDecoder.Decode("ᒗᒗᒗ");
			}
			node.CollapsedText = regionName.Trim();
			break;
		}
		}
	}

	/// <summary>
	/// Each Proxy method calls the parser member of the same name, so code holding only an
	/// ISyntaxEditorProxy can invoke it.
	/// </summary>
	public void TriggerActivatedProxy(ActiproSoftware.SyntaxEditor.SyntaxEditor syntaxEditor, ActiproSoftware.SyntaxEditor.Trigger trigger)
	{
		TriggerActivated(syntaxEditor, trigger);
	}

	public void PreParseProxy(ActiproSoftware.SyntaxEditor.Document document, ActiproSoftware.SyntaxEditor.DocumentModification modification)
	{
		PreParse(document, modification);
	}

	public void GetTokenOutliningActionProxy(ActiproSoftware.SyntaxEditor.TokenStream tokenStream, ref string outliningKey, ref ActiproSoftware.SyntaxEditor.OutliningNodeAction tokenAction)
	{
		GetTokenOutliningAction(tokenStream, ref outliningKey, ref tokenAction);
	}

	public void PostParseProxy(ActiproSoftware.SyntaxEditor.Document document, ActiproSoftware.SyntaxEditor.DocumentModification modification)
	{
		PostParse(document, modification);
	}

	public void SetOutliningNodeCollapsedTextProxy(ActiproSoftware.SyntaxEditor.OutliningNode node)
	{
		SetOutliningNodeCollapsedText(node);
	}

	public ActiproSoftware.SyntaxEditor.SemanticDefaultParser ParentSemanticParser
	{
		get
		{
			return _parentSemanticDefaultParser;
		}
		set
		{
			_parentSemanticDefaultParser = value;
		}
	}

	/// <summary>
	/// Explicit implementation that reads and replaces the inherited Context, the store
	/// ParseVariables fills and CreateSemanticData searches.
	/// </summary>
	ParseContext ISyntaxEditorProxy.SemanticContext
	{
		get
		{
			return Context;
		}
		set
		{
			Context = value;
		}
	}
}
