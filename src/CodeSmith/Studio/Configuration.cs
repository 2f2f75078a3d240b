/*
 * Holds the studio's user preferences (editor display flags, tab and font settings,
 * most-recently-used files, per-language styles and background colors, saved form layouts) and
 * persists them as one XML file in the user configuration directory. GetConfiguration lazily loads
 * a single shared instance from that file. It falls back to a fresh default instance when the file
 * is missing or cannot be deserialized. Properties and lists change only in memory on that
 * instance; within this class only AddMRUFile calls Save, so other changes reach disk only when
 * Save is called. Save serializes the whole object over the file, retrying briefly on I/O errors.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.IO;

using CodeSmith.Engine;

using CodeSmith.Gui;

namespace CodeSmith.Studio
{
    /// <summary>
    /// Summary description for Configuration.
    /// </summary>
    [XmlRoot("gardeVan")]
    public class Configuration
    {
        /// <summary>
        /// Cached shared instance; null until the first GetConfiguration call, after which every
        /// call returns this same object, so edits made through it are seen by all callers.
        /// </summary>
        private static Configuration _configuration = null;

        /// <summary>
        /// Builds the cached instance on the first call: the file is read if it exists, otherwise
        /// defaults are used. A corrupt or unreadable file is reported in an error dialog and
        /// replaced in memory by defaults; the file itself is only read here and stays as it is
        /// until the next Save overwrites it.
        /// </summary>
        public static Configuration GetConfiguration()
        {
            if (_configuration == null)
            {
                // If the file disappears between this check and the open, the FileStream
                // constructor throws and the catch below supplies defaults.
                if (File.Exists(GetConfigFile()))
                {

                    FileStream stream = null;

                    try
                    {
                        // Opened read-only with FileShare.Read, so other readers may share the
                        // file while it loads, but a writer holding it with FileShare.None (as
                        // Save does) makes this open fail into the catch.
                        stream = new FileStream(GetConfigFile(), FileMode.Open, FileAccess.Read, FileShare.Read);

                        // The serializer creates a Configuration through the public parameterless
                        // constructor and then sets each public property whose element appears in
                        // the file, so any setting absent from the XML keeps its field-initializer
                        // default.
                        XmlSerializer serializer = new XmlSerializer(typeof(Configuration));
                        XmlReaderSettings settings = new XmlReaderSettings();
                        // A document containing a DTD throws instead of being parsed, and with no
                        // resolver nothing external is fetched; such a file therefore ends up in
                        // the defaults path.
                        settings.DtdProcessing = DtdProcessing.Prohibit;
                        settings.XmlResolver = null;
                        _configuration = (Configuration)serializer.Deserialize(XmlReader.Create(stream, settings));
                    }
                    catch (Exception ex)
                    {
                        // Any exception, whether from opening, XML parsing or converting an
                        // element value, shows the file path and full exception text, then
                        // continues with defaults so loading still yields a usable instance.
                        ErrorDialog.Show(null, CodeSmith.Studio.Strings.ConfigurationError, GetConfigFile() + Strings.DefaultLoaded, ex.ToString());
                        _configuration = GetDefaultConfiguration();
                    }
                    finally
                    {
                        if (stream != null)
                            stream.Close();
                    }
                }
                else
                {
                    // No file yet: defaults live in memory only; nothing is written until Save
                    // runs.
                    _configuration = GetDefaultConfiguration();
                }
            }

            return _configuration;
        }

        /// <summary>
        /// Each call returns a new, independent instance carrying only the field-initializer
        /// values; it is not cached here, and GetConfiguration stores it only in its fallback
        /// paths.
        /// </summary>
        public static Configuration GetDefaultConfiguration()
        {
            return new Configuration();
        }

        private static string GetConfigFile()
        {
            // Plain string concatenation: the path is exactly the directory string followed by the
            // file name from Strings, with no separator inserted here.
            return CodeSmith.Engine.Configuration.GetUserConfigurationDirectory() + Strings.ConfigurationFile;
        }

        /// <summary>
        /// Upper bound on MostRecentlyUsedFiles enforced by AddMRUFile; with 16 entries, adding a
        /// new path first makes 17, and the last (oldest) entry is then dropped.
        /// </summary>
        private const int MAX_MRU_COUNT = 16;
        /// <summary>
        /// These lists are untyped ArrayLists; their element types are fixed only by the
        /// XmlArrayItem attributes on the matching properties and by the casts in the methods
        /// below, so an item of another type makes those casts throw.
        /// </summary>
        private ArrayList _mostRecentlyUsedFiles = new ArrayList();
        private ArrayList _savedForms = new ArrayList();
        private ArrayList _languageStyles = new ArrayList();
        private ArrayList _languageBackgroundColors = new ArrayList();

        /// <summary>
        /// Field initializers from here on are the defaults for a missing file and for any element
        /// absent from a loaded file.
        /// </summary>
        private bool _autoSaveOnCompile = true;
        private bool _autoCopyOutputToClipboard = false;
        private bool _viewWhiteSpace = false;
        private bool _wordWrap = false;
        private bool _convertTabsToSpaces = false;
        private bool _showLineNumbers = false;
        private bool _bracketMatching = true;
        private bool _outlining = true;
        private bool _outlineTargetLanguage = true;
        private bool _highlightTargetLanguage = true;
        private bool _closeStartPageOnFileOpen = false;
        /// <summary>
        /// Stored as a byte, so the tab width is limited to 0–255; a larger number in the XML makes
        /// deserialization fail and the whole configuration fall back to defaults.
        /// </summary>
        private byte _charsInTab = 4;
        private string _editorFontName = "Default";
        private string _templateCodeBackColor = "Wheat";
        private float _editorFontSize = 10;
        private bool _displaySemanticInformation = false;
        private bool _indentationGuides = true;
        private bool _autoCollapseRegions = true;
        private bool _lineModificationMarkers = true;
        private bool _showTipOfTheDayAtStartup = true;
        private int _tipOfTheDayIndex = 0;
        private bool _enableIntelliPrompt = true;
        private bool _enableIntelliPromptSummaries = true;
        private bool _enableOutputEditing = false;
        private bool _enableCompiledSourceCode = false;
        /// <summary>
        /// The enum is written to and read from XML by member name; an unrecognized name in the
        /// file fails deserialization like any other bad value.
        /// </summary>
        private CodeBehindOpenOptions _codeBehindOpenOption = CodeBehindOpenOptions.PromptToOpen;
        private bool _showStartPageOnStartup = true;
        private bool _displaySplashScreenOnStartup = true;
        private bool _highlightCurrentLine = false;
        private bool _unicodeEnabled = false;


        /// <summary>
        /// Constructor
        /// </summary>
        public Configuration()
        {

        }

        #region Editor Properties

        /// <summary>
        /// Auto saves on Compile.
        /// </summary>
        [XmlElement("autoSaveOnCompile")]
        public bool AutoSaveOnCompile
        {
            get
            {
                return _autoSaveOnCompile;
            }
            set
            {
                _autoSaveOnCompile = value;
            }
        }

        [XmlElement("unicodeEnabled")]
        public bool UnicodeEnabled
        {
            get
            {
                return _unicodeEnabled;
            }
            set
            {
                _unicodeEnabled = value;
            }
        }


        /// <summary>
        /// Gets/sets whether to automatically copy the template output to the clipboard.
        /// </summary>
        [XmlElement("autoCopyOutputToClipboard")]
        public bool AutoCopyOutputToClipboard
        {
            get
            {
                return _autoCopyOutputToClipboard;
            }
            set
            {
                _autoCopyOutputToClipboard = value;
            }
        }

        /// <summary>
        /// Gets/sets whether to highlight the current line of text in the editor.
        /// </summary>
        [XmlElement("highlightCurrentLine")]
        public bool HighlightCurrentLine
        {
            get
            {
                return _highlightCurrentLine;
            }
            set
            {
                _highlightCurrentLine = value;
            }
        }

        /// <summary>
        /// Gets/sets code background color.
        /// </summary>
        [XmlElement("templateCodeBackColor")]
        public string TemplateCodeBackColor
        {
            // Kept as text so it round-trips through XML unchanged; the default, the name Wheat,
            // is a form FromWebColor accepts through Color.FromName.
            get
            {
                return _templateCodeBackColor;
            }
            set
            {
                _templateCodeBackColor = value;
            }
        }

        /// <summary>
        /// Converts a color string in three ways: "None" in any letter case gives Color.Empty, "#"
        /// followed by exactly six hex digits is split into red, green and blue bytes, and anything
        /// else is looked up as a color name.
        /// </summary>
        public static Color FromWebColor(string color)
        {
            // A null argument passes this compare, since it is not equal to "None", and then
            // throws NullReferenceException at StartsWith.
            if (string.Compare(color, "None", true) == 0)
                return Color.Empty;

            // Length must be exactly 7, so short forms like "#F80" and forms with alpha like
            // "#80FF8000" skip this branch and go to Color.FromName.
            if (color.StartsWith("#") && color.Length == 7)
            {
                // Each pair is parsed base 16: for "#FF8000", r = 0xFF = 255, g = 0x80 = 128, b =
                // 0x00 = 0. A non-hex pair such as "GG" makes Convert.ToInt32 throw
                // FormatException.
                int r = Convert.ToInt32(color.Substring(1, 2), 16);
                int g = Convert.ToInt32(color.Substring(3, 2), 16);
                int b = Convert.ToInt32(color.Substring(5, 2), 16);
                return Color.FromArgb(r, g, b);
            }

            // An unknown name does not throw here; it yields a Color whose IsKnownColor is false.
            return Color.FromName(color);
        }

        /// <summary>
        /// Gets/sets the on open code behind file preference.
        /// </summary>
        [XmlElement("codeBehindOpenOption")]
        public CodeBehindOpenOptions CodeBehindOpenOption
        {
            get
            {
                return _codeBehindOpenOption;
            }
            set
            {
                _codeBehindOpenOption = value;
            }
        }

        /// <summary>
        /// Gets/sets whether to show white space (tabs and spaces) in the editor.
        /// </summary>
        [XmlElement("viewWhiteSpace")]
        public bool ViewWhiteSpace
        {
            get
            {
                return _viewWhiteSpace;
            }
            set
            {
                _viewWhiteSpace = value;
            }
        }

        /// <summary>
        /// Gets/sets whether to wrap words in the editor.
        /// </summary>
        [XmlElement("wordWrap")]
        public bool WordWrap
        {
            get
            {
                return _wordWrap;
            }
            set
            {
                _wordWrap = value;
            }
        }

        /// <summary>
        /// Gets/sets whether to display outlining in the editor.
        /// </summary>
        [XmlElement("outlining")]
        public bool Outlining
        {
            get
            {
                return _outlining;
            }
            set
            {
                _outlining = value;
            }
        }

        /// <summary>
        /// Gets/sets whether the target language is outlined in the editor.
        /// </summary>
        [XmlElement("outlineTargetLanguage")]
        public bool OutlineTargetLanguage
        {
            get
            {
                return _outlineTargetLanguage;
            }
            set
            {
                _outlineTargetLanguage = value;
            }
        }

        /// <summary>
        /// Gets/sets whether the target language is highlighted inside of the code blocks in the editor.
        /// </summary>
        [XmlElement("highlightTargetLanguage")]
        public bool HighlightTargetLanguage
        {
            get
            {
                return _highlightTargetLanguage;
            }
            set
            {
                _highlightTargetLanguage = value;
            }
        }

        /// <summary>
        /// Gets/sets whether brackes are matched or highlighted.
        /// </summary>
        [XmlElement("bracketMatching")]
        public bool BracketMatching
        {
            get
            {
                return _bracketMatching;
            }
            set
            {
                _bracketMatching = value;
            }
        }

        /// <summary>
        /// Gets/sets whether to display line numbers in the editor.
        /// </summary>
        [XmlElement("showLineNumbers")]
        public bool ShowLineNumbers
        {
            get
            {
                return _showLineNumbers;
            }
            set
            {
                _showLineNumbers = value;
            }
        }

        /// <summary>
        /// Gets/sets whether to convert tabs to spaces.
        /// </summary>
        [XmlElement("convertTabsToSpaces")]
        public bool ConvertTabsToSpaces
        {
            get
            {
                return _convertTabsToSpaces;
            }
            set
            {
                _convertTabsToSpaces = value;
            }
        }

        /// <summary>
        /// Gets/sets the number of spaces in a tab.
        /// </summary>
        [XmlElement("charsInTab")]
        public byte CharsInTab
        {
            get
            {
                return _charsInTab;
            }
            set
            {
                _charsInTab = value;
            }
        }

        /// <summary>
        /// Gets/sets whether to close the start page when a file is opened.
        /// </summary>
        [XmlElement("closeStartPageOnFileOpen")]
        public bool CloseStartPageOnFileOpen
        {
            get
            {
                return _closeStartPageOnFileOpen;
            }
            set
            {
                _closeStartPageOnFileOpen = value;
            }
        }

        /// <summary>
        /// Gets/sets the editor font name.
        /// </summary>
        [XmlElement("editorFontName")]
        public string EditorFontName
        {
            get
            {
                return _editorFontName;
            }
            set
            {
                _editorFontName = value;
            }
        }

        /// <summary>
        /// Gets/sets the editor font size.
        /// </summary>
        [XmlElement("editorFontSize")]
        public float EditorFontSize
        {
            get
            {
                return _editorFontSize;
            }
            set
            {
                _editorFontSize = value;
            }
        }

        /// <summary>
        /// Gets/sets whether semantic information is highlighted in the editor.
        /// </summary>
        [XmlElement("displaySemanticInformation")]
        public bool DisplaySemanticInformation
        {
            get
            {
                return _displaySemanticInformation;
            }
            set
            {
                _displaySemanticInformation = value;
            }
        }

        /// <summary>
        /// Gets/sets whether indentation guides are displayed in the editor.
        /// </summary>
        [XmlElement("indentationGuides")]
        public bool IndentationGuides
        {
            get
            {
                return _indentationGuides;
            }
            set
            {
                _indentationGuides = value;
            }
        }

        /// <summary>
        /// Gets/sets whether regions are automatically collapsed.
        /// </summary>
        [XmlElement("autoCollapseRegions")]
        public bool AutoCollapseRegions
        {
            get
            {
                return _autoCollapseRegions;
            }
            set
            {
                _autoCollapseRegions = value;
            }
        }

        /// <summary>
        /// Gets/sets whether to display line modification markers in the editor.
        /// </summary>
        [XmlElement("lineModificationMarkers")]
        public bool LineModificationMarkers
        {
            get
            {
                return _lineModificationMarkers;
            }
            set
            {
                _lineModificationMarkers = value;
            }
        }
        #endregion



        /// <summary>
        /// Gets/sets whether to show the tip-of-the-day window on startup.
        /// </summary>
        [XmlElement("showTipOfTheDayAtStartup")]
        public bool ShowTipOfTheDayAtStartup
        {
            get
            {
                return _showTipOfTheDayAtStartup;
            }
            set
            {
                _showTipOfTheDayAtStartup = value;
            }
        }

        /// <summary>
        /// Gets/sets the index of the last tip-of-the-day that was displayed.
        /// </summary>
        [XmlElement("tipOfTheDayIndex")]
        public int TipOfTheDayIndex
        {
            // Stored as given; this class does no range check or wrap-around against the number of
            // tips.
            get
            {
                return _tipOfTheDayIndex;
            }
            set
            {
                _tipOfTheDayIndex = value;
            }
        }

        /// <summary>
        /// Gets/sets whether to enable IntelliPrompt.
        /// </summary>
        [XmlElement("enableIntelliPrompt")]
        public bool EnableIntelliPrompt
        {
            get
            {
                return _enableIntelliPrompt;
            }
            set
            {
                _enableIntelliPrompt = value;
            }
        }

        /// <summary>
        /// Gets/sets whether to enable IntelliPrompt summaries.
        /// </summary>
        [XmlElement("enableIntelliPromptSummaries")]
        public bool EnableIntelliPromptSummaries
        {
            get
            {
                return _enableIntelliPromptSummaries;
            }
            set
            {
                _enableIntelliPromptSummaries = value;
            }
        }

        /// <summary>
        /// Gets/sets whether to enable editing of output in the Output window
        /// </summary>
        [XmlElement("enableOutputEditing")]
        public bool EnableOutputEditing
        {
            get
            {
                return _enableOutputEditing;
            }
            set
            {
                _enableOutputEditing = value;
            }
        }

        /// <summary>
        /// Gets/sets whether to enable writing the generated source code to the Output window
        /// </summary>
        [XmlElement("enableCompiledSourceCode")]
        public bool EnableCompiledSourceCode
        {
            get
            {
                return _enableCompiledSourceCode;
            }
            set
            {
                _enableCompiledSourceCode = value;
            }
        }

        /// <summary>
        /// Gets/sets whether to show the start page on startup.
        /// </summary>
        [XmlElement("showStartPageOnStartup")]
        public bool ShowStartPageOnStartup
        {
            get
            {
                return _showStartPageOnStartup;
            }
            set
            {
                _showStartPageOnStartup = value;
            }
        }

        /// <summary>
        /// Gets/sets whether to display the splash window on startup.
        /// </summary>
        [XmlElement("displaySplashScreenOnStartup")]
        public bool DisplaySplashScreenOnStartup
        {
            get
            {
                return _displaySplashScreenOnStartup;
            }
            set
            {
                _displaySplashScreenOnStartup = value;
            }
        }

        /// <summary>
        /// Moves or inserts filePath at the front, trims the list to MAX_MRU_COUNT and then saves,
        /// so every call rewrites the whole configuration file. Example: with [a, b, c], adding "B"
        /// finds b at index 1 by case-insensitive match, removes it and inserts "B", giving [B, a,
        /// c] with the new casing kept.
        /// </summary>
        public void AddMRUFile(string filePath)
        {
            int index = IndexOfMRUFile(filePath);

            if (index >= 0)
            {
                MostRecentlyUsedFiles.RemoveAt(index);
                MostRecentlyUsedFiles.Insert(0, filePath);
            }
            else
            {
                MostRecentlyUsedFiles.Insert(0, filePath);
            }

            // A loop rather than one removal, so a list loaded from a file holding more than 16
            // entries is also cut down to 16 on the next add.
            while (MostRecentlyUsedFiles.Count > MAX_MRU_COUNT)
            {
                MostRecentlyUsedFiles.RemoveAt(MostRecentlyUsedFiles.Count - 1);
            }

            // Runs synchronously on the calling thread; Save may block for up to about 2.5 seconds
            // while retrying I/O errors and may show an error dialog.
            Save();
        }

        /// <summary>
        /// Linear, case-insensitive search returning the first matching index or -1; each entry is
        /// cast to string, so a non-string item throws InvalidCastException.
        /// </summary>
        private int IndexOfMRUFile(string filePath)
        {
            for (int i = 0; i < MostRecentlyUsedFiles.Count; i++)
            {
                if (String.Compare((string)MostRecentlyUsedFiles[i], filePath, true) == 0)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// The serializer reads the languageStyles element into this list, creating a LanguageStyle
        /// for each languageStyle child; the same attributes govern how Save writes it.
        /// </summary>
        [XmlArray("languageStyles")]   
        [XmlArrayItem("languageStyle", typeof(LanguageStyle))]
        public ArrayList LanguageStyles
        {
            get
            {
                return _languageStyles;
            }
            set
            {
                _languageStyles = value;
            }
        }

        /// <summary>
        /// Upserts by the pair (LanguageKey, StyleKey), compared with ==: the first entry with both
        /// keys equal is replaced in place, keeping its position, otherwise the style is appended.
        /// The change stays in memory until Save runs.
        /// </summary>
        public void UpdateLanguageStyle(LanguageStyle languageStyle)
        {
            for(int i = 0; i < LanguageStyles.Count; i++)
            {
                // Replacement stops at the first match, so if a loaded list holds duplicate key
                // pairs, later duplicates stay unchanged and GetLanguageStyle keeps returning the
                // first.
                if(((LanguageStyle)LanguageStyles[i]).LanguageKey == languageStyle.LanguageKey
                    && ((LanguageStyle)LanguageStyles[i]).StyleKey == languageStyle.StyleKey)
                {
                    LanguageStyles[i] = languageStyle;
                    return;
                }
            }

            LanguageStyles.Add(languageStyle);
        }

        /// <summary>
        /// Returns the first entry matching both keys, or null when none does; no default style is
        /// created here.
        /// </summary>
        public LanguageStyle GetLanguageStyle(string languageKey, string styleKey)
        {
            for(int i = 0; i < LanguageStyles.Count; i++)
            {
                if(((LanguageStyle)LanguageStyles[i]).LanguageKey == languageKey
                    && ((LanguageStyle)LanguageStyles[i]).StyleKey == styleKey)
                {
                    return ((LanguageStyle)LanguageStyles[i]);
                }
            }

            return null;
        }


        /// <summary>
        /// Same mechanism as LanguageStyles, one LanguageBackgroundColor per
        /// languageBackgroundColor element.
        /// </summary>
        [XmlArray("languageBackgroundColors")]
        [XmlArrayItem("languageBackgroundColor", typeof(LanguageBackgroundColor))]
        public ArrayList LanguageBackgroundColors
        {
            get
            {
                return _languageBackgroundColors;
            }
            set
            {
                _languageBackgroundColors = value;
            }
        }

        /// <summary>
        /// Upsert keyed on LanguageKey alone: an existing entry is replaced in place, otherwise the
        /// color is appended, so this method never adds a second entry for a language. Not saved
        /// until Save runs.
        /// </summary>
        public void UpdateLanguageBackgroundColor(LanguageBackgroundColor languageBackgroundColor)
        {
            for(int i = 0; i < LanguageBackgroundColors.Count; i++)
            {
                if(((LanguageBackgroundColor)LanguageBackgroundColors[i]).LanguageKey == languageBackgroundColor.LanguageKey)
                {
                    LanguageBackgroundColors[i] = languageBackgroundColor;
                    return;
                }
            }

            LanguageBackgroundColors.Add(languageBackgroundColor);
        }

        /// <summary>
        /// First entry with the given language key, or null if that language has no stored
        /// background color.
        /// </summary>
        public LanguageBackgroundColor GetLanguageBackgroundColor(string languageKey)
        {
            for(int i = 0; i < LanguageBackgroundColors.Count; i++)
            {
                if (((LanguageBackgroundColor)LanguageBackgroundColors[i]).LanguageKey == languageKey)
                {
                    return ((LanguageBackgroundColor)LanguageBackgroundColors[i]);
                }
            }

            return null;
        }

        /// <summary>
        /// Each path is written as a file element inside mostRecentlyUsed, newest first, since
        /// AddMRUFile always inserts at index 0.
        /// </summary>
        [XmlArray("mostRecentlyUsed")]
        [XmlArrayItem("file", typeof(string))]
        public ArrayList MostRecentlyUsedFiles
        {
            get
            {
                return _mostRecentlyUsedFiles;
            }
            set
            {
                _mostRecentlyUsedFiles = value;
            }
        }

        /// <summary>
        /// Links a live form to its saved layout entry by key. An existing FormSaver with that key,
        /// for example one loaded from the file, has the form attached; otherwise a new FormSaver
        /// is created and added. Keys are compared with ==, the first match wins, and nothing is
        /// written to disk here.
        /// </summary>
        public void RegisterForm(string key, Form form)
        {
            for (int i = 0; i < SavedForms.Count; i++)
            {
                if (((FormSaver)SavedForms[i]).Key == key)
                {
                    ((FormSaver)SavedForms[i]).AttachForm(form);
                    return;
                }
            }

            SavedForms.Add(new FormSaver(key, form));
        }

        /// <summary>
        /// Serialized as form elements of type FormSaver, so entries added by RegisterForm are kept
        /// in the file once Save has run.
        /// </summary>
        [XmlArray("savedForms")]
        [XmlArrayItem("form", typeof(FormSaver))]
        public ArrayList SavedForms
        {
            get
            {
                return _savedForms;
            }
            set
            {
                _savedForms = value;
            }
        }

        /// <summary>
        /// Overwrites the configuration file with this instance's current state. An IOException is
        /// retried up to five more times, 500 ms apart: six attempts and at most about 2.5 seconds
        /// of waiting. After that, or on any other exception, an error dialog is shown and the
        /// method returns without throwing.
        /// </summary>
        public void Save()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Configuration));

            // Serializes concurrent Save calls on this instance so two writers in this process do
            // not interleave; the lock stays held during the sleeps between retries.
            lock (this)
            {
                FileStream stream = null;

                int retries = 0;

                while (true)
                {
                    try
                    {
                        // FileMode.Create truncates any existing file, and FileShare.None blocks
                        // other opens, including the read in GetConfiguration, until the stream is
                        // closed.
                        stream = new FileStream(GetConfigFile(), FileMode.Create, FileAccess.Write, FileShare.None);

                        // Writes every public read/write property plus the four lists. A
                        // serialization error, such as an unexpected item type in one of the
                        // ArrayLists, is not an IOException and goes to the general catch without
                        // a retry.
                        serializer.Serialize(stream, this);
                        stream.Close();
                    }
                    catch (IOException ex)
                    {
                        // Closing before the retry releases the handle so the next attempt can
                        // reopen the file.
                        if (stream != null)
                            stream.Close();

                        retries++;

                        // retries becomes 1 after the first failure, so sleeps follow failures 1
                        // through 5, and the sixth failure (retries = 6) reports the error.
                        if (retries <= 5)
                        {
                            System.Threading.Thread.Sleep(500);
                            // continue still runs the finally block first, then restarts the loop
                            // with a fresh open.
                            continue;
                        }
                        else
                        {
                            // After the last retry the error is shown and control falls through to
                            // break, so the method ends normally.
                            ErrorDialog.Show(null, Strings.ConfigurationError, GetConfigFile() + Strings.DefaultSaveError, ex.ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorDialog.Show(null, Strings.ConfigurationError, GetConfigFile() + Strings.DefaultSaveError, ex.ToString());
                    }
                    finally
                    {
                        if (stream != null)
                            stream.Close();
                    }

                    // Reached after a successful write or a reported error; only the continue
                    // above skips it.
                    break;
                }
            }
        }
    }
}
