/*
 * Loads syntax-highlighting language definitions for the studio's editors and keeps them in one
 * shared static cache. Language keys and file extensions are mapped to XML definition paths under
 * a design folder found next to the executable. GetCombinedLanguage loads two definitions without
 * caching, and CreateOverlayLanguage then patches the overlay with extra highlighting styles and
 * lexical states that hand control to the base language. The result is cached under a joined key.
 * Every retrieval, cached or not, goes through ApplyConfiguration, which re-reads user colors and
 * styles and uses the Tag values set during combining to decide how to paint each language.
 * Semantic parsers are picked separately by normalized language key.
 */
using System;
using System.IO;
using System.Windows.Forms;

using CodeSmith.Engine;

using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.WinUICore.Input;
using ActiproSoftware.ComponentModel;
using System.Drawing;

namespace CodeSmith.Studio
{
	/// <summary>
	/// Static-only helper; the private constructor below keeps it from being instantiated, and all
	/// state lives in the two static fields.
	/// </summary>
	public class SyntaxLanguageManager
	{
		private SyntaxLanguageManager()
		{
		}
		
		/// <summary>
		/// Process-wide cache shared by LoadLanguage and GetCombinedLanguage; keys are either a
		/// definition file path or two language paths joined by a fixed separator, so both kinds
		/// share one namespace.
		/// </summary>
		static private KeyedList _languages = new KeyedList();
		/// <summary>
		/// Empty means DesignFolder has not resolved the folder yet; once set it is reused for the
		/// life of the process.
		/// </summary>
		static private string _designFolder = string.Empty;
		
		/// <summary>
		/// Returns the overlay language combined with the base language, building it only once per
		/// (base, overlay) pair; later calls return the same cached instance with configuration
		/// reapplied.
		/// </summary>
		static internal SyntaxLanguage GetCombinedLanguage(string baseLanguage, string overlayLanguage)
		{
			// create languages and put them in the syntax editors collection,
			// saving a reference to it for later use
			SyntaxLanguage _combinedLanguage = null;
			// The cache key is base and overlay joined by a separator, so swapping the two
			// arguments yields a different entry.
			if (SyntaxLanguageManager.Languages.ContainsKey(baseLanguage + StringDecoder.Decode("ᒔ") + overlayLanguage))
			{
				_combinedLanguage = SyntaxLanguageManager.Languages.GetByKey(baseLanguage + StringDecoder.Decode("ᒔ") + overlayLanguage).Language;
				// Reapplied on cache hits so color or style changes made in Configuration since
				// the first build reach the shared instance.
				SyntaxLanguageManager.ApplyConfiguration(_combinedLanguage);
			}
			else
			{
				// Both definitions are loaded with cache=false, so LoadLanguage parses fresh
				// objects; CreateOverlayLanguage mutates them, and this keeps that mutation away
				// from any plain cached copy of the same file.
				_combinedLanguage = SyntaxLanguageManager.CreateOverlayLanguage(SyntaxLanguageManager.LoadLanguage(baseLanguage, false), SyntaxLanguageManager.LoadLanguage(overlayLanguage, false));
				// Runs after CreateOverlayLanguage because combining sets the Tag values that
				// ApplyConfiguration branches on.
				SyntaxLanguageManager.ApplyConfiguration(_combinedLanguage);

				LanguageEntry _record = new LanguageEntry(baseLanguage + StringDecoder.Decode("ᒔ") + overlayLanguage, _combinedLanguage);
				SyntaxLanguageManager.Languages.Add(baseLanguage + StringDecoder.Decode("ᒔ") + overlayLanguage, _record);
			}

			return _combinedLanguage;
		}
		
		/// <summary>
		/// Cached load: the first call for a path parses the XML and stores it, and later calls
		/// return that same shared instance.
		/// </summary>
		static internal SyntaxLanguage GetLanguage(string language)
		{
			return SyntaxLanguageManager.LoadLanguage(language, true);
		}

