using System;
using System.IO;

/// <summary>
/// Wraps a <see cref="FileInfo"/> and exposes its details as properties.
/// </summary>
internal class FileInfoProperties
{
	private FileInfo _fileInfo = null;

	/// <summary>
	/// Stores the FileInfo as given; each property reads it when requested.
	/// </summary>
	public FileInfoProperties(FileInfo info)
	{
		_fileInfo = info;
	}

	public string Name
	{
		// Name returns the full path, while FileName is only the last segment.
		get { return _fileInfo.FullName; }
	}

	public string FileName
	{
		get { return _fileInfo.Name; }
	}

	public DateTime DateCreated
	{
		get { return _fileInfo.CreationTime; }
	}

	public DateTime DateLastModified
	{
		get { return _fileInfo.LastWriteTime; }
	}

	public string Path
	{
		get { return _fileInfo.DirectoryName; }
	}
}
