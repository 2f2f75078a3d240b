/*
 * Turns a template's text into C# source, compiles it with the C# code provider and creates
 * instances of the resulting class. Compile parses the template into segments. GenerateSource
 * places literals and code in a Render override, script blocks among the class members, and
 * directives as using lines, properties, references or a base type. RunCompiler then builds that
 * source together with any code-behind file. Parser, language and compiler messages all gather in
 * Errors, and a copy of the text goes to CompilerOutputWriter. CreateInstance works only after a
 * Compile that produced an assembly. Successful in-memory builds are kept in a static table shared
 * by all instances and guarded by a lock.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using Microsoft.CSharp;

namespace CodeSmith.Engine
{
	/// <summary>
	/// Turns a template into a class derived from CodeTemplate (or from the type its Inherits
	/// attribute names), compiles it with the C# code provider and creates instances of it.
	/// #line directives make compiler errors point into the template file.
	/// </summary>
	public class CodeTemplateCompiler
	{
		// Results of earlier in-memory compiles, keyed by everything that goes into one.
		private static Hashtable _cache = new Hashtable();

		/// <summary>
		/// The template to compile; its content is read again on every Compile.
		/// </summary>
		private ICodeTemplateInfo _info;
		/// <summary>
		/// Snapshot of the text actually compiled; CreateInstance hands it to each instance, so the
		/// instance describes that text even if the file changes later.
		/// </summary>
		private CodeTemplateInfo _compiledInfo;
		private bool _debug;
		/// <summary>
		/// Together with _typeName this forms the full class name that CreateInstance looks up, so
		/// both must keep the values used by the last Compile.
		/// </summary>
		private string _namespace = "_CodeSmith";
		private string _typeName;
		private TextWriter _compilerOutputWriter;
		/// <summary>
		/// Replaced by a new collection on every Compile, so a reference taken earlier keeps the
		/// earlier results.
		/// </summary>
		private CompilerErrorCollection _errors = new CompilerErrorCollection();
		private string _generatedAssemblySourceCode = string.Empty;
		/// <summary>
		/// Null until a Compile succeeds; cleared at the start of each Compile.
		/// </summary>
		private Assembly _assembly;

		public CodeTemplateCompiler(ICodeTemplateInfo info)
		{
			_info = info;
			// Every character that is not a letter or digit becomes '_', and a leading digit or
			// empty name gets "Template" in front: "My-Template.cst" gives "My_Template",
			// "2col.cst" gives "Template2col".
			StringBuilder name = new StringBuilder();
			foreach (char c in Path.GetFileNameWithoutExtension(info.FileName))
				name.Append(char.IsLetterOrDigit(c) ? c : '_');
			if (name.Length == 0 || char.IsDigit(name[0]))
				name.Insert(0, "Template");
			_typeName = name.ToString();
		}

		public bool Debug
		{
			get { return _debug; }
			set { _debug = value; }
		}

		public string Namespace
		{
			get { return _namespace; }
			set { _namespace = value; }
		}

		public string TypeName
		{
			get { return _typeName; }
			set { _typeName = value; }
		}

		public TextWriter CompilerOutputWriter
		{
			get { return _compilerOutputWriter; }
			set { _compilerOutputWriter = value; }
		}

		public CompilerErrorCollection Errors
		{
			get { return _errors; }
		}

		public string GeneratedAssemblySourceCode
		{
			get { return _generatedAssemblySourceCode; }
		}

		/// <summary>
		/// Compiles the template. With an assembly path the assembly is written to that file
		/// (".dll" added when it has no extension, a relative path taken beside the template);
		/// without one it is compiled in memory, reusing an earlier identical compile unless
		/// forceRecompile is set.
		/// </summary>
		public void Compile(string assemblyPath, bool forceRecompile)
		{
			// The content is read once, so parsing, the cache key and the snapshot all use the
			// same text.
			string content = _info.GetContent();
			string fullPath = _info.FullPath;
			_compiledInfo = new CodeTemplateInfo(content, fullPath);
			_errors = new CompilerErrorCollection();
			// Clearing the assembly first means a failed compile never leaves an older assembly
			// for CreateInstance to use.
			_assembly = null;

			string codeBehindPath = string.Empty;
			string codeBehind = _compiledInfo.CodeBehind;
			if (codeBehind.Length > 0)
				codeBehindPath = Path.Combine(_compiledInfo.DirectoryName, codeBehind);

			bool inMemory = assemblyPath == null || assemblyPath.Trim().Length == 0;
			// The parts are joined with NUL separators. The code-behind file is represented only
			// by its path and last write time, so saving that file changes the key even though its
			// text is not part of it.
			string key = string.Join("\0", new string[] { content, fullPath, _namespace, _typeName, _debug.ToString(), codeBehindPath, File.Exists(codeBehindPath) ? File.GetLastWriteTimeUtc(codeBehindPath).Ticks.ToString() : string.Empty });
			// Compiles to a file always run the compiler, because the file has to be written.
			if (inMemory && !forceRecompile)
			{
				object[] cached;
				lock (_cache)
					cached = (object[])_cache[key];
				if (cached != null)
				{
					_assembly = (Assembly)cached[0];
					_generatedAssemblySourceCode = (string)cached[1];
					// The cached errors are copied into the fresh collection, so warnings from the
					// first build are reported again.
					_errors.AddRange((CompilerErrorCollection)cached[2]);
					if (_compilerOutputWriter != null)
						_compilerOutputWriter.Write((string)cached[3]);
					return;
				}
			}

			TemplateParser parser = new TemplateParser(content, fullPath);
			ArrayList references = new ArrayList();
			// GenerateSource also fills references from Assembly directives.
			_generatedAssemblySourceCode = GenerateSource(parser, references);
			_errors.AddRange(parser.Errors);

			string language = _compiledInfo.Language.Trim().ToUpperInvariant();
			// An empty language counts as C#. Any other value except "C#", "CS" or "CSHARP" is an
			// error, placed on the CodeTemplate directive's line.
			if (language.Length > 0 && language != "C#" && language != "CS" && language != "CSHARP")
				_errors.Add(new CompilerError(fullPath, HeaderLine(parser), 1, string.Empty, string.Format("Templates in the language \"{0}\" cannot be compiled here; only C# templates can.", _compiledInfo.Language)));

			// The engine's own messages come first, then the compiler's text.
			StringBuilder output = new StringBuilder();
			foreach (CompilerError error in _errors)
				output.Append(error.ToString()).Append("\r\n");
			// With parser or language errors the compiler is not run, so _assembly stays null.
			if (!_errors.HasErrors)
				RunCompiler(assemblyPath, inMemory, codeBehindPath, references, output);
			output.Append(string.Format("Build complete -- {0} errors, {1} warnings\r\n", CountErrors(false), CountErrors(true)));
			if (_compilerOutputWriter != null)
				_compilerOutputWriter.Write(output.ToString());

			// Only successful in-memory builds are stored, so a failing template is compiled again
			// on the next call.
			if (inMemory && _assembly != null)
			{
				lock (_cache)
					_cache[key] = new object[] { _assembly, _generatedAssemblySourceCode, _errors, output.ToString() };
			}
		}

		private void RunCompiler(string assemblyPath, bool inMemory, string codeBehindPath, ArrayList references, StringBuilder output)
		{
			CompilerParameters parameters = new CompilerParameters();
			// Three framework assemblies plus the engine assembly, which holds CodeTemplate, are
			// always referenced; directive references follow.
			parameters.ReferencedAssemblies.Add("System.dll");
			parameters.ReferencedAssemblies.Add("System.Data.dll");
			parameters.ReferencedAssemblies.Add("System.Xml.dll");
			parameters.ReferencedAssemblies.Add(typeof(CodeTemplate).Assembly.Location);
			foreach (string reference in references)
				parameters.ReferencedAssemblies.Add(ResolveReference(reference));
			parameters.IncludeDebugInformation = _debug;
			parameters.GenerateInMemory = inMemory;
			if (!inMemory)
			{
				// For example, "Out" becomes "Out.dll", and with the template in C:\T it becomes
				// C:\T\Out.dll; a rooted path is kept as given.
				assemblyPath = assemblyPath.Trim();
				if (Path.GetExtension(assemblyPath).Length == 0)
					assemblyPath += ".dll";
				if (!Path.IsPathRooted(assemblyPath) && _compiledInfo.DirectoryName.Length > 0)
					assemblyPath = Path.Combine(_compiledInfo.DirectoryName, assemblyPath);
				parameters.OutputAssembly = assemblyPath;
			}

			ArrayList sources = new ArrayList();
			sources.Add(_generatedAssemblySourceCode);
			if (codeBehindPath.Length > 0 && File.Exists(codeBehindPath))
				sources.Add("#line 1 \"" + codeBehindPath + "\"\r\n" + StringUtil.GetFileContent(codeBehindPath));

			CompilerResults results;
			using (CSharpCodeProvider provider = new CSharpCodeProvider())
				results = provider.CompileAssemblyFromSource(parameters, (string[])sources.ToArray(typeof(string)));
			foreach (string line in results.Output)
				output.Append(line).Append("\r\n");

			// A column past the end of its template line (code generated from a directive) is
			// moved to the line's start, so an editor can still place the error.
			string[] lines = _compiledInfo.GetContent().Split('\n');
			foreach (CompilerError error in results.Errors)
			{
				if (string.Compare(error.FileName, _compiledInfo.FullPath, true) == 0 && error.Line > 0 && error.Line <= lines.Length && error.Column > lines[error.Line - 1].TrimEnd('\r').Length)
					error.Column = 1;
				_errors.Add(error);
			}
			// HasErrors ignores warnings, so parser warnings such as unknown directives do not
			// block the assembly.
			if (!_errors.HasErrors)
				_assembly = results.CompiledAssembly;
		}

		/// <summary>
		/// A new instance of the compiled template; its CodeTemplateInfo describes the compiled text.
		/// </summary>
		public CodeTemplate CreateInstance()
		{
			// Throws unless the last Compile produced an assembly.
			if (_assembly == null)
				throw new InvalidOperationException("The template has not been compiled without errors.");
			CodeTemplate template = (CodeTemplate)_assembly.CreateInstance(_namespace + "." + _typeName, false);
			template.SetCodeTemplateInfo(_compiledInfo);
			return template;
		}

		/// <summary>
		/// Pass true to count warnings, false to count errors; used for the build summary line.
		/// </summary>
		private int CountErrors(bool warnings)
		{
			int count = 0;
			foreach (CompilerError error in _errors)
			{
				if (error.IsWarning == warnings)
					count++;
			}
			return count;
		}

		/// <summary>
		/// Returns the line of the first CodeTemplate directive (name matched case-insensitively),
		/// or 1 when there is none.
		/// </summary>
		private static int HeaderLine(TemplateParser parser)
		{
			foreach (TemplateSegment segment in parser.Segments)
			{
				if (segment.Kind == SegmentKind.Directive && string.Compare(segment.Name, "CodeTemplate", true) == 0)
					return segment.Line;
			}
			return 1;
		}

		private string GenerateSource(TemplateParser parser, ArrayList references)
		{
			string file = _compiledInfo.FullPath;
			// The default base class, replaced when a CodeTemplate directive has a non-blank
			// Inherits attribute.
			string baseType = "CodeSmith.Engine.CodeTemplate";
			StringBuilder imports = new StringBuilder();
			StringBuilder members = new StringBuilder();
			StringBuilder render = new StringBuilder();

			foreach (TemplateSegment segment in parser.Segments)
			{
				switch (segment.Kind)
				{
					case SegmentKind.Literal:
						// Literal text is written as an escaped string constant, so quotes and
						// line breaks in the template survive.
						render.Append("\t\t\tResponse.Write(").Append(Quote(segment.Text)).Append(");\r\n");
						break;
					case SegmentKind.Code:
						// The #line directive maps compiler errors to the segment's template line;
						// "#line default" returns to the generated source's own numbering.
						render.Append(LineDirective(segment, file)).Append(segment.Indent).Append(segment.Text).Append("\r\n#line default\r\n");
						break;
					case SegmentKind.Expression:
						// The expression sits alone between the call's parentheses on its own
						// mapped lines, so an error in it points into the template.
						render.Append("\t\t\tResponse.Write(\r\n").Append(LineDirective(segment, file)).Append(segment.Indent).Append(segment.Text).Append("\r\n#line default\r\n\t\t\t);\r\n");
						break;
					case SegmentKind.Script:
						// Script blocks become class members (fields, methods) rather than
						// statements inside Render.
						members.Append(LineDirective(segment, file)).Append(segment.Indent).Append(segment.Text).Append("\r\n#line default\r\n");
						break;
					case SegmentKind.Directive:
						GenerateDirective(segment, file, imports, members, references, ref baseType, parser.Errors);
						break;
				}
			}

			StringBuilder source = new StringBuilder();
			// Fixed using lines come first; Import directives add to them.
			source.Append("using System;\r\nusing System.Collections;\r\nusing System.ComponentModel;\r\nusing System.IO;\r\nusing System.Text;\r\nusing CodeSmith.Engine;\r\n");
			source.Append(imports);
			source.Append("\r\nnamespace ").Append(_namespace).Append("\r\n{\r\n");
			source.Append("\tpublic class ").Append(_typeName).Append(" : ").Append(baseType).Append("\r\n\t{\r\n");
			source.Append(members);
			source.Append("\t\tprotected override void Render(System.IO.TextWriter writer)\r\n\t\t{\r\n");
			source.Append(render);
			source.Append("\t\t}\r\n\t}\r\n}\r\n");
			return source.ToString();
		}

		private static void GenerateDirective(TemplateSegment segment, string file, StringBuilder imports, StringBuilder members, ArrayList references, ref string baseType, CompilerErrorCollection errors)
		{
			Hashtable attributes = segment.Attributes;
			// Directive names are matched case-insensitively; unknown names only produce a
			// warning.
			switch (segment.Name.ToLowerInvariant())
			{
				case "codetemplate":
					if (attributes["Inherits"] != null && ((string)attributes["Inherits"]).Trim().Length > 0)
						baseType = ((string)attributes["Inherits"]).Trim();
					break;
				case "property":
					// Without a Type attribute the property is a string.
					string type = attributes["Type"] == null ? "System.String" : (string)attributes["Type"];
					// Attributes and declaration share one line, so an error in either points to the directive.
					members.Append(LineDirective(segment, file)).Append("\t\t");
					if (attributes["Category"] != null)
						members.Append("[System.ComponentModel.Category(").Append(Quote((string)attributes["Category"])).Append(")]");
					if (attributes["Description"] != null)
						members.Append("[System.ComponentModel.Description(").Append(Quote((string)attributes["Description"])).Append(")]");
					if (attributes["Default"] != null)
						members.Append("[System.ComponentModel.DefaultValue(typeof(").Append(type).Append("), ").Append(Quote((string)attributes["Default"])).Append(")]");
					// A missing Optional attribute is null and compares unequal to "True", so the
					// property is not optional.
					if (string.Compare((string)attributes["Optional"], "True", true) == 0)
						members.Append("[CodeSmith.Engine.Optional]");
					// Appending a null Name adds nothing, which leaves a declaration the compiler
					// rejects at the directive's line.
					members.Append(" public ").Append(type).Append(" ").Append((string)attributes["Name"]).Append(" { get; set; }\r\n#line default\r\n");
					break;
				case "assembly":
					if (attributes["Name"] != null)
						references.Add(attributes["Name"]);
					break;
				case "import":
					if (attributes["Namespace"] != null)
						imports.Append(LineDirective(segment, file)).Append("using ").Append((string)attributes["Namespace"]).Append(";\r\n#line default\r\n");
					break;
				default:
					// A warning, not an error, so compiling continues.
					CompilerError warning = new CompilerError(file, segment.Line, 1, string.Empty, string.Format("The directive \"{0}\" is not known and is ignored.", segment.Name));
					warning.IsWarning = true;
					errors.Add(warning);
					break;
			}
		}

		/// <summary>
		/// A file beside the template, an assembly the runtime finds by name, or the name as given.
		/// </summary>
		private string ResolveReference(string name)
		{
			// The lookup order is: a file beside the template, a file relative to the current
			// directory, an assembly the runtime loads by partial name, and finally the name
			// itself. In the last case ".dll" is added unless the name already ends in .dll or
			// .exe, so "Foo" becomes "Foo.dll".
			string local = Path.Combine(_compiledInfo.DirectoryName, name);
			if (_compiledInfo.DirectoryName.Length > 0 && File.Exists(local))
				return local;
			if (File.Exists(name))
				return Path.GetFullPath(name);
			Assembly assembly = Assembly.LoadWithPartialName(name);
			// An assembly with an empty Location (one built in memory) cannot be referenced by
			// path, so the search falls through.
			if (assembly != null && assembly.Location.Length > 0)
				return assembly.Location;
			string extension = Path.GetExtension(name).ToLowerInvariant();
			return extension == ".dll" || extension == ".exe" ? name : name + ".dll";
		}

		private static string LineDirective(TemplateSegment segment, string file)
		{
			// Without a file name the line alone is mapped.
			return file.Length > 0 ? "#line " + segment.Line + " \"" + file + "\"\r\n" : "#line " + segment.Line + "\r\n";
		}

		private static string Quote(string text)
		{
			StringBuilder sb = new StringBuilder("\"");
			foreach (char c in text)
			{
				switch (c)
				{
					case '\\': sb.Append("\\\\"); break;
					case '"': sb.Append("\\\""); break;
					case '\r': sb.Append("\\r"); break;
					case '\n': sb.Append("\\n"); break;
					case '\t': sb.Append("\\t"); break;
					default:
						if (c < ' ')
							sb.Append("\\u").Append(((int)c).ToString("x4"));
						else
							sb.Append(c);
						break;
				}
			}
			return sb.Append('"').ToString();
		}
	}
}
