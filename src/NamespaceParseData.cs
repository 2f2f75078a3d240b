/*
 * Represents a namespace name in the editor and answers IntelliPrompt requests for it: quick info,
 * the member list shown after it, and resolution of the next dotted identifier. Lookups scan the
 * context's assemblies, plus the template type's assembly when one is set. ResolveMember returns a
 * ReflectionParseData for a type in this namespace or a new NamespaceParseData for the next child
 * namespace. Each dot in a path like System.Data.SqlClient is therefore resolved one step at a
 * time.
 */
using System;
using System.Reflection;
using ActiproSoftware.SyntaxEditor;

#region NamespaceParseData

internal class NamespaceParseData : ISemanticParseData, IQuickInfoProvider, IMemberListProvider, ISemanticMemberResolver
{
	#region Private Fields

	string _namespaceName = string.Empty;
	ParseContext _context = null;

	#endregion

	#region Public Constructors

	public NamespaceParseData()
	{}

	public NamespaceParseData(string namespaceName, ParseContext context)
	{
		// The name is trimmed here and in the setter; a null name throws because Trim is called on
		// it.
		_namespaceName = namespaceName.Trim();
		_context = context;
	}

	#endregion

	#region Public Properties

	public string NamespaceName
	{
		get { return _namespaceName; }
		set { _namespaceName = value.Trim(); }
	}

	public ParseContext Context
	{
		get { return _context; }
		set { _context = value; }
	}

	#endregion

	#region ISemanticParseData Members

	public string GetQuickInfo()
	{
		return SyntaxHelper.BuildDescription(_namespaceName);
	}

	public void PopulateIndexerMemberList(IntelliPromptMemberList memberList)
	{
		
	}

	public void PopulateMemberList(IntelliPromptMemberList memberList)
	{
		if(NamespaceName.Length > 0)
		{
			memberList.Clear();

			System.Collections.Specialized.StringCollection ignoreNamespaces = new System.Collections.Specialized.StringCollection();
			ignoreNamespaces.Add(NamespaceName);

			AssemblyList assemblies = new AssemblyList(Context.Assemblies);
			if(Context.TemplateType != null)
				assemblies.Add(Context.TemplateType.Assembly);

			// One flag set per assembly, in the same order, each allowing public classes and
			// interfaces.
			IntelliPromptNamespaceAndTypeFlags[] types = new IntelliPromptNamespaceAndTypeFlags[assemblies.Count];
			for (int i =0; i < types.Length; i++)
			{
				types[i] = IntelliPromptNamespaceAndTypeFlags.Public |
					IntelliPromptNamespaceAndTypeFlags.Class |
					IntelliPromptNamespaceAndTypeFlags.Interface;
			}

			memberList.AddReflectionForAssemblyNamespacesAndTypes((Assembly[]) assemblies.ToArray(), types, ignoreNamespaces, null, false);
		}
	}

	public ISemanticParseData ResolveIndexerMember(Document document, Token token, bool ignoreCase)
	{
		return null;
	}

	public ISemanticParseData ResolveMember(Document document, Token token, bool ignoreCase)
	{
		// Nothing resolves unless the name is non-empty and the context lists at least one
		// assembly, even when a template type is set.
		if(NamespaceName.Length > 0 && NamespaceName != null && Context.Assemblies.Count > 0)
		{
			NamespaceList childNamespaces = new NamespaceList();

			AssemblyList assemblies = new AssemblyList(Context.Assemblies);
			if(Context.TemplateType != null)
			{
				assemblies.Add(Context.TemplateType.Assembly);
			}

			for(int i = 0; i < assemblies.Count; i++)
			{
				Assembly asm = assemblies[i];
				Type[] types = asm.GetTypes();
				for(int j = 0; j < types.Length; j++)
				{
					// The first type whose namespace equals this one and whose name equals the
					// token text wins. A type match is therefore returned before any child
					// namespace is considered.
					if(string.Compare(types[j].Namespace, NamespaceName, ignoreCase) == 0 && string.Compare(types[j].Name, document.GetTokenText(token), ignoreCase) == 0)
					{
						return new ReflectionParseData(types[j], false);
					}
					
					if(types[j].Namespace != null)
					{
						if(!childNamespaces.Contains(types[j].Namespace, ignoreCase))
							childNamespaces.Add(types[j].Namespace);
					}
				}
			}

			for(int i = 0; i < childNamespaces.Count; i++)
			{
				string strNamespace = childNamespaces[i];

				if ((strNamespace.StartsWith(NamespaceName + ".")) && (strNamespace.Length > NamespaceName.Length))
				{
					// Example: with NamespaceName "System" and strNamespace
					// "System.Data.SqlClient", childIndex is 11, childNamespaceName is
					// "System.Data" and childNamespacePath is "Data". For "System.Xml" there is no
					// further dot, so the path is "Xml".
					int childIndex = strNamespace.IndexOf('.', NamespaceName.Length +1);
					string childNamespaceName = string.Empty;
					string childNamespacePath = string.Empty;

					if (childIndex >= 0)
					{
						childNamespaceName = strNamespace.Substring(0, childIndex);
						childNamespacePath = strNamespace.Substring(NamespaceName.Length +1, childIndex - (NamespaceName.Length +1));
					}
					else
					{
						childNamespaceName = strNamespace;
						childNamespacePath = strNamespace.Substring(NamespaceName.Length +1);
					}

					// match the last name path
					if(string.Compare(childNamespacePath, document.GetTokenText(token), ignoreCase) == 0)
					{
						return new NamespaceParseData(childNamespaceName, Context);
					}

				}
			}

			return null;
		}
		else
			return null;
	}

	#endregion
}
#endregion
