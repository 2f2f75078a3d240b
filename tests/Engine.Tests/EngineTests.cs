/*
 * Writes template text to a uniquely named temporary .cst file and compiles it with
 * CodeTemplateCompiler. The tests then check three results: rendering with property values
 * applied, a validation error for a required property left unset, and compile errors whose line,
 * column and file name point into the template. Compile deletes the file once compiling ends, so
 * every later step works from the compiler alone.
 */
using System;
using System.Collections;
using System.IO;
using CodeSmith.Engine;
using Xunit;

namespace CodeSmith.Tests
{
	public class EngineTests
	{
		/// <summary>
		/// Name has no default and is not optional, so it must be set. Count defaults to 2, which
		/// is why the render test expects exactly two greeting lines, each passed through Shout
		/// from the script block.
		/// </summary>
		private const string GreetingTemplate =
			"<%@ CodeTemplate Language=\"C#\" TargetLanguage=\"Text\" Description=\"Greets someone\" %>\n" +
			"<%@ Property Name=\"Name\" Type=\"System.String\" Category=\"Main\" Description=\"Who is greeted\" %>\n" +
			"<%@ Property Name=\"Count\" Type=\"System.Int32\" Default=\"2\" Optional=\"True\" %>\n" +
			"<%-- one line per greeting --%>\n" +
			"<% for (int i = 0; i < Count; i++) { %>Hello <%= Shout(Name) %>!\n" +
			"<% } %>\n" +
			"<script runat=\"template\">\n" +
			"public string Shout(string text) { return text.ToUpper(); }\n" +
			"</script>\n";

		private static CodeTemplateCompiler Compile(string text)
		{
			// A new GUID in the name keeps tests from touching each other's files. The file is
			// deleted right after Compile returns, whether or not errors were reported.
			string path = Path.Combine(Path.GetTempPath(), "EngineTest" + Guid.NewGuid().ToString("N") + ".cst");
			File.WriteAllText(path, text);
			CodeTemplateCompiler compiler = new CodeTemplateCompiler(new CodeTemplateInfo(path));
			compiler.CompilerOutputWriter = new StringWriter();
			compiler.Compile(null, true);
			File.Delete(path);
			return compiler;
		}

		[Fact]
		public void TemplateCompilesAndRendersWithPropertyValues()
		{
			CodeTemplateCompiler compiler = Compile(GreetingTemplate);
			Assert.False(compiler.Errors.HasErrors, compiler.GeneratedAssemblySourceCode);

			CodeTemplate template = compiler.CreateInstance();
			Hashtable properties = new Hashtable();
			properties["Name"] = "world";
			template.RestorePropertiesFromHashtable(properties);

			Assert.Equal("Greets someone", template.CodeTemplateInfo.Description);
			Assert.Equal("Hello WORLD!\nHello WORLD!", template.RenderToString().Trim());
		}

		[Fact]
		public void RequiredPropertyLeftUnsetGivesValidationError()
		{
			CodeTemplate template = Compile(GreetingTemplate).CreateInstance();

			template.Validate();

			Assert.Equal(1, template.ValidationErrors.Count);
			Assert.Contains("Name", template.ValidationErrors[0].Message);
			Assert.Throws<CodeTemplateValidationException>(() => template.RenderToString());
		}

		[Fact]
		public void BrokenTemplateGivesErrorsPointingIntoTheTemplate()
		{
			CodeTemplateCompiler compiler = Compile("<%@ CodeTemplate Language=\"C#\" %>\nText\n\t<% int x = \"text\"; %>\n");

			// The error is at the string literal: line 3, column 13 of the template file.
			Assert.True(compiler.Errors.HasErrors);
			// The leading tab counts as one column: tab, <, %, a space, then int x = and a space
			// put the opening quote thirteenth.
			Assert.Equal(3, compiler.Errors[0].Line);
			Assert.Equal(13, compiler.Errors[0].Column);
			Assert.EndsWith(".cst", compiler.Errors[0].FileName);

			// A language the C# compiler cannot take is a compile error on the header line.
			CodeTemplateCompiler vb = Compile("<%@ CodeTemplate Language=\"VB\" %>\n<% Dim x As Integer %>\n");
			Assert.True(vb.Errors.HasErrors);
			Assert.Equal(1, vb.Errors[0].Line);
		}
	}
}