		/// <summary>
		/// Pushes the stored user settings onto a language, its highlighting styles and,
		/// recursively, its child languages; it is called on every load or cache hit, so the
		/// settings always reflect the current Configuration.
		/// </summary>
		static internal void ApplyConfiguration(SyntaxLanguage syntaxLanguage)
		{
            // A null result means no stored color for this key; in that case neither branch below
            // runs and the language keeps its current back color.
            LanguageBackgroundColor languageColor = Configuration.GetConfiguration().GetLanguageBackgroundColor(syntaxLanguage.Key);
            // The Tag compared here is the one CreateOverlayLanguage puts on the base language of
            // a combined pair. Untagged languages and the overlay get their stored colors, while
            // the base language only takes TemplateCodeBackColor.
            if ((string)syntaxLanguage.Tag != StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒵᓊᓗᓐᓞᓊᓐᓎ") && languageColor != null)
            {
                languageColor.ApplyValues(syntaxLanguage);
            }
            else if((string)syntaxLanguage.Tag == StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒵᓊᓗᓐᓞᓊᓐᓎ") && languageColor != null)
            {
                syntaxLanguage.BackColor = Configuration.FromWebColor(Configuration.GetConfiguration().TemplateCodeBackColor);
            }

			// Each style is looked up by the pair (language key, style key); styles with no stored
			// entry are left as they are.
			for(int i=0; i < syntaxLanguage.HighlightingStyles.Count; i++)
			{
				LanguageStyle _syntaxStyle = Configuration.GetConfiguration().GetLanguageStyle(syntaxLanguage.Key, syntaxLanguage.HighlightingStyles[i].Key);
				// Ordinary styles, including the default styles CreateOverlayLanguage adds with
				// the other tag, just take their stored values.
				if ((string)syntaxLanguage.HighlightingStyles[i].Tag != StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒫᓊᓌᓔᓐᓛᓘᓞᓗᓍᒼᓝᓢᓕᓎ") && _syntaxStyle != null)
				{
					_syntaxStyle.ApplyValues(syntaxLanguage.HighlightingStyles[i]);
				}
                else if ((string)syntaxLanguage.HighlightingStyles[i].Tag == StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒫᓊᓌᓔᓐᓛᓘᓞᓗᓍᒼᓝᓢᓕᓎ") && _syntaxStyle != null)
                {
                    // Styles tagged like the tag-related styles built in CreateOverlayLanguage
                    // first take their stored values, then have the back color forced to
                    // TemplateCodeBackColor, so a stored back color for them never shows.
                    _syntaxStyle.ApplyValues(syntaxLanguage.HighlightingStyles[i]);
                    syntaxLanguage.HighlightingStyles[i].BackColor = Configuration.FromWebColor(Configuration.GetConfiguration().TemplateCodeBackColor);
                }
			}

			if (syntaxLanguage.ChildLanguages.Count > 0)
			{
				for(int i=0; i < syntaxLanguage.ChildLanguages.Count; i++)
				{
					// Recurses so nested child languages get the same treatment; a language with
					// no children ends the recursion.
					SyntaxLanguageManager.ApplyConfiguration(syntaxLanguage.ChildLanguages[i]);
				}
			}
		}

		/// <summary>
		/// Returns a language for a definition file path; a missing file yields
		/// SyntaxLanguage.PlainText, which is neither cached nor configured here.
		/// </summary>
		static internal SyntaxLanguage LoadLanguage(string language, bool cache)
		{
            SyntaxLanguage _language = null;

			// File.Exists resolves a relative path against the current directory, so paths from
			// the GetLanguagePath methods, which are built from the executable's directory, are
			// the expected input.
			if (File.Exists(language))
			{
				// With cache=false this branch is skipped even when the path is cached, so the
				// caller always gets a new parse.
				if (SyntaxLanguageManager.Languages.ContainsKey(language) && cache != false)
				{
					_language = SyntaxLanguageManager.Languages.GetByKey(language).Language;
					// The cached instance is shared by every caller, so applying configuration
					// here changes it for all editors using it.
					SyntaxLanguageManager.ApplyConfiguration(_language);
				}
				else
				{
                    // A fresh parse; the result is configured before it is stored, so a cached
                    // entry never holds an unconfigured language.
                    _language = SyntaxLanguage.LoadFromXml(language, 0);
					SyntaxLanguageManager.ApplyConfiguration(_language);

					// Only cached loads add an entry; an uncached load of an already cached path
					// leaves the existing entry untouched.
					if (cache)
					{
						LanguageEntry _record = new LanguageEntry(language, _language);
						SyntaxLanguageManager.Languages.Add(language, _record);
					}
				}
			}
			else
			{
				_language = SyntaxLanguage.PlainText;
			}

			return _language;
		}

		/// <summary>
		/// Exposes the shared cache itself, not a copy, so callers that add or remove entries
		/// affect every later lookup.
		/// </summary>
		static internal KeyedList Languages
		{
			get { return SyntaxLanguageManager._languages; }
		}

		/// <summary>
		/// Builds a composite parser from the parsers for the definition and syntax keys; the
		/// overlay flag is handed to CompositeSemanticParser unchanged.
		/// </summary>
		static internal SemanticParser CreateSemanticParser(string definitionLanguage, string syntaxLanguage, bool overlay)
		{
			// Explicit casts: any parser GetSemanticParser returns that does not implement
			// ISyntaxEditorProxy makes this throw InvalidCastException.
			ISyntaxEditorProxy _definitionParser = (ISyntaxEditorProxy)SyntaxLanguageManager.GetSemanticParser(definitionLanguage);
			ISyntaxEditorProxy _syntaxParser = (ISyntaxEditorProxy)SyntaxLanguageManager.GetSemanticParser(syntaxLanguage);

			return new CompositeSemanticParser(_definitionParser, _syntaxParser, overlay);
		}
		
		/// <summary>
		/// Maps a language key to a new parser instance. language must not be null, since ToLower
		/// is called on it directly.
		/// </summary>
		static internal SemanticParser GetSemanticParser(string language)
		{
			// Normalizing makes the match ignore case and surrounding spaces, so " CS " and "cs"
			// pick the same parser.
			string _key = language.ToLower().Trim();

			// These five alias groups use the same strings as the matching groups in
			// GetLanguagePathByKey; a key that maps to a definition file there but is not listed
			// here still falls through to the adapter.
			if (_key == StringDecoder.Decode("ᓌᒌ")
				|| _key == StringDecoder.Decode("ᓌᓜ")
				|| _key == StringDecoder.Decode("ᓌᓜᓑᓊᓛᓙ"))
			{
				return new CSharpSemanticParser();
			}

			if (_key == StringDecoder.Decode("ᓟᓋ")
				|| _key == StringDecoder.Decode("ᓟᓋᒗᓗᓎᓝ")
				|| _key == StringDecoder.Decode("ᓟᓒᓜᓞᓊᓕᓋᓊᓜᓒᓌ"))
			{
				return new CodeSmithSemanticParser();
			}

			if (_key == StringDecoder.Decode("ᓝᒖᓜᓚᓕ")
				|| _key == StringDecoder.Decode("ᓜᓚᓕ"))
			{
				return new VBSemanticParser();
			}

			if (_key == StringDecoder.Decode("ᓌᓜᓜ"))
			{
				return new SemanticOutliningParser();
			}

			if (_key == StringDecoder.Decode("ᓑᓝᓖᓕ")
				|| _key == StringDecoder.Decode("ᓊᓜᓙ")
				|| _key == StringDecoder.Decode("ᓊᓜᓙᒗᓗᓎᓝ")
				|| _key == StringDecoder.Decode("ᓊᓜᓙᓡ"))
			{
				return new DataSemanticParser();
			}

			// Fallback for every unmatched key, the empty string included, so this method never
			// returns null.
			return new SemanticParserAdapter();
		}

		/// <summary>
		/// Mutates both languages in place and returns the overlay: styles are added first, because
		/// every lexical state below looks its styles up by key, then the new states are built and
		/// wired into the overlay's default state.
		/// </summary>
		static private SyntaxLanguage CreateOverlayLanguage(SyntaxLanguage baseLanguage, SyntaxLanguage overlayLanguage)
		{
			// If either language is null, nothing is changed and null is returned.
			if ((baseLanguage != null) && (overlayLanguage !=null))
			{
				// IsUpdating stays true for the whole batch of changes and is reset only just
				// before the Tag values are set.
				baseLanguage.IsUpdating = true;
				overlayLanguage.IsUpdating = true;

				// Computed once and reused, for the base back color and for the four tag-related
				// styles below, so they share the same background.
				Color backColor = Configuration.FromWebColor(Configuration.GetConfiguration().TemplateCodeBackColor);
				baseLanguage.BackColor = backColor;

				HighlightingStyle _tempStyle = null;
				// The default style is added only when missing. Both languages need it, because
				// the new states fetch it by key from the overlay's collection.
				if(!baseLanguage.HighlightingStyles.Contains(StringDecoder.Decode("ᒭᓎᓏᓊᓞᓕᓝᒼᓝᓢᓕᓎ")))
				{
					// base language style
					_tempStyle = new HighlightingStyle(StringDecoder.Decode("ᒭᓎᓏᓊᓞᓕᓝᒼᓝᓢᓕᓎ"), null, Color.Black, Color.Transparent, false, false, false);
                    _tempStyle.Tag = StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒼᓝᓢᓕᓎ");
					baseLanguage.HighlightingStyles.Add(_tempStyle);
				}
				
				if(!overlayLanguage.HighlightingStyles.Contains(StringDecoder.Decode("ᒭᓎᓏᓊᓞᓕᓝᒼᓝᓢᓕᓎ")))
				{
					// overlay language style
					_tempStyle = new HighlightingStyle(StringDecoder.Decode("ᒭᓎᓏᓊᓞᓕᓝᒼᓝᓢᓕᓎ"), null, Color.Black, Color.Transparent, false, false, false);
                    _tempStyle.Tag = StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒼᓝᓢᓕᓎ");
					overlayLanguage.HighlightingStyles.Add(_tempStyle);
				}

				// define all our own styles
                _tempStyle = new HighlightingStyle(StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒭᓎᓕᓒᓖᓒᓝᓎᓛᒼᓝᓢᓕᓎ"), null, Color.Black, Color.Yellow, false, false, false);
                _tempStyle.Tag = StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒼᓝᓢᓕᓎ");
				overlayLanguage.HighlightingStyles.Add(_tempStyle);

                _tempStyle = new HighlightingStyle(StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓖᓖᓎᓗᓝᒼᓝᓢᓕᓎ"), null, Color.Green, Color.Empty, false, false, false);
                _tempStyle.Tag = StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒼᓝᓢᓕᓎ");
                overlayLanguage.HighlightingStyles.Add(_tempStyle);

                // Same colors as the previous style, but the last constructor flag is true, and it
                // has a hand cursor and a modifier-key mask; the comment state's second pattern
                // group uses this style.
                _tempStyle = new HighlightingStyle(StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓖᓖᓎᓗᓝᒾᒻᒵᒼᓝᓢᓕᓎ"), null, Color.Green, Color.Empty, false, false, true);
				_tempStyle.Cursor = Cursors.Hand;
				_tempStyle.Tag = StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒼᓝᓢᓕᓎ");
				_tempStyle.CursorModifierKeys = (ModifierKeys)89;
				overlayLanguage.HighlightingStyles.Add(_tempStyle);
				
				// The four styles tagged this way are the ones ApplyConfiguration repaints with
				// TemplateCodeBackColor after applying stored values.
				_tempStyle = new HighlightingStyle(StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒽᓊᓐᒭᓎᓕᓒᓖᓒᓝᓎᓛᒼᓝᓢᓕᓎ"), null, Color.Blue, backColor, false, false, false);
                _tempStyle.Tag = StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒫᓊᓌᓔᓐᓛᓘᓞᓗᓍᒼᓝᓢᓕᓎ");
				overlayLanguage.HighlightingStyles.Add(_tempStyle);
				
				_tempStyle = new HighlightingStyle(StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒽᓊᓐᒷᓊᓖᓎᒼᓝᓢᓕᓎ"), null, Color.Maroon, backColor, false, false, false);
                _tempStyle.Tag = StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒫᓊᓌᓔᓐᓛᓘᓞᓗᓍᒼᓝᓢᓕᓎ");
				overlayLanguage.HighlightingStyles.Add(_tempStyle);
				
				_tempStyle = new HighlightingStyle(StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒪᓝᓝᓛᓒᓋᓞᓝᓎᒷᓊᓖᓎᒼᓝᓢᓕᓎ"), null, Color.Red, backColor, false, false, false);
                _tempStyle.Tag = StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒫᓊᓌᓔᓐᓛᓘᓞᓗᓍᒼᓝᓢᓕᓎ");
				overlayLanguage.HighlightingStyles.Add(_tempStyle);
				
				_tempStyle = new HighlightingStyle(StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒪᓝᓝᓛᓒᓋᓞᓝᓎᒿᓊᓕᓞᓎᒼᓝᓢᓕᓎ"), null, Color.Blue, backColor, false, false, false);
                _tempStyle.Tag = StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒫᓊᓌᓔᓐᓛᓘᓞᓗᓍᒼᓝᓢᓕᓎ");
				overlayLanguage.HighlightingStyles.Add(_tempStyle);

				// create new lexical states
				LexicalState _codeBlockLexicalState = new LexicalState(StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓍᓎᒫᓕᓘᓌᓔᒼᓝᓊᓝᓎ"));
				_codeBlockLexicalState.ID = 1000;
				_codeBlockLexicalState.DefaultTokenID = 1010;
				_codeBlockLexicalState.DefaultTokenKey = StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓍᓎᒫᓕᓘᓌᓔᒭᓎᓏᓊᓞᓕᓝᒽᓘᓔᓎᓗ");
				_codeBlockLexicalState.DefaultHighlightingStyle = overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒭᓎᓏᓊᓞᓕᓝᒼᓝᓢᓕᓎ")];
				// When this state ends, lexing moves to the base language's default-keyed state,
				// so the text inside is highlighted by the base language.
				_codeBlockLexicalState.LexicalStateTransitionLexicalState = baseLanguage.LexicalStates[StringDecoder.Decode("ᒭᓎᓏᓊᓞᓕᓝᒼᓝᓊᓝᓎ")];
				overlayLanguage.LexicalStates.Add(_codeBlockLexicalState);

				LexicalScope _codeBlockLexicalScope = new LexicalScope();
				// The code-block, expression, directive and comment start groups share the same
				// first pattern string and differ only in the second, so the two strings together
				// decide which state opens.
				LexicalPatternGroup _codeBlockStartPatternGroup = new LexicalPatternGroup(LexicalPatternType.Explicit, StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓍᓎᒫᓕᓘᓌᓔᒼᓝᓊᓛᓝᒽᓘᓔᓎᓗ"), overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒭᓎᓕᓒᓖᓒᓝᓎᓛᒼᓝᓢᓕᓎ")], StringDecoder.Decode("ᒥᒎ"), StringDecoder.Decode("ᓄᓇᒎᓆ"));
				_codeBlockStartPatternGroup.TokenID = 1009;
				_codeBlockLexicalScope.StartLexicalPatternGroup = _codeBlockStartPatternGroup;
				LexicalPatternGroup _codeBlockEndPatternGroup = new LexicalPatternGroup(LexicalPatternType.Explicit, StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓍᓎᒫᓕᓘᓌᓔᒮᓗᓍᒽᓘᓔᓎᓗ"), overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒭᓎᓕᓒᓖᓒᓝᓎᓛᒼᓝᓢᓕᓎ")], StringDecoder.Decode("ᒎᒧ"));
				_codeBlockEndPatternGroup.TokenID = 1011;
				_codeBlockLexicalScope.EndLexicalPatternGroup = _codeBlockEndPatternGroup;
				// Start and end groups are linked both ways so they are treated as a matching
				// bracket pair.
				_codeBlockEndPatternGroup.StartBracket = _codeBlockStartPatternGroup;
				_codeBlockStartPatternGroup.EndBracket = _codeBlockEndPatternGroup;
				_codeBlockLexicalState.LexicalScopes.Add(_codeBlockLexicalScope);

				LexicalState _expressionLexicalState = new LexicalState(StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒮᓡᓙᓛᓎᓜᓜᓒᓘᓗᒼᓝᓊᓝᓎ"));
				_expressionLexicalState.ID = 1001;
				_expressionLexicalState.DefaultTokenID = 1013;
				_expressionLexicalState.DefaultTokenKey = StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒮᓡᓙᓛᓎᓜᓜᓒᓘᓗᒭᓎᓏᓊᓞᓕᓝᒽᓘᓔᓎᓗ");
				_expressionLexicalState.DefaultHighlightingStyle = overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒭᓎᓏᓊᓞᓕᓝᒼᓝᓢᓕᓎ")];
				_expressionLexicalState.LexicalStateTransitionLexicalState = baseLanguage.LexicalStates[StringDecoder.Decode("ᒭᓎᓏᓊᓞᓕᓝᒼᓝᓊᓝᓎ")];
				overlayLanguage.LexicalStates.Add(_expressionLexicalState);

				LexicalScope _expressionLexicalScope = new LexicalScope();
				LexicalPatternGroup _expressionStartPatternGroup = new LexicalPatternGroup(LexicalPatternType.Explicit, StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒮᓡᓙᓛᓎᓜᓜᓒᓘᓗᒼᓝᓊᓛᓝᒽᓘᓔᓎᓗ"), overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒭᓎᓕᓒᓖᓒᓝᓎᓛᒼᓝᓢᓕᓎ")], StringDecoder.Decode("ᒥᒎ"), StringDecoder.Decode("ᒦ"));
				_expressionStartPatternGroup.TokenID = 1012;
				_expressionLexicalScope.StartLexicalPatternGroup = _expressionStartPatternGroup;
				// Same closing text as the code-block end group; only the opening pattern tells
				// the two scopes apart.
				LexicalPatternGroup _expressionEndPatternGroup = new LexicalPatternGroup(LexicalPatternType.Explicit, StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒮᓡᓙᓛᓎᓜᓜᓒᓘᓗᒮᓗᓍᒽᓘᓔᓎᓗ"), overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒭᓎᓕᓒᓖᓒᓝᓎᓛᒼᓝᓢᓕᓎ")], StringDecoder.Decode("ᒎᒧ"));
				_expressionEndPatternGroup.TokenID = 1014;
				_expressionLexicalScope.EndLexicalPatternGroup = _expressionEndPatternGroup;
				_expressionLexicalState.LexicalScopes.Add(_expressionLexicalScope);

				// directive attribute value lexical state
				LexicalScope _directiveValueLexicalScope = new LexicalScope();
				LexicalPatternGroup _directiveValueStartPatternGroup = new LexicalPatternGroup(LexicalPatternType.Regex, StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒭᓒᓛᓎᓌᓝᓒᓟᓎᒪᓝᓝᓛᓒᓋᓞᓝᓎᒿᓊᓕᓞᓎᒼᓝᓊᓛᓝᒽᓘᓔᓎᓗ"), overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒪᓝᓝᓛᓒᓋᓞᓝᓎᒿᓊᓕᓞᓎᒼᓝᓢᓕᓎ")], StringDecoder.Decode("ᒦᒉᓤᒵᓒᓗᓎᒽᓎᓛᓖᓒᓗᓊᓝᓘᓛᓀᓑᓒᓝᓎᓜᓙᓊᓌᓎᒶᓊᓌᓛᓘᓦᒓᒉᓅᒋ"));
				_directiveValueStartPatternGroup.TokenID = 1025;
				_directiveValueLexicalScope.StartLexicalPatternGroup = _directiveValueStartPatternGroup;
				LexicalPatternGroup _directiveValueEndPatternGroup = new LexicalPatternGroup(LexicalPatternType.Regex, StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒭᓒᓛᓎᓌᓝᓒᓟᓎᒪᓝᓝᓛᓒᓋᓞᓝᓎᒿᓊᓕᓞᓎᒮᓗᓍᒽᓘᓔᓎᓗ"), overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒪᓝᓝᓛᓒᓋᓞᓝᓎᒿᓊᓕᓞᓎᒼᓝᓢᓕᓎ")], StringDecoder.Decode("ᓅᒋ"));
				_directiveValueEndPatternGroup.TokenID = 1026;
				_directiveValueLexicalScope.EndLexicalPatternGroup = _directiveValueEndPatternGroup;

				LexicalState _directiveValueLexicalState = new LexicalState(StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒭᓒᓛᓎᓌᓝᓒᓟᓎᒪᓝᓝᓛᓒᓋᓞᓝᓎᒿᓊᓕᓞᓎᒼᓝᓊᓝᓎ"));
				_directiveValueLexicalState.ID = 1008;
				_directiveValueLexicalState.DefaultTokenID = 1028;
				_directiveValueLexicalState.DefaultTokenKey = StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒭᓒᓛᓎᓌᓝᓒᓟᓎᒪᓝᓝᓛᓒᓋᓞᓝᓎᒿᓊᓕᓞᓎᒭᓎᓏᓊᓞᓕᓝᒽᓘᓔᓎᓗ");
				_directiveValueLexicalState.DefaultHighlightingStyle = overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒪᓝᓝᓛᓒᓋᓞᓝᓎᒿᓊᓕᓞᓎᒼᓝᓢᓕᓎ")];
				_directiveValueLexicalState.LexicalScopes.Add(_directiveValueLexicalScope);

				// Tokens inside an attribute value that match this regex get token ID 1027; the
				// rest falls to the state's default token 1028.
				LexicalPatternGroup _directiveValuePatternGroup = new LexicalPatternGroup(LexicalPatternType.Regex, StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒭᓒᓛᓎᓌᓝᓒᓟᓎᒪᓝᓝᓛᓒᓋᓞᓝᓎᒿᓊᓕᓞᓎᒽᓘᓔᓎᓗ"), overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒪᓝᓝᓛᓒᓋᓞᓝᓎᒿᓊᓕᓞᓎᒼᓝᓢᓕᓎ")], StringDecoder.Decode("ᒑᓄᓇᓅᒋᓆᒉᓥᒉᒑᒑᒨᒥᒦᓅᓅᒒᒉᓅᒋᒒᒉᒒᒓ"));
				_directiveValuePatternGroup.TokenID = 1027;
				_directiveValueLexicalState.LexicalPatternGroups.Add(_directiveValuePatternGroup);

				// directive attribute lexical state
				LexicalScope _directiveAttributeLexicalScope = new LexicalScope();
				// The attribute name regex is also the scope's start group, so the attribute state
				// begins at a name match and has no explicit end group.
				LexicalPatternGroup _directiveNamePatternGroup = new LexicalPatternGroup(LexicalPatternType.Regex, StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒭᓒᓛᓎᓌᓝᓒᓟᓎᒷᓊᓖᓎᒽᓘᓔᓎᓗ"), overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒽᓊᓐᒷᓊᓖᓎᒼᓝᓢᓕᓎ")], StringDecoder.Decode("ᓤᒵᓒᓗᓎᒽᓎᓛᓖᓒᓗᓊᓝᓘᓛᓀᓑᓒᓝᓎᓜᓙᓊᓌᓎᒶᓊᓌᓛᓘᓦᒓᒉᓄᓊᒖᓣᒪᒖᓃᓈᒙᒖᒢᓅᒖᒣᓆᒔᒉᓤᒵᓒᓗᓎᒽᓎᓛᓖᓒᓗᓊᓝᓘᓛᓀᓑᓒᓝᓎᓜᓙᓊᓌᓎᒶᓊᓌᓛᓘᓦᒓ"));
				_directiveNamePatternGroup.TokenID = 1030;
				_directiveAttributeLexicalScope.StartLexicalPatternGroup = _directiveNamePatternGroup;

