// Stand-in for the outside editor control library (namespace ActiproSoftware.SyntaxEditor): the document (text with "\n" line ends, lines, files, the parse cycle) and its undo/redo stacks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;

namespace ActiproSoftware.SyntaxEditor
{
	/// <summary>The text being edited, its tokens, outlining, indicators and undo history.</summary>
	public class Document
	{
		private string text = string.Empty;
		private List<int> lineStarts = new List<int> { 0 };
		private SyntaxLanguage language;
		private TokenCollection tokens;
		private bool modified;
		private DocumentIndicatorCollection indicators;
		private DocumentOutlining outlining;
		private UndoRedoManager undoRedo;
		private System.Windows.Forms.Timer idleTimer;

		public Document()
		{
			SpacesInTab = 4;
			indicators = new DocumentIndicatorCollection(this);
			outlining = new DocumentOutlining(this);
			undoRedo = new UndoRedoManager(this);
			language = SyntaxLanguage.PlainText;
		}

		/// <summary>Raised after each change of the text, with the change.</summary>
		internal event EventHandler<DocumentChangeEventArgs> TextChanged;
		internal event EventHandler ModifiedChanged;
		internal event EventHandler IndicatorsChanged;

		internal void OnIndicatorsChanged()
		{
			if (IndicatorsChanged != null)
				IndicatorsChanged(this, EventArgs.Empty);
		}

		public string Text
		{
			get { return text; }
			set { Replace(0, text.Length, value, "Replace", DocumentModificationFlags.Programmatic | DocumentModificationFlags.InitialParse | DocumentModificationFlags.Idle); }
		}

		public int Length { get { return text.Length; } }
		public bool ReadOnly { get; set; }
		public int SpacesInTab { get; set; }
		public bool LineModificationMarkingEnabled { get; set; }
		public DocumentLineCollection Lines { get { return new DocumentLineCollection(this); } }
		public CharacterCollection Characters { get { return new CharacterCollection(this); } }
		public DocumentIndicatorCollection Indicators { get { return indicators; } }
		public DocumentOutlining Outlining { get { return outlining; } }
		public UndoRedoManager UndoRedo { get { return undoRedo; } }

		public bool Modified
		{
			get { return modified; }
			set
			{
				if (modified == value)
					return;
				modified = value;
				if (ModifiedChanged != null)
					ModifiedChanged(this, EventArgs.Empty);
			}
		}

		public SyntaxLanguage Language
		{
			get { return language; }
			set
			{
				language = value ?? SyntaxLanguage.PlainText;
				Parse(new DocumentModification(DocumentModificationFlags.InitialParse | DocumentModificationFlags.Idle, 0, text.Length, 0));
			}
		}

		public TokenCollection Tokens
		{
			get
			{
				if (tokens == null)
					tokens = Lexer.Lex(this, text, language);
				return tokens;
			}
		}

		internal List<int> LineStarts { get { return lineStarts; } }

		/// <summary>Kept for the callers: this stand-in draws no modification marks.</summary>
		public void ChangeLineModificationMarkColor(Color oldColor, Color newColor)
		{
		}

		public string GetSubstring(int offset, int length)
		{
			offset = Math.Max(0, Math.Min(offset, text.Length));
			return text.Substring(offset, Math.Max(0, Math.Min(length, text.Length - offset)));
		}

		public string GetText(LineEndStyle lineEndStyle)
		{
			return text.Replace("\n", LineEnd(lineEndStyle));
		}

		public string GetTokenText(Token token)
		{
			return GetSubstring(token.StartOffset, token.Length);
		}

		internal static string LineEnd(LineEndStyle style)
		{
			switch (style)
			{
				case LineEndStyle.CarriageReturnNewline: return "\r\n";
				case LineEndStyle.NewLine: return "\n";
				default: return Environment.NewLine;
			}
		}

