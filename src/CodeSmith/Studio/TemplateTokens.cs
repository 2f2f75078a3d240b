/*
 * Integer IDs for template syntax: TemplateTokens numbers lexer token kinds from 1000 to 1031, and
 * TemplateStates numbers lexer states from 1000 to 1009. The two classes reuse the same numbers,
 * so an ID means something only together with its class. Within each class every value is
 * distinct.
 */
using ActiproSoftware.SyntaxEditor;

using CodeSmith.Studio;

namespace CodeSmith.Studio
{
	public class TemplateTokens
	{
		public const int TemplateCommentStart = 1000;
		public const int TemplateCommentDefault = 1001;
		public const int TemplateCommentEnd = 1002;
		public const int TemplateDirectiveStart = 1003;
		public const int TemplateDirectiveDefault = 1004;
		public const int TemplateDirectiveEnd = 1005;
		/// <summary>
		/// Start, default and end variants are not always consecutive in that order; for example,
		/// attribute values use Start 1015, End 1016, Default 1017.
		/// </summary>
		public const int TemplateScriptStartTagStart = 1006;
		public const int TemplateScriptDefault = 1007;
		public const int TemplateScriptEndTagEnd = 1008;
		public const int TemplateCodeBlockStart = 1009;
		public const int TemplateCodeBlockDefault = 1010;
		public const int TemplateCodeBlockEnd = 1011;
		public const int TemplateExpressionStart = 1012;
		public const int TemplateExpressionDefault = 1013;
		public const int TemplateExpressionEnd = 1014;
		public const int TemplateScriptTagAttributeValueStart = 1015;
		public const int TemplateScriptTagAttributeValueEnd = 1016;
		public const int TemplateScriptTagAttributeValueDefault = 1017;
		public const int TemplateScriptTagName = 1018;
		public const int TemplateScriptTagAttributeDefault = 1019;
		public const int TemplateScriptStartTagAttribute = 1020;
		public const int TemplateScriptStartTagEnd = 1021;
		public const int TemplateScriptEndTagStart = 1022;
		public const int TemplateScriptStartTagDefault = 1023;
		public const int TemplateScriptEndTagDefault = 1024;
		public const int TemplateDirectiveAttributeValueStart = 1025;
		public const int TemplateDirectiveAttributeValueEnd = 1026;
		public const int TemplateDirectiveAttributeValue = 1027;
		public const int TemplateDirectiveAttributeValueDefault = 1028;
		public const int TemplateDirectiveAttributeDefault = 1029;
		public const int TemplateDirectiveName = 1030;
		public const int TemplateDirectiveAttributeName = 1031;
	}
}

namespace CodeSmith.Studio
{
	public class TemplateStates
	{
		/// <summary>
		/// These start at 1000 like TemplateTokens, so a state ID must never be compared with a
		/// token ID.
		/// </summary>
		public const int TemplateCodeBlock = 1000;
		public const int TemplateExpression = 1001;
		public const int TemplateDirective = 1002;
		public const int TemplateComment = 1003;
		public const int TemplateScriptTagAttributeValue = 1004;
		public const int TemplateScriptTagAttribute = 1005;
		public const int TemplateScriptStartTag = 1006;
		public const int TemplateScriptEndTag = 1007;
		public const int TemplateDirectiveAttributeValue = 1008;
		public const int TemplateDirectiveAttribute = 1009;
	}
}
