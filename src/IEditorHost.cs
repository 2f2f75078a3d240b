/*
 * Joins several document-view roles and exposes the editor and its context menu.
 */
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;

internal interface IEditorHost : IClipboardOperations, ILineNavigator, ISavableDocument, IDocumentView, IPropertyObjectHolder
{
	SyntaxEditor Editor { get; }
	ContextMenu EditorContextMenu { get; set; }
}
