using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using CodeSmith.Studio;
using Xunit;

namespace Studio.Tests
{
	/// <summary>
	/// Builds the main window behind the licence check, which always refuses: the form is made
	/// without running MainForm's constructor, then given what that constructor gives it after the
	/// check. The settings live in a temporary user configuration folder, with the start page and
	/// the tip of the day off.
	/// </summary>
	internal static class MainWindow
	{
		private const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

		/// <summary>
		/// Creates the main window and shows it, which raises Load as Application.Run does.
		/// </summary>
		public static MainForm Create()
		{
			UseTemporaryUserFolder();
			MainForm form = (MainForm)FormatterServices.GetUninitializedObject(typeof(MainForm));
			typeof(Form).GetConstructor(Type.EmptyTypes).Invoke(form, null);

			// The values of MainForm's field initialisers.
			SetField(form, "ctrlPressed", false);
			SetField(form, "isSwitchingDocuments", false);
			SetField(form, "FindOptions", new FindReplaceOptions());
			SetField(form, "activeDocumentControl", null);
			SetField(form, "isInitialized", false);
			SetField(form, "configuration", null);
			SetField(form, "recentDocumentKeys", new ArrayList());
			// As the constructor that opens a file sets it: no tip of the day, whose timer would
			// otherwise open a modal dialog in a later test.
			SetField(form, "_showTipOfTheDay", false);

			Invoke(form, "InitializeComponent");
			Invoke(form, "InitializeWorkspace");
			Application.AddMessageFilter(form);

			form.Show();
			Application.DoEvents();
			return form;
		}

		public static object GetField(object target, string name)
		{
			return target.GetType().GetField(name, Members).GetValue(target);
		}

		public static object Invoke(object target, string name, params object[] arguments)
		{
			return target.GetType().GetMethod(name, Members).Invoke(target, arguments);
		}

		public static object Property(object target, string name)
		{
			return target.GetType().GetProperty(name, Members).GetValue(target, null);
		}

		public static void Close(MainForm form)
		{
			form.Close();
			Application.DoEvents();
		}

		/// <summary>
		/// Runs the message loop until the condition holds, for at most ten seconds.
		/// </summary>
		public static void WaitFor(Func<bool> condition)
		{
			for (int i = 0; i < 400 && !condition(); i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(25);
			}
			Assert.True(condition());
		}

		/// <summary>
		/// Hands the next shown form that matches to the action, from a timer that also runs inside
		/// a modal dialog's message loop.
		/// </summary>
		public static void WhenShown(Func<Form, bool> match, Action<Form> act)
		{
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				Form shown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
				if (shown == null)
					return;
				timer.Dispose();
				act(shown);
			};
			timer.Start();
		}

		/// <summary>
		/// Hands the next modal dialog other than the main window to the action, once it shows.
		/// </summary>
		public static void WhenDialogShows(Action<Form> act)
		{
			WhenShown(f => !(f is MainForm) && f.Modal, act);
		}

		private static void SetField(object target, string name, object value)
		{
			target.GetType().GetField(name, Members).SetValue(target, value);
		}

		/// <summary>
		/// The user configuration folder is the application data folder, which Mono takes from
		/// XDG_CONFIG_HOME, plus the product folder; it is pointed at a new temporary folder once
		/// per test run, before the settings are first read.
		/// </summary>
		private static void UseTemporaryUserFolder()
		{
			if (Environment.GetEnvironmentVariable("STUDIO_TESTS_CONFIG") != null)
				return;
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Environment.SetEnvironmentVariable("STUDIO_TESTS_CONFIG", folder);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
			string settingsFile = (string)typeof(MainForm).Assembly.GetType("CodeSmith.Studio.Strings").GetField("ConfigurationFile", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			File.WriteAllText(CodeSmith.Engine.Configuration.GetUserConfigurationDirectory() + settingsFile,
				"<gardeVan><showStartPageOnStartup>false</showStartPageOnStartup><showTipOfTheDayAtStartup>false</showTipOfTheDayAtStartup></gardeVan>");
			CodeSmith.Gui.Configuration.GetConfiguration().CheckFileAssociations = false;
		}
	}
}