				LexicalState _directiveAttributeLexicalState = new LexicalState(StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒭᓒᓛᓎᓌᓝᓒᓟᓎᒪᓝᓝᓛᓒᓋᓞᓝᓎᒼᓝᓊᓝᓎ"));
				_directiveAttributeLexicalState.ID = 1009;
				_directiveAttributeLexicalState.DefaultTokenID = 1029;
				_directiveAttributeLexicalState.DefaultTokenKey = StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒭᓒᓛᓎᓌᓝᓒᓟᓎᒪᓝᓝᓛᓒᓋᓞᓝᓎᒭᓎᓏᓊᓞᓕᓝᒽᓘᓔᓎᓗ");
				_directiveAttributeLexicalState.DefaultHighlightingStyle = overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒽᓊᓐᒷᓊᓖᓎᒼᓝᓢᓕᓎ")];
				// Same two pattern strings as the tag attribute group built later; directives and
				// tags tokenize attributes identically unless both are changed together.
				LexicalPatternGroup _directiveAttributePatternGroup = new LexicalPatternGroup(LexicalPatternType.Regex, StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒭᓒᓛᓎᓌᓝᓒᓟᓎᒪᓝᓝᓛᓒᓋᓞᓝᓎᒷᓊᓖᓎᒽᓘᓔᓎᓗ"), overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒪᓝᓝᓛᓒᓋᓞᓝᓎᒷᓊᓖᓎᒼᓝᓢᓕᓎ")], StringDecoder.Decode("ᓤᓀᓘᓛᓍᒶᓊᓌᓛᓘᓦᒔ"), StringDecoder.Decode("ᓤᒷᓘᓗᓀᓘᓛᓍᒶᓊᓌᓛᓘᓦ"));
				_directiveAttributePatternGroup.TokenID = 1031;
				_directiveAttributeLexicalState.LexicalPatternGroups.Add(_directiveAttributePatternGroup);
				// Nesting is directive → attribute → value, and the value state only opens inside
				// an attribute.
				_directiveAttributeLexicalState.ChildLexicalStates.Add(_directiveValueLexicalState);
				_directiveAttributeLexicalState.LexicalScopes.Add(_directiveAttributeLexicalScope);

