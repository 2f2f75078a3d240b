/*
 * Visual Basic token IDs 1 to 56 and state IDs 1 to 5, followed by a parser that builds outlining
 * itself. Automatic outlining is turned off, so nodes come only from GetTokenOutliningAction,
 * which maps token keys, and for some keys the token text, to Start or End actions under shared
 * outlining keys. After the first parse, PostParse can collapse one kind of node, and
 * SetOutliningNodeCollapsedText sets the text a collapsed node shows. The ISyntaxEditorProxy
 * members forward calls and the parse context to this parser's own members.
 */
using System;
using ActiproSoftware.SyntaxEditor;
using CodeSmith.Studio;

namespace CodeSmith.Studio
{
	public class VBTokens
	{
		public const int Default = 1;
		public const int Whitespace = 2;
		public const int LineTerminator = 3;
		public const int OpenParenthesis = 4;
		public const int CloseParenthesis = 5;
		public const int ExitReservedWord = 6;
		public const int SubReservedWord = 7;
		public const int FunctionReservedWord = 8;
		public const int PropertyReservedWord = 9;
		public const int ClassReservedWord = 10;
		public const int InterfaceReservedWord = 11;
		public const int EnumReservedWord = 12;
		public const int StructureReservedWord = 13;
		public const int ModuleReservedWord = 14;
		public const int NamespaceReservedWord = 15;
		public const int EndSubReservedWord = 16;
		public const int EndFunctionReservedWord = 17;
		public const int EndPropertyReservedWord = 18;
		public const int EndClassReservedWord = 19;
		public const int EndInterfaceReservedWord = 20;
		public const int EndEnumReservedWord = 21;
		public const int EndStructureReservedWord = 22;
		public const int EndModuleReservedWord = 23;
		public const int EndNamespaceReservedWord = 24;
		public const int Punctuation = 25;
		public const int NativeType = 26;
		public const int Boolean = 27;
		public const int Me = 28;
		public const int MyBase = 29;
		public const int ReservedWordOperator = 30;
		public const int ReservedWord = 31;
		public const int Identifier = 32;
		public const int Operator = 33;
		public const int RealNumber = 34;
		public const int IntegerNumber = 35;
		public const int HexIntegerNumber = 36;
		public const int StringDefault = 37;
		public const int StringEscapedCharacter = 38;
		public const int StringWhitespace = 39;
		public const int StringWord = 40;
		public const int StringDefaultToken2 = 41;
		public const int StringStart = 42;
		public const int StringEnd = 43;
		public const int CommentDefault = 44;
		public const int CommentWhitespace = 45;
		public const int CommentURL = 46;
		public const int CommentWord = 47;
		public const int CommentStart = 48;
		public const int CommentEnd = 49;
		public const int PreProcessorDirectiveDefault = 50;
		public const int PreProcessorDirectiveWhitespace = 51;
		public const int PreProcessorDirectiveWord = 52;
		public const int RegionPreProcessorDirectiveStart = 53;
		public const int PreProcessorDirectiveEnd = 54;
		public const int EndRegionPreProcessorDirectiveStart = 55;
		public const int EndRegionPreProcessorDirectiveEnd = 56;
	}
}

namespace CodeSmith.Studio
{
	public class VBStates
	{
		public const int DefaultState = 1;
		public const int StringState = 2;
		public const int CommentState = 3;
		public const int PreProcessorDirectiveState = 4;
		public const int PreProcessorDirectiveCommentState = 5;
	}
}

internal class VBSemanticParser : NamespaceAwareParser, ISyntaxEditorProxy
{
	/// <summary>
	/// Stored through ParentSemanticParser; nothing in this class reads it.
	/// </summary>
	private SemanticDefaultParser _parentSemanticParser = null;

	public VBSemanticParser() : base()
	{

	}

	/// <summary>
	/// None means the parser adds no outlining on its own; every node comes from
	/// GetTokenOutliningAction.
	/// </summary>
	public override AutomaticOutliningSupportType AutomaticOutliningSupportType
	{
		get
		{
			return AutomaticOutliningSupportType.None;
		}
	}

