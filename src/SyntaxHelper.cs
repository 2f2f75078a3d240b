/*
 * Reflection-backed helpers for the syntax editor's IntelliPrompt. They build signature and
 * description text for types and members, resolve a token to a template member, local variable,
 * type or root namespace, and find the partner of a bracket token in a token stream. ResolveSymbol
 * tries its sources in a fixed order: instance members of the template type, then context
 * variables, then types and root namespaces across the context's assemblies. Description text is
 * XML-encoded before the optional documentation summary is appended. The hashtables and regex
 * declared at the end are static, so every call in the process shares them.
 */
using ActiproSoftware.SyntaxEditor;
using CodeSmith.Engine;
using CodeSmith.Studio;
using System;
using System.Collections;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

internal partial class SyntaxHelper {

    public SyntaxHelper() {
    }

    /// <summary>
    /// Shorthand that omits the overload count but appends the XML summary, for lists that show
    /// each overload on its own.
    /// </summary>
    public static string BuildMethodSignature(MethodInfo method) {
        return BuildMethodSignature(method, false, true);
    }

    /// <summary>
    /// showOverloadCount appends the number of same-named public methods on the declaring type
    /// (static or instance to match the method); appendSummary appends the XML summary when
    /// summaries are enabled in configuration.
    /// </summary>
    public static string BuildMethodSignature(MethodInfo method, bool showOverloadCount, bool appendSummary) {
        // Return and parameter types use FullName, while the declaring type contributes only its
        // short Name; the method name is appended without XML encoding.
        StringBuilder signature = new StringBuilder();
        signature.Append(StringUtil.XmlEncode(method.ReturnType.FullName));
        signature.Append(StringDecoder.Decode("ᒉ"));
        signature.Append(StringUtil.XmlEncode(method.DeclaringType.Name));
        signature.Append(StringDecoder.Decode("ᒗ"));
        signature.Append(method.Name);
        signature.Append(StringDecoder.Decode("ᒑ"));
        ParameterInfo[] parameters = method.GetParameters();
        // A separator goes between parameters but not after the last one, so a method with no
        // parameters keeps only the strings appended before and after this loop.
        for (int i = 0; i < parameters.Length; i++) {
            signature.Append(StringUtil.XmlEncode(parameters[i].ParameterType.FullName));
            signature.Append(StringDecoder.Decode("ᒉ"));
            signature.Append(StringUtil.XmlEncode(parameters[i].Name));
            if(i < (parameters.Length - 1)) {
                signature.Append(StringDecoder.Decode("ᒕᒉ"));
            }
        }
        signature.Append(StringDecoder.Decode("ᒒ"));
        if(showOverloadCount) {
            // With the MatchesName filter, FindMembers returns every public method of exactly this
            // name, including inherited static ones through FlattenHierarchy. The method itself is
            // in the result, so a count of 1 means it has no overloads and nothing is added.
            MemberInfo[] overloads = null;
            if(method.IsStatic) {
                overloads = method.DeclaringType.FindMembers(MemberTypes.Method, BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy, new System.Reflection.MemberFilter(SyntaxHelper.MatchesName), method.Name);
            } else {
                overloads = method.DeclaringType.FindMembers(MemberTypes.Method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy, new System.Reflection.MemberFilter(SyntaxHelper.MatchesName), method.Name);
            }
            if(overloads.Length > 1) {
                signature.Append(StringDecoder.Decode("ᒉᒑᒔ"));
                signature.Append(overloads.Length);
                signature.Append(StringDecoder.Decode("ᒉᓘᓟᓎᓛᓕᓘᓊᓍᓜᒒ"));
            }
        }
        // The summary is appended after the encoded pieces, and the configuration is read again on
        // each call.
        if(appendSummary && CodeSmith.Studio.Configuration.GetConfiguration().EnableIntelliPromptSummaries) {
            signature.Append(SyntaxHelper.GetSummary(method));
        }
        return signature.ToString();
    }

