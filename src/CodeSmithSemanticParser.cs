/// <summary>
/// Semantic parser for the template language: folds blocks and regions, labels folded nodes,
/// records declared variables and attaches member data to dotted expressions for completion.
/// </summary>
internal class CodeSmithSemanticParser : NamespaceAwareParser, ISyntaxEditorProxy
{
	private ActiproSoftware.SyntaxEditor.SemanticDefaultParser _parentSemanticDefaultParser = null;

	public CodeSmithSemanticParser()
	{
	}

	public override ActiproSoftware.SyntaxEditor.AutomaticOutliningSupportType AutomaticOutliningSupportType
	{
		get
		{
			return ActiproSoftware.SyntaxEditor.AutomaticOutliningSupportType.None;
		}
	}

	public override void GetTokenOutliningAction(ActiproSoftware.SyntaxEditor.TokenStream tokenStream, ref string outliningKey, ref ActiproSoftware.SyntaxEditor.OutliningNodeAction tokenAction)
	{
		if (!CodeSmith.Studio.Configuration.GetConfiguration().Outlining)
		{
			return;
		}
		switch (tokenStream.Peek().ID)
		{
		case 7:
			outliningKey = StringDecoder.Decode("ᒼᓞᓋᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
			break;
		case 16:
			outliningKey = StringDecoder.Decode("ᒼᓞᓋᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
			break;
		case 8:
			outliningKey = StringDecoder.Decode("ᒯᓞᓗᓌᓝᓒᓘᓗᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
			break;
		case 17:
			outliningKey = StringDecoder.Decode("ᒯᓞᓗᓌᓝᓒᓘᓗᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
			break;
		case 9:
			outliningKey = StringDecoder.Decode("ᒹᓛᓘᓙᓎᓛᓝᓢᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
			break;
		case 18:
			outliningKey = StringDecoder.Decode("ᒹᓛᓘᓙᓎᓛᓝᓢᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
			break;
		case 10:
			outliningKey = StringDecoder.Decode("ᒬᓕᓊᓜᓜᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
			break;
		case 19:
			outliningKey = StringDecoder.Decode("ᒬᓕᓊᓜᓜᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
			break;
		case 11:
			outliningKey = StringDecoder.Decode("ᒲᓗᓝᓎᓛᓏᓊᓌᓎᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
			break;
		case 20:
			outliningKey = StringDecoder.Decode("ᒲᓗᓝᓎᓛᓏᓊᓌᓎᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
			break;
		case 12:
			outliningKey = StringDecoder.Decode("ᒮᓗᓞᓖᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
			break;
		case 21:
			outliningKey = StringDecoder.Decode("ᒮᓗᓞᓖᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
			break;
		case 13:
			outliningKey = StringDecoder.Decode("ᒼᓝᓛᓞᓌᓝᓞᓛᓎᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
			break;
		case 22:
			outliningKey = StringDecoder.Decode("ᒼᓝᓛᓞᓌᓝᓞᓛᓎᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
			break;
		case 14:
			outliningKey = StringDecoder.Decode("ᒶᓘᓍᓞᓕᓎᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
			break;
		case 23:
			outliningKey = StringDecoder.Decode("ᒶᓘᓍᓞᓕᓎᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
			break;
		case 15:
			outliningKey = StringDecoder.Decode("ᒷᓊᓖᓎᓜᓙᓊᓌᓎᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
			break;
		case 24:
			outliningKey = StringDecoder.Decode("ᒷᓊᓖᓎᓜᓙᓊᓌᓎᒫᓕᓘᓌᓔ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
			break;
		case 53:
			outliningKey = StringDecoder.Decode("ᒻᓎᓐᓒᓘᓗᒹᓛᓎᒹᓛᓘᓌᓎᓜᓜᓘᓛᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.Start;
			break;
		case 55:
			outliningKey = StringDecoder.Decode("ᒻᓎᓐᓒᓘᓗᒹᓛᓎᒹᓛᓘᓌᓎᓜᓜᓘᓛᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
			tokenAction = ActiproSoftware.SyntaxEditor.OutliningNodeAction.End;
			break;
		case 54:
			break;
		}
	}

	public override void AssignSemanticParseData(ActiproSoftware.SyntaxEditor.Document document, int startOffset, int endOffset, bool includeSubParsers)
	{
		if (!CodeSmith.Studio.Configuration.GetConfiguration().EnableIntelliPrompt)
		{
			return;
		}
		ActiproSoftware.SyntaxEditor.TokenStream tokenStream = document.GetTokenStream(document.Tokens.IndexOf(startOffset));
		ActiproSoftware.SyntaxEditor.Token token = tokenStream.Peek();
		int num = 0;
		// Scans forward from startOffset; past endOffset it keeps going until a token of ID 3 or 5
		// is reached with the 4/5 nesting count back at zero, so a statement cut by the range is
		// finished.
		while (!tokenStream.IsPastEnd && (token.StartOffset < endOffset || token.ID != 3 && token.ID != 5 || num != 0))
		{
			if (token.ID == 4)
			{
				num++;
			}
			if (token.ID == 5)
			{
				num--;
			}
			if (token.SemanticParseData == null)
			{
				if (token.ID == 32)
				{
					// The walk goes back from here and then forward again; the position is
					// restored afterwards so the outer forward scan carries on from this token.
					int position = tokenStream.Position;
					bool flag = false;
					// Walks backwards across a dotted chain (identifiers, separators and bracketed
					// groups) until a token is found that already has semantic data, or the chain
					// or the document begins.
					while (tokenStream.Position >= 0 && token.SemanticParseData == null)
					{
						bool flag2 = token.ID == 32 || token.ID == 2 || token.ID == 26 || token.ID == 27 || (token.ID == 5 && flag) || (token.ID == 25 && document.GetTokenText(token) == StringDecoder.Decode("ᒗ")) || (token.ID == 31 && document.GetTokenText(token) == StringDecoder.Decode("ᓝᓑᓒᓜ"));
						if (!flag2)
						{
							break;
						}
						// Two name-like tokens may only be adjacent when a separator lies between
						// them; flag records that one was seen, and a second name without one ends
						// the chain.
						if (tokenStream.Position < position && (token.ID == 32 || token.ID == 26 || token.ID == 27))
						{
							if (!flag)
							{
								break;
							}
							flag = false;
						}
						if (token.ID == 25 && document.GetTokenText(token) == StringDecoder.Decode("ᒗ"))
						{
							flag = true;
						}
						// A closing bracket inside the chain makes the walk jump to its opening
						// partner, so the arguments inside are not taken as parts of the chain.
						if (token.ID == 5)
						{
							SyntaxHelper.FindMatchingId(tokenStream, 4, 5, false);
						}
						if (tokenStream.Position == 0)
						{
							break;
						}
						tokenStream.ReadReverse();
						token = tokenStream.Peek();
					}
					// Moves forward again to the first name-like token of the chain, the root that
					// resolution starts from.
					while (!tokenStream.IsPastEnd && tokenStream.Position <= position && token.ID != 32 && token.ID != 26 && token.ID != 27)
					{
						tokenStream.Read();
						token = tokenStream.Peek();
					}
					// If the chain has a root before the current token, each link is resolved from
					// the data of the link before it; otherwise the token is resolved alone.
					if (tokenStream.Position < position)
					{
						while (tokenStream.Position <= position)
						{
							ActiproSoftware.SyntaxEditor.Token token2 = token;
							tokenStream.Read();
							token = tokenStream.Peek();
							// Skips to the next identifier, stepping over bracketed argument lists
							// so identifiers inside them are not taken as the next member.
							while (!tokenStream.IsPastEnd && tokenStream.Position <= position && token.ID != 32)
							{
								if (token.ID == 4)
								{
									SyntaxHelper.FindMatchingId(tokenStream, 4, 5, true);
								}
								tokenStream.Read();
								token = tokenStream.Peek();
							}
							ActiproSoftware.SyntaxEditor.Token symbolToken = tokenStream.Peek();
							if (token2.SemanticParseData == null)
							{
								token2.SemanticParseData = CreateSemanticData(token2, document);
							}
							ISemanticMemberResolver resolver = token2.SemanticParseData as ISemanticMemberResolver;
							// A link that cannot resolve members ends this chain only.
							if (resolver == null)
							{
								break;
							}
							token.SemanticParseData = resolver.ResolveMember(document, symbolToken, true);
							// An unresolved member ends the chain; later links have nothing to be
							// resolved against.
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
					tokenStream.Position = position;
					token = tokenStream.Peek();
				}
				else if (token.ID == 26 || token.ID == 27 || token.ID == 28 || token.ID == 29)
				{
					token.SemanticParseData = CreateSemanticData(token, document);
				}
			}
			tokenStream.Read();
			token = tokenStream.Peek();
		}
	}

	public ActiproSoftware.SyntaxEditor.ISemanticParseData CreateSemanticData(ActiproSoftware.SyntaxEditor.Token token, ActiproSoftware.SyntaxEditor.Document document)
	{
		// The keyword table is built once on first use and shared through LookupTables; keys are
		// lower-case, matching the ToLower below.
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
		bool flag = token.ID == 32;
		if (flag)
		{
			flag = Context != null;
		}
		// Identifiers are first resolved against the parse context; only when that gives nothing
		// do the keyword rules below apply.
		if (flag)
		{
			ActiproSoftware.SyntaxEditor.ISemanticParseData data = SyntaxHelper.ResolveSymbol(Context, token, document, true);
			bool flag2 = data != null;
			if (flag2)
			{
				return data;
			}
		}
		bool flag3 = token.ID == 26;
		if (flag3)
		{
			// Keyword lookup ignores case; a keyword not in the table falls through and yields
			// null.
			string key = document.GetTokenText(token).ToLower();
			object obj = key;
			bool flag4 = obj != null;
			if (flag4)
			{
				obj = LookupTables.VBTypeKeywordSwitch[obj];
				bool flag5 = obj != null;
				if (flag5)
				{
					switch ((int)obj)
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
		if (token.ID == 27)
		{
			// Every token of ID 27 maps to the same type; the second argument differs from the
			// keyword types above.
			return new ReflectionParseData(typeof(bool), true);
		}
		if (token.ID == 28)
		{
			// Both branches need the parent to be a CompositeSemanticParser; without it no data is
			// made and the method returns null.
			CompositeSemanticParser parser = ParentSemanticParser as CompositeSemanticParser;
			if (parser != null && ((NamespaceAwareParser)parser).Context.TemplateType != null)
			{
				return new ReflectionParseData(((NamespaceAwareParser)parser).Context.TemplateType, true, MemberAccess.Private);
			}
			if (parser != null)
			{
				return new ReflectionParseData(typeof(CodeSmith.Engine.CodeTemplate), true, MemberAccess.Protected);
			}
		}
		if (token.ID == 29)
		{
			CompositeSemanticParser parser2 = ParentSemanticParser as CompositeSemanticParser;
			if (parser2 != null && ((NamespaceAwareParser)parser2).Context.TemplateType != null)
			{
				// Token ID 29 resolves to the base type of the template type, with protected
				// access, where ID 28 gives the template type itself with private access.
				return new ReflectionParseData(((NamespaceAwareParser)parser2).Context.TemplateType.BaseType, true, MemberAccess.Protected);
			}
			if (parser2 != null)
			{
				return new ReflectionParseData(typeof(CodeSmith.Engine.CodeTemplate), true, MemberAccess.Protected);
			}
		}
		return null;
	}

	public override void ParseVariables(ActiproSoftware.SyntaxEditor.Document document, int startOffset, int endOffset)
	{
		if (!CodeSmith.Studio.Configuration.GetConfiguration().EnableIntelliPrompt)
		{
			return;
		}
		ActiproSoftware.SyntaxEditor.TokenStream tokenStream = document.GetTokenStream(document.Tokens.IndexOf(startOffset));
		ActiproSoftware.SyntaxEditor.Token token = tokenStream.Peek();
		int num = 0;
		// Each token in range has its semantic data cleared, so AssignSemanticParseData rebuilds
		// it later; the end rule matches the one in that method.
		while (!tokenStream.IsPastEnd && (token.EndOffset <= endOffset || token.ID != 3 && token.ID != 5 || num != 0))
		{
			if (token.ID == 4)
			{
				num++;
			}
			if (token.ID == 5)
			{
				num--;
			}
			token.SemanticParseData = null;
			if (token.ID == 32 || token.ID == 26)
			{
				string memberName = string.Empty;
				int attributeOffset = -1;
				string value = string.Empty;
				int position = tokenStream.Position;
				string tokenText = document.GetTokenText(token);
				bool flag = true;
				bool flag2 = false;
				if (token.ID == 32)
				{
					// Reads forward over a comma-separated name list up to the keyword that
					// introduces the type; flag2 records that this keyword was found.
					while (!tokenStream.IsPastEnd && token.ID != 3 && (token.IsWhitespace || token.ID == 32 || token.ID == 26 || (token.ID == 31 && document.GetTokenText(token).ToLower() == StringDecoder.Decode("ᓊᓜ")) || (token.ID == 25 && document.GetTokenText(token) == StringDecoder.Decode("ᒕ"))))
					{
						if (token.ID == 32 || token.ID == 26)
						{
							if (!flag)
							{
								break;
							}
							flag = false;
						}
						if (token.ID == 25 && document.GetTokenText(token) == StringDecoder.Decode("ᒕ"))
						{
							flag = true;
						}
						if (token.ID == 31 && document.GetTokenText(token).ToLower() == StringDecoder.Decode("ᓊᓜ"))
						{
							flag2 = true;
						}
						tokenStream.Read();
						token = tokenStream.Peek();
					}
				}
				// Form where the name comes first: the text after the keyword becomes the type,
				// and the variable is placed at the name token's position.
				if (tokenStream.Position != position && flag2 && (token.ID == 32 || token.ID == 26))
				{
					attributeOffset = position;
					memberName = tokenText;
					int startOffset2 = token.StartOffset;
					int endOffset2 = token.EndOffset;
					while (!tokenStream.IsPastEnd && token.ID != 3 && (token.IsWhitespace || token.ID == 32 || token.ID == 26 || (token.ID == 25 && document.GetTokenText(token) == StringDecoder.Decode("ᒗ"))))
					{
						tokenStream.Read();
						token = tokenStream.Peek();
					}
					tokenStream.ReadReverse();
					token = tokenStream.Peek();
					endOffset2 = token.EndOffset;
					// The type text may span several tokens; the removed characters are stripped
					// so a multi-line type name stays one string.
					value = document.GetSubstring(startOffset2, endOffset2 - startOffset2 + 1).Replace(StringDecoder.Decode("ᒉ"), StringDecoder.Decode("")).Replace(StringDecoder.Decode("ᑳ"), StringDecoder.Decode("")).Replace(StringDecoder.Decode("ᑲ"), StringDecoder.Decode(""));
					if (memberName.Length > 0 && value.Length > 0 && attributeOffset >= 0)
					{
						Context.Add(new CodeSmith.Studio.Variable(memberName, GetTypeName(value), attributeOffset));
					}
				}
				else
				{
					tokenStream.Position = position;
					token = tokenStream.Peek();
					// Otherwise walks backwards from this token to see whether it is the type part
					// that follows a list of names.
					while (tokenStream.Position > 0 && token.ID != 3 && (token.IsWhitespace || token.ID == 32 || token.ID == 26 || (token.ID == 31 && document.GetTokenText(token).ToLower() == StringDecoder.Decode("ᓊᓜ"))))
					{
						if (token.ID == 32 && tokenStream.Position != position)
						{
							break;
						}
						if (token.ID == 31 && document.GetTokenText(token).ToLower() == StringDecoder.Decode("ᓊᓜ"))
						{
							flag2 = true;
						}
						tokenStream.ReadReverse();
						token = tokenStream.Peek();
					}
					if (tokenStream.Position != position && flag2 && token.ID == 32)
					{
						int position2 = tokenStream.Position;
						tokenStream.Position = position;
						token = tokenStream.Peek();
						int startOffset3 = token.StartOffset;
						int endOffset3 = token.EndOffset;
						while (!tokenStream.IsPastEnd && token.ID != 3 && (token.IsWhitespace || token.ID == 32 || token.ID == 26 || (token.ID == 25 && document.GetTokenText(token) == StringDecoder.Decode("ᒗ"))))
						{
							tokenStream.Read();
							token = tokenStream.Peek();
						}
						tokenStream.ReadReverse();
						token = tokenStream.Peek();
						endOffset3 = token.EndOffset;
						value = document.GetSubstring(startOffset3, endOffset3 - startOffset3 + 1).Replace(StringDecoder.Decode("ᒉ"), StringDecoder.Decode("")).Replace(StringDecoder.Decode("ᑳ"), StringDecoder.Decode("")).Replace(StringDecoder.Decode("ᑲ"), StringDecoder.Decode(""));
						tokenStream.Position = position2;
						token = tokenStream.Peek();
						flag = true;
						// Registers every name in the comma-separated list before the keyword,
						// going right to left, all with the same type.
						while (flag && token.ID == 32)
						{
							attributeOffset = tokenStream.Position;
							memberName = document.GetTokenText(token);
							if (memberName.Length > 0 && value.Length > 0 && attributeOffset >= 0)
							{
								Context.Add(new CodeSmith.Studio.Variable(memberName, GetTypeName(value), attributeOffset));
							}
							tokenStream.ReadReverse();
							token = tokenStream.Peek();
							flag = false;
							while (tokenStream.Position > 0 && token.ID != 3 && (token.IsWhitespace || (token.ID == 25 && document.GetTokenText(token) == StringDecoder.Decode("ᒕ"))))
							{
								if (token.ID == 25 && document.GetTokenText(token) == StringDecoder.Decode("ᒕ"))
								{
									flag = true;
								}
								tokenStream.ReadReverse();
								token = tokenStream.Peek();
							}
						}
					}
				}
				tokenStream.Position = position;
			}
			tokenStream.Read();
			token = tokenStream.Peek();
		}
	}

	public override void PostParse(ActiproSoftware.SyntaxEditor.Document document, ActiproSoftware.SyntaxEditor.DocumentModification modification)
	{
		// Flag 64 is taken as a full document load: that is when regions are auto-collapsed and
		// all variables are re-parsed asynchronously, not just the edited range.
		if (modification.HasFlag((ActiproSoftware.SyntaxEditor.DocumentModificationFlags)64) && CodeSmith.Studio.Configuration.GetConfiguration().AutoCollapseRegions)
		{
			document.Outlining.RootNode.CollapseDescendants(StringDecoder.Decode("ᒻᓎᓐᓒᓘᓗᒹᓛᓎᒹᓛᓘᓌᓎᓜᓜᓘᓛᒭᓒᓛᓎᓌᓝᓒᓟᓎ"));
		}
		if (!CodeSmith.Studio.Configuration.GetConfiguration().EnableIntelliPrompt)
		{
			return;
		}
		if (!modification.HasFlag((ActiproSoftware.SyntaxEditor.DocumentModificationFlags)64))
		{
			// Starts one offset before the edit so a token the change touches on its left is
			// scanned again.
			ParseVariables(document, modification.StartOffset - 1, modification.InsertionEndOffset);
			return;
		}
		ParseAllVariablesAsync(document);
	}

	private string GetTypeName(string sTypeName)
	{
		// Built once and shared, like the table in CreateSemanticData; it maps a keyword type name
		// to its framework type name.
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
		string text = sTypeName.ToLower();
		object obj = text;
		if (text != null)
		{
			obj = LookupTables.VBTypeNameSwitch[obj];
			if (obj != null)
			{
				switch ((int)obj)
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
		// A name not in the table is returned unchanged, with its original case.
		return sTypeName;
	}

	public override void SetOutliningNodeCollapsedText(ActiproSoftware.SyntaxEditor.OutliningNode node)
	{
		ActiproSoftware.SyntaxEditor.TokenCollection tokens = node.Document.Tokens;
		// The node's first token sets the label: a block keyword, or the start of a region.
		int num = tokens.IndexOf(node.StartOffset);
		ActiproSoftware.SyntaxEditor.Token token = tokens[num];
		int iD = token.ID;
		string text = default(string);
		switch (iD)
		{
		case 7:
		case 8:
		case 9:
		case 10:
		case 11:
		case 12:
		case 13:
		case 14:
		case 15:
		{
			text = string.Empty;
			// For block keywords the label is the first token after the keyword that is not
			// whitespace or of ID 3 or 4, often the block's name; it stays empty if none is found.
			while (++num < tokens.Count)
			{
				token = tokens[num];
				if (token.IsWhitespace)
				{
					continue;
				}
				ActiproSoftware.SyntaxEditor.Token token2 = token;
				int iD2 = token2.ID;
				switch (iD2)
				{
				case 3:
					continue;
				case 4:
					continue;
				}
				text = node.Document.GetTokenText(tokens[num]);
				break;
			}
			switch (iD)
			{
			default:
				return;
			case 8:
				node.CollapsedText = string.Format(StringDecoder.Decode("ᒯᓞᓗᓌᓝᓒᓘᓗᒉᓤᒙᓦᒑᒒ"), (object)text.Trim());
				return;
			case 9:
				node.CollapsedText = string.Format(StringDecoder.Decode("ᒹᓛᓘᓙᓎᓛᓝᓢᒉᓤᒙᓦᒑᒒ"), (object)text.Trim());
				return;
			case 7:
				node.CollapsedText = string.Format(StringDecoder.Decode("ᒼᓞᓋᒉᓤᒙᓦᒑᒒ"), (object)text.Trim());
				return;
			case 10:
				node.CollapsedText = string.Format(StringDecoder.Decode("ᒬᓕᓊᓜᓜᒉᓤᒙᓦ"), (object)text.Trim());
				return;
			case 11:
				node.CollapsedText = string.Format(StringDecoder.Decode("ᒲᓗᓝᓎᓛᓏᓊᓌᓎᒉᓤᒙᓦ"), (object)text.Trim());
				return;
			case 12:
				node.CollapsedText = string.Format(StringDecoder.Decode("ᒮᓗᓞᓖᒉᓤᒙᓦ"), (object)text.Trim());
				return;
			case 13:
				node.CollapsedText = string.Format(StringDecoder.Decode("ᒼᓝᓛᓞᓌᓝᓞᓛᓎᒉᓤᒙᓦ"), (object)text.Trim());
				return;
			case 14:
				node.CollapsedText = string.Format(StringDecoder.Decode("ᒶᓘᓍᓞᓕᓎᒉᓤᒙᓦ"), (object)text.Trim());
				return;
			case 15:
				node.CollapsedText = string.Format(StringDecoder.Decode("ᒷᓊᓖᓎᓜᓙᓊᓌᓎᒉᓤᒙᓦ"), (object)text.Trim());
				return;
			}
		}
		case 53:
		{
			string text2 = string.Empty;
			// For regions the label is all text up to the token of ID 54; quotes on either end are
			// removed, and an empty result gets a placeholder label.
			while (++num < tokens.Count)
			{
				token = tokens[num];
				if (token.ID == 54)
				{
					break;
				}
				text2 += node.Document.GetTokenText(tokens[num]);
			}
			text2 = text2.Trim();
			bool flag = text2.StartsWith(StringDecoder.Decode("ᒋ"));
			if (flag)
			{
				text2 = text2.Substring(1);
			}
			bool flag2 = text2.EndsWith(StringDecoder.Decode("ᒋ"));
			if (flag2)
			{
				text2 = text2.Substring(0, text2.Length - 1);
			}
			bool flag3 = text2.Length == 0;
			if (flag3)
			{
				text2 = StringDecoder.Decode("ᒗᒗᒗ");
			}
			node.CollapsedText = text2.Trim();
			break;
		}
		}
	}

	public void TriggerActivatedProxy(ActiproSoftware.SyntaxEditor.SyntaxEditor syntaxEditor, ActiproSoftware.SyntaxEditor.Trigger trigger)
	{
		((ActiproSoftware.SyntaxEditor.SemanticParser)this).TriggerActivated(syntaxEditor, trigger);
	}

	public void PreParseProxy(ActiproSoftware.SyntaxEditor.Document document, ActiproSoftware.SyntaxEditor.DocumentModification modification)
	{
		((ActiproSoftware.SyntaxEditor.SemanticParser)this).PreParse(document, modification);
	}

	public void GetTokenOutliningActionProxy(ActiproSoftware.SyntaxEditor.TokenStream tokenStream, ref string outliningKey, ref ActiproSoftware.SyntaxEditor.OutliningNodeAction tokenAction)
	{
		GetTokenOutliningAction(tokenStream, ref outliningKey, ref tokenAction);
	}

	public void PostParseProxy(ActiproSoftware.SyntaxEditor.Document document, ActiproSoftware.SyntaxEditor.DocumentModification modification)
	{
		((ActiproSoftware.SyntaxEditor.SemanticParser)this).PostParse(document, modification);
	}

	public void SetOutliningNodeCollapsedTextProxy(ActiproSoftware.SyntaxEditor.OutliningNode node)
	{
		((ActiproSoftware.SyntaxEditor.SemanticParser)this).SetOutliningNodeCollapsedText(node);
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
	/// Explicit interface member, so the context can be reached through ISyntaxEditorProxy without
	/// exposing Context under another name.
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
