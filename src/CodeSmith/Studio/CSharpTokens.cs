/*
 * Defines the integer token and lexer-state identifiers for C# text, with a TokenID enum that
 * gives a subset of the token IDs other names. TokenID members take their values from CSharpTokens
 * constants, so an int token ID converts to the matching enum member and back. The state IDs in
 * CSharpStates are a separate numbering.
 */
using System;

using ActiproSoftware.SyntaxEditor;

namespace CodeSmith.Studio
{
	/// <summary>
	/// Token IDs run from 1 to 78 with no gaps or repeats, so each int names at most one token
	/// kind; a new token needs a new, unused value such as 79.
	/// </summary>
	public class CSharpTokens
	{
		public const int Default = 1;
		public const int Whitespace = 2;
		public const int LineTerminator = 3;
		public const int OpenParenthesis = 4;
		public const int CloseParenthesis = 5;
		public const int OpenCurlyBrace = 6;
		public const int CloseCurlyBrace = 7;
		public const int OpenSquareBrace = 8;
		public const int CloseSquareBrace = 9;
		public const int Punctuation = 10;
		/// <summary>
		/// Character literals, strings, verbatim strings and each comment kind get their own
		/// Default, Whitespace, Word, Start and End IDs, so text inside them is told apart from
		/// code; here character literals use 20 to 25.
		/// </summary>
		public const int Null = 11;
		public const int NativeType = 12;
		public const int Boolean = 13;
		public const int ReservedWord = 14;
		public const int Identifier = 15;
		public const int Operator = 16;
		public const int RealNumber = 17;
		public const int IntegerNumber = 18;
		public const int HexIntegerNumber = 19;
		public const int CharacterDefault = 20;
		public const int CharacterEscapedCharacter = 21;
		public const int CharacterWhitespace = 22;
		public const int CharacterWord = 23;
		public const int CharacterStart = 24;
		public const int CharacterEnd = 25;
		public const int StringDefault = 26;
		public const int StringEscapedCharacter = 27;
		public const int StringWhitespace = 28;
		public const int StringWord = 29;
		public const int StringStart = 30;
		public const int StringEnd = 31;
		public const int VerbatimStringDefault = 32;
		/// <summary>
		/// Verbatim strings have an escaped-quote ID where character and string literals have an
		/// escaped-character ID.
		/// </summary>
		public const int VerbatimStringEscapedQuote = 33;
		public const int VerbatimStringWhitespace = 34;
		public const int VerbatimStringWord = 35;
		public const int VerbatimStringStart = 36;
		public const int VerbatimStringEnd = 37;
		public const int CommentDefault = 38;
		public const int CommentDelimiter = 39;
		public const int CommentWhitespace = 40;
		public const int CommentURL = 41;
		public const int CommentLineTerminator = 42;
		public const int CommentWord = 43;
		public const int CommentStart = 44;
		public const int CommentEnd = 45;
		public const int MultiLineCommentDefault = 46;
		public const int MultiLineCommentWhitespace = 47;
		public const int MultiLineCommentLineTerminator = 48;
		public const int MultiLineCommentURL = 49;
		public const int MultiLineCommentWord = 50;
		public const int MultiLineCommentStart = 51;
		public const int MultiLineCommentEnd = 52;
		/// <summary>
		/// XML comments add delimiter, start-tag and end-tag IDs on top of the word, whitespace and
		/// URL IDs that comments share.
		/// </summary>
		public const int XMLCommentDefault = 53;
		public const int XMLCommentDelimiter = 54;
		public const int XMLCommentStartTag = 55;
		public const int XMLCommentEndTag = 56;
		public const int XMLCommentWhitespace = 57;
		public const int XMLCommentURL = 58;
		public const int XMLCommentLineTerminator = 59;
		public const int XMLCommentWord = 60;
		public const int XMLCommentStart = 61;
		public const int XMLCommentEnd = 62;
		public const int PreProcessorDirectiveDefault = 63;
		public const int PreProcessorDirectiveWhitespace = 64;
		public const int PreProcessorDirectiveWord = 65;
		/// <summary>
		/// #region and #endregion each have their own start ID, and #endregion also its own end ID
		/// (69); all other directives close with PreProcessorDirectiveEnd (67).
		/// </summary>
		public const int RegionPreProcessorDirectiveStart = 66;
		public const int PreProcessorDirectiveEnd = 67;
		public const int EndRegionPreProcessorDirectiveStart = 68;
		public const int EndRegionPreProcessorDirectiveEnd = 69;
		public const int DefinePreProcessorDirectiveStart = 70;
		public const int UndefPreProcessorDirectiveStart = 71;
		/// <summary>
		/// Each branch of the #if group (#if, #elif, #else, #endif) gets a distinct start ID, 72 to
		/// 75.
		/// </summary>
		public const int IfPreProcessorDirectiveIfStart = 72;
		public const int IfPreProcessorDirectiveElIfStart = 73;
		public const int IfPreProcessorDirectiveElseStart = 74;
		public const int IfPreProcessorDirectiveEndIfStart = 75;
		public const int LinePreProcessorDirectiveStart = 76;
		public const int WarningPreProcessorDirectiveStart = 77;
		public const int ErrorPreProcessorDirectiveStart = 78;
	}

