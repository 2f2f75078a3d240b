using System;
using System.IO;
using System.Text;

namespace CodeSmith.Engine
{
	public class Configuration
	{
		/// <summary>
		/// The per-user folder under the application-data folder; created when missing. The
		/// result ends with a separator because callers append file names to it directly.
		/// </summary>
		public static string GetUserConfigurationDirectory()
		{
			string folder = typeof(Configuration).Namespace.Split('.')[0];
			string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), folder);
			Directory.CreateDirectory(path);
			return path + Path.DirectorySeparatorChar;
		}
	}

	public class StringUtil
	{
		/// <summary>
		/// Reads a whole file; the encoding is taken from its byte-order mark, else UTF-8.
		/// </summary>
		public static string GetFileContent(string path)
		{
			using (StreamReader reader = new StreamReader(path, Encoding.UTF8, true))
			{
				return reader.ReadToEnd();
			}
		}

		public static string GetFileContent(string path, Encoding encoding)
		{
			using (StreamReader reader = new StreamReader(path, encoding, true))
			{
				return reader.ReadToEnd();
			}
		}

		public static string XmlEncode(string text)
		{
			if (text == null)
				return string.Empty;
			StringBuilder sb = new StringBuilder(text.Length);
			foreach (char c in text)
			{
				switch (c)
				{
					case '&': sb.Append("&amp;"); break;
					case '<': sb.Append("&lt;"); break;
					case '>': sb.Append("&gt;"); break;
					case '"': sb.Append("&quot;"); break;
					case '\'': sb.Append("&apos;"); break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}
	}

	public class Util
	{
		/// <summary>
		/// The encoding with the given name, or the default when the name is empty or unknown.
		/// </summary>
		public static Encoding GetEncoding(string name, Encoding defaultEncoding)
		{
			if (name == null || name.Trim().Length == 0)
				return defaultEncoding;
			try
			{
				return Encoding.GetEncoding(name.Trim());
			}
			catch (ArgumentException)
			{
				return defaultEncoding;
			}
		}
	}
}
