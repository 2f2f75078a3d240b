// Stand-in for the outside editor control library (namespace ActiproSoftware.SyntaxEditor): IntelliPrompt member list and info tip, shown as plain popups at the caret.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
	/// <summary>The editor's IntelliPrompt parts.</summary>
	public class IntelliPrompt
	{
		private IntelliPromptMemberList memberList;
		private IntelliPromptInfoTip infoTip;

		internal IntelliPrompt(SyntaxEditor editor)
		{
			memberList = new IntelliPromptMemberList(editor);
			infoTip = new IntelliPromptInfoTip(editor);
		}

		public IntelliPromptMemberList MemberList { get { return memberList; } }
		public IntelliPromptInfoTip InfoTip { get { return infoTip; } }

		/// <summary>Quick info and descriptions are marked up; the popups show them as plain text.</summary>
		internal static string PlainText(string markup)
		{
			return WebUtility.HtmlDecode(Regex.Replace((markup ?? string.Empty).Replace("<br/>", "\n").Replace("<br>", "\n"), "<[^>]*>", string.Empty));
		}
	}

	/// <summary>A borderless window that does not take the focus from the editor.</summary>
	internal class PopupForm : Form
	{
		public PopupForm()
		{
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			BackColor = SystemColors.Info;
		}

		protected override bool ShowWithoutActivation { get { return true; } }

		/// <summary>Shows the popup below the caret of the editor's selected view.</summary>
		public void ShowAt(SyntaxEditor editor, int offset)
		{
			Point p = editor.SelectedView.PointOf(offset);
			Location = editor.PointToScreen(new Point(p.X, p.Y + editor.LineHeight));
			if (!Visible)
				Show(editor.FindForm());
			editor.Focus();
		}
	}

	public class IntelliPromptMemberListItem
	{
		public IntelliPromptMemberListItem(string text, int imageIndex) : this(text, imageIndex, null, null, null) { }

		public IntelliPromptMemberListItem(string text, int imageIndex, string description, string autoCompletePreText, string autoCompletePostText)
		{
			Text = text; ImageIndex = imageIndex; Description = description; AutoCompletePreText = autoCompletePreText; AutoCompletePostText = autoCompletePostText;
		}

		public string Text { get; set; }
		public int ImageIndex { get; set; }
		public string Description { get; set; }
		public string AutoCompletePreText { get; set; }
		public string AutoCompletePostText { get; set; }
		public object Tag { get; set; }
		public override string ToString() { return Text; }
	}

	/// <summary>
	/// The completion list: shown at the caret, it follows the word being typed; Enter, Tab or a double click
	/// puts the chosen item's text in place of that word.
	/// </summary>
	public class IntelliPromptMemberList : IEnumerable
	{
		private SyntaxEditor editor;
		private List<IntelliPromptMemberListItem> items = new List<IntelliPromptMemberListItem>();
		private PopupForm form;
		private ListBox listBox;
		private Label description;
		private int startOffset;

		internal IntelliPromptMemberList(SyntaxEditor editor) { this.editor = editor; }

		public ImageList ImageList { get; set; }
		public int Count { get { return items.Count; } }
		public bool Visible { get { return form != null && form.Visible; } }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }

		public IntelliPromptMemberListItem SelectedItem
		{
			get { return listBox != null && listBox.SelectedIndex >= 0 && listBox.SelectedIndex < items.Count ? items[listBox.SelectedIndex] : null; }
		}

		public int Add(IntelliPromptMemberListItem item)
		{
			items.Add(item);
			return items.Count - 1;
		}

		public void Clear() { items.Clear(); }

		/// <summary>Adds one item for each member name of the type that the flags let through; Tag holds the member.</summary>
		public void AddReflectionForTypeMembers(Type type, IntelliPromptTypeMemberFlags flags)
		{
			BindingFlags binding = BindingFlags.FlattenHierarchy;
			if ((flags & IntelliPromptTypeMemberFlags.Public) != 0) binding |= BindingFlags.Public;
			if ((flags & (IntelliPromptTypeMemberFlags.Family | IntelliPromptTypeMemberFlags.Assembly | IntelliPromptTypeMemberFlags.Private)) != 0) binding |= BindingFlags.NonPublic;
			if ((flags & IntelliPromptTypeMemberFlags.Instance) != 0) binding |= BindingFlags.Instance;
			if ((flags & IntelliPromptTypeMemberFlags.Static) != 0) binding |= BindingFlags.Static;
			HashSet<string> names = new HashSet<string>();
			foreach (MemberInfo member in type.GetMembers(binding))
			{
				IntelliPromptTypeMemberFlags kind; int image;
				switch (member.MemberType)
				{
					case MemberTypes.Constructor: kind = IntelliPromptTypeMemberFlags.Constructor; image = 10; break;
					case MemberTypes.Event: kind = IntelliPromptTypeMemberFlags.Event; image = 9; break;
					case MemberTypes.Field: kind = IntelliPromptTypeMemberFlags.Field; image = 8; break;
					case MemberTypes.Method: kind = IntelliPromptTypeMemberFlags.Method; image = 6; break;
					case MemberTypes.Property: kind = IntelliPromptTypeMemberFlags.Property; image = 7; break;
					default: kind = IntelliPromptTypeMemberFlags.NestedType; image = 0; break;
				}
				MethodBase method = member as MethodBase;
				if ((flags & kind) == 0 || (method != null && method.IsSpecialName && kind == IntelliPromptTypeMemberFlags.Method) || !Accessible(member, flags) || !names.Add(member.Name))
					continue;
				IntelliPromptMemberListItem item = new IntelliPromptMemberListItem(member.Name, image);
				item.Tag = member;
				Add(item);
			}
			Sort();
		}

		private static bool Accessible(MemberInfo member, IntelliPromptTypeMemberFlags flags)
		{
			bool isPublic, isFamily, isAssembly;
			MethodBase method = member as MethodBase;
			FieldInfo field = member as FieldInfo;
			PropertyInfo property = member as PropertyInfo;
			EventInfo e = member as EventInfo;
			if (property != null)
				method = property.GetGetMethod(true) ?? property.GetSetMethod(true);
			if (e != null)
				method = e.GetAddMethod(true);
			if (method != null) { isPublic = method.IsPublic; isFamily = method.IsFamily || method.IsFamilyOrAssembly; isAssembly = method.IsAssembly || method.IsFamilyOrAssembly; }
			else if (field != null) { isPublic = field.IsPublic; isFamily = field.IsFamily || field.IsFamilyOrAssembly; isAssembly = field.IsAssembly || field.IsFamilyOrAssembly; }
			else { Type t = member as Type; isPublic = t == null || t.IsNestedPublic; isFamily = t != null && t.IsNestedFamily; isAssembly = t != null && t.IsNestedAssembly; }
			return (isPublic && (flags & IntelliPromptTypeMemberFlags.Public) != 0)
				|| (isFamily && (flags & IntelliPromptTypeMemberFlags.Family) != 0)
				|| (isAssembly && (flags & IntelliPromptTypeMemberFlags.Assembly) != 0)
				|| ((flags & IntelliPromptTypeMemberFlags.Private) != 0);
		}

		/// <summary>
		/// Adds the child namespaces (Tag: the full name) and the types (Tag: the Type) of each namespace in the
		/// list, from the assemblies, keeping the types that the assembly's flags let through.
		/// </summary>
		public void AddReflectionForAssemblyNamespacesAndTypes(Assembly[] assemblies, IntelliPromptNamespaceAndTypeFlags[] flags, StringCollection namespaceNames, object typeFilter, bool includeNonVisible)
		{
			HashSet<string> added = new HashSet<string>();
			for (int i = 0; i < assemblies.Length; i++)
			{
				if (assemblies[i] == null)
					continue;
				Type[] types;
				try { types = assemblies[i].GetTypes(); }
				catch (ReflectionTypeLoadException ex) { types = ex.Types; }
				IntelliPromptNamespaceAndTypeFlags f = i < flags.Length ? flags[i] : IntelliPromptNamespaceAndTypeFlags.Public | IntelliPromptNamespaceAndTypeFlags.Class;
				foreach (Type type in types)
				{
					if (type == null || type.IsNested || type.Namespace == null)
						continue;
					foreach (string ns in namespaceNames)
					{
						if (type.Namespace.StartsWith(ns + "."))
						{
							string child = type.Namespace.Substring(ns.Length + 1).Split('.')[0];
							if (added.Add(ns + "." + child))
								Add(new IntelliPromptMemberListItem(child, 5) { Tag = ns + "." + child });
						}
						else if (type.Namespace == ns && TypeWanted(type, f) && added.Add(type.FullName))
						{
							Add(new IntelliPromptMemberListItem(type.Name, type.IsInterface ? 1 : type.IsEnum ? 2 : type.IsValueType ? 3 : 0) { Tag = type });
						}
					}
				}
			}
			Sort();
		}

		private static bool TypeWanted(Type type, IntelliPromptNamespaceAndTypeFlags f)
		{
			if (!((type.IsPublic && (f & IntelliPromptNamespaceAndTypeFlags.Public) != 0) || (!type.IsPublic && (f & IntelliPromptNamespaceAndTypeFlags.NonPublic) != 0)))
				return false;
			if (type.IsInterface) return (f & IntelliPromptNamespaceAndTypeFlags.Interface) != 0;
			if (type.IsEnum) return (f & IntelliPromptNamespaceAndTypeFlags.Enum) != 0;
			if (typeof(Delegate).IsAssignableFrom(type)) return (f & IntelliPromptNamespaceAndTypeFlags.Delegate) != 0;
			if (type.IsValueType) return (f & IntelliPromptNamespaceAndTypeFlags.Structure) != 0;
			return (f & IntelliPromptNamespaceAndTypeFlags.Class) != 0;
		}

		private void Sort()
		{
			items.Sort(delegate(IntelliPromptMemberListItem a, IntelliPromptMemberListItem b) { return string.Compare(a.Text, b.Text, StringComparison.OrdinalIgnoreCase); });
		}

		/// <summary>Shows the items in a popup list at the caret; the word at the caret is the one completed.</summary>
		public void Show()
		{
			if (items.Count == 0)
				return;
			if (form == null)
			{
				form = new PopupForm();
				form.Size = new Size(260, 200);
				listBox = new ListBox();
				listBox.Dock = DockStyle.Fill;
				listBox.IntegralHeight = false;
				listBox.DoubleClick += delegate { Complete(); };
				listBox.SelectedIndexChanged += delegate { OnSelectedChanged(); };
				description = new Label();
				description.Dock = DockStyle.Bottom;
				description.Height = 48;
				form.Controls.Add(listBox);
				form.Controls.Add(description);
			}
			int caret = editor.Caret.Offset, start, end;
			editor.Document.FindWord(Math.Max(0, caret - 1), out start, out end);
			startOffset = start < caret && end >= caret && LexicalPatternGroup.IsWord(editor.Document.Text[start]) ? start : caret;
			listBox.BeginUpdate();
			listBox.Items.Clear();
			foreach (IntelliPromptMemberListItem item in items)
				listBox.Items.Add(item.Text);
			listBox.EndUpdate();
			form.ShowAt(editor, startOffset);
			Follow();
		}

		public void Hide()
		{
			if (form != null)
				form.Hide();
		}

		private void OnSelectedChanged()
		{
			IntelliPromptMemberListItem item = SelectedItem;
			if (item == null)
				return;
			editor.OnIntelliPromptMemberListItemDescriptionRequested();
			description.Text = IntelliPrompt.PlainText(item.Description);
		}

		/// <summary>Selects the first item that starts with the text typed since the list opened.</summary>
		internal void Follow()
		{
			int caret = editor.Caret.Offset;
			if (caret < startOffset)
			{
				Hide();
				return;
			}
			string typed = editor.Document.GetSubstring(startOffset, caret - startOffset);
			int index = items.FindIndex(delegate(IntelliPromptMemberListItem i) { return i.Text.StartsWith(typed, StringComparison.OrdinalIgnoreCase); });
			if (index >= 0 || listBox.SelectedIndex < 0)
				listBox.SelectedIndex = Math.Max(0, index);
		}

		/// <summary>Handles the list's keys while it is shown; true when the key was used.</summary>
		internal bool HandleKey(Keys key)
		{
			if (!Visible)
				return false;
			switch (key)
			{
				case Keys.Up: listBox.SelectedIndex = Math.Max(0, listBox.SelectedIndex - 1); return true;
				case Keys.Down: listBox.SelectedIndex = Math.Min(listBox.Items.Count - 1, listBox.SelectedIndex + 1); return true;
				case Keys.PageUp: listBox.SelectedIndex = Math.Max(0, listBox.SelectedIndex - 8); return true;
				case Keys.PageDown: listBox.SelectedIndex = Math.Min(listBox.Items.Count - 1, listBox.SelectedIndex + 8); return true;
				case Keys.Enter:
				case Keys.Tab: Complete(); return true;
				case Keys.Escape: Hide(); return true;
			}
			return false;
		}

		/// <summary>Puts the selected item's text (its pre text, else its text) in place of the typed word, then its post text after the caret.</summary>
		internal void Complete()
		{
			IntelliPromptMemberListItem item = SelectedItem;
			Hide();
			if (item == null)
				return;
			int caret = editor.Caret.Offset, end = caret;
			while (end < editor.Document.Length && LexicalPatternGroup.IsWord(editor.Document.Text[end]))
				end++;
			string pre = string.IsNullOrEmpty(item.AutoCompletePreText) ? item.Text : item.AutoCompletePreText;
			string post = item.AutoCompletePostText == item.AutoCompletePreText ? null : item.AutoCompletePostText;
			editor.SelectedView.ReplaceRange(startOffset, end - startOffset, pre + post, "IntelliPrompt", startOffset + pre.Length);
		}
	}

	public class IntelliPromptInfoTipCollection : IEnumerable
	{
		private List<string> items = new List<string>();

		public int Count { get { return items.Count; } }
		public string this[int index] { get { return items[index]; } }
		public int Add(string text) { items.Add(text); return items.Count - 1; }
		public void Clear() { items.Clear(); }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	/// <summary>A small popup with the info lines (the first one; the count when there are more).</summary>
	public class IntelliPromptInfoTip
	{
		private SyntaxEditor editor;
		private IntelliPromptInfoTipCollection info = new IntelliPromptInfoTipCollection();
		private PopupForm form;
		private Label label;

		internal IntelliPromptInfoTip(SyntaxEditor editor) { this.editor = editor; }

		public IntelliPromptInfoTipCollection Info { get { return info; } }
		public bool Visible { get { return form != null && form.Visible; } }

		public void Show(int offset)
		{
			if (info.Count == 0)
				return;
			if (form == null)
			{
				form = new PopupForm();
				label = new Label();
				label.AutoSize = true;
				label.Padding = new Padding(2);
				form.Controls.Add(label);
				form.AutoSize = true;
				form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			}
			// Only the first entry is ever shown. The "1 of" count mimics the library's tip, where
			// the user steps through the entries with the arrow keys, but this popup has no
			// paging, and HandleKey sends no keys to it.
			label.Text = (info.Count > 1 ? "1 of " + info.Count + "  " : string.Empty) + IntelliPrompt.PlainText(info[0]);
			form.ShowAt(editor, Math.Max(0, Math.Min(offset, editor.Document.Length)));
		}

		public void Hide()
		{
			if (form != null)
				form.Hide();
		}
	}
}
