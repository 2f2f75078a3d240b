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
        StringBuilder signature = new StringBuilder();
        signature.Append(StringUtil.XmlEncode(method.ReturnType.FullName));
        signature.Append(StringDecoder.Decode("ᒉ"));
        signature.Append(StringUtil.XmlEncode(method.DeclaringType.Name));
        signature.Append(StringDecoder.Decode("ᒗ"));
        signature.Append(method.Name);
        signature.Append(StringDecoder.Decode("ᒑ"));
        ParameterInfo[] parameters = method.GetParameters();
        // Separators go only between parameters, so a method with no parameters gets nothing
        // between the brackets.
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
            MemberInfo[] overloads = null;
            // Overloads are counted among members of the same staticness only, including public
            // ones inherited through FlattenHierarchy.
            if(method.IsStatic) {
                overloads = method.DeclaringType.FindMembers(MemberTypes.Method, BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy, new System.Reflection.MemberFilter(SyntaxHelper.MatchesName), method.Name);
            } else {
                overloads = method.DeclaringType.FindMembers(MemberTypes.Method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy, new System.Reflection.MemberFilter(SyntaxHelper.MatchesName), method.Name);
            }
            // A count of one is the method itself, so the overload note appears only when there
            // are at least two.
            if(overloads.Length > 1) {
                signature.Append(StringDecoder.Decode("ᒉᒑᒔ"));
                signature.Append(overloads.Length);
                signature.Append(StringDecoder.Decode("ᒉᓘᓟᓎᓛᓕᓘᓊᓍᓜᒒ"));
            }
        }
        if(appendSummary && CodeSmith.Studio.Configuration.GetConfiguration().EnableIntelliPromptSummaries) {
            string summary = SyntaxHelper.GetSummary(method);
            signature.Append(summary);
        }
        return signature.ToString();
    }

    public static void AssignDescriptions(IntelliPromptMemberList memberList) {
        foreach(IntelliPromptMemberListItem item in memberList) {
            item.Description = SyntaxHelper.BuildDescription(item.Tag);
        }
    }

    /// <summary>
    /// Returns null for any tag that is not a string, Type, property, method, field or event; in
    /// that case no summary is appended either.
    /// </summary>
    public static string BuildDescription(object tag) {
        string description = null;
        if(tag is string) {
            description = string.Format(StringDecoder.Decode("ᓗᓊᓖᓎᓜᓙᓊᓌᓎᒉᓤᒙᓦ"), tag.ToString());
        }else if(tag is Type) {
            Type type = (Type)tag;
            // Order matters: enums and structs are value types, so the enum test has to run before
            // the value-type test.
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
                description = string.Format(StringDecoder.Decode("ᓤᒙᓦᒉᓤᒚᓦᒗᓤᒛᓦ"), ((PropertyInfo)member).PropertyType, ((PropertyInfo)member).DeclaringType.Name, ((PropertyInfo)member).Name);
            }else if(member is MethodInfo) {
                // Method signatures are already XML-encoded piecewise, yet the whole result is
                // encoded again below.
                description = SyntaxHelper.BuildMethodSignature((MethodInfo)member, true, false);
            }else if(member is FieldInfo) {
                description = string.Format(StringDecoder.Decode("ᓤᒙᓦᒉᓤᒚᓦᒗᓤᒛᓦ"), ((FieldInfo)member).FieldType, ((FieldInfo)member).DeclaringType.Name, ((FieldInfo)member).Name);
            }else if(member is EventInfo) {
                description = string.Format(StringDecoder.Decode("ᓤᒙᓦᒉᓤᒚᓦᒗᓤᒛᓦ"), ((EventInfo)member).EventHandlerType, ((EventInfo)member).DeclaringType.Name, ((EventInfo)member).Name);
            }
        }
        // Encoding happens before the summary is appended, so summary text is added as it stands.
        if(description != null) {
            description = StringUtil.XmlEncode(description);
            if(CodeSmith.Studio.Configuration.GetConfiguration().EnableIntelliPromptSummaries) {
                description += SyntaxHelper.GetSummary(tag);
            }
        }
        return description;
    }

    public static bool MatchesName(MemberInfo member, object name) {
        if(member.Name == ((string)name)) {
            return true;
        }
        return false;
    }

    public static bool MatchesNameIgnoreCase(MemberInfo member, object name) {
        if(string.Compare(member.Name, ((string)name), true) == 0) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A_1 picks instance members, otherwise static ones; A_4 switches to case-insensitive name
    /// matching. Only the first match counts, and events or nested types found there yield null.
    /// </summary>
    public static ISemanticParseData ResolveMemberToken(Type A_0, bool A_1, Document A_2, Token A_3, bool A_4) {
        if(A_0 != null) {
            System.Reflection.MemberFilter ba = new System.Reflection.MemberFilter(SyntaxHelper.MatchesName);
            if(A_4) {
                ba = new System.Reflection.MemberFilter(SyntaxHelper.MatchesNameIgnoreCase);
            }
            MemberInfo[] bb;
            if(A_1) {
                bb = A_0.FindMembers(MemberTypes.All, BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy, ba, A_2.GetTokenText(A_3));
                if(bb.Length > 0) {
                    if(bb[0] is PropertyInfo) {
                        return new ReflectionParseData(bb[0], true);
                    }else if(bb[0] is MethodInfo) {
                        return new MethodSemanticData((MethodInfo)bb[0]);
                    }else if(bb[0] is FieldInfo) {
                        // A field is treated as instance-accessible only when it is not static;
                        // properties are always passed true.
                        return new ReflectionParseData(bb[0], !((FieldInfo)bb[0]).IsStatic);
                    }
                }
                return null;
            }
            bb = A_0.FindMembers(MemberTypes.All, BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy, ba, A_2.GetTokenText(A_3));
            if(bb.Length > 0) {
                if(bb[0] is PropertyInfo) {
                    return new ReflectionParseData(bb[0], true);
                }else if(bb[0] is MethodInfo) {
                    return new MethodSemanticData((MethodInfo)bb[0]);
                }else if(bb[0] is FieldInfo) {
                    return new ReflectionParseData(bb[0], !((FieldInfo)bb[0]).IsStatic);
                }
            }
            return null;
        }
        return null;
    }

    /// <summary>
    /// Scans from the current position for the partner of a bracket pair by key, counting nesting.
    /// Forward looks for closer A_2, backward for opener A_1; the stream is left on the match or at
    /// the end.
    /// </summary>
    public static bool FindMatchingKey(TokenStream A_0, string A_1, string A_2, bool A_3) {
        if(A_3) {
            int ba = 0;
            while(!A_0.IsPastEnd) {
                A_0.Read();
                // The match test comes before the depth update, so a closer at depth zero is
                // accepted before it would decrement the count.
                if(A_0.Peek().Key == A_2 && ba == 0) {
                    return true;
                }
                if(A_0.Peek().Key == A_1) {
                    ba++;
                }
                if(A_0.Peek().Key == A_2) {
                    ba--;
                }
            }
            return false;
        }
        int bb = 0;
        // Position 0 is never re-read in reverse, so the loop stops once the first token has been
        // read.
        while(A_0.Position > 0) {
            A_0.ReadReverse();
            if((A_0.Peek().Key == A_1) && (bb == 0)) {
                return true;
            }
            if(A_0.Peek().Key == A_2) {
                bb++;
            }
            if(A_0.Peek().Key == A_1) {
                bb--;
            }
        }
        return false;
    }

    /// <summary>
    /// Same nesting walk as FindMatchingKey, but compares token IDs instead of keys.
    /// </summary>
    public static bool FindMatchingId(TokenStream A_0, int A_1, int A_2, bool A_3) {
        if(A_3) {
            int ba = 0;
            while(!A_0.IsPastEnd) {
                A_0.Read();
                if((A_0.Peek().ID == A_2) && ba == 0) {
                    return true;
                }
                if(A_0.Peek().ID == A_1) {
                    ba++;
                }
                if(A_0.Peek().ID == A_2) {
                    ba--;
                }
            }
            return false;
        }
        int bb = 0;
        while(A_0.Position > 0) {
            A_0.ReadReverse();
            if(A_0.Peek().ID == A_1 && bb == 0) {
                return true;
            }
            if(A_0.Peek().ID == A_2) {
                bb++;
            }
            if(A_0.Peek().ID == A_1) {
                bb--;
            }
        }
        return false;
    }

    /// <summary>
    /// A full-name match is accepted from any searched assembly; a short-name match counts only
    /// when the type's namespace is imported or is the current type's namespace. The first hit in
    /// assembly order wins.
    /// </summary>
    public static Type FindTypeByName(ParseContext A_0, string A_1, bool A_2) {
        AssemblyList bc = new AssemblyList(A_0.Assemblies);
        if(A_0.TemplateType != null) {
            bc.Add(A_0.TemplateType.Assembly);
        }
        NamespaceList bh = new NamespaceList(A_0.Namespaces);
        if(A_0.TemplateType != null) {
            bh.Add(A_0.TemplateType.Namespace);
        }
        foreach(Assembly ba in bc) {
            foreach(Type bj in ba.GetTypes()) {
                // && binds tighter than ||, so the namespace check applies only to the short-name
                // comparison.
                if(string.Compare(bj.FullName, A_1, A_2) == 0 || string.Compare(bj.Name, A_1, A_2) == 0 && bh.Contains(bj.Namespace)) {
                    return bj;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Also prunes A_0 as a side effect: any variable whose recorded token is out of range or no
    /// longer reads its own name is marked invalid and removed.
    /// </summary>
    private static Variable FindVariable(VariableCollection A_0, Token A_1, Document A_2, bool A_3) {
        Variable ba = null;
        VariableCollection bb = new VariableCollection();
        int bc;
        for(bc = 0; bc < A_0.Count; bc++) {
            // A negative TokenIndex means no recorded position, so such entries are kept without
            // the check.
            if(A_0[bc].TokenIndex >= 0) {
                if(A_2.Tokens.Count > A_0[bc].TokenIndex) {
                    Token bh = A_2.Tokens[A_0[bc].TokenIndex];
                    if(A_2.GetTokenText(bh) != A_0[bc].Name) {
                        A_0[bc].IsValid = false;
                        continue;
                    }
                }else {
                    A_0[bc].IsValid = false;
                    continue;
                }
            }
            if(string.Compare(A_0[bc].Name, A_2.GetTokenText(A_1), A_3) == 0) {
                bb.Add(A_0[bc]);
            }
        }
        for(int bd = 0; bd < A_0.Count; ) {
            if(!A_0[bd].IsValid) {
                A_0.RemoveAt(bd);
            }else {
                bd++;
            }
        }
        // With several matches, prefer the nearest declaration that ends before the token under
        // the cursor. For example, declarations ending at offsets 10 and 40 with the cursor at 50
        // give distances 40 and 10, so the second one wins.
        if(bb.Count == 1) {
            ba = bb[0];
        }else if(bb.Count > 0) {
            int be = int.MaxValue;
            for(int bf = 0; bf < bb.Count; bf++) {
                if(bb[bf].TokenIndex >= 0 && A_2.Tokens.Count > bb[bf].TokenIndex) {
                    Token bg = A_2.Tokens[bb[bf].TokenIndex];
                    if(bg != null && bg.EndOffset < A_1.StartOffset) {
                        int bh = A_1.StartOffset - bg.EndOffset;
                        if(bh < be) {
                            be = bh;
                            ba = bb[bf];
                        }
                    }
                }else if(ba == null) {
                    be = int.MaxValue;
                    ba = bb[bf];
                }
            }
            // If nothing lies before the cursor, take the nearest match in either direction.
            if(ba == null) {
                be = int.MaxValue;
                for(int bi = 0; bi < bb.Count; bi++) {
                    if(bb[bi].TokenIndex >= 0 && A_2.Tokens.Count > bb[bi].TokenIndex) {
                        Token bj = A_2.Tokens[bb[bi].TokenIndex];
                        if(bj != null) {
                            int bk = Math.Abs(A_1.StartOffset - bj.EndOffset);
                            if(bk < be) {
                                be = bk;
                                ba = bb[bi];
                            }
                        }
                    }else if(ba == null) {
                        be = int.MaxValue;
                        ba = bb[bi];
                    }
                }
            }
        }
        return ba;
    }

    /// <summary>
    /// Resolution order: members of the current type, then local variables, then imported types,
    /// then top-level namespace names. The first hit wins.
    /// </summary>
    public static ISemanticParseData ResolveSymbol(ParseContext A_0, Token A_1, Document A_2, bool A_3) {
        ISemanticParseData ba = ResolveMemberToken(A_0.TemplateType, true, A_2, A_1, A_3);
        if(ba != null) {
            return ba;
        }
        Variable bb = FindVariable(A_0.Variables, A_1, A_2, A_3);
        if(bb != null) {
            Type bc = SyntaxHelper.FindTypeByName(A_0, bb.VariableTypeName, A_3);
            if(bc != null) {
                return new VariableSemanticData(bc, bb);
            }
        }
        AssemblyList bi = new AssemblyList(A_0.Assemblies);
        if(A_0.TemplateType != null) {
            bi.Add(A_0.TemplateType.Assembly);
        }
        NamespaceList bj = new NamespaceList(A_0.Namespaces);
        if(A_0.TemplateType != null) {
            bj.Add(A_0.TemplateType.Namespace);
        }
        foreach(Assembly bg in bi) {
            foreach(Type bk in bg.GetTypes()) {
                if(string.Compare(bk.Name, A_2.GetTokenText(A_1), A_3) == 0 && bj.Contains(bk.Namespace, A_3)) {
                    ReflectionParseData bh = new ReflectionParseData(bk, false);
                    return bh;
                }
                // Only the first segment of a namespace is compared, so typing a root name such as
                // "System" resolves to that namespace.
                if(bk.Namespace != null) {
                    string bh = string.Empty;
                    int bl = bk.Namespace.IndexOf('.');
                    if(bl >= 0) {
                        bh = bk.Namespace.Substring(0, bl);
                    }else {
                        bh = bk.Namespace;
                    }
                    if(string.Compare(A_2.GetTokenText(A_1), bh, A_3) == 0) {
                        NamespaceParseData bm = new NamespaceParseData(bh, A_0);
                        return bm;
                    }
                }
            }
        }
        return null;
    }

    private static Hashtable summaryCache = new Hashtable();

    private static Hashtable documentCache = new Hashtable();

    private static readonly Regex tagRegex = new Regex(StringDecoder.Decode("ᒥᓜᓎᓎᓅᓜᒔᓌᓛᓎᓏᓅᓜᒓᒦᓅᓜᒓᒋᒑᒨᒥᓛᓎᓏᒧᓄᓇᒋᓆᒔᒒᒋᓅᓜᒓᒘᒧ"), (RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace));
}