	/// <summary>
	/// Pairs of keys give Start and End under the same outlining key. Text comparisons ignore case.
	/// A token whose key matches none of the branches leaves both ref arguments unchanged, and no
	/// node action is taken for it.
	/// </summary>
	public override void GetTokenOutliningAction(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction)
	{
		int position = tokenStream.Position;
		Token currentToken = tokenStream.Peek();
		string key = currentToken.Key;

		if (key == StringDecoder.Decode("ᒶᓞᓕᓝᓒᒵᓒᓗᓎᒬᓘᓖᓖᓎᓗᓝᒼᓝᓊᓛᓝᒽᓘᓔᓎᓗ"))
		{
			outliningKey = StringDecoder.Decode("ᒶᓞᓕᓝᓒᒵᓒᓗᓎᒬᓘᓖᓖᓎᓗᓝ");
			tokenAction = OutliningNodeAction.Start;
		}
		else if (key == StringDecoder.Decode("ᒶᓞᓕᓝᓒᒵᓒᓗᓎᒬᓘᓖᓖᓎᓗᓝᒮᓗᓍᒽᓘᓔᓎᓗ"))
		{
			outliningKey = StringDecoder.Decode("ᒶᓞᓕᓝᓒᒵᓒᓗᓎᒬᓘᓖᓖᓎᓗᓝ");
			tokenAction = OutliningNodeAction.End;
		}
		else if (key == StringDecoder.Decode("ᒻᓎᓐᓒᓘᓗᒼᓝᓊᓛᓝᒽᓘᓔᓎᓗ"))
		{
			outliningKey = StringDecoder.Decode("ᒻᓎᓐᓒᓘᓗ");
			tokenAction = OutliningNodeAction.Start;
		}
		else if (key == StringDecoder.Decode("ᒮᓗᓍᒻᓎᓐᓒᓘᓗᒼᓝᓊᓛᓝᒽᓘᓔᓎᓗ"))
		{
			outliningKey = StringDecoder.Decode("ᒻᓎᓐᓒᓘᓗ");
			tokenAction = OutliningNodeAction.End;
		}
		else if (key == StringDecoder.Decode("ᒻᓎᓜᓎᓛᓟᓎᓍᓀᓘᓛᓍᒽᓘᓔᓎᓗ"))
		{
			// The word starts a block only when the next non-whitespace token is neither of two
			// specific words; the stream is rewound before the caller sees it.
			if (string.Compare(tokenStream.Document.GetTokenText(currentToken), StringDecoder.Decode("ᒫᒮᒰᒲᒷ"), true) == 0)
			{
				// This moves the stream past whitespace to the next token; the position read at
				// entry is put back once that token has been read.
				tokenStream.FindNonWhitespace(true);
				Token nextToken = tokenStream.Peek();
				tokenStream.Position = position;
				if (string.Compare(tokenStream.Document.GetTokenText(nextToken), StringDecoder.Decode("ᒽᒻᒪᒷᒼᒪᒬᒽᒲᒸᒷ"), true) != 0 && string.Compare(tokenStream.Document.GetTokenText(nextToken), StringDecoder.Decode("ᒽᒻᒪᒷ"), true) != 0)
				{
					outliningKey = StringDecoder.Decode("ᒫᓎᓐᓒᓗᒮᓗᓍ");
					tokenAction = OutliningNodeAction.Start;
				}
			}
			if (string.Compare(tokenStream.Document.GetTokenText(currentToken), StringDecoder.Decode("ᒮᒷᒭ"), true) == 0)
			{
				outliningKey = StringDecoder.Decode("ᒫᓎᓐᓒᓗᒮᓗᓍ");
				tokenAction = OutliningNodeAction.End;
			}
		}
		else if (key == StringDecoder.Decode("ᒯᓞᓗᓌᓝᓒᓘᓗᒽᓘᓔᓎᓗ"))
		{
			// A single word for this key opens the same block key that the branch above closes.
			if (string.Compare(tokenStream.Document.GetTokenText(currentToken), StringDecoder.Decode("ᒬᒪᒼᒮ"), true) == 0)
			{
				outliningKey = StringDecoder.Decode("ᒫᓎᓐᓒᓗᒮᓗᓍ");
				tokenAction = OutliningNodeAction.Start;
			}
		}
	}

	public override void PostParse(Document document, DocumentModification modification)
	{
		// Collapsing happens only on the initial parse and only when the configuration asks for
		// it, so later reparses keep the user's expanded nodes.
		if (modification.HasFlag(DocumentModificationFlags.InitialParse))
		{
			if (Configuration.GetConfiguration().AutoCollapseRegions)
			{
				document.Outlining.RootNode.CollapseDescendants(StringDecoder.Decode("ᒻᓎᓐᓒᓘᓗ"));
			}
		}
	}

	public override void SetOutliningNodeCollapsedText(OutliningNode node)
	{
		TokenCollection tokens = node.Document.Tokens;
		// Maps the node's start offset to the index of the token that opened it.
		int startIndex = tokens.IndexOf(node.StartOffset);

		string text;
		string key = tokens[startIndex].Key;
		if (key == StringDecoder.Decode("ᒶᓞᓕᓝᓒᒵᓒᓗᓎᒬᓘᓖᓖᓎᓗᓝᒼᓝᓊᓛᓝᒽᓘᓔᓎᓗ"))
		{
			node.CollapsedText = StringDecoder.Decode("ᒘᒓᒓᒘ");
		}
		else if (key == StringDecoder.Decode("ᒻᓎᓐᓒᓘᓗᒼᓝᓊᓛᓝᒽᓘᓔᓎᓗ"))
		{
			text = string.Empty;
			// Joins the text of the tokens after the opening token up to a stopping key, or up to
			// the end of the document; other node keys keep their existing CollapsedText.
			while (++startIndex < tokens.Count)
			{
				if (tokens[startIndex].Key == StringDecoder.Decode("ᒬᓘᓖᓖᓎᓗᓝᒼᓝᓛᓒᓗᓐᒮᓗᓍᒽᓘᓔᓎᓗ"))
					break;

				text += node.Document.GetTokenText(tokens[startIndex]);
			}
			node.CollapsedText = text.Trim();
		}
	}

	#region ISyntaxEditorProxy Members

	/// <summary>
	/// Each proxy forwards to the same-named member of this parser, so callers can reach it through
	/// ISyntaxEditorProxy.
	/// </summary>
	public void TriggerActivatedProxy(SyntaxEditor syntaxEditor, Trigger trigger)
	{
		this.TriggerActivated(syntaxEditor, trigger);
	}
	public void PreParseProxy(Document document, DocumentModification modification)
	{
		this.PreParse(document, modification);
	}
	public void GetTokenOutliningActionProxy(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction)
	{
		this.GetTokenOutliningAction(tokenStream, ref outliningKey, ref tokenAction);
	}
	public void PostParseProxy(Document document, DocumentModification modification)
	{
		this.PostParse(document, modification);
	}
	public void SetOutliningNodeCollapsedTextProxy(OutliningNode node)
	{
		this.SetOutliningNodeCollapsedText(node);
	}
	public SemanticDefaultParser ParentSemanticParser
	{
		get
		{
			return _parentSemanticParser;
		}
		set
		{
			_parentSemanticParser = value;
		}
	}
	/// <summary>
	/// Explicit implementation that reads and writes the base parser's Context.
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
	#endregion
}