		public ActiproSoftware.Drawing.Range GetWordRange(int offset)
		{
			int start, end;
			FindWord(offset, out start, out end);
			return new ActiproSoftware.Drawing.Range(start, end);
		}

		/// <summary>The word at the offset (or just before it); empty when there is none.</summary>
		public string GetWordText(int offset)
		{
			int start, end;
			FindWord(offset, out start, out end);
			return start < end && LexicalPatternGroup.IsWord(text[start]) ? text.Substring(start, end - start) : string.Empty;
		}

		internal void FindWord(int offset, out int start, out int end)
		{
			offset = Math.Max(0, Math.Min(offset, text.Length));
			if ((offset == text.Length || !LexicalPatternGroup.IsWord(text[offset])) && offset > 0 && LexicalPatternGroup.IsWord(text[offset - 1]))
				offset--;
			start = end = offset;
			if (offset == text.Length)
				return;
			bool word = LexicalPatternGroup.IsWord(text[offset]);
			if (!word && !char.IsWhiteSpace(text[offset]))
			{
				end = offset + 1;
				return;
			}
			while (start > 0 && Same(text[start - 1], word))
				start--;
			while (end < text.Length && Same(text[end], word))
				end++;
		}

		private static bool Same(char c, bool word)
		{
			return word ? LexicalPatternGroup.IsWord(c) : (c == ' ' || c == '\t');
		}

		public int PositionToOffset(Position position)
		{
			int line = Math.Max(0, Math.Min(position.Line, lineStarts.Count - 1));
			return Math.Min(lineStarts[line] + Math.Max(0, position.Character), LineEndOffset(line));
		}

		public Position OffsetToPosition(int offset)
		{
			offset = Math.Max(0, Math.Min(offset, text.Length));
			int line = LineIndex(offset);
			return new Position(line, offset - lineStarts[line]);
		}

		internal int LineIndex(int offset)
		{
			int index = lineStarts.BinarySearch(offset);
			return index >= 0 ? index : ~index - 1;
		}

		internal int LineEndOffset(int line)
		{
			return line + 1 < lineStarts.Count ? lineStarts[line + 1] - 1 : text.Length;
		}

		public TokenStream GetTokenStream(int tokenIndex)
		{
			return new TokenStream(this, tokenIndex);
		}

		public TextStream GetTextStream(int offset)
		{
			return new TextStream(this, offset);
		}

		public void LoadFile(string path, Encoding encoding)
		{
			string content;
			using (StreamReader reader = new StreamReader(path, encoding, true))
				content = reader.ReadToEnd();
			Replace(0, text.Length, content, "Load", DocumentModificationFlags.Load | DocumentModificationFlags.InitialParse | DocumentModificationFlags.Idle);
			Modified = false;
		}

		public void SaveFile(string path, LineEndStyle lineEndStyle)
		{
			SaveFile(path, new UTF8Encoding(false), lineEndStyle);
		}

		public void SaveFile(string path, Encoding encoding, LineEndStyle lineEndStyle)
		{
			File.WriteAllText(path, GetText(lineEndStyle), encoding);
		}

		/// <summary>Writes the text as an HTML page (one pre block, colours of the token styles).</summary>
		public void SaveFileAsHtml(string path, HtmlExportType exportType, LineEndStyle lineEndStyle)
		{
			StringBuilder html = new StringBuilder("<html><body><pre>");
			foreach (Token token in Tokens)
			{
				string part = WebUtility.HtmlEncode(GetTokenText(token));
				HighlightingStyle style = token.Style;
				if (style != null && !style.ForeColor.IsEmpty && part.Trim().Length > 0)
					html.Append("<span style=\"color:").Append(ColorTranslator.ToHtml(style.ForeColor)).Append("\">").Append(part).Append("</span>");
				else
					html.Append(part);
			}
			html.Append("</pre></body></html>\n");
			File.WriteAllText(path, html.ToString().Replace("\n", LineEnd(lineEndStyle)));
		}

