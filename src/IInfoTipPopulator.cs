/*
 * Contract for objects that fill in a given IntelliPrompt info tip.
 */
using ActiproSoftware.SyntaxEditor;

internal interface IInfoTipPopulator
{
	void PopulateInfoTip(IntelliPromptInfoTip infoTip);
}
