// Stand-in for the outside editor control library (namespace ActiproSoftware.SyntaxEditor): tokens, the lexer that makes them from a language's states, and the token and text streams over them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace ActiproSoftware.SyntaxEditor
{
	/// <summary>A piece of the text as the lexer found it.</summary>
	public class Token
	{
		private LexicalParseFlags flags;

		internal Token(Document document, int start, int end, int id, string key, LexicalState state, SyntaxLanguage language, HighlightingStyle style, Token parent, int depth, LexicalParseFlags flags)
		{
			Document = document; StartOffset = start; EndOffset = end; ID = id; Key = key; LexicalState = state;
			Language = language; Style = style; ParentToken = parent; NestingDepth = depth; this.flags = flags;
		}

		public Document Document { get; private set; }
		public int StartOffset { get; private set; }
		public int EndOffset { get; private set; }
		public int Length { get { return EndOffset - StartOffset; } }
		public int ID { get; private set; }
		public string Key { get; private set; }
		public LexicalState LexicalState { get; private set; }
		public SyntaxLanguage Language { get; private set; }
		public HighlightingStyle Style { get; private set; }
		/// <summary>The start token of the scope that holds this token.</summary>
		public Token ParentToken { get; private set; }
		public int NestingDepth { get; private set; }
		public bool IsEndOfDocument { get { return ID == -1 && Key == "EndOfDocument"; } }
		public bool IsWhitespace { get; internal set; }
		public ISemanticParseData SemanticParseData { get; set; }
		public bool HasFlag(LexicalParseFlags flag) { return (flags & flag) != 0; }
	}

	/// <summary>The tokens of a document in order; the last one is the end-of-document token.</summary>
	public class TokenCollection : IEnumerable
	{
		private List<Token> list;

		internal TokenCollection(List<Token> list) { this.list = list; }

		public int Count { get { return list.Count; } }
		public Token this[int index] { get { return list[index]; } }

		/// <summary>The index of the token that holds the offset (the first or last one outside the text).</summary>
		public int IndexOf(int offset)
		{
			int low = 0, high = list.Count - 1;
			while (low < high)
			{
				int mid = (low + high + 1) / 2;
				if (list[mid].StartOffset <= offset)
					low = mid;
				else
					high = mid - 1;
			}
			return low;
		}

		public Token GetTokenAtOffset(int offset) { return list[IndexOf(offset)]; }
		public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
	}

	/// <summary>Turns text into tokens with a language's lexical states, scopes and pattern groups.</summary>
	internal class Lexer
	{
		/// <summary>One open state: the scope that opened it, its end group and start token.</summary>
		private class Frame
		{
			public LexicalState State;
			public LexicalPatternGroup End;
			public LexicalScope Scope;
			public Token Start;
			public bool EndOnlyLooks;
			public bool EndAlwaysChecked;
		}

		private Document document;
		private string text;
		private List<Token> tokens = new List<Token>();
		private List<Frame> stack = new List<Frame>();
		private int position, defaultStart = -1;
		private SyntaxLanguage language;

		internal static TokenCollection Lex(Document document, string text, SyntaxLanguage language)
		{
			Lexer lexer = new Lexer();
			lexer.document = document;
			lexer.text = text;
			lexer.language = language;
			lexer.Run(language.DefaultState ?? SyntaxLanguage.PlainText.DefaultState);
			return new TokenCollection(lexer.tokens);
		}

		/// <summary>Hands the semantic data of tokens outside the changed range on to the same tokens after it.</summary>
		internal static void KeepSemanticData(TokenCollection old, TokenCollection now, DocumentModification m)
		{
			int delta = m.InsertionLength - m.DeletionLength, j = 0;
			foreach (Token token in old)
			{
				if (token.SemanticParseData == null || (token.EndOffset > m.StartOffset && token.StartOffset < m.StartOffset + m.DeletionLength))
					continue;
				int start = token.StartOffset >= m.StartOffset + m.DeletionLength ? token.StartOffset + delta : token.StartOffset;
				while (j < now.Count - 1 && now[j].StartOffset < start)
					j++;
				if (now[j].StartOffset == start && now[j].Length == token.Length && now[j].ID == token.ID && now[j].Key == token.Key)
					now[j].SemanticParseData = token.SemanticParseData;
			}
		}

		private Frame Top { get { return stack[stack.Count - 1]; } }
		private Token Parent { get { return Top.Start; } }

		private void Run(LexicalState defaultState)
		{
			stack.Add(new Frame { State = defaultState });
			while (position < text.Length)
			{
				if (TryEnd() || TryScopes() || TryGroups())
					continue;
				if (defaultStart < 0)
					defaultStart = position;
				position++;
				if (position < text.Length && char.IsWhiteSpace(text[position]) != char.IsWhiteSpace(text[position - 1]))
					FlushDefault();
			}
			FlushDefault();
			tokens.Add(new Token(document, text.Length, text.Length, -1, "EndOfDocument", Top.State, Top.State.Language ?? language, null, Parent, stack.Count - 1, LexicalParseFlags.None));
		}

		private void FlushDefault()
		{
			if (defaultStart < 0)
				return;
			LexicalState state = Top.State;
			Add(defaultStart, position, state.DefaultTokenID, state.DefaultTokenKey, state, state.DefaultHighlightingStyle, LexicalParseFlags.None);
			defaultStart = -1;
		}

		private Token Add(int start, int end, int id, string key, LexicalState state, HighlightingStyle style, LexicalParseFlags flags)
		{
			Token token = new Token(document, start, end, id, key, state, state.Language ?? language, style, Parent, stack.Count - 1, flags);
			token.IsWhitespace = end > start && text.Substring(start, end - start).Trim().Length == 0;
			tokens.Add(token);
			return token;
		}

		/// <summary>
		/// The end of the innermost scope, of the scopes below it while those above have no end of their own,
		/// or of a scope whose end ends everything in it.
		/// </summary>
		private bool TryEnd()
		{
			bool reach = true;
			for (int i = stack.Count - 1; i > 0; i--)
			{
				Frame frame = stack[i];
				bool check = reach || frame.EndAlwaysChecked;
				reach = reach && frame.End == null;
				int length = check && frame.End != null ? frame.End.Match(text, position) : 0;
				if (length == 0)
					continue;
				FlushDefault();
				stack.RemoveRange(i, stack.Count - i);
				if (!frame.EndOnlyLooks)
					Add(position, position + length, frame.End.TokenID, frame.End.TokenKey, frame.State, frame.End.Style ?? frame.State.DefaultHighlightingStyle, LexicalParseFlags.End);
				if (!frame.EndOnlyLooks)
				{
					position += length;
					LexicalScopeLexicalStateTransition transition = frame.Scope != null ? frame.Scope.LexicalStateTransition : null;
					if (transition != null && transition.LexicalState != null)
						stack.Add(new Frame { State = transition.LexicalState, End = transition.ExitPatternGroup, Start = frame.Start, EndOnlyLooks = true, EndAlwaysChecked = true });
				}
				return true;
			}
			return false;
		}

		/// <summary>A scope of a child state that starts here.</summary>
		private bool TryScopes()
		{
			foreach (LexicalState child in Top.State.ChildLexicalStates)
			{
				foreach (LexicalScope scope in child.LexicalScopes)
				{
					int length = scope.StartLexicalPatternGroup != null ? scope.StartLexicalPatternGroup.Match(text, position) : 0;
					if (length == 0)
						continue;
					FlushDefault();
					LexicalPatternGroup group = scope.StartLexicalPatternGroup;
					Token start = Add(position, position + length, group.TokenID, group.TokenKey, child, group.Style ?? child.DefaultHighlightingStyle, LexicalParseFlags.Start);
					position += length;
					Frame frame = new Frame { State = child, End = scope.EndLexicalPatternGroup, Scope = scope, Start = start };
					stack.Add(frame);
					if (child.LexicalStateTransitionLexicalState != null)
					{
						frame.EndAlwaysChecked = true;
						stack.Add(new Frame { State = child.LexicalStateTransitionLexicalState, Start = start });
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>The longest pattern group match of the current state (the first one on a tie).</summary>
		private bool TryGroups()
		{
			LexicalPatternGroup best = null;
			int bestLength = 0;
			foreach (LexicalPatternGroup group in Top.State.LexicalPatternGroups)
			{
				int length = group.Match(text, position);
				if (length > bestLength)
				{
					best = group;
					bestLength = length;
				}
			}
			if (best == null)
				return false;
			FlushDefault();
			Add(position, position + bestLength, best.TokenID, best.TokenKey, Top.State, best.Style ?? Top.State.DefaultHighlightingStyle, LexicalParseFlags.None);
			position += bestLength;
			return true;
		}
	}

	/// <summary>
	/// Walks the document's tokens by index: Peek gives the current token (the end-of-document token past
	/// the end), Read gives it and moves on, ReadReverse moves back and gives the token there.
	/// </summary>
	public class TokenStream
	{
		private Document document;
		private TokenCollection tokens;
		private int position;

		internal TokenStream(Document document, int index)
		{
			this.document = document;
			tokens = document.Tokens;
			Position = index;
		}

		public Document Document { get { return document; } }

		public int Position
		{
			get { return position; }
			set { position = Math.Max(0, Math.Min(value, tokens.Count - 1)); }
		}

		public bool IsPastEnd { get { return position >= tokens.Count - 1; } }

		public Token Peek() { return tokens[position]; }

		public Token Read()
		{
			Token token = tokens[position];
			Position = position + 1;
			return token;
		}

		public Token ReadReverse()
		{
			Position = position - 1;
			return tokens[position];
		}

		/// <summary>Steps one token in the direction, then on past whitespace tokens.</summary>
		public void FindNonWhitespace(bool forward)
		{
			do
			{
				int before = position;
				Position = position + (forward ? 1 : -1);
				if (position == before)
					return;
			}
			while (tokens[position].IsWhitespace);
		}
	}

	/// <summary>A character position in the document with the token that holds it.</summary>
	public class TextStream
	{
		private Document document;
		private int position;

		internal TextStream(Document document, int offset)
		{
			this.document = document;
			Position = offset;
		}

		public int Position
		{
			get { return position; }
			set { position = Math.Max(0, Math.Min(value, document.Length)); }
		}

		public Token CurrentToken { get { return document.Tokens.GetTokenAtOffset(position); } }

		public void GoToPreviousToken()
		{
			int index = document.Tokens.IndexOf(position);
			Position = index > 0 ? document.Tokens[index - 1].StartOffset : 0;
		}

		public void GoToNextToken()
		{
			int index = document.Tokens.IndexOf(position);
			Position = document.Tokens[Math.Min(index + 1, document.Tokens.Count - 1)].StartOffset;
		}
	}
}
