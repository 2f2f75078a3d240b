using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Text.RegularExpressions;

namespace CodeSmith.Engine
{
	internal enum SegmentKind
	{
		Literal,
		Code,
		Expression,
		Script,
		Directive
	}

	/// <summary>
	/// One piece of a template: literal text, a code block, an expression, a script block or a
	/// directive with its attributes. Line (1-based) is where Text starts; Indent is the text before
	/// it on that line.
	/// </summary>
	internal class TemplateSegment
	{
		public SegmentKind Kind;
		public string Text;
		public int Line;
		public string Indent;
		public string Name;
		public Hashtable Attributes;
	}

	/// <summary>
	/// Splits template text into segments: comments &lt;%-- --%&gt; are dropped, &lt;%@ %&gt;
	/// directives, &lt;%= %&gt; expressions, &lt;% %&gt; code blocks and &lt;script
	/// runat="template"&gt; blocks are cut out, the rest is literal text.
	/// </summary>
	internal class TemplateParser
	{
		private static readonly Regex ScriptStart = new Regex("\\G<script\\b[^>]*\\brunat\\s*=\\s*[\"']?template[\"']?[^>]*>", RegexOptions.IgnoreCase);
		private static readonly Regex ScriptEnd = new Regex("</script\\s*>", RegexOptions.IgnoreCase);
		private static readonly Regex DirectiveName = new Regex("^\\s*([\\w.]+)");
		private static readonly Regex Attribute = new Regex("([\\w.]+)\\s*=\\s*(?:\"([^\"]*)\"|'([^']*)')");
		private static readonly Regex Header = new Regex("<%@\\s*CodeTemplate\\b(.*?)%>", RegexOptions.IgnoreCase | RegexOptions.Singleline);

		private string _text;
		private string _fileName;
		private ArrayList _lineStarts = new ArrayList();

		public ArrayList Segments = new ArrayList();
		public CompilerErrorCollection Errors = new CompilerErrorCollection();

		/// <summary>
		/// The attributes of the first CodeTemplate directive, keyed without regard to case.
		/// </summary>
		public static Hashtable ReadHeader(string text)
		{
			Match match = Header.Match(text);
			return ReadAttributes(match.Success ? match.Groups[1].Value : string.Empty);
		}

		public TemplateParser(string text, string fileName)
		{
			_text = text;
			_fileName = fileName;
			_lineStarts.Add(0);
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '\n')
					_lineStarts.Add(i + 1);
			}
			Parse();
		}

		private void Parse()
		{
			int position = 0;
			int literalStart = 0;
			while (position < _text.Length)
			{
				int next = _text.IndexOf('<', position);
				if (next < 0)
					break;
				position = next;
				Match script = ScriptStart.Match(_text, position);
				if (string.CompareOrdinal(_text, position, "<%", 0, 2) != 0 && !script.Success)
				{
					position++;
					continue;
				}
				AddSegment(SegmentKind.Literal, literalStart, position - literalStart);
				if (script.Success)
				{
					int bodyStart = position + script.Length;
					Match end = ScriptEnd.Match(_text, bodyStart);
					if (!end.Success)
					{
						AddError(position, "The script block is not closed with </script>.");
						return;
					}
					AddSegment(SegmentKind.Script, bodyStart, end.Index - bodyStart);
					position = end.Index + end.Length;
				}
				else if (string.CompareOrdinal(_text, position, "<%--", 0, 4) == 0)
				{
					int end = _text.IndexOf("--%>", position + 4, StringComparison.Ordinal);
					if (end < 0)
					{
						AddError(position, "The comment is not closed with --%>.");
						return;
					}
					position = end + 4;
				}
				else
				{
					SegmentKind kind = SegmentKind.Code;
					int bodyStart = position + 2;
					if (bodyStart < _text.Length && (_text[bodyStart] == '@' || _text[bodyStart] == '='))
					{
						kind = _text[bodyStart] == '@' ? SegmentKind.Directive : SegmentKind.Expression;
						bodyStart++;
					}
					int end = _text.IndexOf("%>", bodyStart, StringComparison.Ordinal);
					if (end < 0)
					{
						AddError(position, "The block is not closed with %>.");
						return;
					}
					TemplateSegment segment = AddSegment(kind, bodyStart, end - bodyStart);
					if (kind == SegmentKind.Directive)
					{
						Match name = DirectiveName.Match(segment.Text);
						if (!name.Success)
							AddError(position, "The directive has no name.");
						segment.Name = name.Groups[1].Value;
						segment.Attributes = ReadAttributes(segment.Text.Substring(name.Length));
					}
					position = end + 2;
				}
				literalStart = position;
			}
			AddSegment(SegmentKind.Literal, literalStart, _text.Length - literalStart);
		}

		private TemplateSegment AddSegment(SegmentKind kind, int start, int length)
		{
			if (kind == SegmentKind.Literal && length == 0)
				return null;
			TemplateSegment segment = new TemplateSegment();
			segment.Kind = kind;
			segment.Text = _text.Substring(start, length);
			segment.Line = LineOf(start);
			// The line's text before the segment, with everything but tabs made blank: code placed
			// after it keeps the column it has in the template, however tabs are counted.
			char[] indent = _text.Substring((int)_lineStarts[segment.Line - 1], start - (int)_lineStarts[segment.Line - 1]).ToCharArray();
			for (int i = 0; i < indent.Length; i++)
			{
				if (indent[i] != '\t')
					indent[i] = ' ';
			}
			segment.Indent = new string(indent);
			Segments.Add(segment);
			return segment;
		}

		private int LineOf(int offset)
		{
			int index = _lineStarts.BinarySearch(offset);
			return index >= 0 ? index + 1 : ~index;
		}

		private void AddError(int offset, string message)
		{
			int line = LineOf(offset);
			Errors.Add(new CompilerError(_fileName, line, offset - (int)_lineStarts[line - 1] + 1, string.Empty, message));
		}

		private static Hashtable ReadAttributes(string text)
		{
			Hashtable attributes = new Hashtable(StringComparer.OrdinalIgnoreCase);
			foreach (Match match in Attribute.Matches(text))
				attributes[match.Groups[1].Value] = match.Groups[2].Success ? match.Groups[2].Value : match.Groups[3].Value;
			return attributes;
		}
	}
}
