/*
 * Supplies C# outlining and member lookup data for a SyntaxEditor document.
 * GetTokenOutliningAction looks at the token at the stream position and reports whether it starts
 * or ends a node for a method body, a block comment, a documentation comment or a region
 * directive, and SetOutliningNodeCollapsedText labels those nodes when they are folded.
 * AssignSemanticParseData first lets ParseVariables add declared variables to the shared Context,
 * then resolves dotted chains left to right through CreateSemanticData and
 * ISemanticMemberResolver. PostParse reruns variable parsing on each edit or idle pass, and the
 * proxy methods forward to these hooks for callers that hold only ISyntaxEditorProxy.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;

using ActiproSoftware.SyntaxEditor;
using CodeSmith.Engine;
using CodeSmith.Studio;

internal class CSharpSemanticParser : NamespaceAwareParser, ISyntaxEditorProxy
{
	/// <summary>
	/// Set through ParentSemanticParser; CreateSemanticData casts it to CompositeSemanticParser to
	/// find the template type for this and base, and gives those keywords no data when it is null
	/// or of another type.
	/// </summary>
	private SemanticDefaultParser _parentSemanticParser = null;

	#region Contructors

	public CSharpSemanticParser()
	{
	}

	#endregion

	#region ISemanticParser Overrides

	/// <summary>
	/// Automatic outlining is off, so nodes come only from the start and end actions that
	/// GetTokenOutliningAction reports.
	/// </summary>
	public override ActiproSoftware.SyntaxEditor.AutomaticOutliningSupportType AutomaticOutliningSupportType
	{
		get { return AutomaticOutliningSupportType.None; }
	}

	/// <summary>
	/// Leaves outliningKey and tokenAction unchanged when outlining is off in the configuration or
	/// the token matches no case. The brace and whitespace branches move the stream while scanning
	/// and do not put it back; the documentation comment branches restore initialPosition.
	/// </summary>
	public override void GetTokenOutliningAction(ActiproSoftware.SyntaxEditor.TokenStream tokenStream, ref string outliningKey, ref ActiproSoftware.SyntaxEditor.OutliningNodeAction tokenAction)
	{
		if (!CodeSmith.Studio.Configuration.GetConfiguration().Outlining) return;

		// Kept so the brace checks can compare where the scan began with the position of the close
		// parenthesis they find.
		int			initialPosition = tokenStream.Position;
		Token		token;

		// Read current token
		token = tokenStream.Peek();

		switch (token.ID)
		{
			case (int)TokenID.LineTerminator:
			case (int)TokenID.Whitespace:
				// Whitespace right after a ')' may open a method body whose brace sits on a later
				// line, so skip forward over whitespace to see whether an open brace follows.
				if (initialPosition > 0 && tokenStream.Document.Tokens[initialPosition - 1].ID == (int)TokenID.CloseParenthesis)
				{
					tokenStream.Read();
					token = tokenStream.Peek();
					while (!tokenStream.IsPastEnd && token.IsWhitespace)
					{
						tokenStream.Read();
						token = tokenStream.Peek();
					}

					if (token.ID == (int)TokenID.OpenCurlyBrace)
					{
						// Step back from the brace over the whitespace; the token reached must be
						// the same close parenthesis.
						tokenStream.ReadReverse();
						token = tokenStream.Peek();
						while (tokenStream.Position > 0 && token.IsWhitespace)
						{
							tokenStream.ReadReverse();
							token = tokenStream.Peek();
						}

						if (token.ID == (int)TokenID.CloseParenthesis)
						{
							int closeParenthesisPosition = tokenStream.Position;
							// Moves the stream to the matching open parenthesis, so the token
							// before it must be the method name.
							if (SyntaxHelper.FindMatchingId(tokenStream, (int)TokenID.OpenParenthesis, (int)TokenID.CloseParenthesis, false))
							{
								if (tokenStream.Position > 0)
								{
									tokenStream.ReadReverse();
									token = tokenStream.Peek();
									while (tokenStream.Position > 0 && token.IsWhitespace)
									{
										tokenStream.ReadReverse();
										token = tokenStream.Peek();
									}
									// For 'Foo()\n{' the tokens are Foo 0, '(' 1, ')' 2, newline
									// 3, '{' 4; at position 3 the close parenthesis is at 2 and 3
									// == 2 + 1, so the node starts at the newline, not at the
									// brace.
									if (token.ID == (int)TokenID.Identifier && initialPosition == closeParenthesisPosition + 1)
									{
										// The close brace case reports the same decoded key, so
										// the start and end actions pair into one node.
										outliningKey = StringDecoder.Decode("ᒶᓎᓝᓑᓘᓍ");
										tokenAction = OutliningNodeAction.Start;
										return;
									}
								}
							}
						}
					}
				}
				break;

			// Same test as above, started from the brace itself.
			case (int)TokenID.OpenCurlyBrace:
				tokenStream.ReadReverse();
				token = tokenStream.Peek();
				while (tokenStream.Position > 0 && token.IsWhitespace)
				{
					tokenStream.ReadReverse();
					token = tokenStream.Peek();
				}

				if (token.ID == (int)TokenID.CloseParenthesis)
				{
					int closeParenthesisPosition = tokenStream.Position;
					if (SyntaxHelper.FindMatchingId(tokenStream, (int)TokenID.OpenParenthesis, (int)TokenID.CloseParenthesis, false))
					{
						if (tokenStream.Position > 0)
						{
							tokenStream.ReadReverse();
							token = tokenStream.Peek();
							while (tokenStream.Position > 0 && token.IsWhitespace)
							{
								tokenStream.ReadReverse();
								token = tokenStream.Peek();
							}
							// Only when the brace directly follows ')', as in 'Foo(){', does the
							// brace start the node; with whitespace between, the whitespace case
							// has already started it.
							if (token.ID == (int)TokenID.Identifier && initialPosition == closeParenthesisPosition + 1)
							{
								outliningKey = StringDecoder.Decode("ᒶᓎᓝᓑᓘᓍ");
								tokenAction = OutliningNodeAction.Start;
								return;
							}
						}
					}
				}
				break;
			
			case (int)TokenID.CloseCurlyBrace:
				// A close brace ends a node only if a node starts at its matching open brace, or
				// at the token just after the ')' before that brace, which is where the whitespace
				// case starts it.
				if (SyntaxHelper.FindMatchingId(tokenStream, (int)TokenID.OpenCurlyBrace, (int)TokenID.CloseCurlyBrace, false))
				{
					token = tokenStream.Peek();
					if (initialPosition != tokenStream.Position)
					{
						// Looks up the outlining node that holds the open brace offset.
						OutliningNode outliningNode = tokenStream.Document.Outlining.RootNode.FindNodeRecursive(token.StartOffset);
						if (outliningNode != null && outliningNode.StartOffset == token.StartOffset)
						{
							outliningKey = StringDecoder.Decode("ᒶᓎᓝᓑᓘᓍ");
							tokenAction = OutliningNodeAction.End;
							return;
						}
						else if (outliningNode != null && tokenStream.Position > 0)
						{
							// Back over the whitespace before the brace, then one step forward,
							// landing on the first token after ')'.
							tokenStream.ReadReverse();
							token = tokenStream.Peek();
							while (tokenStream.Position > 0 && token.IsWhitespace)
							{
								tokenStream.ReadReverse();
								token = tokenStream.Peek();
							}
							tokenStream.Read();
							token = tokenStream.Peek();
							if (outliningNode.StartOffset == token.StartOffset)
							{
								outliningKey = StringDecoder.Decode("ᒶᓎᓝᓑᓘᓍ");
								tokenAction = OutliningNodeAction.End;
								return;
							}
						}
					}
				}
				break;
			
			case (int)TokenID.MultiLineCommentStart:
				// Block comment start and end tokens share one decoded key, so they pair into a
				// node.
				outliningKey = StringDecoder.Decode("ᒶᓞᓕᓝᓒᒵᓒᓗᓎᒬᓘᓖᓖᓎᓗᓝ");
				tokenAction = OutliningNodeAction.Start;
				break;
			
			case (int)TokenID.MultiLineCommentEnd:
				outliningKey = StringDecoder.Decode("ᒶᓞᓕᓝᓒᒵᓒᓗᓎᒬᓘᓖᓖᓎᓗᓝ");
				tokenAction = OutliningNodeAction.End;
				break;

			case (int)TokenID.DocumentationCommentStart:
			{
				// A documentation comment starts a node only when it spans more than one line:
				// scan forward to its end token, compare the two lines, then restore the position.
				// A single-line comment clears the key and reports no action.
				int startOffset = token.StartOffset;
				tokenStream.Position = initialPosition;
				while (!tokenStream.IsPastEnd && tokenStream.Peek().ID != (int)TokenID.DocumentationCommentEnd)
					tokenStream.Read();
				int endOffset = tokenStream.Peek().EndOffset;
				tokenStream.Position = initialPosition;

				if (tokenStream.Document.OffsetToPosition(startOffset).Line != tokenStream.Document.OffsetToPosition(endOffset).Line)
				{
					outliningKey = StringDecoder.Decode("ᓁᒶᒵᒬᓘᓖᓖᓎᓗᓝ");
					tokenAction = OutliningNodeAction.Start;
					return;
				}
				outliningKey = null;
				tokenAction = OutliningNodeAction.None;
				return;
			}

			case (int)TokenID.DocumentationCommentEnd:
			{
				// Mirror of the start case; it needs a start token before this end token, as the
				// backward scan stops only on one.
				int endOffset = token.StartOffset;
				tokenStream.Position = initialPosition;
				while (tokenStream.Peek().ID != (int)TokenID.DocumentationCommentStart)
					tokenStream.ReadReverse();
				int startOffset = tokenStream.Peek().EndOffset;
				tokenStream.Position = initialPosition;

				if (tokenStream.Document.OffsetToPosition(endOffset).Line != tokenStream.Document.OffsetToPosition(startOffset).Line)
				{
					outliningKey = StringDecoder.Decode("ᓁᒶᒵᒬᓘᓖᓖᓎᓗᓝ");
					tokenAction = OutliningNodeAction.End;
					return;
				}
				outliningKey = null;
				tokenAction = OutliningNodeAction.None;
				return;
			}

			case (int)TokenID.RegionPreProcessorDirective:
				// Region and endregion share one decoded key; PostParse collapses nodes with that
				// key and SetOutliningNodeCollapsedText labels them with the region text.
				outliningKey = StringDecoder.Decode("ᒻᓎᓐᓒᓘᓗᒹᓛᓎᒹᓛᓘᓌᓎᓜᓜᓘᓛᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
				tokenAction = OutliningNodeAction.Start;
				break;

			case (int)TokenID.EndRegionPreProcessorDirective:
				outliningKey = StringDecoder.Decode("ᒻᓎᓐᓒᓘᓗᒹᓛᓎᒹᓛᓘᓌᓎᓜᓜᓘᓛᒭᓒᓛᓎᓌᓝᓒᓟᓎ");
				tokenAction = OutliningNodeAction.End;
				break;
		}
	}

	#endregion

	#region Syntax Parsing

	/// <summary>
	/// ParseVariables runs first and clears the data of the tokens in its range, so the null check
	/// below resolves them again rather than keeping stale results. Past endOffset the loop goes on
	/// until it meets a '}', ']' or ')' while the bracket count is zero, so an expression cut by
	/// the range end is finished.
	/// </summary>
	public override void AssignSemanticParseData(Document document, int startOffset, int endOffset, bool includeSubParsers)
	{
		if (!CodeSmith.Studio.Configuration.GetConfiguration().EnableIntelliPrompt)
			return;

		int braceCount = 0;
		TokenStream tokenStream = document.GetTokenStream(document.Tokens.IndexOf(startOffset));

		Token token = tokenStream.Peek();
		
		// parse all variable before we try to assign types
		ParseVariables(document, startOffset, endOffset);

		while (!tokenStream.IsPastEnd && (token.StartOffset < endOffset || (document.GetTokenText(token) != "}" && token.ID != (int)TokenID.CloseSquareBrace && token.ID != (int)TokenID.CloseParenthesis || braceCount != 0)))
		{
			// braceCount tracks only square brackets and parentheses, never curly braces.
			if (token.ID == (int)TokenID.OpenSquareBrace || token.ID == (int)TokenID.OpenParenthesis)
				++braceCount;
			
			if (token.ID == (int)TokenID.CloseSquareBrace || token.ID == (int)TokenID.CloseParenthesis)
				--braceCount;

			if (token.SemanticParseData == null)
			{
				if (token.ID == (int)TokenID.Identifier)
				{
					// startIndex marks the identifier to resolve. The walk below also stops at a
					// token that already has data: in 'a.b' the outer loop reached a first and
					// gave it data, so b is then resolved from a's data without walking further.
					int startIndex = tokenStream.Position;
					bool lastDot = false;
					// Walks backward over the dotted chain that ends at this identifier, skipping
					// bracketed indexers and call arguments, and stops at two names with no dot
					// between them or at the first token of the document.
					while (tokenStream.Position >= 0
						&& token.SemanticParseData == null
						&& !(token.ID == (int)TokenID.Operator && document.GetTokenText(token) == "}")
						&& (token.ID == (int)TokenID.Identifier
							|| token.ID == (int)TokenID.LineTerminator || token.ID == (int)TokenID.Whitespace
							|| token.ID == (int)TokenID.PrimitiveType || token.ID == (int)TokenID.BooleanLiteral
							|| (token.ID == (int)TokenID.CloseSquareBrace && lastDot)
							|| (token.ID == (int)TokenID.CloseParenthesis && lastDot)
							|| (token.ID == (int)TokenID.Operator && document.GetTokenText(token) == ".")
							|| (token.ID == (int)TokenID.Keyword && document.GetTokenText(token) == "this")))
					{
						// A name met while lastDot is set is taken by that dot; a name with no dot
						// before it ends the walk.
						if (tokenStream.Position < startIndex
							&& (token.ID == (int)TokenID.Identifier
							|| token.ID == (int)TokenID.PrimitiveType || token.ID == (int)TokenID.BooleanLiteral
							|| (token.ID == (int)TokenID.Keyword && document.GetTokenText(token) == "this")
							|| (token.ID == (int)TokenID.Keyword && document.GetTokenText(token) == "base")))
						{
							if (lastDot)
								lastDot = false;
							else
								break;
						}
						if (token.ID == (int)TokenID.Operator && document.GetTokenText(token) == ".")
							lastDot = true;
						else if (token.ID == (int)TokenID.CloseSquareBrace)
						{
							SyntaxHelper.FindMatchingId(tokenStream, (int)TokenID.OpenSquareBrace, (int)TokenID.CloseSquareBrace, false);
						}
						else if (token.ID == (int)TokenID.CloseParenthesis)
						{
							SyntaxHelper.FindMatchingId(tokenStream, (int)TokenID.OpenParenthesis, (int)TokenID.CloseParenthesis, false);
						}
						// Stop at the document's first token instead of stepping before it.
						if (tokenStream.Position == 0)
							break;
						tokenStream.ReadReverse();
						token = tokenStream.Peek();
					}
					// Move forward past the token that ended the walk to the first name of the
					// chain, never beyond startIndex.
					while (!tokenStream.IsPastEnd && tokenStream.Position <= startIndex && token.ID != (int)TokenID.Identifier && token.ID != (int)TokenID.PrimitiveType && token.ID != (int)TokenID.BooleanLiteral && (token.ID != (int)TokenID.Keyword || document.GetTokenText(token) != "this") && (token.ID != (int)TokenID.Keyword || document.GetTokenText(token) != "base"))
					{
						tokenStream.Read();
						token = tokenStream.Peek();
					}

					// A chain that starts before startIndex is resolved member by member;
					// otherwise the identifier stands alone and CreateSemanticData gives it data
					// directly.
					if (tokenStream.Position < startIndex)
					{
						// Each member is resolved from the data of the one before it; a failed
						// step or a first token with no member resolver ends the chain.
						while (tokenStream.Position <= startIndex)
						{
							// token token will be all but last token
							Token previousToken = token;
							tokenStream.Read();
							token = tokenStream.Peek();
							// Set when a '[' sits between the previous name and this one, so in
							// 'list[0].Count' Count is resolved by ResolveIndexerMember on the
							// data of list.
							bool isIndexed = false;
							while (!tokenStream.IsPastEnd && tokenStream.Position <= startIndex && token.ID != (int)TokenID.Identifier)
							{
								if (token.ID == (int)TokenID.OpenSquareBrace)
								{
									isIndexed = true;
									SyntaxHelper.FindMatchingId(tokenStream, (int)TokenID.OpenSquareBrace, (int)TokenID.CloseSquareBrace, true);
								}
								if (token.ID == (int)TokenID.OpenParenthesis)
									SyntaxHelper.FindMatchingId(tokenStream, (int)TokenID.OpenParenthesis, (int)TokenID.CloseParenthesis, true);
								tokenStream.Read();
								token = tokenStream.Peek();
							}
							Token memberToken = tokenStream.Peek();

							// Only the first name of the chain can lack data here; each later one
							// got its data from the resolver on the previous pass.
							if (previousToken.SemanticParseData == null)
								previousToken.SemanticParseData = CreateSemanticData(previousToken, document);

							ISemanticMemberResolver memberResolver = previousToken.SemanticParseData as ISemanticMemberResolver;
							if (memberResolver != null)
							{
								if (isIndexed)
									token.SemanticParseData = memberResolver.ResolveIndexerMember(document, memberToken, false);
								else
									token.SemanticParseData = memberResolver.ResolveMember(document, memberToken, false);
								if (token.SemanticParseData == null)
									break;
							}
							else
								break;

							// With the Read at the top of the loop this steps over the member and
							// the token after it, so in 'a.b.c' the next pass has b as
							// previousToken and c as the member.
							tokenStream.Read();
						}
					}
					else
						token.SemanticParseData = CreateSemanticData(token, document);
					// Return to the identifier so the outer loop resumes right after it.
					tokenStream.Position = startIndex;
					token = tokenStream.Peek();
				}
				else if (token.ID == (int)TokenID.PrimitiveType ||
					token.ID == (int)TokenID.BooleanLiteral ||
					token.ID == (int)TokenID.Keyword && document.GetTokenText(token) == "this" ||
					token.ID == (int)TokenID.Keyword && document.GetTokenText(token) == "base")
					token.SemanticParseData = CreateSemanticData(token, document);
			}
			tokenStream.Read();
			token = tokenStream.Peek();
		}
	}

	/// <summary>
	/// Gives one token its data. An identifier is first looked up as a symbol in Context; primitive
	/// type keywords, boolean literals, this and base map to reflection data; anything else gets
	/// null.
	/// </summary>
	public ISemanticParseData CreateSemanticData(Token token, Document document)
	{
		// The table is built on first use and kept in LookupTables; its numbers index the switch
		// below, so the two must stay in step, e.g. "string" gives 11 and then typeof(string).
		if (LookupTables.CSharpTypeKeywordSwitch == null)
		{
			Hashtable typeSwitch = new Hashtable(30, 0.5f);
			typeSwitch.Add("bool", 0);
			typeSwitch.Add("byte", 1);
			typeSwitch.Add("char", 2);
			typeSwitch.Add("decimal", 3);
			typeSwitch.Add("double", 4);
			typeSwitch.Add("short", 5);
			typeSwitch.Add("int", 6);
			typeSwitch.Add("long", 7);
			typeSwitch.Add("object", 8);
			typeSwitch.Add("sbyte", 9);
			typeSwitch.Add("float", 10);
			typeSwitch.Add("string", 11);
			typeSwitch.Add("ushort", 12);
			typeSwitch.Add("uint", 13);
			typeSwitch.Add("ulong", 14);
			
			LookupTables.CSharpTypeKeywordSwitch = typeSwitch;
		}
		
		// An identifier with no Context or no matching symbol falls to the switch, which has no
		// identifier case, so it gets null.
		if (token.ID == (int)TokenID.Identifier && Context != null)
		{
			ISemanticParseData data = SyntaxHelper.ResolveSymbol(Context, token, document, false);
			if (data != null)
				return data;
		}
		switch (token.ID)
		{
			case (int)TokenID.PrimitiveType:
			{
				string type = document.GetTokenText(token);
				// A keyword text missing from the table leaves the switch and returns null.
				if (type != null && LookupTables.CSharpTypeKeywordSwitch[type] != null)
				{
					switch ((int)LookupTables.CSharpTypeKeywordSwitch[type])
					{
						case 0: return new ReflectionParseData(typeof(bool), false);
						case 1: return new ReflectionParseData(typeof(byte), false);
						case 2: return new ReflectionParseData(typeof(char), false);
						case 3: return new ReflectionParseData(typeof(decimal), false);
						case 4: return new ReflectionParseData(typeof(double), false);
						case 5: return new ReflectionParseData(typeof(short), false);
						case 6: return new ReflectionParseData(typeof(int), false);
						case 7: return new ReflectionParseData(typeof(long), false);
						case 8: return new ReflectionParseData(typeof(object), false);
						case 9: return new ReflectionParseData(typeof(sbyte), false);
						case 10: return new ReflectionParseData(typeof(float), false);
						case 11: return new ReflectionParseData(typeof(string), false);
						case 12: return new ReflectionParseData(typeof(ushort), false);
						case 13: return new ReflectionParseData(typeof(uint), false);
						case 14: return new ReflectionParseData(typeof(ulong), false);
					}
				}
				break;
			}
			case (int)TokenID.BooleanLiteral:
				return new ReflectionParseData(typeof(bool), true);
			case (int)TokenID.Keyword:
			{
				// this maps to the template type with private access and base to its base type
				// with protected access; with no template type both fall back to CodeTemplate, and
				// with no composite parent they get no data.
				CompositeSemanticParser parser = ParentSemanticParser as CompositeSemanticParser;
				if (document.GetTokenText(token) == "this")
				{
					if (parser != null && parser.Context.TemplateType != null)
						return new ReflectionParseData(parser.Context.TemplateType, true, MemberAccess.Private);
					if (parser != null)
						return new ReflectionParseData(typeof(CodeTemplate), true, MemberAccess.Protected);
				}
				else if (document.GetTokenText(token) == "base")
				{
					if (parser != null && parser.Context.TemplateType != null)
						return new ReflectionParseData(parser.Context.TemplateType.BaseType, true, MemberAccess.Protected);
					if (parser != null)
						return new ReflectionParseData(typeof(CodeTemplate), true, MemberAccess.Protected);
				}
				break;
			}
		}
		return null;
	}

	#endregion

	#region Extended Syntax Parsing

	/// <summary>
	/// Finds declarations of the form 'Type name' in the range and adds a Variable to Context for
	/// each, holding the name, the full type text and the name's token index. Every visited token's
	/// data is cleared, which AssignSemanticParseData depends on.
	/// </summary>
	public override void ParseVariables(Document document, int startOffset, int endOffset)
	{
		if (!CodeSmith.Studio.Configuration.GetConfiguration().EnableIntelliPrompt)
			return;

		int braceCount = 0;
		TokenStream tokenStream = document.GetTokenStream(document.Tokens.IndexOf(startOffset));
		Token token = tokenStream.Peek();

		while (!tokenStream.IsPastEnd && (token.EndOffset <= endOffset || (document.GetTokenText(token) != "}" && token.ID != (int)TokenID.CloseSquareBrace && token.ID != (int)TokenID.CloseParenthesis || braceCount != 0)))
		{
			if (token.ID == (int)TokenID.OpenSquareBrace || token.ID == (int)TokenID.OpenParenthesis)
				++braceCount;
			
			if (token.ID == (int)TokenID.CloseSquareBrace || token.ID == (int)TokenID.CloseParenthesis)
				--braceCount;

			// always null out the parse data incase of a mismatch on the variable name
			token.SemanticParseData = null;

			if (token.ID == (int)TokenID.Identifier || token.ID == (int)TokenID.PrimitiveType)
			{
				string varName = document.GetTokenText(token);
				int startIndex = tokenStream.Position;
				// lastDot starts true so the name itself is accepted. In 'int x' the walk from x
				// passes the whitespace and stops at int, the type; in 'x = y' it stops at '=',
				// which is no name, so nothing is recorded.
				bool lastDot = true;
				while (tokenStream.Position > 0 && (token.IsWhitespace || token.ID == (int)TokenID.Identifier || token.ID == (int)TokenID.PrimitiveType || (token.ID == (int)TokenID.Operator && document.GetTokenText(token) == StringDecoder.Decode("ᒕ")) || token.ID == (int)TokenID.Whitespace))
				{
					if (token.ID == (int)TokenID.Identifier || token.ID == (int)TokenID.PrimitiveType)
					{
						if (lastDot)
							lastDot = false;
						else
							break;
					}
					// An operator matching the decoded text lets the next name be taken into the
					// walk.
					if (token.ID == (int)TokenID.Operator && document.GetTokenText(token) == StringDecoder.Decode("ᒕ"))
						lastDot = true;
					tokenStream.ReadReverse();
					token = tokenStream.Peek();
				}
				if (tokenStream.Position != startIndex)
				{
					if (token.ID == (int)TokenID.Identifier || token.ID == (int)TokenID.PrimitiveType)
					{
						int start = token.StartOffset;
						int end = token.EndOffset;

						// Walk back over the whole type name with any qualifier, then step forward
						// once to its first token.
						while (tokenStream.Position > 0 && (token.IsWhitespace || token.ID == (int)TokenID.Identifier || token.ID == (int)TokenID.PrimitiveType || (token.ID == (int)TokenID.Operator && document.GetTokenText(token) == ".") || token.ID == (int)TokenID.Whitespace))
						{
							tokenStream.ReadReverse();
							token = tokenStream.Peek();
						}
						tokenStream.Read();
						token = tokenStream.Peek();
						start = token.StartOffset;
						// Angle brackets and commas are stripped, then ConvertToFullType maps a
						// keyword such as int to System.Int32; any other name passes unchanged.
						string type = document.GetSubstring(start, end - start + 1).Replace("<", string.Empty).Replace(">", string.Empty).Replace(",", string.Empty);
						Context.Add(new Variable(varName, ConvertToFullType(type), startIndex));
					}
				}
				// Return to the name token so the outer loop continues after it.
				tokenStream.Position = startIndex;
			}
			tokenStream.Read();
			token = tokenStream.Peek();
		}
	}

	#region PostParse

	/// <summary>
    /// Called when the editor is idle.  Allowing the plugin to congregate all of the expensive tasks into one parse run another way to help with intelliSense performance.
    /// </summary>
	public override void PostParse(Document document, DocumentModification modification)
	{
        // On idle, nodes with the region key are collapsed when AutoCollapseRegions is set.
        if (modification.HasFlag(DocumentModificationFlags.Idle) && CodeSmith.Studio.Configuration.GetConfiguration().AutoCollapseRegions)
            document.Outlining.RootNode.CollapseDescendants(StringDecoder.Decode("ᒻᓎᓐᓒᓘᓗᒹᓛᓎᒹᓛᓘᓌᓎᓜᓜᓘᓛᒭᓒᓛᓎᓌᓝᓒᓟᓎ"));
        
        if (CodeSmith.Studio.Configuration.GetConfiguration().EnableIntelliPrompt)
        {
            // An edit reparses variables from one character before the change to the end of the
            // inserted text, e.g. typing at offset 10 starts at 9; an idle pass hands the whole
            // document to ParseAllVariablesAsync.
            if (!modification.HasFlag(DocumentModificationFlags.Idle))
            {
                int startOffset = modification.StartOffset - 1;
                int endOffset = modification.InsertionEndOffset;

                ParseVariables(document, startOffset, endOffset);
            }
            else
                ParseAllVariablesAsync(document);
        }
	}
	
	/// <summary>
	/// Maps a C# keyword to its System type name using its own table, built on first use and kept
	/// in LookupTables; any other text, null included, is returned as it is. For example 'float'
	/// gives 10 and then "System.Single".
	/// </summary>
	private string ConvertToFullType(string type)
	{
		if (LookupTables.CSharpFullTypeSwitch == null)
		{
			Hashtable fullTypeLookupSwitch = new Hashtable(30, 0.5f);
			fullTypeLookupSwitch.Add("bool", 0);
			fullTypeLookupSwitch.Add("byte", 1);
			fullTypeLookupSwitch.Add("char", 2);
			fullTypeLookupSwitch.Add("decimal", 3);
			fullTypeLookupSwitch.Add("double", 4);
			fullTypeLookupSwitch.Add("short", 5);
			fullTypeLookupSwitch.Add("int", 6);
			fullTypeLookupSwitch.Add("long", 7);
			fullTypeLookupSwitch.Add("object", 8);
			fullTypeLookupSwitch.Add("sbyte", 9);
			fullTypeLookupSwitch.Add("float", 10);
			fullTypeLookupSwitch.Add("string", 11);
			fullTypeLookupSwitch.Add("ushort", 12);
			fullTypeLookupSwitch.Add("uint", 13);
			fullTypeLookupSwitch.Add("ulong", 14);
			
			LookupTables.CSharpFullTypeSwitch = fullTypeLookupSwitch;
		}
		
		if (type != null && LookupTables.CSharpFullTypeSwitch[type] != null)
		{
			switch ((int)LookupTables.CSharpFullTypeSwitch[type])
			{
				case 0: return "System.Boolean";
				case 1: return "System.Byte";
				case 2: return "System.Char";
				case 3: return "System.Decimal";
				case 4: return "System.Double";
				case 5: return "System.Int16";
				case 6: return "System.Int32";
				case 7: return "System.Int64";
				case 8: return "System.Object";
				case 9: return "System.SByte";
				case 10: return "System.Single";
				case 11: return "System.String";
				case 12: return "System.UInt16";
				case 13: return "System.UInt32";
				case 14: return "System.UInt64";
			}
		}

		return type;
	}

	#endregion

    #region ParseVariable Helpers

	/// <summary>
	/// Linear search for the entry that matches both name and token index; returns -1 when none
	/// does.
	/// </summary>
	private int FindVariable(VariableCollection variables, string name, int tokenIndex)
	{
		for (int i = 0; i < variables.Count; i++)
		{
			if (variables[i].Name == name && variables[i].TokenIndex == tokenIndex)
				return i;
		}
		return -1;
	}

    #endregion

    #endregion

    #region Outlining Parsing

    /// <summary>
    /// Block and documentation comments get a fixed decoded label. A region node shows the text of
    /// the tokens after its directive up to PreProcessorDirectiveEnd or the document end, trimmed.
    /// Other nodes keep their collapsed text.
    /// </summary>
    public override void SetOutliningNodeCollapsedText(OutliningNode node)
	{
		TokenCollection tokens = node.Document.Tokens;

		int tokenIndex = tokens.IndexOf(node.StartOffset);

		switch (tokens[tokenIndex].ID)
		{
			case (int)TokenID.MultiLineCommentStart:
			case (int)TokenID.DocumentationCommentStart:
				node.CollapsedText = StringDecoder.Decode("ᒘᒓᒓᒘ");
				break;
			case (int)TokenID.RegionPreProcessorDirective:
                StringBuilder builder = new StringBuilder();
				tokenIndex++;
				while (tokenIndex < tokens.Count)
				{
					if (tokens[tokenIndex].ID == (int)TokenID.PreProcessorDirectiveEnd)
						break;
					else
						builder.Append(node.Document.GetTokenText(tokens[tokenIndex]));
					tokenIndex++;
				}
				node.CollapsedText = builder.ToString().Trim();
				break;
		}
	}

	#endregion

	#region Parser Proxies

	/// <summary>
	/// Each proxy below forwards to the matching parser method, so code holding only
	/// ISyntaxEditorProxy can drive this parser.
	/// </summary>
	public void TriggerActivatedProxy(SyntaxEditor syntaxEditor, Trigger trigger)
	{
		TriggerActivated(syntaxEditor, trigger);
	} //TriggerActivatedProxy

	public void PreParseProxy(Document document, DocumentModification modification)
	{
		PreParse(document, modification);
	} //PreParseProxy

	public void GetTokenOutliningActionProxy(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction)
	{
		GetTokenOutliningAction(tokenStream, ref outliningKey, ref tokenAction);
	} //GetTokenOutliningActionProxy

	public void PostParseProxy(Document document, DocumentModification modification)
	{
		PostParse(document, modification);
	} //PostParseProxy

	public void SetOutliningNodeCollapsedTextProxy(OutliningNode node)
	{
		SetOutliningNodeCollapsedText(node);
	} //SetOutliningNodeCollapsedTextProxy

    #endregion

    #region Implementation details

    public SemanticDefaultParser ParentSemanticParser
	{
		get { return _parentSemanticParser; }
		set { _parentSemanticParser = value; }
	} //ParentSemanticParser

	#endregion

    #region ISyntaxEditorProxy implementation

    /// <summary>
    /// Exposes the inherited Context, which ParseVariables fills and CreateSemanticData reads
    /// symbols from.
    /// </summary>
    ParseContext ISyntaxEditorProxy.SemanticContext 
    {
        get { return Context; }
        set { Context = value; }
    }

    #endregion
}
