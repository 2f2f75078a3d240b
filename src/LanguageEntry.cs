/// <summary>
/// Pairs a language definition path with its SyntaxLanguage; both are set only in the constructor
/// and exposed read-only, and neither argument is checked for null.
/// </summary>
internal class LanguageEntry {
    private string definitionPath;
    private ActiproSoftware.SyntaxEditor.SyntaxLanguage language;

    public LanguageEntry(string languageDefinitionPath, ActiproSoftware.SyntaxEditor.SyntaxLanguage language) {
        this.definitionPath = languageDefinitionPath;
        this.language = language;
    }

    public string DefinitionPath {
        get {
            return this.definitionPath;
        }
    }

    public ActiproSoftware.SyntaxEditor.SyntaxLanguage Language {
        get {
            return this.language;
        }
    }
}