    /// <summary>
    /// Overwrites each item's Description from its Tag, so an item whose Tag fits none of
    /// BuildDescription's cases ends up with a null description.
    /// </summary>
    public static void AssignDescriptions(IntelliPromptMemberList memberList) {
        foreach(IntelliPromptMemberListItem item in memberList) {
            item.Description = SyntaxHelper.BuildDescription(item.Tag);
        }
    }

    /// <summary>
    /// The runtime kind of the tag picks the format: a string first, then a Type, then a MemberInfo
    /// by member kind. A ConstructorInfo is not a MethodInfo, so it leaves the description null, as
    /// does any other tag.
    /// </summary>
    public static string BuildDescription(object tag) {
        string description = null;
        if(tag is string) {
            description = string.Format(StringDecoder.Decode("ᓗᓊᓖᓎᓜᓙᓊᓌᓎᒉᓤᒙᓦ"), tag.ToString());
        }else if(tag is Type) {
            Type type = (Type)tag;
            // Enums are tested before IsValueType because an enum is also a value type; reordering
            // would label every enum as a struct.
            if(type.IsEnum) {
                description = string.Format(StringDecoder.Decode("ᓎᓗᓞᓖᒉᓤᒙᓦ"), type.FullName);
            }else if(type.IsInterface) {
                description = string.Format(StringDecoder.Decode("ᓒᓗᓝᓎᓛᓏᓊᓌᓎᒉᓤᒙᓦ"), type.FullName);
            }else if(type.IsValueType) {
                description = string.Format(StringDecoder.Decode("ᓜᓝᓛᓞᓌᓝᒉᓤᒙᓦ"), type.FullName);
            }else if(type.IsSubclassOf(typeof(Delegate))) {
                description = string.Format(StringDecoder.Decode("ᓍᓎᓕᓎᓐᓊᓝᓎᒉᓤᒙᓦ"), type.FullName);
            }else {
                description = string.Format(StringDecoder.Decode("ᓌᓕᓊᓜᓜᒉᓤᒙᓦ"), type.FullName);
            }
        }else if(tag is MemberInfo) {
            MemberInfo member = (MemberInfo)tag;
            if(member is PropertyInfo) {
                description = string.Format(StringDecoder.Decode("ᓤᒙᓦᒉᓤᒚᓦᒗᓤᒛᓦ"), ((PropertyInfo)member).PropertyType, member.DeclaringType.Name, member.Name);
            }else if(member is MethodInfo) {
                // The overload count is shown here, but the summary is left off because the block
                // below appends it once for every kind of tag.
                description = SyntaxHelper.BuildMethodSignature((MethodInfo)member, true, false);
            }else if(member is FieldInfo) {
                description = string.Format(StringDecoder.Decode("ᓤᒙᓦᒉᓤᒚᓦᒗᓤᒛᓦ"), ((FieldInfo)member).FieldType, member.DeclaringType.Name, member.Name);
            }else if(member is EventInfo) {
                description = string.Format(StringDecoder.Decode("ᓤᒙᓦᒉᓤᒚᓦᒗᓤᒛᓦ"), ((EventInfo)member).EventHandlerType, member.DeclaringType.Name, member.Name);
            }
        }
        // Only a recognised tag gets encoding and a summary, so an unrecognised tag returns null.
        if(description != null) {
            description = StringUtil.XmlEncode(description);
            if(CodeSmith.Studio.Configuration.GetConfiguration().EnableIntelliPromptSummaries) {
                description += SyntaxHelper.GetSummary(tag);
            }
        }
        return description;
    }

