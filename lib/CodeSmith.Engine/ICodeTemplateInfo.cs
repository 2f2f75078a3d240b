using System;

namespace CodeSmith.Engine
{
	/// <summary>
	/// What is known about a template source: where it lives, the attributes of its CodeTemplate
	/// directive and its text. Implemented by CodeTemplateInfo and by the studio's document tracker.
	/// </summary>
	public interface ICodeTemplateInfo
	{
		string FullPath { get; }
		string FileName { get; }
		string DirectoryName { get; }
		string CodeBehind { get; }
		string Language { get; }
		string TargetLanguage { get; }
		string ResponseEncoding { get; }
		string Description { get; }
		DateTime DateCreated { get; }
		DateTime DateModified { get; }
		string GetContent();
	}
}
