// Stand-in for the outside editor control library (namespace ActiproSoftware.SyntaxEditor): indicators (bookmarks on lines, error and mark spans) kept by name and moved with the text.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ActiproSoftware.SyntaxEditor
{
	/// <summary>A mark on the document; the name (its type's name without "Indicator") is the key for Clear.</summary>
	public abstract class Indicator
	{
		private string name;

		protected Indicator(string name) { this.name = name; }

		internal static string NameOf(Type type)
		{
			return type.Name.EndsWith("Indicator") ? type.Name.Substring(0, type.Name.Length - 9) : type.Name;
		}

		public string Name { get { return name; } }
		public object Tag { get; set; }
		internal int StartOffset;
		internal int EndOffset;
		internal abstract Color Color { get; }
	}

	/// <summary>An indicator on a whole line.</summary>
	public abstract class LineIndicator : Indicator
	{
		protected LineIndicator(string name) : base(name) { }
	}

	public class BookmarkIndicator : LineIndicator
	{
		public const string DefaultName = "Bookmark";

		public BookmarkIndicator() : base(DefaultName) { }
		internal override Color Color { get { return Color.SteelBlue; } }
	}

	/// <summary>An indicator on a range of text.</summary>
	public class SpanIndicator : Indicator
	{
		public SpanIndicator() : base(NameOf(typeof(SpanIndicator))) { }
		public SpanIndicator(string name) : base(name) { }
		protected SpanIndicator(Type type) : base(NameOf(type)) { }

		internal override Color Color { get { return Color.FromArgb(255, 255, 160); } }
	}

	public class SyntaxErrorIndicator : SpanIndicator
	{
		public SyntaxErrorIndicator() : base(typeof(SyntaxErrorIndicator)) { }
		internal override Color Color { get { return Color.FromArgb(255, 200, 200); } }
	}

	public class CompilerErrorIndicator : SpanIndicator
	{
		public CompilerErrorIndicator() : base(typeof(CompilerErrorIndicator)) { }
		internal override Color Color { get { return Color.FromArgb(200, 240, 200); } }
	}

	public class GrammarErrorIndicator : SpanIndicator
	{
		public GrammarErrorIndicator() : base(typeof(GrammarErrorIndicator)) { }
		internal override Color Color { get { return Color.FromArgb(200, 220, 255); } }
	}

	/// <summary>All indicators of a document.</summary>
	public class DocumentIndicatorCollection
	{
		private Document document;
		internal List<Indicator> Items = new List<Indicator>();

		internal DocumentIndicatorCollection(Document document) { this.document = document; }

		public int Count { get { return Items.Count; } }

		public void Add(LineIndicator indicator, int lineIndex)
		{
			indicator.StartOffset = indicator.EndOffset = document.Lines[Math.Max(0, Math.Min(lineIndex, document.Lines.Count - 1))].StartOffset;
			Items.Add(indicator);
			document.OnIndicatorsChanged();
		}

		public void Add(SpanIndicator indicator, int offset, int length)
		{
			indicator.StartOffset = Math.Max(0, Math.Min(offset, document.Length));
			indicator.EndOffset = Math.Min(indicator.StartOffset + Math.Max(0, length), document.Length);
			Items.Add(indicator);
			document.OnIndicatorsChanged();
		}

		public void Clear(string indicatorName)
		{
			Items.RemoveAll(delegate(Indicator i) { return i.Name == indicatorName; });
			document.OnIndicatorsChanged();
		}

		public SpanIndicator[] GetSpanIndicatorsForOffset(int offset)
		{
			List<SpanIndicator> found = new List<SpanIndicator>();
			foreach (Indicator i in Items)
				if (i is SpanIndicator && i.StartOffset <= offset && offset < Math.Max(i.EndOffset, i.StartOffset + 1))
					found.Add((SpanIndicator)i);
			return found.ToArray();
		}

		/// <summary>Moves the indicators after an edit that replaced length characters at offset by inserted ones.</summary>
		internal void Shift(int offset, string removed, int inserted, bool reachesEnd)
		{
			int length = removed.Length;
			// Spans inside the removed text go, and so do line marks of lines removed whole.
			if (length > 0)
				Items.RemoveAll(delegate(Indicator i)
				{
					if (i is SpanIndicator)
						return i.StartOffset >= offset && i.EndOffset <= offset + length;
					return i.StartOffset >= offset && i.StartOffset < offset + length && (removed.IndexOf('\n', i.StartOffset - offset) >= 0 || reachesEnd);
				});
			foreach (Indicator i in Items)
			{
				i.StartOffset = ShiftOffset(i.StartOffset, offset, length, inserted);
				i.EndOffset = ShiftOffset(i.EndOffset, offset, length, inserted);
				if (i is LineIndicator)
					i.StartOffset = i.EndOffset = document.LineStarts[document.LineIndex(i.StartOffset)];
			}
		}

		private static int ShiftOffset(int value, int offset, int length, int inserted)
		{
			if (value >= offset + length)
				return value + inserted - length;
			return Math.Min(value, offset);
		}
	}

	/// <summary>The line indicators of one line.</summary>
	public class LineIndicatorCollection
	{
		private Document document;
		private int line;

		internal LineIndicatorCollection(Document document, int line) { this.document = document; this.line = line; }

		private bool OnLine(Indicator i, string name)
		{
			return i is LineIndicator && i.Name == name && document.LineIndex(i.StartOffset) == line;
		}

		public bool Contains(string indicatorName)
		{
			return document.Indicators.Items.Exists(delegate(Indicator i) { return OnLine(i, indicatorName); });
		}

		public void Clear(string indicatorName)
		{
			document.Indicators.Items.RemoveAll(delegate(Indicator i) { return OnLine(i, indicatorName); });
			document.OnIndicatorsChanged();
		}
	}
}