		/// <summary>Writes the text as an RTF document in the given font.</summary>
		public void SaveFileAsRtf(string path, Font font, LineEndStyle lineEndStyle)
		{
			StringBuilder rtf = new StringBuilder();
			rtf.Append(@"{\rtf1\ansi\deff0{\fonttbl{\f0 ").Append(font != null ? font.Name : "Courier New").Append(@";}}\f0\fs")
				.Append(font != null ? (int)(font.SizeInPoints * 2) : 20).Append(' ');
			foreach (char c in text)
			{
				if (c == '\\' || c == '{' || c == '}')
					rtf.Append('\\').Append(c);
				else if (c == '\n')
					rtf.Append(@"\par").Append(LineEnd(lineEndStyle));
				else if (c > 127)
					rtf.Append(@"\u").Append((int)(short)c).Append('?');
				else
					rtf.Append(c);
			}
			rtf.Append('}');
			File.WriteAllText(path, rtf.ToString(), Encoding.ASCII);
		}

		/// <summary>
		/// The one way the text changes: replaces a range, records an undo step, moves indicators and reparses.
		/// </summary>
		internal void Replace(int offset, int length, string insert, string stepName, DocumentModificationFlags flags)
		{
			offset = Math.Max(0, Math.Min(offset, text.Length));
			length = Math.Max(0, Math.Min(length, text.Length - offset));
			insert = (insert ?? string.Empty).Replace("\r\n", "\n").Replace('\r', '\n');
			string removed = text.Substring(offset, length);
			if (removed.Length == 0 && insert.Length == 0 && (flags & DocumentModificationFlags.InitialParse) == 0)
				return;
			if (stepName != null)
				undoRedo.Record(offset, removed, insert, stepName);
			bool reachesEnd = offset + length == text.Length;
			text = text.Substring(0, offset) + insert + text.Substring(offset + length);
			lineStarts = new List<int> { 0 };
			for (int i = text.IndexOf('\n'); i >= 0; i = text.IndexOf('\n', i + 1))
				lineStarts.Add(i + 1);
			indicators.Shift(offset, removed, insert.Length, reachesEnd);
			if (insert.Length > 0)
				flags |= DocumentModificationFlags.Insert;
			if (length > 0)
				flags |= DocumentModificationFlags.Delete;
			DocumentModification modification = new DocumentModification(flags, offset, insert.Length, length);
			if ((flags & DocumentModificationFlags.Load) == 0)
				Modified = true;
			Parse(modification);
			if (TextChanged != null)
				TextChanged(this, new DocumentChangeEventArgs(modification));
			if ((flags & DocumentModificationFlags.Idle) == 0)
				StartIdleTimer();
		}

		/// <summary>The parse cycle: PreParse, lexing, the outlining pass, PostParse.</summary>
		private void Parse(DocumentModification modification)
		{
			SemanticParser parser = language.SemanticParser;
			if (parser != null)
				parser.PreParse(this, modification);
			TokenCollection old = tokens;
			tokens = null;
			if (old != null)
				Lexer.KeepSemanticData(old, Tokens, modification);
			outlining.Update(parser, modification);
			if (parser != null)
				parser.PostParse(this, modification);
		}

		/// <summary>Half a second after the last edit the parser gets an Idle pass over the whole document.</summary>
		private void StartIdleTimer()
		{
			if (idleTimer == null)
			{
				idleTimer = new System.Windows.Forms.Timer();
				idleTimer.Interval = 500;
				idleTimer.Tick += delegate
				{
					idleTimer.Stop();
					if (language.SemanticParser != null)
						language.SemanticParser.PostParse(this, new DocumentModification(DocumentModificationFlags.Idle, 0, text.Length, 0));
				};
			}
			idleTimer.Stop();
			idleTimer.Start();
		}
	}

