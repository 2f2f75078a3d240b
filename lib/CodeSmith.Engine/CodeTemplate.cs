using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;

namespace CodeSmith.Engine
{
	/// <summary>
	/// Base class of every compiled template. The compiler generates a subclass with one public
	/// property per Property directive and overrides Render with the template body.
	/// </summary>
	public class CodeTemplate
	{
		private TextWriter _response = TextWriter.Null;
		private ProgressInfo _progress = new ProgressInfo();
		private ValidationErrorCollection _validationErrors = new ValidationErrorCollection();
		private CodeTemplateInfo _codeTemplateInfo;

		public CodeTemplate()
		{
			// Defaults declared by Property directives arrive as DefaultValue attributes.
			foreach (PropertyInfo property in GetTemplateProperties())
			{
				DefaultValueAttribute defaultValue = (DefaultValueAttribute)Attribute.GetCustomAttribute(property, typeof(DefaultValueAttribute));
				if (defaultValue != null && defaultValue.Value != null)
					property.SetValue(this, defaultValue.Value, null);
			}
		}

		[Browsable(false)]
		public CodeTemplateInfo CodeTemplateInfo
		{
			get { return _codeTemplateInfo; }
		}

		internal void SetCodeTemplateInfo(CodeTemplateInfo info)
		{
			_codeTemplateInfo = info;
		}

		/// <summary>
		/// The writer of the render in progress; template code writes its output here.
		/// </summary>
		[Browsable(false)]
		public TextWriter Response
		{
			get { return _response; }
		}

		[Browsable(false)]
		public ProgressInfo Progress
		{
			get { return _progress; }
		}

		[Browsable(false)]
		public ValidationErrorCollection ValidationErrors
		{
			get { return _validationErrors; }
		}

		/// <summary>
		/// The template body; the generated subclass overrides it.
		/// </summary>
		protected virtual void Render(TextWriter writer)
		{
		}

		public string RenderToString()
		{
			Validate();
			if (_validationErrors.Count > 0)
				throw new CodeTemplateValidationException(_validationErrors);

			StringWriter writer = new StringWriter();
			TextWriter previous = _response;
			_response = writer;
			try
			{
				Render(writer);
			}
			finally
			{
				_response = previous;
			}
			return writer.ToString();
		}

		/// <summary>
		/// Fills ValidationErrors: a property not marked Optional must have a value.
		/// </summary>
		public virtual void Validate()
		{
			_validationErrors.Clear();
			foreach (PropertyInfo property in GetTemplateProperties())
			{
				if (Attribute.IsDefined(property, typeof(OptionalAttribute)))
					continue;
				object value = property.GetValue(this, null);
				if (value == null || (value is string && ((string)value).Length == 0))
					_validationErrors.Add(new ValidationError(property.Name, string.Format("Required property \"{0}\" is not set.", property.Name)));
			}
		}

		/// <summary>
		/// The suggested name of the output file: the template's name with the extension of its
		/// target language.
		/// </summary>
		public virtual string GetFileName()
		{
			string name = _codeTemplateInfo == null || _codeTemplateInfo.FileName.Length == 0 ? "Output" : Path.GetFileNameWithoutExtension(_codeTemplateInfo.FileName);
			string language = _codeTemplateInfo == null ? string.Empty : _codeTemplateInfo.TargetLanguage.ToUpper(CultureInfo.InvariantCulture);
			switch (language)
			{
				case "C#": return name + ".cs";
				case "VB": return name + ".vb";
				case "T-SQL": case "SQL": return name + ".sql";
				case "XML": return name + ".xml";
				case "HTML": return name + ".htm";
				default: return name + ".txt";
			}
		}

		public Hashtable SavePropertiesToHashtable()
		{
			Hashtable properties = new Hashtable();
			foreach (PropertyInfo property in GetTemplateProperties())
				properties[property.Name] = property.GetValue(this, null);
			return properties;
		}

		/// <summary>
		/// Sets the properties named in the table; names this template lacks and values of another
		/// type are skipped, so values survive a recompile that changed the properties.
		/// </summary>
		public void RestorePropertiesFromHashtable(Hashtable properties)
		{
			if (properties == null)
				return;
			foreach (PropertyInfo property in GetTemplateProperties())
			{
				if (!properties.ContainsKey(property.Name))
					continue;
				object value = properties[property.Name];
				if (value == null ? !property.PropertyType.IsValueType : property.PropertyType.IsInstanceOfType(value))
					property.SetValue(this, value, null);
			}
		}

