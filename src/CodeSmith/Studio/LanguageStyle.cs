/*
 * Holds a syntax-editor language's colors and font flags in XML-serializable form, as attributes
 * with colors kept as "#RRGGBB" strings. The constructors taking live ActiproSoftware objects copy
 * their values in. ApplyValues writes them back, turning each color string into a Color through
 * Configuration.FromWebColor. The parameterless constructors let XmlSerializer create instances
 * when reading.
 */
using System;

using System.Drawing;
using System.Xml.Serialization;
using ActiproSoftware.SyntaxEditor;

namespace CodeSmith.Studio
{
	public class LanguageStyle
	{
		public LanguageStyle()
		{
		}

		/// <summary>
		/// Copies a live highlighting style into serializable form; an empty fore color is stored
		/// as "#000000", an empty back color as "None" so it stays unset.
		/// </summary>
		public LanguageStyle(string languageKey, HighlightingStyle highlightingStyle)
		{
			this.LanguageKey = languageKey;
			this.StyleKey = highlightingStyle.Key;

			Color color = highlightingStyle.ForeColor;
			// X2 gives two uppercase hex digits per channel and alpha is dropped. For example,
			// R=255, G=128, B=0 gives "#FF8000".
			ForeColor = color.IsEmpty ? "#000000" : String.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);

			color = highlightingStyle.BackColor;
			BackColor = color.IsEmpty ? "None" : String.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);

			Bold = highlightingStyle.Bold;
			Italic = highlightingStyle.Italic;
			Underline = highlightingStyle.Underline;
		}

		/// <summary>
		/// This is the reverse of the copying constructor. Any alpha dropped there does not come
		/// back here.
		/// </summary>
		public void ApplyValues(HighlightingStyle highlightingStyle)
		{
			highlightingStyle.ForeColor = Configuration.FromWebColor(this.ForeColor);
			highlightingStyle.BackColor = Configuration.FromWebColor(this.BackColor);
			highlightingStyle.Bold = this.Bold;
			highlightingStyle.Italic = this.Italic;
			highlightingStyle.Underline = this.Underline;
		}

		private string _languageKey = string.Empty;
		[XmlAttribute("languageKey")]
		public string LanguageKey
		{
			get { return _languageKey; }
			set { _languageKey = value; }
		}

		private string _styleKey = string.Empty;
		[XmlAttribute("styleKey")]
		public string StyleKey
		{
			get { return _styleKey; }
			set { _styleKey = value; }
		}

		private string _foreColor = "#000000";
		[XmlAttribute("foreColor")]
		public string ForeColor
		{
			get { return _foreColor; }
			set { _foreColor = value; }
		}

		/// <summary>
		/// This default applies only when an instance is built by XmlSerializer or the
		/// parameterless constructor and no backColor attribute is read. The copying constructor
		/// always sets the field.
		/// </summary>
		private string _backColor = "#000000";
		[XmlAttribute("backColor")]
		public string BackColor
		{
			get { return _backColor; }
			set { _backColor = value; }
		}

		private bool _bold = false;
		[XmlAttribute("bold")]
		public bool Bold
		{
			get { return _bold; }
			set { _bold = value; }
		}

		private bool _italic = false;
		[XmlAttribute("italic")]
		public bool Italic
		{
			get { return _italic; }
			set { _italic = value; }
		}

		private bool _underline = false;
		[XmlAttribute("underline")]
		public bool Underline
		{
			get { return _underline; }
			set { _underline = value; }
		}
	}

	public class LanguageBackgroundColor
	{
		public LanguageBackgroundColor()
		{
		}

		public LanguageBackgroundColor(string languageKey, Color backColor)
		{
			this.LanguageKey = languageKey;
			
			// An empty color is saved as "None"; other colors become "#RRGGBB", e.g. R=16,
			// G=32, B=48 gives "#102030".
			this.BackColor = backColor.IsEmpty ? "None" : String.Format("#{0:X2}{1:X2}{2:X2}", backColor.R, backColor.G, backColor.B);
		}

		public void ApplyValues(SyntaxLanguage language)
		{
			language.BackColor = Configuration.FromWebColor(this.BackColor);
		}

		private string _languageKey = string.Empty;
		[XmlAttribute("languageKey")]
		public string LanguageKey
		{
			get { return _languageKey; }
			set { _languageKey = value; }
		}

		/// <summary>
		/// Unlike LanguageStyle, the default here is an empty string, which is what ApplyValues
		/// hands to FromWebColor if no backColor attribute was read.
		/// </summary>
		private string _backColor = string.Empty;
		[XmlAttribute("backColor")]
		public string BackColor
		{
			get { return _backColor; }
			set { _backColor = value; }
		}
	}
}
