/*
 * Callbacks that carry either a new read-only flag or an editor.
 */
using ActiproSoftware.SyntaxEditor;

internal delegate void ReadOnlyChangedHandler(bool readOnly);

internal delegate void SyntaxEditorHandler(SyntaxEditor editor);