				// directive lexical state
				LexicalState _directiveLexicalState = new LexicalState(StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒭᓒᓛᓎᓌᓝᓒᓟᓎᒼᓝᓊᓝᓎ"));
				_directiveLexicalState.ID = 1002;
				_directiveLexicalState.DefaultTokenID = 1004;
				_directiveLexicalState.DefaultTokenKey = StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒭᓒᓛᓎᓌᓝᓒᓟᓎᒭᓎᓏᓊᓞᓕᓝᒽᓘᓔᓎᓗ");
				_directiveLexicalState.DefaultHighlightingStyle = overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒽᓊᓐᒷᓊᓖᓎᒼᓝᓢᓕᓎ")];
				_directiveLexicalState.ChildLexicalStates.Add(_directiveAttributeLexicalState);
				// Only the directive state is added to the overlay at this point; its attribute
				// and value children are registered a few lines below, after its scope is
				// attached.
				overlayLanguage.LexicalStates.Add(_directiveLexicalState);

				LexicalScope _directiveLexicalScope = new LexicalScope();
				LexicalPatternGroup _directiveStartPatternGroup = new LexicalPatternGroup(LexicalPatternType.Explicit, StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒭᓒᓛᓎᓌᓝᓒᓟᓎᒼᓝᓊᓛᓝᒽᓘᓔᓎᓗ"), overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒭᓎᓕᓒᓖᓒᓝᓎᓛᒼᓝᓢᓕᓎ")], StringDecoder.Decode("ᒥᒎ"), StringDecoder.Decode("ᒩ"));
				_directiveStartPatternGroup.TokenID = 1003;
				_directiveLexicalScope.StartLexicalPatternGroup = _directiveStartPatternGroup;
				LexicalPatternGroup _directiveEndPatternGroup = new LexicalPatternGroup(LexicalPatternType.Explicit, StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒭᓒᓛᓎᓌᓝᓒᓟᓎᒮᓗᓍᒽᓘᓔᓎᓗ"), overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒭᓎᓕᓒᓖᓒᓝᓎᓛᒼᓝᓢᓕᓎ")], StringDecoder.Decode("ᒎᒧ"));
				_directiveEndPatternGroup.TokenID = 1005;
				_directiveLexicalScope.EndLexicalPatternGroup = _directiveEndPatternGroup;
				_directiveLexicalState.LexicalScopes.Add(_directiveLexicalScope);

				// Child states must also be in the language's own LexicalStates collection, which
				// is why both are added here as well.
				overlayLanguage.LexicalStates.Add(_directiveAttributeLexicalState);
				overlayLanguage.LexicalStates.Add(_directiveValueLexicalState);

				// comment lexical state
				LexicalState _commentLexicalState = new LexicalState(StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓖᓖᓎᓗᓝᒼᓝᓊᓝᓎ"));
				_commentLexicalState.ID = 1003;
				_commentLexicalState.DefaultTokenID = 1001;
				_commentLexicalState.DefaultTokenKey = StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓖᓖᓎᓗᓝᒭᓎᓏᓊᓞᓕᓝᒽᓘᓔᓎᓗ");
				_commentLexicalState.DefaultHighlightingStyle = overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓖᓖᓎᓗᓝᒼᓝᓢᓕᓎ")];
				overlayLanguage.LexicalStates.Add(_commentLexicalState);

				// Four regex groups run inside comments. Three use the comment style, while the
				// second uses the hand-cursor style, so only its matches look and behave
				// differently.
				LexicalPatternGroup _commentPatternGroup1 = new LexicalPatternGroup(LexicalPatternType.Regex, StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓖᓖᓎᓗᓝᓀᓑᓒᓝᓎᓜᓙᓊᓌᓎᒽᓘᓔᓎᓗ"), overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓖᓖᓎᓗᓝᒼᓝᓢᓕᓎ")], StringDecoder.Decode("ᓤᓀᓑᓒᓝᓎᓜᓙᓊᓌᓎᒶᓊᓌᓛᓘᓦᒔ"));
				_commentLexicalState.LexicalPatternGroups.Add(_commentPatternGroup1);
				LexicalPatternGroup _commentPatternGroup2 = new LexicalPatternGroup(LexicalPatternType.Regex, StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓖᓖᓎᓗᓝᒾᒻᒵᒽᓘᓔᓎᓗ"), overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓖᓖᓎᓗᓝᒾᒻᒵᒼᓝᓢᓕᓎ")], StringDecoder.Decode("ᓑᓝᓝᓙᓜᒨᒣᒘᒘᒉᓄᓅᓠᓅᒖᓆᒔᒉᒑᓅᒗᒉᓄᓅᓠᓅᒖᓆᒔᒒᒓᒉᒑᒘᒉᓄᓅᓠᓅᒖᒗᒘᒨᒎᒦᓆᒓᒒᒨ"));
				_commentLexicalState.LexicalPatternGroups.Add(_commentPatternGroup2);
				LexicalPatternGroup _commentPatternGroup3 = new LexicalPatternGroup(LexicalPatternType.Regex, StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓖᓖᓎᓗᓝᒵᓒᓗᓎᒽᓎᓛᓖᓒᓗᓊᓝᓘᓛᒽᓘᓔᓎᓗ"), overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓖᓖᓎᓗᓝᒼᓝᓢᓕᓎ")], StringDecoder.Decode("ᓤᒵᓒᓗᓎᒽᓎᓛᓖᓒᓗᓊᓝᓘᓛᒶᓊᓌᓛᓘᓦ"));
				_commentLexicalState.LexicalPatternGroups.Add(_commentPatternGroup3);
				LexicalPatternGroup _commentPatternGroup4 = new LexicalPatternGroup(LexicalPatternType.Regex, StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓖᓖᓎᓗᓝᓀᓘᓛᓍᒽᓘᓔᓎᓗ"), overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓖᓖᓎᓗᓝᒼᓝᓢᓕᓎ")], StringDecoder.Decode("ᓅᓠᒔ"));
				_commentLexicalState.LexicalPatternGroups.Add(_commentPatternGroup4);

				LexicalScope _commentLexicalScope = new LexicalScope();
				LexicalPatternGroup _commentStartPatternGroup = new LexicalPatternGroup(LexicalPatternType.Explicit, StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓖᓖᓎᓗᓝᒼᓝᓊᓛᓝᒽᓘᓔᓎᓗ"), overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒭᓎᓕᓒᓖᓒᓝᓎᓛᒼᓝᓢᓕᓎ")], StringDecoder.Decode("ᒥᒎ"), StringDecoder.Decode("ᒖᒖ"));
				_commentStartPatternGroup.TokenID = 1000;
				_commentLexicalScope.StartLexicalPatternGroup = _commentStartPatternGroup;
				LexicalPatternGroup _commentEndPatternGroup = new LexicalPatternGroup(LexicalPatternType.Explicit, StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒬᓘᓖᓖᓎᓗᓝᒮᓗᓍᒽᓘᓔᓎᓗ"), overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒭᓎᓕᓒᓖᓒᓝᓎᓛᒼᓝᓢᓕᓎ")], StringDecoder.Decode("ᒎᒧ"));
				_commentEndPatternGroup.TokenID = 1002;
				// The end group only matches when preceded by the same text that the start group's
				// second pattern matches.
				_commentEndPatternGroup.LookBehindPattern = StringDecoder.Decode("ᒖᒖ");
				_commentLexicalScope.EndLexicalPatternGroup = _commentEndPatternGroup;
				_commentLexicalState.LexicalScopes.Add(_commentLexicalScope);

				// Inserts expression, comment, directive and code-block states into the overlay's
				// default-keyed state and all its descendants, so they can open anywhere in the
				// overlay; the tag states are wired afterwards and are not spread this way.
				SyntaxLanguageManager.CopyLanguageStates(overlayLanguage.LexicalStates[StringDecoder.Decode("ᒭᓎᓏᓊᓞᓕᓝᒼᓝᓊᓝᓎ")], _expressionLexicalState, _commentLexicalState, _directiveLexicalState, _codeBlockLexicalState);

				// tag attribute value lexical state
				LexicalScope _tagValueLexicalScope = new LexicalScope();
				// Tag value patterns are the same strings as the directive value patterns, with
				// separate keys and token IDs 1015–1017.
				LexicalPatternGroup _tagValueStartPatternGroup = new LexicalPatternGroup(LexicalPatternType.Regex, StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒼᓌᓛᓒᓙᓝᒽᓊᓐᒪᓝᓝᓛᓒᓋᓞᓝᓎᒿᓊᓕᓞᓎᒼᓝᓊᓛᓝᒽᓘᓔᓎᓗ"), overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒪᓝᓝᓛᓒᓋᓞᓝᓎᒿᓊᓕᓞᓎᒼᓝᓢᓕᓎ")], StringDecoder.Decode("ᒦᒉᓤᒵᓒᓗᓎᒽᓎᓛᓖᓒᓗᓊᓝᓘᓛᓀᓑᓒᓝᓎᓜᓙᓊᓌᓎᒶᓊᓌᓛᓘᓦᒓᒉᓅᒋ"));
				_tagValueStartPatternGroup.TokenID = 1015;
				_tagValueLexicalScope.StartLexicalPatternGroup = _tagValueStartPatternGroup;
				LexicalPatternGroup _tagValueEndPatternGroup = new LexicalPatternGroup(LexicalPatternType.Regex, StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒼᓌᓛᓒᓙᓝᒽᓊᓐᒪᓝᓝᓛᓒᓋᓞᓝᓎᒿᓊᓕᓞᓎᒮᓗᓍᒽᓘᓔᓎᓗ"), overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒪᓝᓝᓛᓒᓋᓞᓝᓎᒿᓊᓕᓞᓎᒼᓝᓢᓕᓎ")], StringDecoder.Decode("ᓅᒋ"));
				_tagValueEndPatternGroup.TokenID = 1016;
				_tagValueLexicalScope.EndLexicalPatternGroup = _tagValueEndPatternGroup;

				LexicalState _tagValueLexicalState = new LexicalState(StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒼᓌᓛᓒᓙᓝᒽᓊᓐᒪᓝᓝᓛᓒᓋᓞᓝᓎᒿᓊᓕᓞᓎᒼᓝᓊᓝᓎ"));
				_tagValueLexicalState.ID = 1004;
				_tagValueLexicalState.DefaultTokenID = 1017;
				_tagValueLexicalState.DefaultTokenKey = StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒼᓌᓛᓒᓙᓝᒽᓊᓐᒪᓝᓝᓛᓒᓋᓞᓝᓎᒿᓊᓕᓞᓎᒭᓎᓏᓊᓞᓕᓝᒽᓘᓔᓎᓗ");
				_tagValueLexicalState.DefaultHighlightingStyle = overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒪᓝᓝᓛᓒᓋᓞᓝᓎᒿᓊᓕᓞᓎᒼᓝᓢᓕᓎ")];
				_tagValueLexicalState.LexicalScopes.Add(_tagValueLexicalScope);

				// tag attribute lexical state
				LexicalScope _tagAttributeLexicalScope = new LexicalScope();
				// Same regex as the directive name group, with the same highlighting style.
				LexicalPatternGroup _tagNamePatternGroup = new LexicalPatternGroup(LexicalPatternType.Regex, StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒼᓌᓛᓒᓙᓝᒽᓊᓐᒷᓊᓖᓎᒽᓘᓔᓎᓗ"), overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒽᓊᓐᒷᓊᓖᓎᒼᓝᓢᓕᓎ")], StringDecoder.Decode("ᓤᒵᓒᓗᓎᒽᓎᓛᓖᓒᓗᓊᓝᓘᓛᓀᓑᓒᓝᓎᓜᓙᓊᓌᓎᒶᓊᓌᓛᓘᓦᒓᒉᓄᓊᒖᓣᒪᒖᓃᓈᒙᒖᒢᓅᒖᒣᓆᒔᒉᓤᒵᓒᓗᓎᒽᓎᓛᓖᓒᓗᓊᓝᓘᓛᓀᓑᓒᓝᓎᓜᓙᓊᓌᓎᒶᓊᓌᓛᓘᓦᒓ"));
				_tagNamePatternGroup.TokenID = 1018;
				_tagAttributeLexicalScope.StartLexicalPatternGroup = _tagNamePatternGroup;

				LexicalState _tagAttributeLexicalState = new LexicalState(StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒼᓌᓛᓒᓙᓝᒽᓊᓐᒪᓝᓝᓛᓒᓋᓞᓝᓎᒼᓝᓊᓝᓎ"));
				_tagAttributeLexicalState.ID = 1005;
				_tagAttributeLexicalState.DefaultTokenID = 1019;
				_tagAttributeLexicalState.DefaultTokenKey = StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒼᓌᓛᓒᓙᓝᒽᓊᓐᒪᓝᓝᓛᓒᓋᓞᓝᓎᒭᓎᓏᓊᓞᓕᓝᒽᓘᓔᓎᓗ");
				_tagAttributeLexicalState.DefaultHighlightingStyle = overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒪᓝᓝᓛᓒᓋᓞᓝᓎᒷᓊᓖᓎᒼᓝᓢᓕᓎ")];
				LexicalPatternGroup _tagAttributePatternGroup = new LexicalPatternGroup(LexicalPatternType.Regex, StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒼᓌᓛᓒᓙᓝᒼᓝᓊᓛᓝᒽᓊᓐᒪᓝᓝᓛᓒᓋᓞᓝᓎᒽᓘᓔᓎᓗ"), overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒪᓝᓝᓛᓒᓋᓞᓝᓎᒷᓊᓖᓎᒼᓝᓢᓕᓎ")], StringDecoder.Decode("ᓤᓀᓘᓛᓍᒶᓊᓌᓛᓘᓦᒔ"), StringDecoder.Decode("ᓤᒷᓘᓗᓀᓘᓛᓍᒶᓊᓌᓛᓘᓦ"));
				_tagAttributePatternGroup.TokenID = 1020;
				_tagAttributeLexicalState.LexicalPatternGroups.Add(_tagAttributePatternGroup);
				_tagAttributeLexicalState.ChildLexicalStates.Add(_tagValueLexicalState);
				_tagAttributeLexicalState.LexicalScopes.Add(_tagAttributeLexicalScope);

				// tag start lexical state
				LexicalScope _tagStartLexicalScope = new LexicalScope();
				// Explicit start group with two pattern strings; the second one includes
				// whitespace macros, so spacing variants inside the opening tag still match.
				LexicalPatternGroup _tagStartPatternGroup = new LexicalPatternGroup(LexicalPatternType.Explicit, StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒼᓌᓛᓒᓙᓝᒼᓝᓊᓛᓝᒽᓊᓐᒼᓝᓊᓛᓝᒽᓘᓔᓎᓗ"), overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒽᓊᓐᒭᓎᓕᓒᓖᓒᓝᓎᓛᒼᓝᓢᓕᓎ")], StringDecoder.Decode("ᒥ"), StringDecoder.Decode("ᓜᓌᓛᓒᓙᓝᒉᓤᒵᓒᓗᓎᒽᓎᓛᓖᓒᓗᓊᓝᓘᓛᓀᓑᓒᓝᓎᓜᓙᓊᓌᓎᒶᓊᓌᓛᓘᓦᒓᒉᓛᓞᓗᓊᓝᒉᓤᒵᓒᓗᓎᒽᓎᓛᓖᓒᓗᓊᓝᓘᓛᓀᓑᓒᓝᓎᓜᓙᓊᓌᓎᒶᓊᓌᓛᓘᓦᒓᒉᒦᒉᓤᒵᓒᓗᓎᒽᓎᓛᓖᓒᓗᓊᓝᓘᓛᓀᓑᓒᓝᓎᓜᓙᓊᓌᓎᒶᓊᓌᓛᓘᓦᒓᒉᓅᒋᓝᓎᓖᓙᓕᓊᓝᓎᓅᒋ"));
				_tagStartPatternGroup.TokenID = 1006;
				_tagStartLexicalScope.StartLexicalPatternGroup = _tagStartPatternGroup;
				LexicalPatternGroup _tagStartEndPatternGroup = new LexicalPatternGroup(LexicalPatternType.Regex, StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒼᓌᓛᓒᓙᓝᒼᓝᓊᓛᓝᒽᓊᓐᒮᓗᓍᒽᓘᓔᓎᓗ"), overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒽᓊᓐᒭᓎᓕᓒᓖᓒᓝᓎᓛᒼᓝᓢᓕᓎ")], StringDecoder.Decode("ᒘᒨᒉᒧ"));
				_tagStartEndPatternGroup.TokenID = 1021;
				_tagStartLexicalScope.EndLexicalPatternGroup = _tagStartEndPatternGroup;
				// Uses the same pattern strings as the tag-end start group, so the text that opens
				// a tag-end state is also the text that moves lexing from inside a tag into the
				// base language.
				LexicalPatternGroup _tagTransitionPatternGroup = new LexicalPatternGroup(LexicalPatternType.Explicit, StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒼᓌᓛᓒᓙᓝᒮᓗᓍᒽᓊᓐᒼᓝᓊᓛᓝᒽᓘᓔᓎᓗ"), overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒽᓊᓐᒭᓎᓕᓒᓖᓒᓝᓎᓛᒼᓝᓢᓕᓎ")], StringDecoder.Decode("ᒥᒘ"), StringDecoder.Decode("ᓜᓌᓛᓒᓙᓝ"));
				_tagTransitionPatternGroup.TokenID = 1022;
				// Inside a tag-start scope, control passes to the base language's default-keyed
				// state until the transition group matches.
				_tagStartLexicalScope.LexicalStateTransition = new LexicalScopeLexicalStateTransition(baseLanguage.LexicalStates[StringDecoder.Decode("ᒭᓎᓏᓊᓞᓕᓝᒼᓝᓊᓝᓎ")], _tagTransitionPatternGroup);

				LexicalState _tagStartLexicalState = new LexicalState(StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒼᓌᓛᓒᓙᓝᒼᓝᓊᓛᓝᒽᓊᓐᒼᓝᓊᓝᓎ"));
				_tagStartLexicalState.ID = 1006;
				_tagStartLexicalState.DefaultTokenID = 1023;
				_tagStartLexicalState.DefaultTokenKey = StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒼᓌᓛᓒᓙᓝᒼᓝᓊᓛᓝᒽᓊᓐᒭᓎᓏᓊᓞᓕᓝᒽᓘᓔᓎᓗ");
				_tagStartLexicalState.DefaultHighlightingStyle = overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒽᓊᓐᒷᓊᓖᓎᒼᓝᓢᓕᓎ")];
				_tagStartLexicalState.ChildLexicalStates.Add(_tagAttributeLexicalState);
				_tagStartLexicalState.LexicalScopes.Add(_tagStartLexicalScope);

				// tag end lexical state
				LexicalScope _tagEndLexicalScope = new LexicalScope();
				LexicalPatternGroup _tagEndStartPatternGroup = new LexicalPatternGroup(LexicalPatternType.Explicit, StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒼᓌᓛᓒᓙᓝᒮᓗᓍᒽᓊᓐᒼᓝᓊᓛᓝᒽᓘᓔᓎᓗ"), overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒽᓊᓐᒭᓎᓕᓒᓖᓒᓝᓎᓛᒼᓝᓢᓕᓎ")], StringDecoder.Decode("ᒥᒘ"), StringDecoder.Decode("ᓜᓌᓛᓒᓙᓝ"));
				_tagEndLexicalScope.StartLexicalPatternGroup = _tagEndStartPatternGroup;
				LexicalPatternGroup _tagEndEndPatternGroup = new LexicalPatternGroup(LexicalPatternType.Regex, StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒼᓌᓛᓒᓙᓝᒮᓗᓍᒽᓊᓐᒮᓗᓍᒽᓘᓔᓎᓗ"), overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒽᓊᓐᒭᓎᓕᓒᓖᓒᓝᓎᓛᒼᓝᓢᓕᓎ")], StringDecoder.Decode("ᒧ"));
				_tagEndEndPatternGroup.TokenID = 1008;
				_tagEndLexicalScope.EndLexicalPatternGroup = _tagEndEndPatternGroup;

				LexicalState _tagEndLexicalState = new LexicalState(StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒼᓌᓛᓒᓙᓝᒮᓗᓍᒽᓊᓐᒼᓝᓊᓝᓎ"));
				_tagEndLexicalState.ID = 1007;
				_tagEndLexicalState.DefaultTokenID = 1024;
				_tagEndLexicalState.DefaultTokenKey = StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒼᓌᓛᓒᓙᓝᒮᓗᓍᒽᓊᓐᒭᓎᓏᓊᓞᓕᓝᒽᓘᓔᓎᓗ");
				_tagEndLexicalState.DefaultHighlightingStyle = overlayLanguage.HighlightingStyles[StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒽᓊᓐᒷᓊᓖᓎᒼᓝᓢᓕᓎ")];
				_tagEndLexicalState.LexicalScopes.Add(_tagEndLexicalScope);

				// add custom states
				overlayLanguage.LexicalStates.Add(_tagEndLexicalState);
				overlayLanguage.LexicalStates.Add(_tagAttributeLexicalState);
				overlayLanguage.LexicalStates.Add(_tagStartLexicalState);
				overlayLanguage.LexicalStates.Add(_tagValueLexicalState);

				// Each Insert(0) goes in front, so the final order of the overlay's default state
				// children is tag start, tag end, then the four states CopyLanguageStates added,
				// then its original children.
				overlayLanguage.LexicalStates[StringDecoder.Decode("ᒭᓎᓏᓊᓞᓕᓝᒼᓝᓊᓝᓎ")].ChildLexicalStates.Insert(0, _tagEndLexicalState);
				overlayLanguage.LexicalStates[StringDecoder.Decode("ᒭᓎᓏᓊᓞᓕᓝᒼᓝᓊᓝᓎ")].ChildLexicalStates.Insert(0, _tagStartLexicalState);
				
				// The trigger fires on a space key press, and only while lexing is in the
				// directive state.
				KeyPressTrigger _keyPressTrigger = new KeyPressTrigger(StringDecoder.Decode("ᒭᓒᓛᓎᓌᓝᓒᓟᓎᒽᓛᓒᓐᓐᓎᓛ"), false, ' ');
				_keyPressTrigger.ValidLexicalStates.Add(_directiveLexicalState);
				overlayLanguage.Triggers.Add(_keyPressTrigger);
				
				baseLanguage.IsUpdating = false;
				overlayLanguage.IsUpdating = false;

				// These Tags drive ApplyConfiguration: the base tag switches the base language to
				// TemplateCodeBackColor only, while the overlay tag is just different from it, so
				// the overlay takes its stored colors.
				baseLanguage.Tag = StringDecoder.Decode("ᒽᓎᓖᓙᓕᓊᓝᓎᒵᓊᓗᓐᓞᓊᓐᓎ");
				overlayLanguage.Tag = StringDecoder.Decode("ᒽᓊᓛᓐᓎᓝᒵᓊᓗᓐᓞᓊᓐᓎ");
				
				return overlayLanguage;
			}
			return null;
		}

		/// <summary>
		/// Recursively prepends the four given states to targetState and to every descendant
		/// reached through ChildLexicalStates, children first.
		/// </summary>
		static private void CopyLanguageStates(LexicalState targetState,
			LexicalState escapeState, LexicalState exitState1, LexicalState exitState2, LexicalState exitState3)
		{
			for(int i=0; i<targetState.ChildLexicalStates.Count; i++)
			{
				// IDs 1000–1003 are the code-block, expression, directive and comment states this
				// method inserts, so the walk never descends into them, even when a shared child
				// already received them from another parent.
				if (targetState.ChildLexicalStates[i].ID != 1001
					&& targetState.ChildLexicalStates[i].ID != 1003
					&& targetState.ChildLexicalStates[i].ID != 1002
					&& targetState.ChildLexicalStates[i].ID != 1000)
				{
					SyntaxLanguageManager.CopyLanguageStates(targetState.ChildLexicalStates[i], escapeState, exitState1, exitState2, exitState3);
				}
			}

			// The inserts run after the loop, so the loop only visits the original children.
			// Inserting in reverse at index 0 yields the order escapeState, exitState1,
			// exitState2, exitState3 ahead of the existing children.
			targetState.ChildLexicalStates.Insert(0, exitState3);
			targetState.ChildLexicalStates.Insert(0, exitState2);
			targetState.ChildLexicalStates.Insert(0, exitState1);
			targetState.ChildLexicalStates.Insert(0, escapeState);
		}

		/// <summary>
		/// Resolves the definitions folder relative to the executable's directory on first use and
		/// caches it; the existence check runs only once, so a folder created later is not picked
		/// up.
		/// </summary>
		static private String DesignFolder()
		{
			if (_designFolder == string.Empty)
			{
				// The first candidate folder is used if it exists; otherwise the second candidate
				// path is used without checking that it exists.
				if(Directory.Exists( Path.GetFullPath(Path.GetDirectoryName(Application.ExecutablePath) + StringDecoder.Decode("ᓅᒵᓊᓗᓐᓞᓊᓐᓎᓜᓅ")) ))
				{
					_designFolder = Path.GetFullPath(Path.GetDirectoryName(Application.ExecutablePath) + StringDecoder.Decode("ᓅᒵᓊᓗᓐᓞᓊᓐᓎᓜᓅ"));
				}
				else
				{
					_designFolder = Path.GetFullPath(Path.GetDirectoryName(Application.ExecutablePath) + StringDecoder.Decode("ᓅᒗᒗᓅᒗᒗᓅᒵᓊᓗᓐᓞᓊᓐᓎᓜᓅ"));
				}
			}
			
			return _designFolder;
		}

		/// <summary>
		/// Maps a file extension to a definition file path; unrecognized extensions get the "Text"
		/// definition.
		/// </summary>
		static public string GetLanguagePathByExtension(string extension)
		{
			// Default used when no branch matches, for example extension null → "" → prefixed with
			// the marker → no match → DesignFolder + "Text" + suffix.
			string _definitionName = "Text";

			if(extension == null)
			{
				extension = String.Empty;
			}
                      
			// Trimming and lowercasing make the comparisons below case-insensitive.
			extension = extension.Trim().ToLower();
			// The leading marker is added only when missing, so input with or without it compares
			// the same.
			if (!extension.StartsWith(StringDecoder.Decode("ᒗ")))
			{
				extension = StringDecoder.Decode("ᒗ") + extension;
			}

			if (extension == StringDecoder.Decode("ᒗᓌᓜ"))
			{
				_definitionName = StringDecoder.Decode("ᒬᒼᓑᓊᓛᓙ");
			}
			else if (extension == StringDecoder.Decode("ᒗᓟᓋᓜ"))
			{
				_definitionName = StringDecoder.Decode("ᒿᒫᒼᓌᓛᓒᓙᓝ");
			}
			else if (extension == StringDecoder.Decode("ᒗᓟᓋ"))
			{
				_definitionName = StringDecoder.Decode("ᒿᒫᒭᓘᓝᒷᓎᓝ");
			}
			else if (extension == StringDecoder.Decode("ᒗᓓᓜ"))
			{
				_definitionName = StringDecoder.Decode("ᒳᒼᓌᓛᓒᓙᓝ");
			}
			else if (extension == StringDecoder.Decode("ᒗᓜᓚᓕ"))
			{
				_definitionName = StringDecoder.Decode("ᒼᒺᒵ");
			}
			else if (extension == StringDecoder.Decode("ᒗᓡᓜᓍ")
				|| extension == StringDecoder.Decode("ᒗᓡᓜᓕ")
				|| extension == StringDecoder.Decode("ᒗᓡᓜᓕᓝ")
				|| extension == StringDecoder.Decode("ᒗᓡᓖᓕ"))
			{
				_definitionName = StringDecoder.Decode("ᓁᒶᒵ");
			}
			else if (extension == StringDecoder.Decode("ᒗᓌᓜᓜ"))
			{
				_definitionName = StringDecoder.Decode("ᒬᒼᒼ");
			}
			else if (extension == StringDecoder.Decode("ᒗᓊᓜᓙᓡ")
				|| extension == StringDecoder.Decode("ᒗᓊᓜᓙ")
				|| extension == StringDecoder.Decode("ᒗᓑᓝᓖ")
				|| extension == StringDecoder.Decode("ᒗᓑᓝᓖᓕ"))
			{
				_definitionName = StringDecoder.Decode("ᒱᒽᒶᒵ");
			}
			else if (extension == StringDecoder.Decode("ᒗᓒᓗᓒ"))
			{
				_definitionName = StringDecoder.Decode("ᒲᒷᒲ");
			}
			else if (extension == StringDecoder.Decode("ᒗᓋᓊᓝ")
				|| extension == StringDecoder.Decode("ᒗᓌᓖᓍ"))
			{
				_definitionName = StringDecoder.Decode("ᒫᓊᓝᓌᓑᒯᓒᓕᓎ");
			}
			else if (extension == StringDecoder.Decode("ᒗᓙᓑᓙ"))
			{
				_definitionName = StringDecoder.Decode("ᒹᒱᒹ");
			}
			else if (extension == StringDecoder.Decode("ᒗᓙᓕ"))
			{
				_definitionName = StringDecoder.Decode("ᒹᓎᓛᓕ");
			}
			else if (extension == StringDecoder.Decode("ᒗᓙᓢ"))
			{
				_definitionName = StringDecoder.Decode("ᒹᓢᓝᓑᓘᓗ");
			}
			else if (extension == StringDecoder.Decode("ᒗᓓᓊᓟᓊ"))
			{
				_definitionName = StringDecoder.Decode("ᒳᓊᓟᓊ");
			}

			// The result is the folder, the definition name and a fixed suffix; the file is not
			// checked here, and LoadLanguage falls back to PlainText if it is missing.
			return SyntaxLanguageManager.DesignFolder() + _definitionName + StringDecoder.Decode("ᒗᓡᓖᓕ");
		}

		/// <summary>
		/// Maps a language key alias to a definition file path, normalizing it the same way as
		/// GetSemanticParser.
		/// </summary>
		static public string GetLanguagePathByKey(string language)
		{
			if(language == null)
			{
				language = String.Empty;
			}

			// Unlike GetLanguagePathByExtension there is no fallback name: an unmatched key is
			// used, lowercased, as the file name itself, so "Foo" becomes DesignFolder + "foo" +
			// suffix.
			language = language.Trim().ToLower();

			if (language == StringDecoder.Decode("ᓌᒌ")
				|| language == StringDecoder.Decode("ᓌᓜ")
				|| language == StringDecoder.Decode("ᓌᓜᓑᓊᓛᓙ"))
			{
				language = StringDecoder.Decode("ᒬᒼᓑᓊᓛᓙ");
			}
			else if (language == StringDecoder.Decode("ᓟᓋ")
				|| language == StringDecoder.Decode("ᓟᓋᒗᓗᓎᓝ")
				|| language == StringDecoder.Decode("ᓟᓒᓜᓞᓊᓕᓋᓊᓜᓒᓌ"))
			{
				language = StringDecoder.Decode("ᒿᒫᒭᓘᓝᒷᓎᓝ");
			}
			else if (language == StringDecoder.Decode("ᓟᓋᓜ")
				|| language == StringDecoder.Decode("ᓟᓋᓜᓌᓛᓒᓙᓝ"))
			{
				language = StringDecoder.Decode("ᒿᒫᒼᓌᓛᓒᓙᓝ");
			}
			else if (language == StringDecoder.Decode("ᓓᓜ")
				|| language == StringDecoder.Decode("ᓓᓜᓌᓛᓒᓙᓝ")
				|| language == StringDecoder.Decode("ᓓᓊᓟᓊᓜᓌᓛᓒᓙᓝ"))
			{
				language = StringDecoder.Decode("ᒳᒼᓌᓛᓒᓙᓝ");
			}
			else if (language == StringDecoder.Decode("ᓝᒖᓜᓚᓕ")
				|| language == StringDecoder.Decode("ᓜᓚᓕ"))
			{
				language = StringDecoder.Decode("ᒼᒺᒵ");
			}
			else if (language == StringDecoder.Decode("ᓌᓜᓜ"))
			{
				language = StringDecoder.Decode("ᒬᒼᒼ");
			}
			else if (language == StringDecoder.Decode("ᓡᓜᓍ")
				|| language == StringDecoder.Decode("ᓡᓜᓕᓝ")
				|| language == StringDecoder.Decode("ᓡᓜᓕ")
				|| language == StringDecoder.Decode("ᓡᓖᓕ"))
			{
				language = StringDecoder.Decode("ᓁᒶᒵ");
			}
			else if (language == StringDecoder.Decode("ᓑᓝᓖᓕ")
				|| language == StringDecoder.Decode("ᓊᓜᓙ")
				|| language == StringDecoder.Decode("ᓊᓜᓙᒗᓗᓎᓝ")
				|| language == StringDecoder.Decode("ᓊᓜᓙᓡ"))
			{
				language = StringDecoder.Decode("ᒱᒽᒶᒵ");
			}
			else if (language == StringDecoder.Decode("ᓋᓊᓝ")
				|| language == StringDecoder.Decode("ᓋᓊᓝᓌᓑ")
				|| language == StringDecoder.Decode("ᓋᓊᓝᓌᓑᓏᓒᓕᓎ")
				|| language == StringDecoder.Decode("ᓌᓖᓍ")
				|| language == StringDecoder.Decode("ᓌᓘᓖᓖᓊᓗᓍ"))
			{
				language = StringDecoder.Decode("ᒫᓊᓝᓌᓑᒯᓒᓕᓎ");
			}
			else if (language == StringDecoder.Decode("ᓙᓎᓛᓕ"))
			{
				language = StringDecoder.Decode("ᒹᓎᓛᓕ");
			}
			else if (language == StringDecoder.Decode("ᓙᓢᓝᓑᓘᓗ"))
			{
				language = StringDecoder.Decode("ᒹᓢᓝᓑᓘᓗ");
			}
			else if (language == StringDecoder.Decode("ᓙᓑᓙ"))
			{
				language = StringDecoder.Decode("ᒹᒱᒹ");
			}
			else if (language == StringDecoder.Decode("ᓓᓊᓟᓊ"))
			{
				language = StringDecoder.Decode("ᒳᓊᓟᓊ");
			}

			// An empty or unknown key still yields a path, and LoadLanguage turns a missing file
			// into PlainText.
			return SyntaxLanguageManager.DesignFolder() + language + StringDecoder.Decode("ᒗᓡᓖᓕ");
		}
	}
}
