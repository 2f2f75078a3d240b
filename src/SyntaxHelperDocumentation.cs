using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using CodeSmith.Engine;

internal partial class SyntaxHelper
{
	/// <summary>
	/// The summary of a type or member, read from the XML documentation file beside its assembly,
	/// as a further description line; empty when there is none (namespace names have none).
	/// </summary>
	public static string GetSummary(object target)
	{
		return GetDocumentation(target as MemberInfo, "summary");
	}

	/// <summary>
	/// The remarks of a property from the same documentation file, shown with indexer tips.
	/// </summary>
	public static string GetRemarks(PropertyInfo property)
	{
		return GetDocumentation(property, "remarks");
	}

	private static string GetDocumentation(MemberInfo member, string tag)
	{
		if (member == null)
			return string.Empty;
		Type type = member as Type;
		if (type == null)
			type = member.DeclaringType;
		string id = GetMemberId(member);
		string key = tag + ":" + id + ":" + type.Assembly.FullName;
		lock (documentationCache)
		{
			if (documentationCache.Contains(key))
				return (string)documentationCache[key];
			string text = string.Empty;
			XmlDocument document = GetDocumentationFile(type.Assembly);
			XmlNode node = document == null ? null : document.SelectSingleNode("/doc/members/member[@name='" + id + "']/" + tag);
			if (node != null && node.InnerText.Trim().Length > 0)
				text = "<br/>" + StringUtil.XmlEncode(Regex.Replace(node.InnerText.Trim(), @"\s+", " "));
			documentationCache[key] = text;
			return text;
		}
	}

	/// <summary>
	/// The documentation id of a member, e.g. "M:System.String.Insert(System.Int32,System.String)".
	/// </summary>
	private static string GetMemberId(MemberInfo member)
	{
		if (member is Type)
			return "T:" + ((Type)member).FullName.Replace('+', '.');
		string name = member.DeclaringType.FullName.Replace('+', '.') + "." + member.Name.Replace('.', '#');
		if (member is MethodBase)
		{
			ParameterInfo[] parameters = ((MethodBase)member).GetParameters();
			if (parameters.Length > 0)
			{
				string[] types = new string[parameters.Length];
				for (int i = 0; i < parameters.Length; i++)
					types[i] = (parameters[i].ParameterType.FullName ?? parameters[i].ParameterType.Name).Replace('+', '.').Replace('&', '@');
				name += "(" + string.Join(",", types) + ")";
			}
			return "M:" + name;
		}
		if (member is PropertyInfo)
			return "P:" + name;
		if (member is EventInfo)
			return "E:" + name;
		return "F:" + name;
	}

	private static XmlDocument GetDocumentationFile(Assembly assembly)
	{
		if (!documentationFileCache.Contains(assembly.FullName))
		{
			XmlDocument document = null;
			try
			{
				string path = Path.ChangeExtension(assembly.Location, ".xml");
				if (File.Exists(path))
				{
					document = new XmlDocument();
					document.XmlResolver = null;
					document.Load(path);
				}
			}
			catch (Exception)
			{
				document = null;
			}
			documentationFileCache[assembly.FullName] = document;
		}
		return (XmlDocument)documentationFileCache[assembly.FullName];
	}
}
