// Stand-in for the outside editor control library (namespace ActiproSoftware.SyntaxEditor): the semantic parser base classes and the outlining tree that the parse cycle builds.
using System;
using System.Collections;
using System.Collections.Generic;

namespace ActiproSoftware.SyntaxEditor
{
	/// <summary>
	/// The hooks of a language's parse cycle: PreParse, GetTokenOutliningAction for each token,
	/// SetOutliningNodeCollapsedText for each node, PostParse; TriggerActivated on a trigger.
	/// </summary>
	public abstract class SemanticParser
	{
		public virtual AutomaticOutliningSupportType AutomaticOutliningSupportType
		{
			get { return AutomaticOutliningSupportType.None; }
		}

		public virtual void GetTokenOutliningAction(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction)
		{
		}

		public virtual void SetOutliningNodeCollapsedText(OutliningNode node)
		{
		}

		public virtual void PreParse(Document document, DocumentModification modification)
		{
		}

		public virtual void PostParse(Document document, DocumentModification modification)
		{
		}

		public virtual void TriggerActivated(SyntaxEditor syntaxEditor, Trigger trigger)
		{
		}
	}

	/// <summary>The parser that does nothing beyond the base hooks.</summary>
	public class SemanticDefaultParser : SemanticParser
	{
		public SemanticDefaultParser()
		{
		}
	}

	internal class OutliningNodeParseData : IOutliningNodeParseData
	{
		public OutliningNodeParseData(string key) { Key = key; }
		public string Key { get; private set; }
		public string Name { get { return Key; } }
	}

	/// <summary>A foldable range; its children are the nodes inside it.</summary>
	public class OutliningNode : IEnumerable
	{
		private List<OutliningNode> children = new List<OutliningNode>();
		private bool expanded = true;
		internal int End = -1;

		internal OutliningNode(Document document, OutliningNode parent, string key, int startOffset)
		{
			Document = document;
			ParentNode = parent;
			ParseData = key != null ? new OutliningNodeParseData(key) : null;
			StartOffset = startOffset;
			CollapsedText = "...";
		}

		public Document Document { get; private set; }
		public OutliningNode ParentNode { get; private set; }
		public IOutliningNodeParseData ParseData { get; private set; }
		public int StartOffset { get; private set; }
		/// <summary>The end offset; the document's end while the node is open.</summary>
		public int EndOffset { get { return End >= 0 ? End : Document.Length; } }
		public string CollapsedText { get; set; }
		public int Count { get { return children.Count; } }
		public OutliningNode this[int index] { get { return children[index]; } }
		internal List<OutliningNode> Children { get { return children; } }
		internal bool IsRoot { get { return ParentNode == null; } }

		public bool Expanded
		{
			get { return expanded || IsRoot; }
			set
			{
				if (expanded == value)
					return;
				expanded = value;
				Document.Outlining.OnChanged();
			}
		}

		public IEnumerator GetEnumerator() { return children.GetEnumerator(); }

		/// <summary>The innermost node below this one that holds the offset, or null.</summary>
		public OutliningNode FindNodeRecursive(int offset)
		{
			foreach (OutliningNode child in children)
			{
				if (offset >= child.StartOffset && offset < child.EndOffset)
					return child.FindNodeRecursive(offset) ?? child;
			}
			return null;
		}

		public void ToggleExpansion() { Expanded = !Expanded; }
		public void CollapseDescendants() { SetDescendants(null, false); }
		public void CollapseDescendants(string key) { SetDescendants(key, false); }
		public void ExpandDescendants() { SetDescendants(null, true); }

		private void SetDescendants(string key, bool value)
		{
			foreach (OutliningNode child in children)
			{
				if (key == null || (child.ParseData != null && child.ParseData.Key == key))
					child.Expanded = value;
				child.SetDescendants(key, value);
			}
		}

		internal IEnumerable<OutliningNode> All()
		{
			foreach (OutliningNode child in children)
			{
				yield return child;
				foreach (OutliningNode node in child.All())
					yield return node;
			}
		}
	}

	/// <summary>The outlining of a document: the mode and the node tree.</summary>
	public class DocumentOutlining
	{
		private Document document;
		private OutliningMode mode = OutliningMode.None;
		private OutliningNode root;

		internal DocumentOutlining(Document document)
		{
			this.document = document;
			root = new OutliningNode(document, null, null, 0);
		}

		internal event EventHandler Changed;

		internal void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		public OutliningNode RootNode { get { return root; } }

		public OutliningMode Mode
		{
			get { return mode; }
			set
			{
				if (mode == value)
					return;
				mode = value;
				Update(document.Language.SemanticParser, null);
			}
		}

		public void Clear()
		{
			root.Children.Clear();
			OnChanged();
		}

		/// <summary>
		/// The outlining pass: asks the parser for each token's action and pairs starts and ends of the same key
		/// into nested nodes, keeping nodes that were collapsed before the change collapsed.
		/// </summary>
		internal void Update(SemanticParser parser, DocumentModification modification)
		{
			Dictionary<string, bool> collapsed = new Dictionary<string, bool>();
			foreach (OutliningNode node in root.All())
			{
				if (node.Expanded)
					continue;
				int start = node.StartOffset;
				if (modification != null && start >= modification.StartOffset + modification.DeletionLength)
					start += modification.InsertionLength - modification.DeletionLength;
				collapsed[node.ParseData.Key + "@" + start] = true;
			}
			root = new OutliningNode(document, null, null, 0);
			if (mode == OutliningMode.Automatic && parser != null)
			{
				List<OutliningNode> open = new List<OutliningNode>();
				TokenCollection tokens = document.Tokens;
				for (int i = 0; i < tokens.Count - 1; i++)
				{
					string key = null;
					OutliningNodeAction action = OutliningNodeAction.None;
					parser.GetTokenOutliningAction(document.GetTokenStream(i), ref key, ref action);
					if (action == OutliningNodeAction.Start)
					{
						OutliningNode parent = open.Count > 0 ? open[open.Count - 1] : root;
						OutliningNode node = new OutliningNode(document, parent, key ?? string.Empty, tokens[i].StartOffset);
						parent.Children.Add(node);
						open.Add(node);
					}
					else if (action == OutliningNodeAction.End)
					{
						int index = open.FindLastIndex(delegate(OutliningNode n) { return n.ParseData.Key == (key ?? string.Empty); });
						if (index < 0)
							continue;
						for (int j = index; j < open.Count; j++)
							open[j].End = tokens[i].EndOffset;
						open.RemoveRange(index, open.Count - index);
					}
				}
				foreach (OutliningNode node in root.All())
				{
					parser.SetOutliningNodeCollapsedText(node);
					if (collapsed.ContainsKey(node.ParseData.Key + "@" + node.StartOffset))
						node.Expanded = false;
				}
			}
			OnChanged();
		}
	}
}
