// Stand-in for the outside editor control library (namespace ActiproSoftware.SyntaxEditor): the language model (languages, styles, lexical states, scopes, pattern groups, triggers) and its plain XML form.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace ActiproSoftware.SyntaxEditor
{
	/// <summary>A lexer definition: styles, lexical states (the first is the default state) and triggers.</summary>
	public class SyntaxLanguage
	{
		private HighlightingStyleCollection styles = new HighlightingStyleCollection();
		private LexicalStateCollection states;
		private TriggerCollection triggers = new TriggerCollection();

		public SyntaxLanguage(string key)
		{
			Key = key;
			BackColor = Color.White;
			states = new LexicalStateCollection(this);
		}

		public string Key { get; set; }
		public object Tag { get; set; }
		public Color BackColor { get; set; }
		public bool IsUpdating { get; set; }
		public SemanticParser SemanticParser { get; set; }
		public HighlightingStyleCollection HighlightingStyles { get { return styles; } }
		public LexicalStateCollection LexicalStates { get { return states; } }
		public TriggerCollection Triggers { get { return triggers; } }

		internal LexicalState DefaultState { get { return states.Count > 0 ? states[0] : null; } }

		/// <summary>The other languages that this language's states lead into.</summary>
		public SyntaxLanguageCollection ChildLanguages
		{
			get
			{
				SyntaxLanguageCollection list = new SyntaxLanguageCollection();
				HashSet<LexicalState> seen = new HashSet<LexicalState>();
				foreach (LexicalState state in states)
					CollectChildLanguages(state, seen, list);
				return list;
			}
		}

		private void CollectChildLanguages(LexicalState state, HashSet<LexicalState> seen, SyntaxLanguageCollection list)
		{
			if (state == null || !seen.Add(state))
				return;
			if (state.Language != null && state.Language != this)
			{
				if (!list.Contains(state.Language))
					list.Add(state.Language);
				return;
			}
			CollectChildLanguages(state.LexicalStateTransitionLexicalState, seen, list);
			foreach (LexicalScope scope in state.LexicalScopes)
				if (scope.LexicalStateTransition != null)
					CollectChildLanguages(scope.LexicalStateTransition.LexicalState, seen, list);
			foreach (LexicalState child in state.ChildLexicalStates)
				CollectChildLanguages(child, seen, list);
		}

		/// <summary>A fresh plain-text language each time: one default state and one default style.</summary>
		public static SyntaxLanguage PlainText
		{
			get
			{
				SyntaxLanguage language = new SyntaxLanguage("Plain Text");
				HighlightingStyle style = new HighlightingStyle("DefaultStyle", null, Color.Black, Color.Empty, false, false, false);
				language.HighlightingStyles.Add(style);
				LexicalState state = new LexicalState("DefaultState");
				state.DefaultTokenKey = "Default";
				state.DefaultHighlightingStyle = style;
				language.LexicalStates.Add(state);
				return language;
			}
		}

		/// <summary>
		/// Reads the stand-in's plain XML form: a Language element (Key, BackColor) holding Style elements
		/// (Key, Name, ForeColor, BackColor, Bold, Italic, Underline), State elements (Key, ID, DefaultTokenID,
		/// DefaultTokenKey, Style, Transition = key of a state) with Scope (Start/End/Exit children, Transition
		/// attribute), Group and Child (Key) children, and Trigger elements (Key, Character, States).
		/// A Group, Start, End or Exit element has Type (Explicit/Regex), Key, ID, Style, Pattern or Patterns
		/// (explicit words split on spaces), LookAhead, LookBehind and CaseSensitive.
		/// </summary>
		public static SyntaxLanguage LoadFromXml(string path, int flags)
		{
			XmlDocument xml = new XmlDocument();
			xml.Load(path);
			XmlElement root = xml.DocumentElement;
			SyntaxLanguage language = new SyntaxLanguage(root.GetAttribute("Key"));
			if (root.HasAttribute("BackColor"))
				language.BackColor = ColorTranslator.FromHtml(root.GetAttribute("BackColor"));
			foreach (XmlElement e in root.SelectNodes("Style"))
			{
				HighlightingStyle style = new HighlightingStyle(e.GetAttribute("Key"), e.HasAttribute("Name") ? e.GetAttribute("Name") : null,
					XmlColor(e, "ForeColor"), XmlColor(e, "BackColor"), e.GetAttribute("Bold") == "true", e.GetAttribute("Italic") == "true", e.GetAttribute("Underline") == "true");
				language.HighlightingStyles.Add(style);
			}
			XmlNodeList stateNodes = root.SelectNodes("State");
			foreach (XmlElement e in stateNodes)
			{
				LexicalState state = new LexicalState(e.GetAttribute("Key"));
				state.ID = XmlInt(e, "ID");
				state.DefaultTokenID = XmlInt(e, "DefaultTokenID");
				state.DefaultTokenKey = e.HasAttribute("DefaultTokenKey") ? e.GetAttribute("DefaultTokenKey") : "Default";
				state.DefaultHighlightingStyle = language.HighlightingStyles[e.GetAttribute("Style")];
				language.LexicalStates.Add(state);
			}
			foreach (XmlElement e in stateNodes)
			{
				LexicalState state = language.LexicalStates[e.GetAttribute("Key")];
				if (e.HasAttribute("Transition"))
					state.LexicalStateTransitionLexicalState = language.LexicalStates[e.GetAttribute("Transition")];
				foreach (XmlElement child in Elements(e.ChildNodes))
				{
					if (child.Name == "Group")
						state.LexicalPatternGroups.Add(XmlGroup(language, child));
					else if (child.Name == "Child")
						state.ChildLexicalStates.Add(language.LexicalStates[child.GetAttribute("Key")]);
					else if (child.Name == "Scope")
					{
						LexicalScope scope = new LexicalScope();
						foreach (XmlElement part in Elements(child.ChildNodes))
						{
							if (part.Name == "Start")
								scope.StartLexicalPatternGroup = XmlGroup(language, part);
							else if (part.Name == "End")
								scope.EndLexicalPatternGroup = XmlGroup(language, part);
							else if (part.Name == "Exit")
								scope.LexicalStateTransition = new LexicalScopeLexicalStateTransition(language.LexicalStates[child.GetAttribute("Transition")], XmlGroup(language, part));
						}
						state.LexicalScopes.Add(scope);
					}
				}
			}
			foreach (XmlElement e in root.SelectNodes("Trigger"))
			{
				KeyPressTrigger trigger = new KeyPressTrigger(e.GetAttribute("Key"), false, e.GetAttribute("Character")[0]);
				foreach (string key in e.GetAttribute("States").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
					trigger.ValidLexicalStates.Add(language.LexicalStates[key]);
				language.Triggers.Add(trigger);
			}
			return language;
		}

		private static IEnumerable<XmlElement> Elements(XmlNodeList nodes)
		{
			foreach (XmlNode node in nodes)
				if (node is XmlElement)
					yield return (XmlElement)node;
		}

		private static Color XmlColor(XmlElement e, string name)
		{
			return e.HasAttribute(name) ? ColorTranslator.FromHtml(e.GetAttribute(name)) : Color.Empty;
		}

		private static int XmlInt(XmlElement e, string name)
		{
			return e.HasAttribute(name) ? int.Parse(e.GetAttribute(name)) : 0;
		}

		private static LexicalPatternGroup XmlGroup(SyntaxLanguage language, XmlElement e)
		{
			LexicalPatternType type = e.GetAttribute("Type") == "Regex" ? LexicalPatternType.Regex : LexicalPatternType.Explicit;
			LexicalPatternGroup group = new LexicalPatternGroup(type, e.GetAttribute("Key"), language.HighlightingStyles[e.GetAttribute("Style")],
				e.GetAttribute("Pattern"), e.HasAttribute("LookAhead") ? e.GetAttribute("LookAhead") : null);
			if (e.HasAttribute("Patterns"))
				group.Patterns.AddRange(e.GetAttribute("Patterns").Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
			group.TokenID = XmlInt(e, "ID");
			if (e.HasAttribute("LookBehind"))
				group.LookBehindPattern = e.GetAttribute("LookBehind");
			group.CaseSensitive = e.GetAttribute("CaseSensitive") != "false";
			return group;
		}

		public override string ToString() { return Key; }
	}

	/// <summary>Colours and font style of a kind of token.</summary>
	public class HighlightingStyle
	{
		private string key;

		public HighlightingStyle(string key, string name, Color foreColor, Color backColor, bool bold, bool italic, bool underline)
		{
			this.key = key; Name = name; ForeColor = foreColor; BackColor = backColor; Bold = bold; Italic = italic; Underline = underline;
		}

		public string Key { get { return key; } }
		public string Name { get; set; }
		public Color ForeColor { get; set; }
		public Color BackColor { get; set; }
		public bool Bold { get; set; }
		public bool Italic { get; set; }
		public bool Underline { get; set; }
		public Cursor Cursor { get; set; }
		public ActiproSoftware.WinUICore.Input.ModifierKeys CursorModifierKeys { get; set; }
		public object Tag { get; set; }

		public HighlightingStyle Clone()
		{
			return (HighlightingStyle)MemberwiseClone();
		}

		public override string ToString() { return Name ?? key; }
	}

	/// <summary>A lexical state: entered through one of its scopes, lexed with its pattern groups and child states.</summary>
	public class LexicalState
	{
		private string key;
		private LexicalScopeCollection scopes = new LexicalScopeCollection();
		private LexicalPatternGroupCollection groups = new LexicalPatternGroupCollection();
		private LexicalStateCollection children = new LexicalStateCollection(null);

		public LexicalState(string key) { this.key = key; DefaultTokenKey = "Default"; }

		public string Key { get { return key; } }
		public int ID { get; set; }
		public int DefaultTokenID { get; set; }
		public string DefaultTokenKey { get; set; }
		public HighlightingStyle DefaultHighlightingStyle { get; set; }
		/// <summary>When set, the text inside this state is lexed by that state (often of another language).</summary>
		public LexicalState LexicalStateTransitionLexicalState { get; set; }
		public LexicalScopeCollection LexicalScopes { get { return scopes; } }
		public LexicalPatternGroupCollection LexicalPatternGroups { get { return groups; } }
		/// <summary>States that may start inside this one, in order of priority.</summary>
		public LexicalStateCollection ChildLexicalStates { get { return children; } }
		public SyntaxLanguage Language { get; internal set; }

		public override string ToString() { return key; }
	}

	/// <summary>The start and end pattern groups that enter and leave a state.</summary>
	public class LexicalScope
	{
		public LexicalPatternGroup StartLexicalPatternGroup { get; set; }
		public LexicalPatternGroup EndLexicalPatternGroup { get; set; }
		/// <summary>After the scope's end, the text goes to another state until the exit group is seen.</summary>
		public LexicalScopeLexicalStateTransition LexicalStateTransition { get; set; }
	}

	public class LexicalScopeLexicalStateTransition
	{
		public LexicalScopeLexicalStateTransition(LexicalState lexicalState, LexicalPatternGroup exitPatternGroup)
		{
			LexicalState = lexicalState;
			ExitPatternGroup = exitPatternGroup;
		}
		public LexicalState LexicalState { get; set; }
		public LexicalPatternGroup ExitPatternGroup { get; set; }
	}

	/// <summary>
	/// One or more explicit words or one regular expression that make a token. Regular expressions (also the
	/// look-ahead and look-behind ones) ignore white space, take # literally and may use macros such as
	/// {WordMacro}, {WhitespaceMacro}, {LineTerminatorMacro}, {DigitMacro}.
	/// </summary>
	public class LexicalPatternGroup
	{
		private List<string> patterns = new List<string>();
		private Regex regex, lookAhead, lookBehind;
		private string lookBehindPattern;
		private bool caseSensitive = true;

		public LexicalPatternGroup(LexicalPatternType type, string tokenKey, HighlightingStyle style, string pattern)
			: this(type, tokenKey, style, pattern, null)
		{
		}

		public LexicalPatternGroup(LexicalPatternType type, string tokenKey, HighlightingStyle style, string pattern, string lookAheadPattern)
		{
			Type = type; TokenKey = tokenKey; Style = style;
			if (!string.IsNullOrEmpty(pattern))
				patterns.Add(pattern);
			LookAheadPattern = lookAheadPattern;
			lookAhead = MakeRegex(lookAheadPattern, "\\G(?:", ")");
		}

		public LexicalPatternType Type { get; private set; }
		public string TokenKey { get; set; }
		public int TokenID { get; set; }
		public HighlightingStyle Style { get; set; }
		public List<string> Patterns { get { return patterns; } }
		public string LookAheadPattern { get; private set; }
		public LexicalPatternGroup StartBracket { get; set; }
		public LexicalPatternGroup EndBracket { get; set; }
		public bool CaseSensitive { get { return caseSensitive; } set { caseSensitive = value; regex = null; } }

		public string LookBehindPattern
		{
			get { return lookBehindPattern; }
			set { lookBehindPattern = value; lookBehind = MakeRegex(value, "(?:", ")\\G", RegexOptions.RightToLeft); }
		}

		private static readonly Dictionary<string, string> macros = new Dictionary<string, string>
		{
			{ "Whitespace", " \\t\\f\\v" }, { "LineTerminator", "\\n" }, { "LineTerminatorWhitespace", "\\s" },
			{ "NonLineTerminator", "\\x00-\\x09\\x0B-\\uFFFF" }, { "NonWhitespace", "\\S" }, { "Word", "\\w" }, { "NonWord", "\\W" },
			{ "Alpha", "a-zA-Z" }, { "Digit", "\\d" }, { "HexDigit", "0-9a-fA-F" }, { "AlphaNumeric", "a-zA-Z0-9" }, { "All", "\\s\\S" }
		};

		/// <summary>Expands {NameMacro}: bare into a bracketed class, inside a class into its content.</summary>
		internal static string ExpandMacros(string pattern)
		{
			return Regex.Replace(pattern, @"(\\.)|(\[\^?)|(\])|\{(\w+)Macro\}|#", new MatchEvaluator(delegate(Match m)
			{
				if (m.Value == "#")
					return "\\#";
				if (!m.Groups[4].Success)
					return m.Value;
				string set;
				if (!macros.TryGetValue(m.Groups[4].Value, out set))
					return m.Value;
				int open = pattern.LastIndexOf('[', m.Index), close = pattern.LastIndexOf(']', m.Index);
				return open > close ? set : "[" + set + "]";
			}));
		}

		private Regex MakeRegex(string pattern, string prefix, string suffix, RegexOptions extra = RegexOptions.None)
		{
			if (string.IsNullOrEmpty(pattern))
				return null;
			try
			{
				return new Regex(prefix + ExpandMacros(pattern) + suffix, RegexOptions.CultureInvariant | RegexOptions.IgnorePatternWhitespace | extra | (caseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase));
			}
			catch (ArgumentException)
			{
				return new Regex(prefix + Regex.Escape(pattern) + suffix, extra);
			}
		}

		/// <summary>The length of the match at offset, or 0.</summary>
		internal int Match(string text, int offset)
		{
			int length = 0;
			if (Type == LexicalPatternType.Regex)
			{
				if (regex == null && patterns.Count > 0)
					regex = MakeRegex(patterns[0], "\\G(?:", ")");
				if (regex == null)
					return 0;
				Match m = regex.Match(text, offset);
				length = m.Success ? m.Length : 0;
			}
			else
			{
				StringComparison comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
				foreach (string p in patterns)
				{
					if (p.Length <= length || offset + p.Length > text.Length || string.Compare(text, offset, p, 0, p.Length, comparison) != 0)
						continue;
					// A word pattern matches only whole words.
					if (IsWord(p[p.Length - 1]) && offset + p.Length < text.Length && IsWord(text[offset + p.Length]))
						continue;
					if (IsWord(p[0]) && offset > 0 && IsWord(text[offset - 1]))
						continue;
					length = p.Length;
				}
			}
			if (length == 0)
				return 0;
			if (lookAhead != null)
			{
				if (!lookAhead.Match(text, offset + length).Success)
					return 0;
			}
			if (lookBehind != null && !lookBehind.Match(text, 0, offset).Success)
				return 0;
			return length;
		}

		internal static bool IsWord(char c)
		{
			return char.IsLetterOrDigit(c) || c == '_';
		}
	}

	/// <summary>Something that a key press raises as the editor's Trigger event.</summary>
	public class Trigger
	{
		public Trigger(string key) { Key = key; }
		public string Key { get; private set; }
	}

	/// <summary>A trigger raised when its character is typed in one of its valid states (any state when there are none).</summary>
	public class KeyPressTrigger : Trigger
	{
		private LexicalStateCollection validStates = new LexicalStateCollection(null);

		public KeyPressTrigger(string key, bool autoReplace, char character) : base(key)
		{
			Character = character;
		}

		public char Character { get; private set; }
		public LexicalStateCollection ValidLexicalStates { get { return validStates; } }
	}

	public class HighlightingStyleCollection : Collection<HighlightingStyle>
	{
		public HighlightingStyle this[string key]
		{
			get
			{
				foreach (HighlightingStyle style in this)
					if (style.Key == key)
						return style;
				return null;
			}
		}

		public bool Contains(string key) { return this[key] != null; }
	}

	public class LexicalStateCollection : Collection<LexicalState>
	{
		private SyntaxLanguage owner;

		public LexicalStateCollection(SyntaxLanguage owner) { this.owner = owner; }

		public LexicalState this[string key]
		{
			get
			{
				foreach (LexicalState state in this)
					if (state.Key == key)
						return state;
				return null;
			}
		}

		protected override void InsertItem(int index, LexicalState item)
		{
			if (owner != null && item.Language == null)
				item.Language = owner;
			base.InsertItem(index, item);
		}
	}

	public class LexicalScopeCollection : Collection<LexicalScope> { }
	public class LexicalPatternGroupCollection : Collection<LexicalPatternGroup> { }
	public class TriggerCollection : Collection<Trigger> { }
	public class SyntaxLanguageCollection : Collection<SyntaxLanguage> { }
}
