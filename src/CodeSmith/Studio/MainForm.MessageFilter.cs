/*
 * Handles the main form's keyboard shortcuts and several toolbar and menu actions.
 * PreFilterMessage reads key-down and key-up messages before any control does and turns chosen key
 * combinations into document switching, search, page and history navigation. It works with the
 * ctrlPressed and isSwitchingDocuments fields, which the Ctrl key-up branch clears. The toolbar
 * handlers wrap the selection in the active writable editor with a fixed pair of strings. The
 * property grid handlers pass menu clicks to propertyGrid when it exists and show or hide the
 * related menu items.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

using ActiproSoftware.SyntaxEditor;

using CodeSmith.Engine;
using CodeSmith.Gui;

namespace CodeSmith.Studio
{
	public partial class MainForm : Form, IMessageFilter
	{
		/// <summary>
		/// Searches depth-first below node (node itself is not checked) for a child that is
		/// collapsed. A null key accepts any child, otherwise only children whose ParseData.Key
		/// equals key. Recursion goes into every child whether or not it matched, so a matching
		/// collapsed node under a non-matching parent is still found.
		/// </summary>
		private bool HasCollapsedNode(OutliningNode node, string key)
		{
			foreach(OutliningNode childNode in node)
			{
				if((key == null) || ((childNode.ParseData != null) && (childNode.ParseData.Key == key)))
				{
					if(!childNode.Expanded)
						return true;
				}

				if(HasCollapsedNode(childNode, key))
					return true;
			}

			return false;
		}

		#region IMessageFilter Members

		public bool PreFilterMessage(ref Message msg)
		{
			// Returning true from an IMessageFilter stops the message from being sent on to its
			// control, so every branch that sets this consumes the key.
			bool retval = false;

			// Keys held with Alt arrive as WM_SYSKEYDOWN.
			if(msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN)
			{
				// The virtual key in WParam is combined with the current modifier state, so
				// Ctrl+Tab gives Keys.Control | Keys.Tab. A plain key such as F3 matches only when
				// no modifier is held. Each branch compares for equality, so at most one branch
				// matches a message.
				Keys keyPress = (Keys)msg.WParam | Control.ModifierKeys;

				// Set when Ctrl goes down and cleared only by the Ctrl key-up branch below.
				if(((Keys)msg.WParam == Keys.ControlKey) && !ctrlPressed)
					ctrlPressed = true;

				if(keyPress == (Keys.Control | Keys.Tab))
				{
					ActivateNextDocument();
					retval = true;
				}

				if(keyPress == (Keys.Control | Keys.Shift | Keys.Tab))
				{
					ActivatePreviousDocument();
					retval = true;
				}

				if(keyPress == (Keys.Control | Keys.N))
				{
					OpenTemplateDocument(null);
					retval = true;
				}

				if(keyPress == (Keys.Control | Keys.H))
				{
					ShowFindReplaceWindow(this, EventArgs.Empty);
					retval = true;
				}

				//Page up
				if(keyPress == (Keys.Control | Keys.PageUp))
				{
					// The key is consumed even when the active document has no page navigator.
					IPageNavigator navigator = GetActiveDocument() as IPageNavigator;

					if(navigator != null)
						navigator.PageUp();
					retval = true;
				}

				//Page down
				if(keyPress == (Keys.Control | Keys.PageDown))
				{
					IPageNavigator navigator = GetActiveDocument() as IPageNavigator;

					if(navigator != null)
						navigator.PageDown();
					retval = true;
				}

				if(keyPress == (Keys.Control | Keys.W))
				{
					IEditorHost document = GetActiveDocument() as IEditorHost;

					if(document != null)
						document.Editor.SelectedView.Selection.SelectWord();
					retval = true;
				}

				// Moves focus to the next view of the active editor and wraps at the end. With two
				// views, index 1 goes to Views[0] and index 0 goes to Views[1]. An index of -1
				// (selected view not in Views) does nothing.
				if(keyPress == Keys.F6)
				{
					IEditorHost document = GetActiveDocument() as IEditorHost;

					if(document != null)
					{
						int index = document.Editor.Views.IndexOf(document.Editor.SelectedView);

						if(index >= 0)
						{
							if(index >= (document.Editor.Views.Count-1))
								document.Editor.Views[0].Focus();
							else
								document.Editor.Views[index+1].Focus();
						}
					}
					retval = true;
				}

				if(keyPress == Keys.F3)
				{
					IEditorHost document = GetActiveDocument() as IEditorHost;

					if(document != null)
					{
						// An active incremental search becomes the stored search: its text and
						// case setting are copied into FindOptions as a normal search and the
						// incremental mode ends, so F3 goes on from what was typed.
						if(document.Editor.SelectedView.FindReplace.IncrementalSearch.Active)
						{
							FindOptions.FindText = document.Editor.SelectedView.FindReplace.IncrementalSearch.FindText;
							FindOptions.MatchCase = document.Editor.SelectedView.FindReplace.IncrementalSearch.MatchCase;
							FindOptions.SearchType = FindReplaceSearchType.Normal;

							document.Editor.SelectedView.FindReplace.IncrementalSearch.Active = false;
						}

						if((FindOptions != null) && (FindOptions.FindText != null))
						{
							FindOptions.SearchUp = false;
							document.Editor.SelectedView.FindReplace.Find(FindOptions);
						}
						// Unlike the other branches, F3 is consumed only when an editor document
						// is active.
						retval = true;
					}
				}

				if(keyPress == (Keys.Shift | Keys.F3))
				{
					IEditorHost document = GetActiveDocument() as IEditorHost;

					// Shift+F3 does nothing until a find text exists. After that it runs the same
					// incremental-search handover as F3 but searches upward.
					if((document != null) && (FindOptions != null) && (FindOptions.FindText != null))
					{
						if(document.Editor.SelectedView.FindReplace.IncrementalSearch.Active)
						{
							FindOptions.FindText = document.Editor.SelectedView.FindReplace.IncrementalSearch.FindText;
							FindOptions.MatchCase = document.Editor.SelectedView.FindReplace.IncrementalSearch.MatchCase;
							FindOptions.SearchType = FindReplaceSearchType.Normal;

							document.Editor.SelectedView.FindReplace.IncrementalSearch.Active = false;
						}

						if((FindOptions != null) && (FindOptions.FindText != null))
						{
							FindOptions.SearchUp = true;
							document.Editor.SelectedView.FindReplace.Find(FindOptions);
						}
					}
					retval = true;
				}

				// History navigation applies only when the active document hosts a
				// BrowserPane; otherwise the key is still consumed.
				if(keyPress == (Keys.Alt | Keys.Left))
				{
					// The active document's Child is tested with "is" before the cast, so other
					// pane types are left alone.
					if((dockManager.ActiveDocument != null) && (dockManager.ActiveDocument.Child is BrowserPane))
						((BrowserPane)dockManager.ActiveDocument.Child).GoBack();

					retval = true;
				}

				if(keyPress == (Keys.Alt | Keys.Right))
				{
					if((dockManager.ActiveDocument != null) && (dockManager.ActiveDocument.Child is BrowserPane))
						((BrowserPane)dockManager.ActiveDocument.Child).GoForward();

					retval = true;
				}
			}

			// A key-up of Ctrl ends a Ctrl+Tab switching session.
			if(msg.Msg == WM_KEYUP)
			{
				Keys keyPress = (Keys)msg.WParam | Control.ModifierKeys;

				// With no active document this branch is skipped, and ctrlPressed and isSwitchingDocuments
				// stay set until a later Ctrl release.
				if((keyPress == Keys.ControlKey) && (dockManager.ActiveDocument != null))
				{
					ctrlPressed = false;

					// The recent document is recorded before isSwitchingDocuments is reset. Reversing the order
					// would drop it.
					if(isSwitchingDocuments)
						AddRecentDocument(dockManager.ActiveDocument.Key);

					isSwitchingDocuments = false;
					retval = true;
				}
			}

			return retval;
		}

		#endregion

		#region ToolBarItems

		/// <summary>
		/// The dialog is modal, so Dispose runs only after the user closes it.
		/// </summary>
		private void ShowTipOfTheDay(object sender, EventArgs e)
		{
			TipOfTheDayForm form = new TipOfTheDayForm(this);
			form.ShowDialog();
			form.Dispose();
		}

		/// <summary>
		/// The InsertXxxSurroundingText handlers all share this shape. They act only when the
		/// active document is an IEditorHost whose document is not read-only, wrap the current
		/// selection with a prefix and suffix string, then call UpdateDocumentTitle.
		/// </summary>
		private void InsertFirstSurroundingText(object sender, System.EventArgs e)
		{
			IEditorHost document = GetActiveDocument() as IEditorHost;
			if ((document != null) && (!document.Editor.Document.ReadOnly))
			{
				document.Editor.SelectedView.InsertSurroundingText(global::StringDecoder.Decode("ᒥᒎᒉ"), global::StringDecoder.Decode("ᒉᒎᒧ"));
				document.UpdateDocumentTitle();
			}
		}

		private void InsertSecondSurroundingText(object sender, System.EventArgs e)
		{
			IEditorHost document = GetActiveDocument() as IEditorHost;
			if ((document != null) && (!document.Editor.Document.ReadOnly))
			{
				document.Editor.SelectedView.InsertSurroundingText(global::StringDecoder.Decode("ᒥᒎᒦᒉ"), global::StringDecoder.Decode("ᒉᒎᒧ"));
				document.UpdateDocumentTitle();
			}
		}

		private void InsertThirdSurroundingText(object sender, System.EventArgs e)
		{
			IEditorHost document = GetActiveDocument() as IEditorHost;
			if ((document != null) && (!document.Editor.Document.ReadOnly))
			{
				document.Editor.SelectedView.InsertSurroundingText(
					global::StringDecoder.Decode("ᒥᓜᓌᓛᓒᓙᓝᒉᓛᓞᓗᓊᓝᒦᒋᓝᓎᓖᓙᓕᓊᓝᓎᒋᒧᑳ"),
					global::StringDecoder.Decode("ᑳᒥᒘᓜᓌᓛᓒᓙᓝᒧ"));
				document.UpdateDocumentTitle();
			}
		}

		private void InsertFourthSurroundingText(object sender, System.EventArgs e)
		{
			IEditorHost document = GetActiveDocument() as IEditorHost;
			if ((document != null) && (!document.Editor.Document.ReadOnly))
			{
				document.Editor.SelectedView.InsertSurroundingText(global::StringDecoder.Decode("ᒥᒎᒖᒖᒉ"), global::StringDecoder.Decode("ᒉᒖᒖᒎᒧ"));
				document.UpdateDocumentTitle();
			}
		}

		private void InsertFifthSurroundingText(object sender, System.EventArgs e)
		{
			IEditorHost document = GetActiveDocument() as IEditorHost;
			if ((document != null) && (!document.Editor.Document.ReadOnly))
			{
				document.Editor.SelectedView.InsertSurroundingText(global::StringDecoder.Decode("ᒎᒧᒉ"), global::StringDecoder.Decode("ᒉᒥᒎ"));
				document.UpdateDocumentTitle();
			}
		}

		private void InsertSixthSurroundingText(object sender, System.EventArgs e)
		{
			IEditorHost document = GetActiveDocument() as IEditorHost;
			if ((document != null) && (!document.Editor.Document.ReadOnly))
			{
				document.Editor.SelectedView.InsertSurroundingText(
					global::StringDecoder.Decode("ᒥᒎᒩᒉᒬᓘᓍᓎᒽᓎᓖᓙᓕᓊᓝᓎᒉᒵᓊᓗᓐᓞᓊᓐᓎᒦᒋ"),
					global::StringDecoder.Decode("ᒋᒉᒽᓊᓛᓐᓎᓝᒵᓊᓗᓐᓞᓊᓐᓎᒦᒋᒋᒉᒼᓛᓌᒦᒋᒋᒉᒲᓗᓑᓎᓛᓒᓝᓜᒦᒋᒋᒉᒭᓎᓋᓞᓐᒦᒋᒯᓊᓕᓜᓎᒋᒉᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᒦᒋᒋᒉᒎᒧ"));
				document.UpdateDocumentTitle();
			}
		}

		private void InsertSeventhSurroundingText(object sender, System.EventArgs e)
		{
			IEditorHost document = GetActiveDocument() as IEditorHost;
			if ((document != null) && (!document.Editor.Document.ReadOnly))
			{
				document.Editor.SelectedView.InsertSurroundingText(
					global::StringDecoder.Decode("ᒥᒎᒩᒉᒹᓛᓘᓙᓎᓛᓝᓢᒉᒷᓊᓖᓎᒦᒋ"),
					global::StringDecoder.Decode("ᒋᒉᒽᓢᓙᓎᒦᒋᒋᒉᒭᓎᓏᓊᓞᓕᓝᒦᒋᒋᒉᒸᓙᓝᓒᓘᓗᓊᓕᒦᒋᒯᓊᓕᓜᓎᒋᒉᒬᓊᓝᓎᓐᓘᓛᓢᒦᒋᒋᒉᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᒦᒋᒋᒉᒮᓍᓒᓝᓘᓛᒦᒋᒋᒉᒮᓍᓒᓝᓘᓛᒫᓊᓜᓎᒦᒋᒋᒉᒼᓎᓛᓒᓊᓕᓒᓣᓎᓛᒦᒋᒋᒉᒎᒧ"));
				document.UpdateDocumentTitle();
			}
		}

		private void InsertEighthSurroundingText(object sender, System.EventArgs e)
		{
			IEditorHost document = GetActiveDocument() as IEditorHost;
			if ((document != null) && (!document.Editor.Document.ReadOnly))
			{
				document.Editor.SelectedView.InsertSurroundingText(
					global::StringDecoder.Decode("ᒥᒎᒩᒉᒲᓖᓙᓘᓛᓝᒉᒷᓊᓖᓎᓜᓙᓊᓌᓎᒦᒋ"),
					global::StringDecoder.Decode("ᒋᒉᒎᒧ"));
				document.UpdateDocumentTitle();
			}
		}

		private void InsertNinthSurroundingText(object sender, System.EventArgs e)
		{
			IEditorHost document = GetActiveDocument() as IEditorHost;
			if ((document != null) && (!document.Editor.Document.ReadOnly))
			{
				document.Editor.SelectedView.InsertSurroundingText(
					global::StringDecoder.Decode("ᒥᒎᒩᒉᒪᓜᓜᓎᓖᓋᓕᓢᒉᒷᓊᓖᓎᒦᒋ"),
					global::StringDecoder.Decode("ᒋᒉᒎᒧ"));
				document.UpdateDocumentTitle();
			}
		}

		private void InsertTenthSurroundingText(object sender, System.EventArgs e)
		{
			IEditorHost document = GetActiveDocument() as IEditorHost;
			if ((document != null) && (!document.Editor.Document.ReadOnly))
			{
				document.Editor.SelectedView.InsertSurroundingText(
					global::StringDecoder.Decode("ᒥᒎᒩᒉᓁᓖᓕᒹᓛᓘᓙᓎᓛᓝᓢᒉᒷᓊᓖᓎᒦᒋ"),
					global::StringDecoder.Decode("ᒋᒉᒼᓌᓑᓎᓖᓊᒦᒋᒋᒉᒸᓙᓝᓒᓘᓗᓊᓕᒦᒋᒯᓊᓕᓜᓎᒋᒉᒬᓊᓝᓎᓐᓘᓛᓢᒦᒋᒋᒉᒭᓎᓜᓌᓛᓒᓙᓝᓒᓘᓗᒦᒋᒋᒉᒎᒧ"));
				document.UpdateDocumentTitle();
			}
		}

		private void InsertEleventhSurroundingText(object sender, System.EventArgs e)
		{
			IEditorHost document = GetActiveDocument() as IEditorHost;
			if ((document != null) && (!document.Editor.Document.ReadOnly))
			{
				document.Editor.SelectedView.InsertSurroundingText(
					global::StringDecoder.Decode("ᒥᒎᒩᒉᒻᓎᓐᓒᓜᓝᓎᓛᒉᒷᓊᓖᓎᒦᒋ"),
					global::StringDecoder.Decode("ᒋᒉᒽᓎᓖᓙᓕᓊᓝᓎᒦᒋᒋᒉᒶᓎᓛᓐᓎᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜᒦᒋᒯᓊᓕᓜᓎᒋᒉᒮᓡᓌᓕᓞᓍᓎᒹᓛᓘᓙᓎᓛᓝᓒᓎᓜᒦᒋᒋᒉᒎᒧ"));
				document.UpdateDocumentTitle();
			}
		}

		/// <summary>
		/// Any exception from Process.Start is caught, and the user gets an informational message
		/// box instead.
		/// </summary>
		private void OpenExternalLink(object sender, System.EventArgs e)
		{
			try
			{
				Process.Start(global::StringDecoder.Decode("ᓖᓊᓒᓕᓝᓘᒣᓠᓒᓜᓑᓕᓒᓜᓝᒩᓌᓘᓍᓎᓜᓖᓒᓝᓑᓝᓘᓘᓕᓜᒗᓌᓘᓖ"));
			}
			catch
			{
				MessageBox.Show(this,
					global::StringDecoder.Decode("ᒹᓕᓎᓊᓜᓎᒉᓜᓎᓗᓍᒉᓊᓗᒉᓎᓖᓊᓒᓕᒉᓝᓘᒉᓠᓒᓜᓑᓕᓒᓜᓝᒩᓌᓘᓍᓎᓜᓖᓒᓝᓑᓝᓘᓘᓕᓜᒗᓌᓘᓖᒉᓝᓘᒉᓜᓞᓋᓖᓒᓝᒉᓊᒉᓏᓎᓊᓝᓞᓛᓎᒉᓛᓎᓚᓞᓎᓜᓝᒗ"),
					global::StringDecoder.Decode("ᒯᓎᓊᓝᓞᓛᓎᒉᒻᓎᓚᓞᓎᓜᓝ"),
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Shown modeless. The form is not disposed here.
		/// </summary>
		private void ShowBugReportForm(object sender, System.EventArgs e)
		{
			SubmitBugReport sbr = new SubmitBugReport();
			sbr.Show();
		}

		#endregion

		#region Property Grid

		/// <summary>
		/// The four property-set handlers forward to the grid's matching menu handlers and do
		/// nothing while propertyGrid is null.
		/// </summary>
		private void CopyPropertySetXml(object sender, EventArgs args)
		{
			if(propertyGrid != null)
				propertyGrid.CopyPropertySetXMLMenuItem_Click(sender, args);
		}

		private void PastePropertySetXml(object sender, EventArgs args)
		{
			if(propertyGrid != null)
				propertyGrid.PastePropertySetXMLMenuItem_Click(sender, args);
		}

		private void SavePropertySetXml(object sender, EventArgs args)
		{
			if(propertyGrid != null)
				propertyGrid.SavePropertySetXMLMenuItem_Click(sender, args);
		}

		private void LoadPropertySetXml(object sender, EventArgs args)
		{
			if(propertyGrid != null)
				propertyGrid.LoadPropertySetXMLMenuItem_Click(sender, args);
		}

		/// <summary>
		/// All six items are shown together only when property-set XML support is on and the
		/// selected object is a CodeTemplate. Otherwise all six are hidden. With no propertyGrid,
		/// visibility is left as it was.
		/// </summary>
		private void UpdatePropertySetMenuVisibility(object sender, EventArgs args)
		{
			if(propertyGrid != null)
			{
				if((propertyGrid.PropertySetXMLSupportEnabled) && (propertyGrid.SelectedObject is CodeTemplate))
				{
					copyXmlMenuItem.Visible = true;
					copyPropertySetXmlMenuItem.Visible = true;
					pastePropertySetXmlMenuItem.Visible = true;
					scriptMenuItem42.Visible = true;
					savePropertySetXmlMenuItem.Visible = true;
					loadPropertySetXmlMenuItem.Visible = true;
				}
				else
				{
					copyXmlMenuItem.Visible = false;
					copyPropertySetXmlMenuItem.Visible = false;
					pastePropertySetXmlMenuItem.Visible = false;
					scriptMenuItem42.Visible = false;
					savePropertySetXmlMenuItem.Visible = false;
					loadPropertySetXmlMenuItem.Visible = false;
				}
			}
		}

		#endregion

		/// <summary>
		/// Members take implicit values from 0 in declaration order, so inserting or reordering
		/// members changes the numbers of those after them.
		/// </summary>
		internal enum AppAction
		{
			FileNew,
			FileOpen,
			FileClose,
			FileCloseAll,
			FilePageSetup,
			FilePrint,
			FilePrintPreview,
			FileSave,
			FileSaveAll,
			FileSaveAs,
			FileSaveAsHtml,
			FileSaveAsRtf,
			EditCut,
			EditCopy,
			EditPaste,
			EditDelete,
			EditSelectAll,
			EditUndo,
			EditRedo,
			EditIndent,
			EditOutdent,
			EditMakeLowercase,
			EditMakeUppercase,
			EditDeleteHorizontalWhitespace,
			EditToggleBookmark,
			EditNextBookmark,
			EditPreviousBookmark,
			EditClearBookmarks,
			ToolsHighlightingStyleEditor,
			Build,
			Run,
			CopyOutput,
			SaveOutput,
			SaveTemplateAssembly,
			InsertContent,
			OutliningStartAutomaticOutlining,
			OutliningStopOutlining,
			OutliningToggleAllOutlining,
			OutliningToggleOutliningExpansion
		}
	}
}