	/// <summary>
	/// The C# token identifiers under the names the C# semantic parser reads them by.
	/// </summary>
	public enum TokenID
	{
		/// <summary>
		/// All 20 members copy CSharpTokens constants, so casting an int token ID of, say, 15 gives
		/// Identifier.
		/// </summary>
		Whitespace = CSharpTokens.Whitespace,
		LineTerminator = CSharpTokens.LineTerminator,
		OpenParenthesis = CSharpTokens.OpenParenthesis,
		CloseParenthesis = CSharpTokens.CloseParenthesis,
		OpenCurlyBrace = CSharpTokens.OpenCurlyBrace,
		CloseCurlyBrace = CSharpTokens.CloseCurlyBrace,
		OpenSquareBrace = CSharpTokens.OpenSquareBrace,
		CloseSquareBrace = CSharpTokens.CloseSquareBrace,
		/// <summary>
		/// Renamed members keep the constant's value: PrimitiveType is NativeType (12),
		/// BooleanLiteral is Boolean (13) and Keyword is ReservedWord (14).
		/// </summary>
		PrimitiveType = CSharpTokens.NativeType,
		BooleanLiteral = CSharpTokens.Boolean,
		Keyword = CSharpTokens.ReservedWord,
		Identifier = CSharpTokens.Identifier,
		Operator = CSharpTokens.Operator,
		MultiLineCommentStart = CSharpTokens.MultiLineCommentStart,
		MultiLineCommentEnd = CSharpTokens.MultiLineCommentEnd,
		/// <summary>
		/// Documentation comments are the XML comment tokens, 61 and 62.
		/// </summary>
		DocumentationCommentStart = CSharpTokens.XMLCommentStart,
		DocumentationCommentEnd = CSharpTokens.XMLCommentEnd,
		/// <summary>
		/// The region directives map to their start tokens, 66 and 68, not to their end tokens.
		/// </summary>
		RegionPreProcessorDirective = CSharpTokens.RegionPreProcessorDirectiveStart,
		PreProcessorDirectiveEnd = CSharpTokens.PreProcessorDirectiveEnd,
		EndRegionPreProcessorDirective = CSharpTokens.EndRegionPreProcessorDirectiveStart
	}

	public class CSharpStates
	{
		/// <summary>
		/// State IDs start at 1 like token IDs but are unrelated to them; state 3 is StringState,
		/// while token 3 is LineTerminator.
		/// </summary>
		public const int DefaultState = 1;
		public const int CharacterState = 2;
		public const int StringState = 3;
		public const int VerbatimStringState = 4;
		public const int CommentState = 5;
		public const int MultiLineCommentState = 6;
		public const int XMLCommentState = 7;
		public const int PreProcessorDirectiveState = 8;
		public const int PreProcessorDirectiveCommentState = 9;
	}
}