		/// <summary>
		/// The property values as a property-set document; values are written with their type
		/// converter, properties whose value cannot be written as text are left out.
		/// </summary>
		public string SavePropertiesToXml()
		{
			XmlDocument document = new XmlDocument();
			XmlElement root = document.CreateElement("propertySet");
			document.AppendChild(root);
			foreach (PropertyInfo property in GetTemplateProperties())
			{
				object value = property.GetValue(this, null);
				TypeConverter converter = TypeDescriptor.GetConverter(property.PropertyType);
				if (value == null || !converter.CanConvertTo(typeof(string)) || !converter.CanConvertFrom(typeof(string)))
					continue;
				XmlElement element = document.CreateElement("property");
				element.SetAttribute("name", property.Name);
				element.InnerText = converter.ConvertToInvariantString(value);
				root.AppendChild(element);
			}
			return document.OuterXml;
		}

		public void RestorePropertiesFromXml(string xml)
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(xml);
			foreach (XmlElement element in document.SelectNodes("/propertySet/property"))
			{
				PropertyInfo property = GetType().GetProperty(element.GetAttribute("name"));
				if (property == null || Array.IndexOf(GetTemplateProperties(), property) < 0)
					continue;
				property.SetValue(this, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(element.InnerText), null);
			}
		}

		/// <summary>
		/// Public read-write properties declared by the template subclasses, not by this class.
		/// </summary>
		private PropertyInfo[] GetTemplateProperties()
		{
			ArrayList list = new ArrayList();
			foreach (PropertyInfo property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.DeclaringType != typeof(CodeTemplate) && typeof(CodeTemplate).IsAssignableFrom(property.DeclaringType)
					&& property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0
					&& property.GetGetMethod() != null && property.GetSetMethod() != null)
				{
					list.Add(property);
				}
			}
			return (PropertyInfo[])list.ToArray(typeof(PropertyInfo));
		}
	}

	/// <summary>
	/// Marks a template property that may be left unset (Property directive with Optional="True").
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class OptionalAttribute : Attribute
	{
	}

	public class ValidationError
	{
		private string _propertyName;
		private string _message;

		public ValidationError(string propertyName, string message)
		{
			_propertyName = propertyName;
			_message = message;
		}

		public string PropertyName
		{
			get { return _propertyName; }
		}

		public string Message
		{
			get { return _message; }
		}
	}

	public class ValidationErrorCollection : CollectionBase
	{
		public ValidationError this[int index]
		{
			get { return (ValidationError)List[index]; }
		}

		public void Add(ValidationError error)
		{
			List.Add(error);
		}
	}

	public class CodeTemplateValidationException : ApplicationException
	{
		private ValidationErrorCollection _validationErrors;

		public CodeTemplateValidationException(ValidationErrorCollection validationErrors) : base("The template's properties are not valid.")
		{
			_validationErrors = validationErrors;
		}

		public ValidationErrorCollection ValidationErrors
		{
			get { return _validationErrors; }
		}
	}

	public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);

	public class ProgressEventArgs : EventArgs
	{
		private int _minimumValue;
		private int _maximumValue;
		private int _value;

		public ProgressEventArgs(int minimumValue, int maximumValue, int value)
		{
			_minimumValue = minimumValue;
			_maximumValue = maximumValue;
			_value = value;
		}

		public int MinimumValue
		{
			get { return _minimumValue; }
		}

		public int MaximumValue
		{
			get { return _maximumValue; }
		}

		public int Value
		{
			get { return _value; }
		}
	}

	/// <summary>
	/// A template's progress; template code sets the range and moves the value, and each change of
	/// the value raises OnProgress.
	/// </summary>
	public class ProgressInfo
	{
		private int _minimumValue = 0;
		private int _maximumValue = 100;
		private int _value = 0;
		private int _step = 1;

		public event ProgressEventHandler OnProgress;

		public int MinimumValue
		{
			get { return _minimumValue; }
			set { _minimumValue = value; }
		}

		public int MaximumValue
		{
			get { return _maximumValue; }
			set { _maximumValue = value; }
		}

		public int Step
		{
			get { return _step; }
			set { _step = value; }
		}

		public int Value
		{
			get { return _value; }
			set
			{
				_value = Math.Max(_minimumValue, Math.Min(_maximumValue, value));
				if (OnProgress != null)
					OnProgress(this, new ProgressEventArgs(_minimumValue, _maximumValue, _value));
			}
		}

		public void PerformStep()
		{
			Value = _value + _step;
		}
	}
}
