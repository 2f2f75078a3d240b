/*
 * Semantic data for IntelliPrompt, built on .NET reflection. It holds a target type, or a member
 * whose property or field type becomes the target, together with an instance-or-static flag and an
 * access level. Quick info, member lists and member resolution all work from TargetType, and
 * GetMemberFlags turns the access level and the instance flag into filter flags. Indexers are
 * handled through DefaultMemberName and IndexerType, the type of the default property, which is
 * used to list and resolve members after an index and to build info tip signatures. Resolving a
 * member returns new parse data for the next step of a member chain.
 */
using System;
using System.Reflection;
using System.Text;

using ActiproSoftware.SyntaxEditor;
using CodeSmith.Studio;

internal class ReflectionParseData : ISemanticParseData, IQuickInfoProvider, IMemberListProvider, ISemanticMemberResolver, IInfoTipPopulator {
	public ReflectionParseData() {}

	public ReflectionParseData(System.Type type, bool isInstance) {
		typeReference = type;
		instance = isInstance;
	}

	public ReflectionParseData(System.Type type, bool isInstance, MemberAccess accessLevel) {
		typeReference = type;
		instance = isInstance;
		memberAccessLevel = accessLevel;
	}

	public ReflectionParseData(System.Reflection.MemberInfo member, bool isInstance) {
		// The Member setter also sets the target type, so a member that is neither a property nor
		// a field leaves TargetType null.
		Member = member;
		instance = isInstance;
	}

	public ReflectionParseData(System.Reflection.MemberInfo member, bool isInstance, MemberAccess accessLevel) {
		Member = member;
		instance = isInstance;
		memberAccessLevel = accessLevel;
	}

	public System.Type TargetType {
		get {return typeReference;}
		set {typeReference = value;}
	}
	System.Type typeReference = null;

	public System.Reflection.MemberInfo Member {
		get {return memberInfo;}
		// For example, the PropertyInfo for String.Length makes TargetType typeof(int), while a
		// MethodInfo sets it to null.
		set {
			memberInfo = value;
			if(memberInfo is System.Reflection.PropertyInfo) typeReference = ((System.Reflection.PropertyInfo)memberInfo).PropertyType;
			else if(memberInfo is System.Reflection.FieldInfo) typeReference = ((System.Reflection.FieldInfo)memberInfo).FieldType;
			else typeReference = null;
		}
	}
	System.Reflection.MemberInfo memberInfo = null;

	public bool IsInstance {
		get {return instance;}
		set {instance = value;}
	}
	bool instance = true;

	public MemberAccess AccessLevel {
		get {return memberAccessLevel;}
		set {memberAccessLevel = value;}
	}
	MemberAccess memberAccessLevel = MemberAccess.Public;

	public string DefaultMemberName {
		get {
			if(TargetType != null && !defaultMemberNameResolved) {
				// The first DefaultMemberAttribute is read, including inherited ones; for
				// System.String this gives "Chars". If there is none, or TargetType is null, the
				// empty string is returned.
				object[] attributes = TargetType.GetCustomAttributes(typeof(DefaultMemberAttribute), true);
				if(attributes.Length > 0 && attributes[0] is DefaultMemberAttribute) defaultMemberName = ((DefaultMemberAttribute)attributes[0]).MemberName;
			}
			return defaultMemberName;
		}
	}
	string defaultMemberName = string.Empty;
	bool defaultMemberNameResolved = false;

