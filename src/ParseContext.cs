using System;
using System.Reflection;
using CodeSmith.Studio;

/// <summary>
/// What the semantic parsers know about one document: the referenced assemblies, the imported
/// namespaces, the declared variables and the type of the compiled template.
/// </summary>
internal class ParseContext
{
	private AssemblyList _assemblies = new AssemblyList();
	private NamespaceList _namespaces = new NamespaceList();
	private VariableCollection _variables = new VariableCollection();
	private Type _templateType = null;

	public AssemblyList Assemblies
	{
		get { return _assemblies; }
	}

	public NamespaceList Namespaces
	{
		get { return _namespaces; }
	}

	public VariableCollection Variables
	{
		get { return _variables; }
	}

	/// <summary>
	/// The compiled template's type; its members, assembly and namespace are in scope.
	/// </summary>
	public Type TemplateType
	{
		get { return _templateType; }
		set { _templateType = value; }
	}

	/// <summary>
	/// Callers pass Assembly.LoadWithPartialName results, which are null for an assembly that is
	/// not installed; those are skipped.
	/// </summary>
	public void Add(Assembly assembly)
	{
		if (assembly != null)
			_assemblies.Add(assembly);
	}

	public void Add(string namespaceName)
	{
		_namespaces.Add(namespaceName);
	}

	/// <summary>
	/// A variable with the same name and token index replaces the earlier one, so parsing the same
	/// text again does not add it twice.
	/// </summary>
	public void Add(Variable variable)
	{
		for (int i = 0; i < _variables.Count; i++)
		{
			if (_variables[i].Name == variable.Name && _variables[i].TokenIndex == variable.TokenIndex)
			{
				_variables[i] = variable;
				return;
			}
		}
		_variables.Add(variable);
	}
}

/// <summary>
/// A list of namespace names.
/// </summary>
internal class NamespaceList : System.Collections.Specialized.StringCollection
{
	public NamespaceList()
	{
	}

	public NamespaceList(NamespaceList collection)
	{
		foreach (string name in collection)
			Add(name);
	}

	public bool Contains(string value, bool ignoreCase)
	{
		foreach (string name in this)
		{
			if (string.Compare(name, value, ignoreCase) == 0)
				return true;
		}
		return false;
	}
}

/// <summary>
/// The widest member access a member list shows.
/// </summary>
internal enum MemberAccess
{
	Public,
	Private,
	Protected,
	Internal
}