    /// <summary>
    /// A MemberFilter callback: the criteria object is cast to string, so every FindMembers call
    /// using it must pass the name as filterCriteria, and anything else throws
    /// InvalidCastException.
    /// </summary>
    public static bool MatchesName(MemberInfo member, object name) {
        if(member.Name == ((string)name)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// string.Compare with ignoreCase true uses the current culture's comparison rules.
    /// </summary>
    public static bool MatchesNameIgnoreCase(MemberInfo member, object name) {
        if(string.Compare(member.Name, ((string)name), true) == 0) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// isInstance picks instance members, otherwise static ones; ignoreCase switches to
    /// case-insensitive name matching. Only the first match counts, and events or nested types
    /// found there yield null.
    /// </summary>
    public static ISemanticParseData ResolveMemberToken(Type type, bool isInstance, Document document, Token token, bool ignoreCase) {
        // A null type, as when the context has no template type, resolves to null.
        if(type != null) {
            System.Reflection.MemberFilter filter = new System.Reflection.MemberFilter(SyntaxHelper.MatchesName);
            if(ignoreCase) {
                filter = new System.Reflection.MemberFilter(SyntaxHelper.MatchesNameIgnoreCase);
            }
            MemberInfo[] members;
            if(isInstance) {
                // The token's text is the lookup name, and only members[0] is examined, so with
                // several hits, such as overloads, the order that FindMembers returns decides.
                members = type.FindMembers(MemberTypes.All, BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy, filter, document.GetTokenText(token));
                if(members.Length > 0) {
                    if(members[0] is PropertyInfo) {
                        // Properties always get true; fields pass !IsStatic, which under instance
                        // binding is always true as well.
                        return new ReflectionParseData(members[0], true);
                    }else if(members[0] is MethodInfo) {
                        return new MethodSemanticData((MethodInfo)members[0]);
                    }else if(members[0] is FieldInfo) {
                        return new ReflectionParseData(members[0], !((FieldInfo)members[0]).IsStatic);
                    }
                }
                return null;
            }
            // Static lookup: properties still get true, but any field found here is static, so the
            // flag comes out false.
            members = type.FindMembers(MemberTypes.All, BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy, filter, document.GetTokenText(token));
            if(members.Length > 0) {
                if(members[0] is PropertyInfo) {
                    return new ReflectionParseData(members[0], true);
                }else if(members[0] is MethodInfo) {
                    return new MethodSemanticData((MethodInfo)members[0]);
                }else if(members[0] is FieldInfo) {
                    return new ReflectionParseData(members[0], !((FieldInfo)members[0]).IsStatic);
                }
            }
            return null;
        }
        return null;
    }

    /// <summary>
    /// Scans from the current position for the partner of a bracket pair by key, counting nesting.
    /// Forward looks for the closer closeKey, backward for the opener openKey; the stream is left on
    /// the match or at the end.
    /// </summary>
    public static bool FindMatchingKey(TokenStream stream, string openKey, string closeKey, bool forward) {
        // The stream is advanced before Peek inspects a token, so the starting token is not
        // compared. The zero-depth test runs before the decrement: for following tokens open,
        // close, close, the depth goes 1 then back to 0, and the second close returns true.
        if(forward) {
            int forwardDepth = 0;
            while(!stream.IsPastEnd) {
                stream.Read();
                if(stream.Peek().Key == closeKey && forwardDepth == 0) {
                    return true;
                }
                if(stream.Peek().Key == openKey) {
                    forwardDepth++;
                }
                if(stream.Peek().Key == closeKey) {
                    forwardDepth--;
                }
            }
            return false;
        }
        // The backward search mirrors the forward one with the roles swapped: closers met on the
        // way back raise the depth and openers lower it, and the loop ends once Position reaches
        // zero.
        int backwardDepth = 0;
        while(stream.Position > 0) {
            stream.ReadReverse();
            if((stream.Peek().Key == openKey) && (backwardDepth == 0)) {
                return true;
            }
            if(stream.Peek().Key == closeKey) {
                backwardDepth++;
            }
            if(stream.Peek().Key == openKey) {
                backwardDepth--;
            }
        }
        return false;
    }

    /// <summary>
    /// Uses the same nesting walk as FindMatchingKey but compares token IDs instead of keys, with
    /// the same depth order and stopping rules in both directions.
    /// </summary>
    public static bool FindMatchingId(TokenStream stream, int openId, int closeId, bool forward) {
        if(forward) {
            int forwardDepth = 0;
            while(!stream.IsPastEnd) {
                stream.Read();
                if((stream.Peek().ID == closeId) && forwardDepth == 0) {
                    return true;
                }
                if(stream.Peek().ID == openId) {
                    forwardDepth++;
                }
                if(stream.Peek().ID == closeId) {
                    forwardDepth--;
                }
            }
            return false;
        }
        int backwardDepth = 0;
        while(stream.Position > 0) {
            stream.ReadReverse();
            if(stream.Peek().ID == openId && backwardDepth == 0) {
                return true;
            }
            if(stream.Peek().ID == closeId) {
                backwardDepth++;
            }
            if(stream.Peek().ID == openId) {
                backwardDepth--;
            }
        }
        return false;
    }

    /// <summary>
    /// The template type's assembly and namespace join the search whenever a template type is set.
    /// </summary>
    public static Type FindTypeByName(ParseContext context, string typeName, bool ignoreCase) {
        AssemblyList assemblies = new AssemblyList(context.Assemblies);
        if(context.TemplateType != null) {
            assemblies.Add(context.TemplateType.Assembly);
        }
        NamespaceList namespaces = new NamespaceList(context.Namespaces);
        if(context.TemplateType != null) {
            namespaces.Add(context.TemplateType.Namespace);
        }
        foreach(Assembly assembly in assemblies) {
            foreach(Type type in assembly.GetTypes()) {
                // && binds tighter than ||, so a FullName match wins in any namespace, while a
                // short Name match also needs the type's namespace in the list. For example,
                // "String" finds System.String only if the list holds "System". Here the
                // one-argument Contains is used, not the ignoreCase overload that ResolveSymbol
                // uses.
                if(string.Compare(type.FullName, typeName, ignoreCase) == 0 || string.Compare(type.Name, typeName, ignoreCase) == 0 && namespaces.Contains(type.Namespace)) {
                    // Assemblies and their types are scanned in order, and the first hit returns;
                    // GetTypes throws ReflectionTypeLoadException for an assembly whose types
                    // cannot all load, and nothing here catches it.
                    return type;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Also prunes variables as a side effect: any variable whose recorded token is out of range or
    /// no longer reads its own name is marked invalid and removed.
    /// </summary>
    private static Variable FindVariable(VariableCollection variables, Token token, Document document, bool ignoreCase) {
        Variable match = null;
        VariableCollection matches = new VariableCollection();
        int i;
        for(i = 0; i < variables.Count; i++) {
            // A negative TokenIndex means no declaration token was recorded, so the variable skips
            // validation and is matched by name alone.
            if(variables[i].TokenIndex >= 0) {
                if(document.Tokens.Count > variables[i].TokenIndex) {
                    Token declarationToken = document.Tokens[variables[i].TokenIndex];
                    // The declaration check compares exactly, even when ignoreCase is true.
                    if(document.GetTokenText(declarationToken) != variables[i].Name) {
                        variables[i].IsValid = false;
                        continue;
                    }
                }else {
                    variables[i].IsValid = false;
                    continue;
                }
            }
            if(string.Compare(variables[i].Name, document.GetTokenText(token), ignoreCase) == 0) {
                matches.Add(variables[i]);
            }
        }
        // Removal runs as a second pass so that indices in the first loop stay stable; j advances
        // only past kept items.
        for(int j = 0; j < variables.Count; ) {
            if(!variables[j].IsValid) {
                variables.RemoveAt(j);
            }else {
                j++;
            }
        }
        // A single match is returned whatever its position.
        if(matches.Count == 1) {
            match = matches[0];
        }else if(matches.Count > 0) {
            // With several matches, the nearest declaration ending before the token wins:
            // declarations ending at 10 and 50 with the token at 60 give distances 50 and 10, so
            // the second is chosen. A match without a usable declaration token is taken only while
            // nothing is picked, and any positioned match found later replaces it.
            int nearestDistance = int.MaxValue;
            for(int matchIndex = 0; matchIndex < matches.Count; matchIndex++) {
                if(matches[matchIndex].TokenIndex >= 0 && document.Tokens.Count > matches[matchIndex].TokenIndex) {
                    Token declarationToken = document.Tokens[matches[matchIndex].TokenIndex];
                    if(declarationToken != null && declarationToken.EndOffset < token.StartOffset) {
                        int distance = token.StartOffset - declarationToken.EndOffset;
                        if(distance < nearestDistance) {
                            nearestDistance = distance;
                            match = matches[matchIndex];
                        }
                    }
                }else if(match == null) {
                    nearestDistance = int.MaxValue;
                    match = matches[matchIndex];
                }
            }
            // This pass runs only when every match has a declaration token and none ends before
            // the token; the absolute distance then lets declarations that come later qualify.
            if(match == null) {
                nearestDistance = int.MaxValue;
                for(int matchIndex = 0; matchIndex < matches.Count; matchIndex++) {
                    if(matches[matchIndex].TokenIndex >= 0 && document.Tokens.Count > matches[matchIndex].TokenIndex) {
                        Token declarationToken = document.Tokens[matches[matchIndex].TokenIndex];
                        if(declarationToken != null) {
                            int distance = Math.Abs(token.StartOffset - declarationToken.EndOffset);
                            if(distance < nearestDistance) {
                                nearestDistance = distance;
                                match = matches[matchIndex];
                            }
                        }
                    }else if(match == null) {
                        nearestDistance = int.MaxValue;
                        match = matches[matchIndex];
                    }
                }
            }
        }
        return match;
    }

    /// <summary>
    /// The order decides shadowing: a template instance member hides a variable of the same name,
    /// and a variable hides types and namespaces.
    /// </summary>
    public static ISemanticParseData ResolveSymbol(ParseContext context, Token token, Document document, bool ignoreCase) {
        ISemanticParseData memberData = ResolveMemberToken(context.TemplateType, true, document, token, ignoreCase);
        if(memberData != null) {
            return memberData;
        }
        Variable variable = FindVariable(context.Variables, token, document, ignoreCase);
        if(variable != null) {
            // A variable whose type name cannot be resolved falls through to the type and
            // namespace search below instead of returning null.
            Type variableType = SyntaxHelper.FindTypeByName(context, variable.VariableTypeName, ignoreCase);
            if(variableType != null) {
                return new VariableSemanticData(variableType, variable);
            }
        }
        AssemblyList assemblies = new AssemblyList(context.Assemblies);
        if(context.TemplateType != null) {
            assemblies.Add(context.TemplateType.Assembly);
        }
        NamespaceList namespaces = new NamespaceList(context.Namespaces);
        if(context.TemplateType != null) {
            namespaces.Add(context.TemplateType.Namespace);
        }
        foreach(Assembly assembly in assemblies) {
            foreach(Type type in assembly.GetTypes()) {
                // Within each type, the type-name test runs first, so a type found before the
                // namespace is seen wins the match.
                if(string.Compare(type.Name, document.GetTokenText(token), ignoreCase) == 0 && namespaces.Contains(type.Namespace, ignoreCase)) {
                    return new ReflectionParseData(type, false);
                }
                // Types in the global namespace have a null Namespace and are skipped. Otherwise
                // the root is the text before the first dot: System.Collections gives System, and
                // a namespace with no dot is used whole.
                if(type.Namespace != null) {
                    string rootNamespace = string.Empty;
                    int dotIndex = type.Namespace.IndexOf('.');
                    if(dotIndex >= 0) {
                        rootNamespace = type.Namespace.Substring(0, dotIndex);
                    }else {
                        rootNamespace = type.Namespace;
                    }
                    if(string.Compare(document.GetTokenText(token), rootNamespace, ignoreCase) == 0) {
                        return new NamespaceParseData(rootNamespace, context);
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Static Hashtables, so their entries are kept across calls and shared by every caller in the
    /// process.
    /// </summary>
    private static Hashtable documentationCache = new Hashtable();

    private static Hashtable documentationFileCache = new Hashtable();

    /// <summary>
    /// Built once when the type initialises; IgnorePatternWhitespace means unescaped whitespace in
    /// the pattern is ignored, and Multiline lets ^ and $ match at each line.
    /// </summary>
    private static readonly Regex tagRegex = new Regex(StringDecoder.Decode("ᒥᓜᓎᓎᓅᓜᒔᓌᓛᓎᓏᓅᓜᒓᒦᓅᓜᒓᒋᒑᒨᒥᓛᓎᓏᒧᓄᓇᒋᓆᒔᒒᒋᓅᓜᒓᒘᒧ"), (RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace));
}