	internal class DocumentChangeEventArgs : EventArgs
	{
		public DocumentChangeEventArgs(DocumentModification modification) { Modification = modification; }
		public DocumentModification Modification { get; private set; }
	}

	/// <summary>One line; its offsets exclude the line end.</summary>
	public class DocumentLine
	{
		private Document document;
		private int index;

		internal DocumentLine(Document document, int index) { this.document = document; this.index = index; }

		public int StartOffset { get { return document.LineStarts[index]; } }
		public int EndOffset { get { return document.LineEndOffset(index); } }
		public int Length { get { return EndOffset - StartOffset; } }
		public LineIndicatorCollection Indicators { get { return new LineIndicatorCollection(document, index); } }
	}

	public class DocumentLineCollection
	{
		private Document document;

		internal DocumentLineCollection(Document document) { this.document = document; }

		public int Count { get { return document.LineStarts.Count; } }
		public DocumentLine this[int index] { get { return new DocumentLine(document, index); } }
		public int IndexOf(int offset) { return document.LineIndex(Math.Max(0, Math.Min(offset, document.Length))); }
	}

	public class CharacterCollection
	{
		private Document document;

		internal CharacterCollection(Document document) { this.document = document; }

		public char this[int offset] { get { return document.Text[offset]; } }
	}

	/// <summary>The undo and redo stacks of a document; each step is one named change.</summary>
	public class UndoRedoManager
	{
		private Document document;
		private UndoRedoStack undo = new UndoRedoStack(), redo = new UndoRedoStack();
		private bool replaying;

		internal UndoRedoManager(Document document) { this.document = document; }

		public UndoRedoStack UndoStack { get { return undo; } }
		public UndoRedoStack RedoStack { get { return redo; } }
		public bool CanUndo { get { return undo.Count > 0; } }
		public bool CanRedo { get { return redo.Count > 0; } }

		public void Clear()
		{
			undo.Steps.Clear();
			redo.Steps.Clear();
		}

		/// <summary>Records a change; a typed character joins the typing step before it.</summary>
		internal void Record(int offset, string removed, string inserted, string name)
		{
			if (replaying)
				return;
			redo.Steps.Clear();
			UndoStep last = undo.Steps.Count > 0 ? undo.Steps[undo.Steps.Count - 1] : null;
			if (last != null && name == "Typing" && last.Name == name && removed.Length == 0 && last.Offset + last.Inserted.Length == offset && inserted != "\n")
			{
				last.Inserted += inserted;
				return;
			}
			undo.Steps.Add(new UndoStep(name, offset, removed, inserted));
		}

		public void Undo()
		{
			Move(undo, redo, true);
		}

		public void Redo()
		{
			Move(redo, undo, false);
		}

		private void Move(UndoRedoStack from, UndoRedoStack to, bool undoing)
		{
			if (from.Count == 0)
				return;
			UndoStep step = from.Steps[from.Count - 1];
			from.Steps.RemoveAt(from.Count - 1);
			replaying = true;
			try
			{
				if (undoing)
					document.Replace(step.Offset, step.Inserted.Length, step.Removed, step.Name, DocumentModificationFlags.Undo);
				else
					document.Replace(step.Offset, step.Removed.Length, step.Inserted, step.Name, DocumentModificationFlags.Redo);
			}
			finally
			{
				replaying = false;
			}
			to.Steps.Add(step);
		}
	}

	internal class UndoStep
	{
		public UndoStep(string name, int offset, string removed, string inserted) { Name = name; Offset = offset; Removed = removed; Inserted = inserted; }
		public string Name;
		public int Offset;
		public string Removed, Inserted;
	}

	/// <summary>A stack of named steps; the top is at index Count - 1.</summary>
	public class UndoRedoStack
	{
		internal List<UndoStep> Steps = new List<UndoStep>();

		public int Count { get { return Steps.Count; } }
		public string GetName(int index) { return Steps[index].Name; }
	}
}
