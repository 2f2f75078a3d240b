namespace CodeSmith.Studio
{
	/// <summary>
	/// The settings file's name and the texts of its error messages.
	/// </summary>
	internal class Strings
	{
		/// <summary>
		/// File name of the settings, in the user configuration folder.
		/// </summary>
		internal const string ConfigurationFile = "CodeSmith.Studio.config";
		internal const string ConfigurationError = "Configuration Error";
		/// <summary>
		/// Follows the settings file's path in the message.
		/// </summary>
		internal const string DefaultLoaded = " could not be read. The default settings have been loaded.";
		internal const string DefaultSaveError = " could not be saved.";
	}
}
