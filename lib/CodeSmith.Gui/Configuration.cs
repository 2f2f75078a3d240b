using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;

[assembly: InternalsVisibleTo("Gui.Tests")]

namespace CodeSmith.Gui
{
	/// <summary>
	/// Settings of the shared controls, kept as XML in the user configuration folder. One instance
	/// per process; it is saved on Save() and when the application exits.
	/// </summary>
	public class Configuration
	{
		private static Configuration current;

		private bool checkFileAssociations = true;
		private List<string> templateFolders = new List<string>();
		private string templateEditor = string.Empty;

		public bool CheckFileAssociations
		{
			get { return this.checkFileAssociations; }
			set { this.checkFileAssociations = value; }
		}

		/// <summary>
		/// The folders listed by the template explorer.
		/// </summary>
		public List<string> TemplateFolders
		{
			get { return this.templateFolders; }
			set { this.templateFolders = value; }
		}

		/// <summary>
		/// The program the explorer opens files with; empty means the system's default program.
		/// </summary>
		public string TemplateEditor
		{
			get { return this.templateEditor; }
			set { this.templateEditor = value; }
		}

		public static Configuration GetConfiguration()
		{
			if (current == null)
			{
				current = Load();
				Application.ApplicationExit += new EventHandler(SaveOnExit);
			}
			return current;
		}

		public void Save()
		{
			XmlSerializer serializer = new XmlSerializer(typeof(Configuration));
			using (StreamWriter writer = new StreamWriter(GetConfigFile()))
			{
				serializer.Serialize(writer, this);
			}
		}

		/// <summary>
		/// Reads the file; a missing or unreadable file gives the defaults.
		/// </summary>
		internal static Configuration Load()
		{
			string file = GetConfigFile();
			if (File.Exists(file))
			{
				try
				{
					XmlSerializer serializer = new XmlSerializer(typeof(Configuration));
					using (StreamReader reader = new StreamReader(file))
					{
						return (Configuration)serializer.Deserialize(reader);
					}
				}
				catch (InvalidOperationException)
				{
				}
			}
			return new Configuration();
		}

		private static string GetConfigFile()
		{
			return CodeSmith.Engine.Configuration.GetUserConfigurationDirectory() + typeof(Configuration).Assembly.GetName().Name + ".config";
		}

		private static void SaveOnExit(object sender, EventArgs e)
		{
			try
			{
				current.Save();
			}
			catch (IOException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
		}
	}

	/// <summary>
	/// Associates the file types the program edits with it, in the current user's registry classes.
	/// </summary>
	public class FileAssociationManager
	{
		private static readonly string[] Extensions = { ".cst", ".cse", ".cs", ".cpp", ".htm", ".html", ".aspx", ".ascx" };

		/// <summary>
		/// The key under HKEY_CURRENT_USER that holds the classes; tests point it elsewhere.
		/// </summary>
		internal static string ClassesKey = @"Software\Classes";

		public static bool IsAssociated
		{
			get
			{
				using (RegistryKey classes = Registry.CurrentUser.OpenSubKey(ClassesKey))
				{
					if (classes == null)
						return false;

					foreach (string extension in Extensions)
					{
						using (RegistryKey key = classes.OpenSubKey(extension))
						{
							if (key == null || (key.GetValue(string.Empty) as string) != GetProgId())
								return false;
						}
					}

					using (RegistryKey command = classes.OpenSubKey(GetProgId() + @"\shell\open\command"))
					{
						return command != null && (command.GetValue(string.Empty) as string) == GetOpenCommand();
					}
				}
			}
		}

		public static void AddFileAssociation()
		{
			using (RegistryKey classes = Registry.CurrentUser.CreateSubKey(ClassesKey))
			{
				using (RegistryKey command = classes.CreateSubKey(GetProgId() + @"\shell\open\command"))
				{
					command.SetValue(string.Empty, GetOpenCommand());
				}

				foreach (string extension in Extensions)
				{
					using (RegistryKey key = classes.CreateSubKey(extension))
					{
						key.SetValue(string.Empty, GetProgId());
					}
				}
			}
		}

		private static string GetProgId()
		{
			return Path.GetFileNameWithoutExtension(Application.ExecutablePath) + ".File";
		}

		private static string GetOpenCommand()
		{
			return "\"" + Application.ExecutablePath + "\" \"%1\"";
		}
	}
}
