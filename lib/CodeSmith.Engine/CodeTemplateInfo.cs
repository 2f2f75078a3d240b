using System;
using System.Collections;
using System.IO;

namespace CodeSmith.Engine
{
	/// <summary>
	/// Reads a template's CodeTemplate directive and file details. The hash code is the hash of the
	/// template text, so two infos made from the same text compare equal by hash.
	/// </summary>
	public class CodeTemplateInfo : ICodeTemplateInfo
	{
		private string _content;
		private string _fullPath = string.Empty;
		private string _fileName = string.Empty;
		private string _directoryName = string.Empty;
		private DateTime _dateCreated = DateTime.MinValue;
		private DateTime _dateModified = DateTime.MinValue;
		private Hashtable _header;

		public CodeTemplateInfo(string path) : this(StringUtil.GetFileContent(path), path)
		{
		}

		public CodeTemplateInfo(string content, string path)
		{
			_content = content == null ? string.Empty : content;
			if (path != null && path.Length > 0)
			{
				_fullPath = Path.GetFullPath(path);
				_fileName = Path.GetFileName(_fullPath);
				// Ends with a separator: callers join it to a file name by plain concatenation.
				_directoryName = Path.GetDirectoryName(_fullPath) + Path.DirectorySeparatorChar;
				if (File.Exists(_fullPath))
				{
					_dateCreated = File.GetCreationTime(_fullPath);
					_dateModified = File.GetLastWriteTime(_fullPath);
				}
			}
			_header = TemplateParser.ReadHeader(_content);
		}

		public string FullPath
		{
			get { return _fullPath; }
		}

		public string FileName
		{
			get { return _fileName; }
		}

		public string DirectoryName
		{
			get { return _directoryName; }
		}

		public DateTime DateCreated
		{
			get { return _dateCreated; }
		}

		public DateTime DateModified
		{
			get { return _dateModified; }
		}

		public string Language
		{
			get { return HeaderValue("Language"); }
		}

		public string TargetLanguage
		{
			get { return HeaderValue("TargetLanguage"); }
		}

		public string Description
		{
			get { return HeaderValue("Description"); }
		}

		public string ResponseEncoding
		{
			get { return HeaderValue("ResponseEncoding"); }
		}

		public string CodeBehind
		{
			get { return HeaderValue("CodeBehind"); }
		}

		public int ContentHashCode
		{
			get { return _content.GetHashCode(); }
		}

		public string GetContent()
		{
			return _content;
		}

		public override int GetHashCode()
		{
			return ContentHashCode;
		}

		internal string HeaderValue(string name)
		{
			string value = (string)_header[name];
			return value == null ? string.Empty : value;
		}
	}
}