	public System.Type IndexerType {
		get {
			if(TargetType != null && !indexerTypeResolved && DefaultMemberName.Length > 0) {
				// The default member is looked up as an instance property, public or not, and the
				// type of the first match is used; for List<int> the name "Item" gives
				// typeof(int).
				MemberInfo[] members = TargetType.GetMember(DefaultMemberName, MemberTypes.Property, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if(members.Length > 0) indexerType = ((PropertyInfo)members[0]).PropertyType;
			}
			return indexerType;
		}
	}
	System.Type indexerType = null;
	bool indexerTypeResolved = false;

	public virtual string GetQuickInfo() {
		// Member has priority over the type, but with a method as Member TargetType is null, so
		// this returns the empty string.
		if(TargetType != null && Member != null) return SyntaxHelper.BuildDescription(Member);
		if(TargetType != null) return SyntaxHelper.BuildDescription(TargetType);
		return string.Empty;
	}

	protected IntelliPromptTypeMemberFlags GetMemberFlags() {
		// The flags start from all member types and then gain a visibility level: Internal adds
		// Assembly, Family and Public, Protected adds Family and Public, and any other level adds
		// Public only.
		IntelliPromptTypeMemberFlags flags = IntelliPromptTypeMemberFlags.AllMemberTypes;

		if(AccessLevel == MemberAccess.Internal) flags |= IntelliPromptTypeMemberFlags.Assembly | IntelliPromptTypeMemberFlags.Family | IntelliPromptTypeMemberFlags.Public;
		else if(AccessLevel == MemberAccess.Protected) flags |= IntelliPromptTypeMemberFlags.Family | IntelliPromptTypeMemberFlags.Public;
		else flags |= IntelliPromptTypeMemberFlags.Public;

		// An instance reference lists only instance members, and a type name lists only static
		// members.
		if(IsInstance) flags |= IntelliPromptTypeMemberFlags.Instance;
		else flags |= IntelliPromptTypeMemberFlags.Static;

		return flags;
	}

	public void PopulateIndexerMemberList(IntelliPromptMemberList memberList) {
		// Indexers are instance members, so a static reference gets no list, and the existing list
		// is cleared only when there is something to add.
		if(IndexerType != null && IsInstance) {
			memberList.Clear();
			memberList.AddReflectionForTypeMembers(IndexerType, GetMemberFlags());
		}
	}

	public void PopulateMemberList(IntelliPromptMemberList memberList) {
		if(TargetType != null) {
			memberList.Clear();
			memberList.AddReflectionForTypeMembers(TargetType, GetMemberFlags());
		}
	}

	public ISemanticParseData ResolveIndexerMember(Document document, Token token, bool ignoreCase) {
		if(IndexerType != null && IsInstance) {
			MemberFilter memberFilter = new MemberFilter(SyntaxHelper.MatchesName);
			if(ignoreCase) memberFilter = new MemberFilter(SyntaxHelper.MatchesNameIgnoreCase);
			// The token's text is matched against the indexer type's members, with or without
			// case, and the first match decides the result.
			MemberInfo[] members = IndexerType.FindMembers(MemberTypes.All, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, memberFilter, document.GetTokenText(token));
			if(members.Length > 0) {
				if(members[0] is PropertyInfo) return new ReflectionParseData(members[0], true);
				// Methods are wrapped in MethodSemanticData, and properties and fields become
				// instance parse data; any other kind of member gives null.
				if(members[0] is MethodInfo) return new MethodSemanticData((MethodInfo)members[0]);
				if(members[0] is FieldInfo) return new ReflectionParseData(members[0], true);
			}
			return null;
		}
		return null;
	}

	public ISemanticParseData ResolveMember(Document document, Token token, bool ignoreCase) {
		// Resolution is left to SyntaxHelper, using the current target type and instance flag.
		return SyntaxHelper.ResolveMemberToken(TargetType, IsInstance, document, token, ignoreCase);
	}

	public void PopulateInfoTip(IntelliPromptInfoTip infoTip) {
		if(TargetType != null && DefaultMemberName.Length > 0) {
			// One info line is added for each default property overload; for String this builds
			// "System.Char String[System.Int32 index]".
			foreach(MemberInfo m in TargetType.GetMember(DefaultMemberName, MemberTypes.Property, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				PropertyInfo prop = m as PropertyInfo;
				StringBuilder info = new StringBuilder();
				info.Append(prop.PropertyType.FullName);
				info.Append(" ");
				info.Append(TargetType.Name);
				info.Append("[");
				ParameterInfo[] indexParameters = prop.GetIndexParameters();
				for(int i = 0; i < indexParameters.Length; i++) {
					info.Append(indexParameters[i].ParameterType.FullName);
					info.Append(" ");
					info.Append(indexParameters[i].Name);
					if(i < indexParameters.Length - 1) info.Append(", ");
				}
				info.Append("]");

				if(Configuration.GetConfiguration().EnableIntelliPromptSummaries) {
					string description = SyntaxHelper.GetRemarks(prop);
					// When summaries are enabled the remarks are appended straight after the
					// closing bracket, with no separator.
					info.Append(description);
				}

				infoTip.Info.Add(info.ToString());
			}
		}
	}
}
