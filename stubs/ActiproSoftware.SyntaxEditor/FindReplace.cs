// Stand-in for the outside editor control library (namespace ActiproSoftware.SyntaxEditor): find, replace, replace all, mark all and incremental search of a view.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace ActiproSoftware.SyntaxEditor
{
	public class FindReplaceOptions
	{
		public FindReplaceOptions()
		{
			FindText = string.Empty;
			ReplaceText = string.Empty;
		}

		public string FindText { get; set; }
		public string ReplaceText { get; set; }
		public bool MatchCase { get; set; }
		public bool MatchWholeWord { get; set; }
		public bool SearchHiddenText { get; set; }
		public bool SearchInSelection { get; set; }
		public bool SearchUp { get; set; }
		public FindReplaceSearchType SearchType { get; set; }

		/// <summary>The search as a regular expression (wildcards: * any text, ? one character, # one digit).</summary>
		internal Regex ToRegex()
		{
			string pattern = FindText ?? string.Empty;
			if (SearchType == FindReplaceSearchType.Normal)
				pattern = Regex.Escape(pattern);
			else if (SearchType == FindReplaceSearchType.Wildcard)
				pattern = Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".").Replace("#", @"\d");
			if (MatchWholeWord)
				pattern = @"(?<!\w)(?:" + pattern + @")(?!\w)";
			return new Regex(pattern, RegexOptions.Multiline | (MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase));
		}
	}

	/// <summary>What a find or replace found: the number of matches and whether it wrapped.</summary>
	public class FindReplaceResultSet
	{
		internal FindReplaceResultSet(int count, bool pastEnd, bool pastStart)
		{
			Count = count; PastEndOfDocument = pastEnd; PastSearchStartOffset = pastStart;
		}

		public int Count { get; private set; }
		public bool PastEndOfDocument { get; private set; }
		public bool PastSearchStartOffset { get; private set; }
	}

	/// <summary>Find and replace in the view's document, moving the view's selection.</summary>
	public class FindReplace
	{
		private EditorView view;
		private IncrementalSearch incrementalSearch;
		private string sessionText;
		private int sessionStart, lastMatchEnd = -1;

		internal FindReplace(EditorView view)
		{
			this.view = view;
			incrementalSearch = new IncrementalSearch(this, view);
		}

		public IncrementalSearch IncrementalSearch { get { return incrementalSearch; } }

		private Document Document { get { return view.Editor.Document; } }

		private static List<Match> Matches(Regex regex, string text, int start, int end)
		{
			List<Match> list = new List<Match>();
			for (Match m = regex.Match(text, start); m.Success && m.Index + m.Length <= end; m = m.NextMatch())
			{
				if (m.Length > 0)
					list.Add(m);
			}
			return list;
		}

		/// <summary>Selects the next match after the selection (or before it, searching up), wrapping at the document's end.</summary>
		public FindReplaceResultSet Find(FindReplaceOptions options)
		{
			Selection selection = view.Selection;
			int from = options.SearchUp ? selection.FirstOffset : selection.LastOffset;
			if (sessionText != options.FindText || (lastMatchEnd != selection.LastOffset))
			{
				sessionText = options.FindText;
				sessionStart = from;
			}
			return FindFrom(options, from, true);
		}

		internal FindReplaceResultSet FindFrom(FindReplaceOptions options, int from, bool trackSession)
		{
			List<Match> all = Matches(options.ToRegex(), Document.Text, 0, Document.Length);
			Match found = null;
			bool wrapped = false;
			if (options.SearchUp)
			{
				found = all.FindLast(delegate(Match m) { return m.Index + m.Length <= from && m.Index < from; });
				if (found == null && all.Count > 0)
				{
					found = all[all.Count - 1];
					wrapped = true;
				}
			}
			else
			{
				found = all.Find(delegate(Match m) { return m.Index >= from; });
				if (found == null && all.Count > 0)
				{
					found = all[0];
					wrapped = true;
				}
			}
			if (found == null)
				return new FindReplaceResultSet(0, false, false);
			bool pastStart = trackSession && wrapped && (options.SearchUp ? found.Index < sessionStart : found.Index >= sessionStart);
			view.Selection.SelectRange(found.Index, found.Length);
			lastMatchEnd = view.Selection.LastOffset;
			if (pastStart)
				sessionText = null;
			view.ScrollToCaret();
			return new FindReplaceResultSet(1, wrapped, pastStart);
		}

		/// <summary>Replaces the selection when it is a match, then finds the next match.</summary>
		public FindReplaceResultSet Replace(FindReplaceOptions options)
		{
			Selection selection = view.Selection;
			string selected = Document.GetSubstring(selection.FirstOffset, selection.Length);
			Match m = options.ToRegex().Match(selected);
			int replaced = 0;
			if (!Document.ReadOnly && selection.Length > 0 && m.Success && m.Index == 0 && m.Length == selected.Length)
			{
				int start = selection.FirstOffset;
				string with = Substitute(options, m);
				Document.Replace(start, selection.Length, with, "Replace", DocumentModificationFlags.None);
				view.Selection.SelectRange(start + with.Length, 0);
				replaced = 1;
			}
			FindReplaceResultSet next = Find(options);
			return new FindReplaceResultSet(Math.Max(replaced, next.Count), next.PastEndOfDocument, next.PastSearchStartOffset);
		}

		private static string Substitute(FindReplaceOptions options, Match m)
		{
			return options.SearchType == FindReplaceSearchType.RegularExpression ? m.Result(options.ReplaceText ?? string.Empty) : options.ReplaceText ?? string.Empty;
		}

		private void Range(FindReplaceOptions options, out int start, out int end)
		{
			Selection selection = view.Selection;
			bool inSelection = options.SearchInSelection && selection.Length > 0;
			start = inSelection ? selection.FirstOffset : 0;
			end = inSelection ? selection.LastOffset : Document.Length;
		}

		/// <summary>Replaces every match (in the selection when asked) as one undo step.</summary>
		public FindReplaceResultSet ReplaceAll(FindReplaceOptions options)
		{
			int start, end;
			Range(options, out start, out end);
			List<Match> all = Matches(options.ToRegex(), Document.Text, start, end);
			if (all.Count == 0 || Document.ReadOnly)
				return new FindReplaceResultSet(0, false, false);
			StringBuilder result = new StringBuilder();
			int at = start;
			foreach (Match m in all)
			{
				result.Append(Document.Text, at, m.Index - at).Append(Substitute(options, m));
				at = m.Index + m.Length;
			}
			result.Append(Document.Text, at, end - at);
			Document.Replace(start, end - start, result.ToString(), "Replace All", DocumentModificationFlags.None);
			view.Selection.SelectRange(start, options.SearchInSelection ? result.Length : 0);
			return new FindReplaceResultSet(all.Count, false, false);
		}

		public FindReplaceResultSet MarkAll(FindReplaceOptions options)
		{
			return MarkAll(options, typeof(SpanIndicator));
		}

		/// <summary>Puts an indicator of the type on every match, after clearing that type's earlier marks.</summary>
		public FindReplaceResultSet MarkAll(FindReplaceOptions options, Type indicatorType)
		{
			int start, end;
			Range(options, out start, out end);
			List<Match> all = Matches(options.ToRegex(), Document.Text, start, end);
			Document.Indicators.Clear(Indicator.NameOf(indicatorType));
			foreach (Match m in all)
				Document.Indicators.Add((SpanIndicator)Activator.CreateInstance(indicatorType), m.Index, m.Length);
			return new FindReplaceResultSet(all.Count, false, false);
		}
	}

	/// <summary>Search as you type: while active, typed characters extend FindText and select the next match.</summary>
	public class IncrementalSearch
	{
		private FindReplace findReplace;
		private EditorView view;
		private bool active;
		private string findText = string.Empty;

		internal IncrementalSearch(FindReplace findReplace, EditorView view)
		{
			this.findReplace = findReplace;
			this.view = view;
		}

		public bool MatchCase { get; set; }
		public bool SearchUp { get; set; }
		public string FindText { get { return findText; } }

		public bool Active
		{
			get { return active; }
			set
			{
				if (active == value)
					return;
				active = value;
				findText = string.Empty;
				view.Editor.OnIncrementalSearch(new IncrementalSearchEventArgs(value ? IncrementalSearchEventType.Activated : IncrementalSearchEventType.Deactivated, new FindReplaceResultSet(0, false, false)));
			}
		}

		/// <summary>Finds the next match of FindText past the selection.</summary>
		public void PerformSearch()
		{
			Search(SearchUp ? view.Selection.FirstOffset : view.Selection.LastOffset);
		}

		internal void Type(char c)
		{
			findText += c;
			Search(SearchUp ? view.Selection.LastOffset : view.Selection.FirstOffset);
		}

		internal void Backspace()
		{
			if (findText.Length > 0)
				findText = findText.Substring(0, findText.Length - 1);
			Search(view.Selection.FirstOffset);
		}

		private void Search(int from)
		{
			FindReplaceResultSet result = new FindReplaceResultSet(0, false, false);
			if (findText.Length > 0)
			{
				FindReplaceOptions options = new FindReplaceOptions();
				options.FindText = findText;
				options.MatchCase = MatchCase;
				options.SearchUp = SearchUp;
				result = findReplace.FindFrom(options, from, false);
			}
			view.Editor.OnIncrementalSearch(new IncrementalSearchEventArgs(IncrementalSearchEventType.Search, result));
		}
	}
}
