// Stand-in for the outside editor control library (namespace ActiproSoftware.SyntaxEditor): the editor control, drawn plainly (a monospaced text view with token colours, folds, a line number margin), its split views and printing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
	/// <summary>The editor control: one or more views (split panes) over a document.</summary>
	public class SyntaxEditor : Control
	{
		private Document document = new Document();
		private EditorViewCollection views = new EditorViewCollection();
		private EditorView selectedView;
		private IntelliPrompt intelliPrompt;
		private PrintSettings printSettings;
		private int horizontalSplit, verticalSplit, paintSuspended;
		private List<DisplayLine> displayLines;
		private Dictionary<FontStyle, Font> fonts = new Dictionary<FontStyle, Font>();
		private Font textFont;
		private ToolTip toolTip = new ToolTip();
		private Token hoverToken;
		private Point hoverPoint;
		private static ImageList reflectionImageList;

		public SyntaxEditor()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.Selectable | ControlStyles.ResizeRedraw, true);
			BackColor = Color.White;
			Cursor = Cursors.IBeam;
			Font = new Font(FontFamily.GenericMonospace, 10f);
			LineNumberMarginVisible = true;
			intelliPrompt = new IntelliPrompt(this);
			printSettings = new PrintSettings(this);
			Attach(document);
			selectedView = new EditorView(this);
			views.Add(selectedView);
		}

		public event EventHandler DocumentModifiedChanged;
		public event EventHandler IntelliPromptMemberListItemDescriptionRequested;
		public event SelectionEventHandler SelectionChanged;
		public event SmartIndentEventHandler SmartIndent;
		public event TokenMouseEventHandler TokenMouseDown;
		public event TokenMouseEventHandler TokenMouseHover;
		public event TriggerEventHandler Trigger;
		public event IncrementalSearchEventHandler IncrementalSearch;

		public bool UnicodeEnabled { get; set; }
		public bool WhitespaceSpacesVisible { get; set; }
		public bool WhitespaceTabsVisible { get; set; }
		/// <summary>
		/// Bracket highlighting and its two colours are only stored and never read, so matching
		/// brackets are not marked, unlike the library's editor, which highlights them with these
		/// colours.
		/// </summary>
		public bool BracketHighlightingVisible { get; set; }
		public Color BracketHighlightBackColor { get; set; }
		public Color BracketHighlightBorderColor { get; set; }
		/// <summary>
		/// WordWrap and WordWrapGlyphVisible are only stored: the views never wrap a line, unlike
		/// the library's editor. Only PrintSettings.WordWrap has an effect, and only on printed
		/// pages.
		/// </summary>
		public WordWrapType WordWrap { get; set; }
		public bool WordWrapGlyphVisible { get; set; }
		public bool ConvertTabsToSpaces { get; set; }
		public bool LineNumberMarginVisible { get; set; }
		private int minimumLineHeight;

		public int MinimumDisplayLineHeight
		{
			get { return minimumLineHeight; }
			set { minimumLineHeight = value; Measure(); }
		}
		/// <summary>
		/// Indentation guides are only stored and never drawn, unlike the library's editor.
		/// </summary>
		public bool IndentationGuidesVisible { get; set; }
		public bool CurrentLineHighlightingVisible { get; set; }
		/// <summary>
		/// This flag is never read: CopyToClipboard always puts plain text alone on the clipboard,
		/// unlike the library, which also adds an RTF copy when it is set.
		/// </summary>
		public bool CutCopyDragWithRtf { get; set; }

		public IntelliPrompt IntelliPrompt { get { return intelliPrompt; } }
		public PrintSettings PrintSettings { get { return printSettings; } }
		public EditorViewCollection Views { get { return views; } }
		public EditorView SelectedView { get { return selectedView; } }
		public Caret Caret { get { return selectedView.Caret; } }
		public bool HasHorizontalSplit { get { return horizontalSplit > 0; } }
		public bool HasVerticalSplit { get { return verticalSplit > 0; } }
		public int HorizontalSplitPosition { get { return horizontalSplit; } set { horizontalSplit = Math.Max(0, value); ArrangeViews(); } }
		public int VerticalSplitPosition { get { return verticalSplit; } set { verticalSplit = Math.Max(0, value); ArrangeViews(); } }

		public Document Document
		{
			get { return document; }
			set
			{
				Detach(document);
				document = value ?? new Document();
				Attach(document);
				foreach (EditorView view in views)
					view.Reset();
				Changed();
			}
		}

		/// <summary>The document's text, with "\n" line ends.</summary>
		public override string Text
		{
			get { return document != null ? document.Text : string.Empty; }
			set { if (document != null) document.Text = value; }
		}

		/// <summary>Member icons: blank placeholder images, 16 by 16.</summary>
		public static ImageList ReflectionImageList
		{
			get
			{
				if (reflectionImageList == null)
				{
					reflectionImageList = new ImageList();
					reflectionImageList.ColorDepth = ColorDepth.Depth32Bit;
					reflectionImageList.ImageSize = new Size(16, 16);
					for (int i = 0; i < 48; i++)
						reflectionImageList.Images.Add(new Bitmap(16, 16));
				}
				return reflectionImageList;
			}
		}

		private void Attach(Document d)
		{
			d.TextChanged += OnDocumentTextChanged;
			d.ModifiedChanged += OnDocumentModifiedChanged;
			d.IndicatorsChanged += OnDocumentChanged;
			d.Outlining.Changed += OnDocumentChanged;
		}

		private void Detach(Document d)
		{
			d.TextChanged -= OnDocumentTextChanged;
			d.ModifiedChanged -= OnDocumentModifiedChanged;
			d.IndicatorsChanged -= OnDocumentChanged;
			d.Outlining.Changed -= OnDocumentChanged;
		}

		private void OnDocumentTextChanged(object sender, DocumentChangeEventArgs e)
		{
			displayLines = null;
			foreach (EditorView view in views)
				view.OnTextChanged(e.Modification, view == selectedView);
			Changed();
		}

		private void OnDocumentModifiedChanged(object sender, EventArgs e)
		{
			if (DocumentModifiedChanged != null)
				DocumentModifiedChanged(this, e);
		}

		private void OnDocumentChanged(object sender, EventArgs e)
		{
			displayLines = null;
			Changed();
		}

		internal void Changed()
		{
			foreach (EditorView view in views)
				view.UpdateScrollBars();
			Invalidate();
		}

		internal void OnSelectionChanged(EditorView view)
		{
			if (intelliPrompt.MemberList.Visible && view == selectedView)
				intelliPrompt.MemberList.Follow();
			Invalidate();
			if (SelectionChanged != null)
				SelectionChanged(this, new SelectionEventArgs(view.Selection));
		}

		internal void OnSmartIndent(SmartIndentEventArgs e) { if (SmartIndent != null) SmartIndent(this, e); }
		internal void OnIncrementalSearch(IncrementalSearchEventArgs e) { if (IncrementalSearch != null) IncrementalSearch(this, e); }
		internal void OnIntelliPromptMemberListItemDescriptionRequested() { if (IntelliPromptMemberListItemDescriptionRequested != null) IntelliPromptMemberListItemDescriptionRequested(this, EventArgs.Empty); }

		internal void OnTrigger(Trigger trigger)
		{
			if (document.Language.SemanticParser != null)
				document.Language.SemanticParser.TriggerActivated(this, trigger);
			if (Trigger != null)
				Trigger(this, new TriggerEventArgs(trigger));
		}

		internal void SelectView(EditorView view)
		{
			selectedView = view;
			Invalidate();
		}

		public void SuspendPainting() { paintSuspended++; }
		public void ResumePainting() { paintSuspended = Math.Max(0, paintSuspended - 1); Invalidate(); }
		public void ResetDoubleBufferCanvas(bool resetAll) { Invalidate(); }

		public Font GetFont(HighlightingStyle style)
		{
			return new Font(Font, (style.Bold ? FontStyle.Bold : 0) | (style.Italic ? FontStyle.Italic : 0) | (style.Underline ? FontStyle.Underline : 0));
		}

		internal Font StyleFont(HighlightingStyle style)
		{
			FontStyle fs = style == null ? FontStyle.Regular : (style.Bold ? FontStyle.Bold : 0) | (style.Italic ? FontStyle.Italic : 0) | (style.Underline ? FontStyle.Underline : 0);
			Font font;
			if (!fonts.TryGetValue(fs, out font))
				fonts[fs] = font = new Font(textFont, fs);
			return font;
		}

		internal float CharWidth { get; private set; }
		internal int LineHeight { get; private set; }

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			Measure();
		}

		private void Measure()
		{
			fonts.Clear();
			// The text is laid out in equal columns, so a proportional font is drawn as a
			// fixed-pitch one of its size.
			textFont = Font;
			if (TextRenderer.MeasureText("iiiii", Font).Width != TextRenderer.MeasureText("MMMMM", Font).Width)
				textFont = new Font(FontFamily.GenericMonospace, Font.Size, Font.Style);
			Size size = TextRenderer.MeasureText("MMMMMMMMMM", textFont, Size.Empty, TextFormatFlags.NoPadding);
			CharWidth = Math.Max(1f, size.Width / 10f);
			LineHeight = Math.Max(size.Height, MinimumDisplayLineHeight);
			Changed();
		}

		/// <summary>The document as display lines: collapsed outlining nodes folded into their first line.</summary>
		internal List<DisplayLine> DisplayLines
		{
			get
			{
				if (displayLines == null)
					displayLines = DisplayLine.Build(document);
				return displayLines;
			}
		}

		internal int DisplayLineIndex(int offset)
		{
			List<DisplayLine> lines = DisplayLines;
			int low = 0, high = lines.Count - 1;
			while (low < high)
			{
				int mid = (low + high + 1) / 2;
				if (lines[mid].Start <= offset)
					low = mid;
				else
					high = mid - 1;
			}
			return low;
		}

		/// <summary>Lays the views out: two rows with a horizontal split, two columns with a vertical one.</summary>
		private void ArrangeViews()
		{
			int rows = horizontalSplit > 0 ? 2 : 1, columns = verticalSplit > 0 ? 2 : 1;
			while (views.Count < rows * columns)
				views.Add(new EditorView(this, selectedView));
			while (views.Count > rows * columns)
			{
				EditorView last = views[views.Count - 1];
				views.RemoveAt(views.Count - 1);
				last.Dispose();
				if (selectedView == last)
					selectedView = views[0];
			}
			Rectangle area = ClientRectangle;
			int h = Math.Min(horizontalSplit, area.Height - 20), v = Math.Min(verticalSplit, area.Width - 20);
			for (int i = 0; i < views.Count; i++)
			{
				int row = i / columns, column = i % columns;
				int top = row == 0 ? 0 : h + 3, bottom = rows == 1 || row == 1 ? area.Height : h;
				int left = column == 0 ? 0 : v + 3, right = columns == 1 || column == 1 ? area.Width : v;
				views[i].SetBounds(new Rectangle(left, top, Math.Max(0, right - left), Math.Max(0, bottom - top)));
			}
			Invalidate();
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			ArrangeViews();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (paintSuspended > 0)
				return;
			e.Graphics.Clear(SystemColors.ControlDark);
			foreach (EditorView view in views)
				view.Paint(e.Graphics, Focused && view == selectedView);
		}

		protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
		protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Left: case Keys.Right: case Keys.Up: case Keys.Down: case Keys.Home: case Keys.End:
				case Keys.PageUp: case Keys.PageDown: case Keys.Tab: case Keys.Enter: case Keys.Escape:
					return (keyData & Keys.Alt) == 0;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (!e.Handled)
				selectedView.KeyDown(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (!e.Handled && e.KeyChar >= ' ' && (ModifierKeys & Keys.Control) == 0)
				selectedView.KeyPress(e.KeyChar);
		}

		private EditorView ViewAt(Point p)
		{
			foreach (EditorView view in views)
				if (view.Bounds.Contains(p))
					return view;
			return selectedView;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			EditorView view = ViewAt(e.Location);
			SelectView(view);
			Token token = view.TokenAt(e.Location);
			if (token != null && TokenMouseDown != null)
			{
				TokenMouseEventArgs args = new TokenMouseEventArgs(token, e.Button);
				TokenMouseDown(this, args);
				if (args.Cancel)
					return;
			}
			view.MouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (e.Button == MouseButtons.Left)
				selectedView.MouseDrag(e.Location);
			Token token = ViewAt(e.Location).TokenAt(e.Location);
			if (token != hoverToken)
			{
				hoverToken = token;
				hoverPoint = e.Location;
				toolTip.Hide(this);
				ResetMouseEventArgs();
			}
		}

		/// <summary>Raises TokenMouseHover for the token under the mouse and shows its tool tip text.</summary>
		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover(e);
			if (hoverToken == null || TokenMouseHover == null)
				return;
			TokenMouseEventArgs args = new TokenMouseEventArgs(hoverToken, MouseButtons.None);
			TokenMouseHover(this, args);
			if (!string.IsNullOrEmpty(args.ToolTipText))
				toolTip.Show(IntelliPrompt.PlainText(args.ToolTipText), this, hoverPoint.X, hoverPoint.Y + LineHeight);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			EditorView view = ViewAt(e.Location);
			view.FirstVisibleDisplayLineIndex -= e.Delta / 40;
		}

		/// <summary>Prints the document, after the print dialog when asked; with no printer installed the pages are only drawn.</summary>
		public void Print(bool showDialog)
		{
			if (PrinterSettings.InstalledPrinters.Count == 0)
			{
				foreach (Bitmap page in printSettings.RenderPages())
					page.Dispose();
				return;
			}
			if (showDialog)
			{
				using (PrintDialog dialog = new PrintDialog())
				{
					dialog.Document = printSettings.PrintDocument;
					if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
						return;
				}
			}
			printSettings.PrintDocument.Print();
		}

		/// <summary>Shows the pages in the preview dialog; with no printer installed, as pictures in a plain window.</summary>
		public void PrintPreview()
		{
			if (PrinterSettings.InstalledPrinters.Count == 0)
			{
				using (Form preview = new Form())
				{
					preview.Text = printSettings.DocumentTitle;
					preview.Size = new Size(700, 800);
					FlowLayoutPanel panel = new FlowLayoutPanel();
					panel.Dock = DockStyle.Fill;
					panel.AutoScroll = true;
					foreach (Bitmap page in printSettings.RenderPages())
						panel.Controls.Add(new PictureBox { Image = page, Size = page.Size, BorderStyle = BorderStyle.FixedSingle });
					preview.Controls.Add(panel);
					preview.ShowDialog(FindForm());
				}
				return;
			}
			using (PrintPreviewDialog dialog = new PrintPreviewDialog())
			{
				dialog.Document = printSettings.PrintDocument;
				dialog.ShowDialog(FindForm());
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				intelliPrompt.MemberList.Hide();
				intelliPrompt.InfoTip.Hide();
				toolTip.Dispose();
			}
			base.Dispose(disposing);
		}
	}

	/// <summary>A line as shown: from a line start to a line end, with the folded ranges inside it.</summary>
	internal class DisplayLine
	{
		public int Start, End;
		public List<OutliningNode> Folds = new List<OutliningNode>();

		public static List<DisplayLine> Build(Document document)
		{
			List<OutliningNode> hidden = new List<OutliningNode>();
			Collect(document.Outlining.RootNode, hidden);
			hidden.Sort(delegate(OutliningNode a, OutliningNode b) { return a.StartOffset.CompareTo(b.StartOffset); });
			List<DisplayLine> lines = new List<DisplayLine>();
			int offset = 0, h = 0;
			while (true)
			{
				DisplayLine line = new DisplayLine();
				line.Start = offset;
				int end = document.LineEndOffset(document.LineIndex(offset));
				while (h < hidden.Count && hidden[h].StartOffset <= end)
				{
					if (hidden[h].StartOffset >= offset && hidden[h].EndOffset > hidden[h].StartOffset)
					{
						line.Folds.Add(hidden[h]);
						offset = hidden[h].EndOffset;
						end = document.LineEndOffset(document.LineIndex(offset));
					}
					h++;
				}
				line.End = end;
				lines.Add(line);
				if (end >= document.Length)
					return lines;
				offset = end + 1;
			}
		}

		private static void Collect(OutliningNode node, List<OutliningNode> hidden)
		{
			foreach (OutliningNode child in node)
			{
				if (!child.Expanded)
					hidden.Add(child);
				else
					Collect(child, hidden);
			}
		}

		/// <summary>The pieces of the line: text ranges (Node null) and folds.</summary>
		public IEnumerable<KeyValuePair<int, OutliningNode>> Pieces()
		{
			int at = Start;
			foreach (OutliningNode fold in Folds)
			{
				yield return new KeyValuePair<int, OutliningNode>(at, null);
				yield return new KeyValuePair<int, OutliningNode>(fold.StartOffset, fold);
				at = fold.EndOffset;
			}
			yield return new KeyValuePair<int, OutliningNode>(at, null);
		}

		public int PieceEnd(int start, OutliningNode fold)
		{
			if (fold != null)
				return fold.EndOffset;
			foreach (OutliningNode f in Folds)
				if (f.StartOffset >= start)
					return f.StartOffset;
			return End;
		}
	}

	/// <summary>One pane of the editor with its own selection and scroll position.</summary>
	public class EditorView
	{
		private SyntaxEditor editor;
		private Selection selection;
		private Caret caret;
		private FindReplace findReplace;
		private VScrollBar vbar = new VScrollBar();
		private HScrollBar hbar = new HScrollBar();
		private int firstLine, firstColumn, desiredColumn = -1;
		private Rectangle bounds;

		internal EditorView(SyntaxEditor editor) : this(editor, null) { }

		internal EditorView(SyntaxEditor editor, EditorView copyOf)
		{
			this.editor = editor;
			selection = new Selection(this);
			caret = new Caret(this);
			findReplace = new FindReplace(this);
			vbar.TabStop = hbar.TabStop = false;
			vbar.Scroll += delegate { firstLine = vbar.Value; editor.Invalidate(); };
			hbar.Scroll += delegate { firstColumn = hbar.Value; editor.Invalidate(); };
			editor.Controls.Add(vbar);
			editor.Controls.Add(hbar);
			if (copyOf != null)
			{
				selection.Set(copyOf.Selection.StartOffset, copyOf.Selection.EndOffset);
				firstLine = copyOf.firstLine;
			}
		}

		public SyntaxEditor Editor { get { return editor; } }
		public Selection Selection { get { return selection; } }
		public Caret Caret { get { return caret; } }
		public FindReplace FindReplace { get { return findReplace; } }
		internal Rectangle Bounds { get { return bounds; } }
		private Document Document { get { return editor.Document; } }
		private int TextLeft { get { return bounds.Left + 14 + (editor.LineNumberMarginVisible ? (int)(editor.CharWidth * Math.Max(3, Document.Lines.Count.ToString().Length)) + 8 : 0); } }

		public string SelectedText
		{
			get { return Document.GetSubstring(selection.FirstOffset, selection.Length); }
			set { ReplaceSelection(value, "Replace"); }
		}

		public int VisibleDisplayLineCount { get { return Math.Max(1, (bounds.Height - hbar.Height) / Math.Max(1, editor.LineHeight)); } }

		public int FirstVisibleDisplayLineIndex
		{
			get { return firstLine; }
			set
			{
				firstLine = Math.Max(0, Math.Min(value, editor.DisplayLines.Count - 1));
				UpdateScrollBars();
				editor.Invalidate();
			}
		}

		public bool Focus()
		{
			editor.SelectView(this);
			return editor.Focus();
		}

		internal void Dispose()
		{
			vbar.Dispose();
			hbar.Dispose();
		}

		internal void Reset()
		{
			selection.Set(0, 0);
			firstLine = firstColumn = 0;
		}

		internal void SetBounds(Rectangle r)
		{
			bounds = r;
			vbar.SetBounds(r.Right - vbar.Width, r.Top, vbar.Width, Math.Max(0, r.Height - hbar.Height));
			hbar.SetBounds(r.Left, r.Bottom - hbar.Height, Math.Max(0, r.Width - vbar.Width), hbar.Height);
			UpdateScrollBars();
		}

		internal void UpdateScrollBars()
		{
			int visible = VisibleDisplayLineCount, count = editor.DisplayLines.Count;
			firstLine = Math.Max(0, Math.Min(firstLine, count - 1));
			vbar.Maximum = Math.Max(0, count - 1 + visible - 1);
			vbar.LargeChange = visible;
			vbar.Value = Math.Min(firstLine, vbar.Maximum);
			int longest = 0;
			foreach (DisplayLine line in editor.DisplayLines)
				longest = Math.Max(longest, line.End - line.Start);
			hbar.Maximum = longest + 10;
			hbar.LargeChange = Math.Max(1, (int)((bounds.Width - TextLeft + bounds.Left) / editor.CharWidth));
			hbar.Value = Math.Min(firstColumn, hbar.Maximum);
		}

		/// <summary>Moves this view's selection with the text after a change (a loaded file puts the caret at its start); the view that changed it puts its caret itself.</summary>
		internal void OnTextChanged(DocumentModification m, bool selected)
		{
			if (m.HasFlag(DocumentModificationFlags.Load))
			{
				selection.Set(0, 0);
				return;
			}
			if (selected && (m.HasFlag(DocumentModificationFlags.Undo) || m.HasFlag(DocumentModificationFlags.Redo)))
			{
				selection.Set(m.InsertionEndOffset, m.InsertionEndOffset);
				ScrollToCaret();
				return;
			}
			selection.Set(Shift(selection.StartOffset, m), Shift(selection.EndOffset, m));
		}

		private static int Shift(int value, DocumentModification m)
		{
			if (value >= m.StartOffset + m.DeletionLength)
				return value + m.InsertionLength - m.DeletionLength;
			return Math.Min(value, m.StartOffset);
		}

		// ---- columns and points ----

		private int TabSize { get { return Math.Max(1, Document.SpacesInTab); } }

		/// <summary>The display column of an offset in its display line (tabs expanded, folds as their text).</summary>
		internal int ColumnOf(DisplayLine line, int offset)
		{
			int column = 0;
			string text = Document.Text;
			foreach (KeyValuePair<int, OutliningNode> piece in line.Pieces())
			{
				int end = line.PieceEnd(piece.Key, piece.Value);
				if (piece.Value != null)
				{
					if (offset < end)
						return column;
					column += piece.Value.CollapsedText.Length + 2;
					continue;
				}
				for (int i = piece.Key; i < end; i++)
				{
					if (i >= offset)
						return column;
					column = text[i] == '\t' ? (column / TabSize + 1) * TabSize : column + 1;
				}
				if (offset <= end)
					return column;
			}
			return column;
		}

		/// <summary>The offset nearest to a display column of a display line.</summary>
		internal int OffsetAt(DisplayLine line, int targetColumn)
		{
			int column = 0;
			string text = Document.Text;
			foreach (KeyValuePair<int, OutliningNode> piece in line.Pieces())
			{
				int end = line.PieceEnd(piece.Key, piece.Value);
				if (piece.Value != null)
				{
					int width = piece.Value.CollapsedText.Length + 2;
					if (targetColumn < column + width)
						return targetColumn < column + width / 2 ? piece.Key : end;
					column += width;
					continue;
				}
				for (int i = piece.Key; i < end; i++)
				{
					int next = text[i] == '\t' ? (column / TabSize + 1) * TabSize : column + 1;
					if (targetColumn < next)
						return targetColumn - column <= (next - column) / 2 ? i : i + 1;
					column = next;
				}
			}
			return line.End;
		}

		/// <summary>The top left of the character at the offset, in the editor's coordinates.</summary>
		internal Point PointOf(int offset)
		{
			int index = editor.DisplayLineIndex(offset);
			return new Point(TextLeft + (int)((ColumnOf(editor.DisplayLines[index], offset) - firstColumn) * editor.CharWidth), bounds.Top + (index - firstLine) * editor.LineHeight);
		}

		internal int OffsetAtPoint(Point p)
		{
			int index = Math.Max(0, Math.Min(firstLine + (p.Y - bounds.Top) / Math.Max(1, editor.LineHeight), editor.DisplayLines.Count - 1));
			int column = (int)Math.Round((p.X - TextLeft) / editor.CharWidth) + firstColumn;
			return OffsetAt(editor.DisplayLines[index], Math.Max(0, column));
		}

		/// <summary>The token under a point of the text, or null off the text.</summary>
		internal Token TokenAt(Point p)
		{
			if (!bounds.Contains(p) || p.X < TextLeft || p.Y > bounds.Top + (editor.DisplayLines.Count - firstLine) * editor.LineHeight)
				return null;
			int index = firstLine + (p.Y - bounds.Top) / Math.Max(1, editor.LineHeight);
			int offset = OffsetAt(editor.DisplayLines[Math.Min(index, editor.DisplayLines.Count - 1)], (int)((p.X - TextLeft) / editor.CharWidth) + firstColumn);
			if (offset >= Document.Length || Document.Text[offset] == '\n')
				return null;
			return Document.Tokens.GetTokenAtOffset(offset);
		}

		// ---- painting ----

		internal void Paint(Graphics g, bool showCaret)
		{
			if (bounds.Width <= 0 || bounds.Height <= 0)
				return;
			Region clip = g.Clip;
			g.SetClip(new Rectangle(bounds.X, bounds.Y, bounds.Width - vbar.Width, bounds.Height - hbar.Height));
			Color back = Document.Language.BackColor.IsEmpty || Document.Language.BackColor == Color.Transparent ? editor.BackColor : Document.Language.BackColor;
			using (Brush brush = new SolidBrush(back))
				g.FillRectangle(brush, bounds);
			g.FillRectangle(SystemBrushes.Control, bounds.Left, bounds.Top, TextLeft - bounds.Left - 4, bounds.Height);
			List<DisplayLine> lines = editor.DisplayLines;
			int lineHeight = editor.LineHeight, caretLine = editor.DisplayLineIndex(caret.Offset);
			for (int i = firstLine; i < lines.Count && i < firstLine + VisibleDisplayLineCount + 1; i++)
			{
				int y = bounds.Top + (i - firstLine) * lineHeight;
				DisplayLine line = lines[i];
				int lineIndex = Document.LineIndex(line.Start);
				if (editor.LineNumberMarginVisible)
					TextRenderer.DrawText(g, (lineIndex + 1).ToString(), editor.Font, new Rectangle(bounds.Left + 14, y, TextLeft - bounds.Left - 20, lineHeight), Color.Teal, TextFormatFlags.Right | TextFormatFlags.NoPadding);
				foreach (Indicator indicator in Document.Indicators.Items)
					if (indicator is LineIndicator && indicator.StartOffset >= line.Start && indicator.StartOffset <= line.End)
						using (Brush brush = new SolidBrush(indicator.Color))
							g.FillRectangle(brush, bounds.Left + 2, y + 2, 10, lineHeight - 4);
				if (editor.CurrentLineHighlightingVisible && i == caretLine)
					g.FillRectangle(Brushes.LightYellow, TextLeft, y, bounds.Width, lineHeight);
				PaintLine(g, line, y);
			}
			if (showCaret && caretLine >= firstLine)
			{
				Point p = PointOf(caret.Offset);
				g.FillRectangle(Brushes.Black, p.X, p.Y, 2, lineHeight);
			}
			g.Clip = clip;
		}

		private void PaintLine(Graphics g, DisplayLine line, int y)
		{
			string text = Document.Text;
			foreach (KeyValuePair<int, OutliningNode> piece in line.Pieces())
			{
				int end = line.PieceEnd(piece.Key, piece.Value);
				int x = TextLeft + (int)((ColumnOf(line, piece.Key) - firstColumn) * editor.CharWidth);
				if (piece.Value != null)
				{
					Rectangle box = new Rectangle(x + 2, y + 1, (int)(editor.CharWidth * piece.Value.CollapsedText.Length) + (int)editor.CharWidth, editor.LineHeight - 2);
					g.DrawRectangle(Pens.Gray, box);
					TextRenderer.DrawText(g, piece.Value.CollapsedText, editor.Font, new Point(box.X + (int)(editor.CharWidth / 2), y), Color.Gray, TextFormatFlags.NoPadding);
					continue;
				}
				if (end <= piece.Key)
					continue;
				TokenCollection tokens = Document.Tokens;
				for (int t = tokens.IndexOf(piece.Key); t < tokens.Count && tokens[t].StartOffset < end; t++)
				{
					Token token = tokens[t];
					int from = Math.Max(piece.Key, token.StartOffset), to = Math.Min(end, token.EndOffset);
					if (to > from)
						PaintRun(g, line, from, to, y, token.Style);
				}
			}
		}

		private void PaintRun(Graphics g, DisplayLine line, int from, int to, int y, HighlightingStyle style)
		{
			int x1 = TextLeft + (int)((ColumnOf(line, from) - firstColumn) * editor.CharWidth);
			int x2 = TextLeft + (int)((ColumnOf(line, to) - firstColumn) * editor.CharWidth);
			if (x2 < bounds.Left || x1 > bounds.Right)
				return;
			Color back = Color.Empty;
			if (style != null && !style.BackColor.IsEmpty && style.BackColor.A > 0)
				back = style.BackColor;
			foreach (Indicator indicator in Document.Indicators.Items)
				if (indicator is SpanIndicator && indicator.StartOffset < to && indicator.EndOffset > from)
					back = indicator.Color;
			if (!back.IsEmpty)
				using (Brush brush = new SolidBrush(back))
					g.FillRectangle(brush, x1, y, x2 - x1, editor.LineHeight);
			int s1 = Math.Max(from, selection.FirstOffset), s2 = Math.Min(to, selection.LastOffset);
			if (s2 > s1)
			{
				int a = TextLeft + (int)((ColumnOf(line, s1) - firstColumn) * editor.CharWidth), b = TextLeft + (int)((ColumnOf(line, s2) - firstColumn) * editor.CharWidth);
				g.FillRectangle(editor.Focused ? SystemBrushes.Highlight : Brushes.LightGray, a, y, b - a, editor.LineHeight);
			}
			string part = Document.Text.Substring(from, to - from);
			if (part.IndexOf('\t') >= 0 || (editor.WhitespaceSpacesVisible && part.IndexOf(' ') >= 0))
			{
				for (int i = from; i < to; i++)
					PaintRun(g, line, i, Document.Text[i], y, style);
				return;
			}
			Color fore = style != null && !style.ForeColor.IsEmpty ? style.ForeColor : editor.ForeColor;
			TextRenderer.DrawText(g, part, editor.StyleFont(style), new Point(x1, y), fore, TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
		}

		private void PaintRun(Graphics g, DisplayLine line, int at, char c, int y, HighlightingStyle style)
		{
			string shown = c == '\t' ? (editor.WhitespaceTabsVisible ? "\u2192" : string.Empty) : c == ' ' && editor.WhitespaceSpacesVisible ? "\u00b7" : c.ToString();
			if (shown.Length == 0)
				return;
			Color fore = c == '\t' || c == ' ' ? Color.DarkGray : style != null && !style.ForeColor.IsEmpty ? style.ForeColor : editor.ForeColor;
			int x = TextLeft + (int)((ColumnOf(line, at) - firstColumn) * editor.CharWidth);
			TextRenderer.DrawText(g, shown, editor.StyleFont(style), new Point(x, y), fore, TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
		}

		// ---- caret moves ----

		internal void OnSelectionChanged()
		{
			desiredColumn = -1;
			editor.OnSelectionChanged(this);
		}

		/// <summary>Scrolls so that the caret's line and column are shown.</summary>
		public void ScrollToCaret()
		{
			int index = editor.DisplayLineIndex(caret.Offset);
			if (index < firstLine)
				firstLine = index;
			else if (index >= firstLine + VisibleDisplayLineCount)
				firstLine = index - VisibleDisplayLineCount + 1;
			int column = ColumnOf(editor.DisplayLines[index], caret.Offset), width = hbar.LargeChange;
			if (width > 8 && column < firstColumn)
				firstColumn = Math.Max(0, column - 4);
			else if (width > 8 && column >= firstColumn + width)
				firstColumn = column - width + 4;
			UpdateScrollBars();
			editor.Invalidate();
		}

		private void MoveTo(int offset, bool extend)
		{
			selection.Set(extend ? selection.StartOffset : offset, offset);
			ScrollToCaret();
		}

		private void MoveLines(int delta, bool extend)
		{
			List<DisplayLine> lines = editor.DisplayLines;
			int index = editor.DisplayLineIndex(caret.Offset);
			int column = desiredColumn >= 0 ? desiredColumn : ColumnOf(lines[index], caret.Offset);
			int target = Math.Max(0, Math.Min(index + delta, lines.Count - 1));
			if (Math.Abs(delta) > 1)
				firstLine = Math.Max(0, firstLine + delta);
			MoveTo(OffsetAt(lines[target], column), extend);
			desiredColumn = column;
		}

		/// <summary>One character left or right, stepping over folds whole.</summary>
		private int Step(int offset, int direction)
		{
			DisplayLine line = editor.DisplayLines[editor.DisplayLineIndex(offset)];
			foreach (OutliningNode fold in line.Folds)
			{
				if (direction > 0 && offset == fold.StartOffset)
					return fold.EndOffset;
				if (direction < 0 && offset == fold.EndOffset)
					return fold.StartOffset;
			}
			return Math.Max(0, Math.Min(Document.Length, offset + direction));
		}

		private int WordStep(int offset, int direction)
		{
			string text = Document.Text;
			if (direction < 0)
			{
				while (offset > 0 && char.IsWhiteSpace(text[offset - 1])) offset--;
				bool word = offset > 0 && LexicalPatternGroup.IsWord(text[offset - 1]);
				while (offset > 0 && !char.IsWhiteSpace(text[offset - 1]) && LexicalPatternGroup.IsWord(text[offset - 1]) == word) offset--;
				return offset;
			}
			if (offset < text.Length)
			{
				bool word = LexicalPatternGroup.IsWord(text[offset]);
				while (offset < text.Length && !char.IsWhiteSpace(text[offset]) && LexicalPatternGroup.IsWord(text[offset]) == word) offset++;
			}
			while (offset < text.Length && char.IsWhiteSpace(text[offset])) offset++;
			return offset;
		}

		internal void KeyDown(KeyEventArgs e)
		{
			bool shift = e.Shift, ctrl = e.Control;
			if (!ctrl && !e.Alt && editor.IntelliPrompt.MemberList.HandleKey(e.KeyCode))
			{
				e.Handled = true;
				return;
			}
			IncrementalSearch search = findReplace.IncrementalSearch;
			if (search.Active)
			{
				if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Enter)
				{
					search.Active = false;
					e.Handled = true;
					return;
				}
				if (e.KeyCode == Keys.Back)
				{
					search.Backspace();
					e.Handled = true;
					return;
				}
				if (ctrl || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Home || e.KeyCode == Keys.End || e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown || e.KeyCode == Keys.Delete || e.KeyCode == Keys.Tab)
					search.Active = false;
			}
			int offset = caret.Offset;
			switch (e.KeyCode)
			{
				case Keys.Left: MoveTo(ctrl ? WordStep(offset, -1) : Step(offset, -1), shift); break;
				case Keys.Right: MoveTo(ctrl ? WordStep(offset, 1) : Step(offset, 1), shift); break;
				case Keys.Up: MoveLines(-1, shift); break;
				case Keys.Down: MoveLines(1, shift); break;
				case Keys.PageUp: MoveLines(-VisibleDisplayLineCount, shift); break;
				case Keys.PageDown: MoveLines(VisibleDisplayLineCount, shift); break;
				case Keys.Home:
					if (ctrl)
						MoveTo(0, shift);
					else
					{
						DisplayLine line = editor.DisplayLines[editor.DisplayLineIndex(offset)];
						int first = line.Start;
						while (first < line.End && (Document.Text[first] == ' ' || Document.Text[first] == '\t'))
							first++;
						MoveTo(offset == first ? line.Start : first, shift);
					}
					break;
				case Keys.End: MoveTo(ctrl ? Document.Length : editor.DisplayLines[editor.DisplayLineIndex(offset)].End, shift); break;
				case Keys.Back:
					if (selection.Length > 0)
						ReplaceSelection(string.Empty, "Delete");
					else if (offset > 0)
					{
						int from = Step(offset, -1);
						ReplaceRange(from, offset - from, string.Empty, "Delete", from);
					}
					break;
				case Keys.Delete: Delete(); break;
				case Keys.Enter: NewLine(); break;
				case Keys.Tab:
					if (shift)
						Outdent();
					else if (Document.LineIndex(selection.FirstOffset) != Document.LineIndex(selection.LastOffset))
						Indent();
					else
						ReplaceSelection(ConvertTabs(1, ColumnOf(editor.DisplayLines[editor.DisplayLineIndex(selection.FirstOffset)], selection.FirstOffset)), "Typing");
					break;
				case Keys.Escape:
					editor.IntelliPrompt.InfoTip.Hide();
					break;
				case Keys.A: if (ctrl) selection.SelectAll(); else return; break;
				case Keys.C: if (ctrl) CopyToClipboard(); else return; break;
				case Keys.X: if (ctrl) CutToClipboard(); else return; break;
				case Keys.V: if (ctrl) PasteFromClipboard(); else return; break;
				case Keys.Z: if (ctrl) Document.UndoRedo.Undo(); else return; break;
				case Keys.Y: if (ctrl) Document.UndoRedo.Redo(); else return; break;
				default: return;
			}
			e.Handled = true;
		}

		/// <summary>Types a character, then raises the triggers of that character.</summary>
		internal void KeyPress(char c)
		{
			if (findReplace.IncrementalSearch.Active)
			{
				findReplace.IncrementalSearch.Type(c);
				return;
			}
			if (Document.ReadOnly)
				return;
			ReplaceSelection(c.ToString(), "Typing");
			if (!LexicalPatternGroup.IsWord(c))
				editor.IntelliPrompt.MemberList.Hide();
			Token token = Document.Tokens.GetTokenAtOffset(Math.Max(0, caret.Offset - 1));
			List<SyntaxLanguage> languages = new List<SyntaxLanguage> { Document.Language };
			foreach (SyntaxLanguage child in Document.Language.ChildLanguages)
				languages.Add(child);
			foreach (SyntaxLanguage language in languages)
			{
				foreach (Trigger trigger in language.Triggers)
				{
					KeyPressTrigger key = trigger as KeyPressTrigger;
					if (key == null || key.Character != c)
						continue;
					if (key.ValidLexicalStates.Count > 0 ? key.ValidLexicalStates.Contains(token.LexicalState) : (language == Document.Language || token.Language == language))
						editor.OnTrigger(key);
				}
			}
		}

		/// <summary>A line break, indented as the SmartIndent handlers decide (starting from the current line's indent).</summary>
		private void NewLine()
		{
			int start = Document.LineStarts[Document.LineIndex(selection.FirstOffset)], end = start;
			while (end < selection.FirstOffset && (Document.Text[end] == ' ' || Document.Text[end] == '\t'))
				end++;
			int columns = ColumnOf(editor.DisplayLines[editor.DisplayLineIndex(start)], end) - ColumnOf(editor.DisplayLines[editor.DisplayLineIndex(start)], start);
			SmartIndentEventArgs args = new SmartIndentEventArgs(columns / TabSize);
			editor.OnSmartIndent(args);
			string indent = args.IndentAmount == columns / TabSize ? Document.GetSubstring(start, end - start) : IndentText(Math.Max(0, args.IndentAmount));
			ReplaceSelection("\n" + indent, "Enter");
		}

		private string IndentText(int levels)
		{
			return editor.ConvertTabsToSpaces ? new string(' ', levels * TabSize) : new string('\t', levels);
		}

		private string ConvertTabs(int levels, int column)
		{
			return editor.ConvertTabsToSpaces ? new string(' ', levels * TabSize - column % TabSize) : IndentText(levels);
		}

		// ---- mouse ----

		internal void MouseDown(MouseEventArgs e)
		{
			if (e.X < TextLeft)
				return;
			int offset = OffsetAtPoint(e.Location);
			foreach (OutliningNode fold in editor.DisplayLines[editor.DisplayLineIndex(offset)].Folds)
			{
				if (fold.StartOffset == offset || fold.EndOffset == offset)
				{
					Point p = PointOf(fold.StartOffset);
					if (e.X >= p.X && e.X < p.X + (fold.CollapsedText.Length + 2) * editor.CharWidth)
					{
						fold.Expanded = true;
						return;
					}
				}
			}
			if (e.Button != MouseButtons.Left)
			{
				if (offset < selection.FirstOffset || offset > selection.LastOffset)
					MoveTo(offset, false);
				return;
			}
			if (e.Clicks == 2)
			{
				selection.Set(offset, offset);
				selection.SelectWord();
				return;
			}
			MoveTo(offset, (Control.ModifierKeys & Keys.Shift) != 0);
		}

		internal void MouseDrag(Point p)
		{
			if (p.X >= TextLeft - 4)
				MoveTo(OffsetAtPoint(p), true);
		}

		// ---- editing commands ----

		/// <summary>Replaces a range as one undo step and puts the caret at caretAfter.</summary>
		internal void ReplaceRange(int offset, int length, string text, string step, int caretAfter)
		{
			if (Document.ReadOnly)
				return;
			Document.Replace(offset, length, text, step, DocumentModificationFlags.None);
			selection.Set(caretAfter, caretAfter);
			ScrollToCaret();
		}

		private void ReplaceSelection(string text, string step)
		{
			text = (text ?? string.Empty).Replace("\r\n", "\n").Replace('\r', '\n');
			ReplaceRange(selection.FirstOffset, selection.Length, text, step, selection.FirstOffset + text.Length);
		}

		public void CopyToClipboard()
		{
			if (selection.Length > 0)
				Clipboard.SetText(SelectedText.Replace("\n", Environment.NewLine));
		}

		public void CutToClipboard()
		{
			if (selection.Length == 0 || Document.ReadOnly)
				return;
			CopyToClipboard();
			ReplaceSelection(string.Empty, "Cut");
		}

		public void PasteFromClipboard()
		{
			if (Clipboard.ContainsText())
				ReplaceSelection(Clipboard.GetText(), "Paste");
		}

		/// <summary>Deletes the selection, or the character after the caret.</summary>
		public void Delete()
		{
			if (selection.Length > 0)
				ReplaceSelection(string.Empty, "Delete");
			else if (caret.Offset < Document.Length)
				ReplaceRange(caret.Offset, Step(caret.Offset, 1) - caret.Offset, string.Empty, "Delete", caret.Offset);
		}

		/// <summary>Upper or lower case for the selection (or the character after the caret), which stays selected.</summary>
		public void ChangeCharacterCasing(CharacterCasing casing)
		{
			int first = selection.FirstOffset, length = selection.Length > 0 ? selection.Length : Math.Min(1, Document.Length - first);
			string text = Document.GetSubstring(first, length);
			text = casing == CharacterCasing.Upper ? text.ToUpperInvariant() : casing == CharacterCasing.Lower ? text.ToLowerInvariant() : text;
			int anchor = selection.StartOffset, end = selection.EndOffset;
			ReplaceRange(first, length, text, "Change Case", first);
			selection.Set(anchor, end);
		}

		/// <summary>Removes the spaces and tabs around the caret, or in the selection.</summary>
		public void DeleteHorizontalWhitespace()
		{
			string text = Document.Text;
			if (selection.Length > 0)
			{
				string cleaned = System.Text.RegularExpressions.Regex.Replace(SelectedText, "[ \t]+", string.Empty);
				int first = selection.FirstOffset;
				ReplaceRange(first, selection.Length, cleaned, "Delete Horizontal Whitespace", first);
				selection.Set(first, first + cleaned.Length);
				return;
			}
			int start = caret.Offset, end = start;
			while (start > 0 && (text[start - 1] == ' ' || text[start - 1] == '\t')) start--;
			while (end < text.Length && (text[end] == ' ' || text[end] == '\t')) end++;
			if (end > start)
				ReplaceRange(start, end - start, string.Empty, "Delete Horizontal Whitespace", start);
		}

		/// <summary>Changes each line of the selection (or the caret's line) as one step, keeping the lines selected.</summary>
		private void EditLines(Func<string, string> change, string step)
		{
			int firstLine = Document.LineIndex(selection.FirstOffset), lastLine = Document.LineIndex(selection.LastOffset);
			if (lastLine > firstLine && selection.LastOffset == Document.LineStarts[lastLine])
				lastLine--;
			int start = Document.LineStarts[firstLine], end = Document.LineEndOffset(lastLine);
			bool empty = selection.Length == 0;
			int caretLineDelta = 0, caretOffset = caret.Offset;
			string[] lines = Document.GetSubstring(start, end - start).Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				string changed = change(lines[i]);
				if (i == 0)
					caretLineDelta = changed.Length - lines[i].Length;
				lines[i] = changed;
			}
			string result = string.Join("\n", lines);
			ReplaceRange(start, end - start, result, step, start);
			if (empty)
				selection.Set(Math.Max(start, caretOffset + caretLineDelta), Math.Max(start, caretOffset + caretLineDelta));
			else
				selection.Set(start, start + result.Length);
		}

		/// <summary>One more indent level for the lines of the selection (empty ones skipped when there are several).</summary>
		public void Indent()
		{
			bool several = Document.LineIndex(selection.FirstOffset) != Document.LineIndex(selection.LastOffset);
			EditLines(delegate(string line) { return line.Length > 0 || !several ? IndentText(1) + line : line; }, "Indent");
		}

		public void Outdent()
		{
			EditLines(delegate(string line)
			{
				if (line.StartsWith("\t"))
					return line.Substring(1);
				int n = 0;
				while (n < TabSize && n < line.Length && line[n] == ' ')
					n++;
				return line.Substring(n);
			}, "Outdent");
		}

		/// <summary>Wraps the selection in the two texts; the wrapped text stays selected (an empty one leaves the caret between).</summary>
		public void InsertSurroundingText(string before, string after)
		{
			int first = selection.FirstOffset;
			string inner = SelectedText;
			before = (before ?? string.Empty).Replace("\r\n", "\n");
			after = (after ?? string.Empty).Replace("\r\n", "\n");
			ReplaceRange(first, selection.Length, before + inner + after, "Insert Surrounding Text", first);
			selection.Set(first + before.Length, first + before.Length + inner.Length);
		}

		public void GoToLine(int lineIndex)
		{
			GoToLine(lineIndex, 0);
		}

		/// <summary>Puts the caret at the start of the line, scrolled so that the context lines around it show.</summary>
		public void GoToLine(int lineIndex, int contextLines)
		{
			lineIndex = Math.Max(0, Math.Min(lineIndex, Document.Lines.Count - 1));
			int offset = Document.LineStarts[lineIndex];
			selection.Set(offset, offset);
			int index = editor.DisplayLineIndex(offset);
			if (index - contextLines < firstLine || index + contextLines >= firstLine + VisibleDisplayLineCount)
				firstLine = Math.Max(0, index - contextLines);
			ScrollToCaret();
		}

		public void GotoNextLineIndicator(string indicatorName)
		{
			GotoLineIndicator(indicatorName, 1);
		}

		public void GotoPreviousLineIndicator(string indicatorName)
		{
			GotoLineIndicator(indicatorName, -1);
		}

		/// <summary>The next (or previous) line with an indicator of the name, wrapping around the document.</summary>
		private void GotoLineIndicator(string name, int direction)
		{
			List<int> lines = new List<int>();
			foreach (Indicator i in Document.Indicators.Items)
				if (i is LineIndicator && i.Name == name)
					lines.Add(Document.LineIndex(i.StartOffset));
			if (lines.Count == 0)
				return;
			lines.Sort();
			int current = Document.LineIndex(caret.Offset);
			int target = direction > 0 ? lines.Find(delegate(int l) { return l > current; }) : lines.FindLast(delegate(int l) { return l < current; });
			bool found = direction > 0 ? lines.Exists(delegate(int l) { return l > current; }) : lines.Exists(delegate(int l) { return l < current; });
			if (!found)
				target = direction > 0 ? lines[0] : lines[lines.Count - 1];
			GoToLine(target);
		}
	}

	public class EditorViewCollection : IEnumerable
	{
		private List<EditorView> list = new List<EditorView>();

		public int Count { get { return list.Count; } }
		public EditorView this[int index] { get { return list[index]; } }
		public int IndexOf(EditorView view) { return list.IndexOf(view); }
		public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
		internal void Add(EditorView view) { list.Add(view); }
		internal void RemoveAt(int index) { list.RemoveAt(index); }
	}

	/// <summary>The selected range of a view: StartOffset is the anchor, EndOffset the caret.</summary>
	public class Selection
	{
		private EditorView view;
		private int anchor, end;

		internal Selection(EditorView view) { this.view = view; }

		private Document Document { get { return view.Editor.Document; } }
		public int StartOffset { get { return anchor; } set { Set(value, end); } }
		public int EndOffset { get { return end; } set { Set(anchor, value); } }
		public int FirstOffset { get { return Math.Min(anchor, end); } }
		public int LastOffset { get { return Math.Max(anchor, end); } }
		public int Length { get { return LastOffset - FirstOffset; } }
		public Position EndPosition { get { return Document.OffsetToPosition(end); } }
		public Position FirstPosition { get { return Document.OffsetToPosition(FirstOffset); } }

		public void SelectAll() { Set(0, Document.Length); }
		public void SelectRange(int offset, int length) { Set(offset, offset + length); }

		public void SelectWord()
		{
			int start, stop;
			Document.FindWord(end, out start, out stop);
			Set(start, stop);
		}

		internal void Set(int newAnchor, int newEnd)
		{
			newAnchor = Math.Max(0, Math.Min(newAnchor, Document.Length));
			newEnd = Math.Max(0, Math.Min(newEnd, Document.Length));
			if (newAnchor == anchor && newEnd == end)
				return;
			anchor = newAnchor;
			end = newEnd;
			view.OnSelectionChanged();
		}
	}

	/// <summary>The caret of a view: the end of its selection.</summary>
	public class Caret
	{
		private EditorView view;

		internal Caret(EditorView view) { this.view = view; }

		public int Offset
		{
			get { return view.Selection.EndOffset; }
			set { view.Selection.Set(value, value); }
		}

		public Position Position { get { return view.Editor.Document.OffsetToPosition(Offset); } }

		/// <summary>The display line and the character in it, counted from 1 as shown to the user.</summary>
		public Position DisplayPosition
		{
			get
			{
				int index = view.Editor.DisplayLineIndex(Offset);
				return new Position(index + 1, Offset - view.Editor.DisplayLines[index].Start + 1);
			}
		}

		/// <summary>The column with tabs expanded, counted from 1.</summary>
		public int DisplayCharacterColumn
		{
			get { return view.ColumnOf(view.Editor.DisplayLines[view.Editor.DisplayLineIndex(Offset)], Offset) + 1; }
		}
	}

	/// <summary>The page settings of the editor's printing: its PrintDocument prints the document's text.</summary>
	public class PrintSettings
	{
		private SyntaxEditor editor;
		private PrintDocument printDocument = new PrintDocument();
		private List<string> pending;

		internal PrintSettings(SyntaxEditor editor)
		{
			this.editor = editor;
			DocumentTitle = string.Empty;
			printDocument.BeginPrint += delegate { pending = null; };
			printDocument.PrintPage += OnPrintPage;
		}

		public PrintDocument PrintDocument { get { return printDocument; } }
		public string DocumentTitle { get; set; }
		public WordWrapType WordWrap { get; set; }

		/// <summary>Draws the pages on letter-sized pictures (100 dots an inch, inch margins), as the print path does.</summary>
		internal List<Bitmap> RenderPages()
		{
			List<Bitmap> pages = new List<Bitmap>();
			pending = null;
			bool more = true;
			while (more)
			{
				Bitmap page = new Bitmap(850, 1100);
				using (Graphics g = Graphics.FromImage(page))
				{
					g.Clear(Color.White);
					PrintPageEventArgs e = new PrintPageEventArgs(g, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), printDocument.DefaultPageSettings);
					OnPrintPage(this, e);
					more = e.HasMorePages;
				}
				pages.Add(page);
			}
			return pages;
		}

		private void OnPrintPage(object sender, PrintPageEventArgs e)
		{
			Font font = editor.Font;
			float lineHeight = font.GetHeight(e.Graphics);
			float charWidth = e.Graphics.MeasureString("MMMMMMMMMM", font).Width / 10f;
			int perLine = Math.Max(10, (int)(e.MarginBounds.Width / charWidth));
			if (pending == null)
			{
				printDocument.DocumentName = DocumentTitle;
				pending = new List<string>();
				foreach (string line in editor.Document.Text.Replace("\t", new string(' ', Math.Max(1, editor.Document.SpacesInTab))).Split('\n'))
				{
					string rest = line;
					while (WordWrap != WordWrapType.None && rest.Length > perLine)
					{
						pending.Add(rest.Substring(0, perLine));
						rest = rest.Substring(perLine);
					}
					pending.Add(rest);
				}
			}
			float y = e.MarginBounds.Top;
			e.Graphics.DrawString(DocumentTitle, font, Brushes.Black, e.MarginBounds.Left, y - 2 * lineHeight);
			while (pending.Count > 0 && y + lineHeight <= e.MarginBounds.Bottom)
			{
				e.Graphics.DrawString(pending[0], font, Brushes.Black, e.MarginBounds.Left, y);
				pending.RemoveAt(0);
				y += lineHeight;
			}
			e.HasMorePages = pending.Count > 0;
		}
	}

	/// <summary>A sample of text in the control's font and colours.</summary>
	public class TextStylePreview : Control
	{
		private int suspended;

		public TextStylePreview()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
		}

		public void SuspendPainting() { suspended++; }
		public void ResumePainting() { suspended = Math.Max(0, suspended - 1); Invalidate(); }

		protected override void OnPaint(PaintEventArgs e)
		{
			if (suspended > 0)
				return;
			e.Graphics.Clear(BackColor);
			e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
			TextRenderer.DrawText(e.Graphics, "AaBbCcXxYyZz", Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
		}
	}
}
