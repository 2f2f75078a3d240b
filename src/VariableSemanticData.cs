/*
 * Describes a declared template variable to the editor as an instance of its type, reusing
 * reflection-based parse data for member lists and quick info.
 */
using System;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using SchemaExplorer;
using CodeSmith.Studio;

internal class VariableSemanticData : ReflectionParseData
{
	private Variable _variable = null;

	public VariableSemanticData()
	{
		IsInstance = true;
	}

	public VariableSemanticData(Type type, Variable variable)
	{
		IsInstance = true;
		TargetType = type;
		_variable = variable;
	}
	
	public Variable Variable
	{
		get { return _variable; }
		set { _variable = value; }
	}
	
	public override string GetQuickInfo()
	{
		// Puts a decoded label in front of the base type's quick info text.
		return StringDecoder.Decode("ᒑᓕᓘᓌᓊᓕᒉᓟᓊᓛᓒᓊᓋᓕᓎᒒᒉ") + base.GetQuickInfo();
	}
}
