/*
 * Supplies editor IntelliPrompt data for an expression that is a method call, using the method's
 * reflection metadata. Quick info and the info tip describe the method and its public overloads of
 * the same static or instance kind. Member lists and member resolution work on the method's return
 * type. A separate indexer path reads the return type's DefaultMemberAttribute and takes that
 * property's type. It then lists or resolves members on that type, so members after an indexed
 * call result can be completed.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using SchemaExplorer;
using ActiproSoftware.SyntaxEditor;
using CodeSmith.Studio;

internal class MethodSemanticData : ISemanticParseData, IQuickInfoProvider, IInfoTipPopulator, IMemberListProvider, ISemanticMemberResolver
{
	private MethodInfo _method = null;
	private string _indexerName = string.Empty;
	private bool _populatedIndexer = false;
	private Type _indexerReturnType = null;
	private bool _populatedIndexerReturnType = false;
	
	
	public MethodSemanticData()
	{
	}

	public MethodSemanticData(MethodInfo method)
	{
		_method = method;
	}
	
	public MethodInfo Method
	{
		get { return _method; }
		set { _method = value; }
	}
	
	public string Indexer
	{
		get
		{
			if(this.Method != null && !_populatedIndexer)
			{
				// Passing true also finds the attribute on base classes. For example, a return
				// type marked with default member "Item" yields "Item"; without the attribute the
				// empty string is returned.
				object[] atts = this.Method.ReturnType.GetCustomAttributes(typeof(DefaultMemberAttribute), true);
				if(atts.Length > 0 && atts[0] is DefaultMemberAttribute)
					_indexerName = ((DefaultMemberAttribute)atts[0]).MemberName;
			} 
			return _indexerName;
		}
	}
	
	public Type IndexerReturnType
	{
		get
		{
			// This runs only when Indexer is non-empty. The first public instance property with
			// that name supplies the type, so with overloaded indexers the first one GetMember
			// returns wins.
			if(this.Method != null && !_populatedIndexerReturnType && this.Indexer.Length > 0)
			{
				MemberInfo[] members = this.Method.ReturnType.GetMember(this.Indexer, MemberTypes.Property, BindingFlags.Public | BindingFlags.Instance);					
				if(members.Length > 0)
					_indexerReturnType = ((PropertyInfo)members[0]).PropertyType;
			}
			return _indexerReturnType;
		}
	}
	
	
	public string GetQuickInfo()
	{
		if(this.Method != null)
			return SyntaxHelper.BuildMethodSignature(this.Method, true, true);
		else
			return string.Empty;
	}
	
	public void PopulateInfoTip(IntelliPromptInfoTip infoTip)
	{
		MemberInfo[] info = null;
		// Overloads are matched by name through SyntaxHelper.MatchesName and limited to the
		// method's own static or instance kind. Each match adds one signature line to the tip.
		if(this.Method.IsStatic)
			info = this.Method.DeclaringType.FindMembers(MemberTypes.Method, BindingFlags.Static | BindingFlags.Public | BindingFlags.IgnoreCase, new MemberFilter(SyntaxHelper.MatchesName), this.Method.Name);
		else
			info = this.Method.DeclaringType.FindMembers(MemberTypes.Method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase, new MemberFilter(SyntaxHelper.MatchesName), this.Method.Name);

		for(int i = 0; i < info.Length; i++)
			infoTip.Info.Add(SyntaxHelper.BuildMethodSignature((MethodInfo)info[i]));
	}

	public void PopulateIndexerMemberList(IntelliPromptMemberList memberList)
	{
		if(this.IndexerReturnType != null)
		{
			// The list is cleared first so it shows only the members of the indexer's result type.
			memberList.Clear();
			memberList.AddReflectionForTypeMembers(this.IndexerReturnType, IntelliPromptTypeMemberFlags.All);
		}
	}
	
	public void PopulateMemberList(IntelliPromptMemberList memberList)
	{
		if(this.Method != null)
			memberList.AddReflectionForTypeMembers(this.Method.ReturnType, IntelliPromptTypeMemberFlags.All);
	}
	
	public ISemanticParseData ResolveIndexerMember(Document document, Token token, bool ignoreCase)
	{
		if(this.IndexerReturnType != null)
		{
			MemberFilter filter = new MemberFilter(SyntaxHelper.MatchesName);
			if(ignoreCase)
				filter = new MemberFilter(SyntaxHelper.MatchesNameIgnoreCase);
			MemberInfo[] info = this.IndexerReturnType.FindMembers(MemberTypes.Constructor | MemberTypes.Event | MemberTypes.Field | MemberTypes.Method | MemberTypes.Property | MemberTypes.TypeInfo | MemberTypes.NestedType, BindingFlags.Instance | BindingFlags.Public, filter, document.GetTokenText(token));
			if(info.Length > 0)
			{
				// Only properties, methods and fields give a result. A matched constructor, event
				// or nested type falls through to null.
				if(info[0] is PropertyInfo)
					return new ReflectionParseData(((PropertyInfo)info[0]).PropertyType, true);
				else if(info[0] is MethodInfo)
					return new MethodSemanticData((MethodInfo)info[0]);
				else if(info[0] is FieldInfo)
					return new ReflectionParseData(((FieldInfo)info[0]).FieldType, true);
			}
			return null;
		}
		else
			return null;
	}

	public ISemanticParseData ResolveMember(Document document, Token token, bool ignoreCase)
	{
		return SyntaxHelper.ResolveMemberToken(this.Method.ReturnType, true, document, token, ignoreCase);
	}
}
