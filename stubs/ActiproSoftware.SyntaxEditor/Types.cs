// Stand-in for the outside editor control library (namespace ActiproSoftware.SyntaxEditor): enumerations, positions, event arguments and delegates.
using System;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
	public enum AutomaticOutliningSupportType { None }
	public enum OutliningMode { None, Automatic }
	public enum OutliningNodeAction { None, Start, End }
	public enum LineEndStyle { Default, CarriageReturnNewline, NewLine, System }
	public enum HtmlExportType { Text }
	public enum WordWrapType { None, Word, EdgeAlways }
	public enum LexicalPatternType { Explicit, Regex }
	public enum FindReplaceSearchType { Normal, RegularExpression, Wildcard }
	public enum IncrementalSearchEventType { Activated, Search, Deactivated }

	[Flags]
	public enum LexicalParseFlags { None = 0, Start = 1, End = 2, SingleLineCommentBegin = 4, MultiLineCommentBegin = 8 }

	[Flags]
	public enum DocumentModificationFlags { None = 0, Insert = 1, Delete = 2, Undo = 4, Redo = 8, Load = 16, Programmatic = 32, Idle = 64, InitialParse = 128 }

	[Flags]
	public enum IntelliPromptTypeMemberFlags
	{
		Constructor = 1, Event = 2, Field = 4, Method = 8, Property = 16, NestedType = 32, AllMemberTypes = 63,
		Public = 64, Family = 128, Assembly = 256, Private = 512,
		Instance = 1024, Static = 2048, All = 4095
	}

	[Flags]
	public enum IntelliPromptNamespaceAndTypeFlags { Public = 1, NonPublic = 2, Class = 8, Interface = 16, Enum = 32, Structure = 64, Delegate = 128 }

	/// <summary>A zero-based line and character pair.</summary>
	public struct Position
	{
		private int line, character;
		public Position(int line, int character) { this.line = line; this.character = character; }
		public int Line { get { return line; } }
		public int Character { get { return character; } }
		public override string ToString() { return line + "," + character; }
	}

	/// <summary>Tells the parser which part of the document changed.</summary>
	public class DocumentModification
	{
		private DocumentModificationFlags flags;
		private int startOffset, insertionLength, deletionLength;
		public DocumentModification(DocumentModificationFlags flags, int startOffset, int insertionLength, int deletionLength)
		{
			this.flags = flags; this.startOffset = startOffset; this.insertionLength = insertionLength; this.deletionLength = deletionLength;
		}
		public DocumentModificationFlags Flags { get { return flags; } }
		public int StartOffset { get { return startOffset; } }
		public int InsertionLength { get { return insertionLength; } }
		public int DeletionLength { get { return deletionLength; } }
		public int InsertionEndOffset { get { return startOffset + insertionLength; } }
		public bool HasFlag(DocumentModificationFlags flag) { return (flags & flag) != 0; }
	}

	public class SelectionEventArgs : EventArgs
	{
		private Selection selection;
		public SelectionEventArgs(Selection selection) { this.selection = selection; }
		public Selection Selection { get { return selection; } }
	}
	public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);

	public class SmartIndentEventArgs : EventArgs
	{
		public SmartIndentEventArgs(int indentAmount) { IndentAmount = indentAmount; }
		public int IndentAmount { get; set; }
	}
	public delegate void SmartIndentEventHandler(object sender, SmartIndentEventArgs e);

	public class TokenMouseEventArgs : EventArgs
	{
		private Token token;
		private MouseButtons button;
		public TokenMouseEventArgs(Token token, MouseButtons button) { this.token = token; this.button = button; }
		public Token Token { get { return token; } }
		public MouseButtons Button { get { return button; } }
		public string ToolTipText { get; set; }
		public bool Cancel { get; set; }
	}
	public delegate void TokenMouseEventHandler(object sender, TokenMouseEventArgs e);

	public class TriggerEventArgs : EventArgs
	{
		private Trigger trigger;
		public TriggerEventArgs(Trigger trigger) { this.trigger = trigger; }
		public Trigger Trigger { get { return trigger; } }
	}
	public delegate void TriggerEventHandler(object sender, TriggerEventArgs e);

	public class IncrementalSearchEventArgs : EventArgs
	{
		private IncrementalSearchEventType eventType;
		private FindReplaceResultSet resultSet;
		public IncrementalSearchEventArgs(IncrementalSearchEventType eventType, FindReplaceResultSet resultSet) { this.eventType = eventType; this.resultSet = resultSet; }
		public IncrementalSearchEventType EventType { get { return eventType; } }
		public FindReplaceResultSet ResultSet { get { return resultSet; } }
	}
	public delegate void IncrementalSearchEventHandler(object sender, IncrementalSearchEventArgs e);

	/// <summary>Token data that a semantic parser attaches to a token.</summary>
	public interface ISemanticParseData
	{
	}

	/// <summary>What an outlining node was opened with: its key and a display name.</summary>
	public interface IOutliningNodeParseData
	{
		string Key { get; }
		string Name { get; }
	}
}
