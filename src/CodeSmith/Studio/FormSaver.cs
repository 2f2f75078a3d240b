/*
 * Remembers a form's position, size and window state and applies them again; the properties carry
 * XML attributes so the settings can be serialized under a key. AttachForm restores any stored
 * placement onto the form, then subscribes to Move and Resize so later changes are copied back
 * into the properties. While the form is not in the normal state only the state is recorded, so
 * the last normal bounds are kept.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace CodeSmith.Studio
{
    public class FormSaver
	{
    	private string _key = string.Empty;
    	private Form _form = null;
		private int _top = 0;
		private int _left = 0;
    	private int _height = 0;
    	private int _width = 0;
    	private int _state = 0;
    	
    	public FormSaver()
    	{
    	}
    	
    	/// <summary>
    	/// Nothing is stored yet, so attaching takes the form's placement as it is; a form that is
    	/// only moved afterwards then keeps its size too.
    	/// </summary>
    	public FormSaver(string key, Form form)
    	{
    		_key = key;
    		AttachForm(form);
    	}
    	
    	[XmlAttribute("key")]
    	public string Key
    	{
    		get { return _key; }
    		set { _key = value; }
    	}
    	
		[XmlIgnore]
		public Form Form
		{
			get { return _form; }
		}
		
		[XmlElement("top")]
		public int Top
		{
			get { return _top; }
			set { _top = value; }
		}

		[XmlElement("left")]
		public int Left
		{
			get { return _left; }
			set { _left = value; }
		}

		[XmlElement("height")]
		public int Height
		{
			get { return _height; }
			set { _height = value; }
		}

		[XmlElement("width")]
		public int Width
		{
			get { return _width; }
			set { _width = value; }
		}

		[XmlElement("windowState")]
		public int WindowState
		{
			get { return _state; }
			set { _state = value; }
		}
		
		public void RestoreSettings()
		{
			// All four bounds at zero count as nothing stored, so the form's current placement is
			// captured rather than applied.
			if (Top == 0 && Left == 0 && Height == 0 && Width == 0)
			{
				Top = Form.Top;
				Left = Form.Left;
				Height = Form.Height;
				Width = Form.Width;
				WindowState = (int)Form.WindowState;
				return;
			}

			// Clamp to the working area of the screen holding the form: with an area 1024 wide
			// from 0, Width 300 and Left 900, Left becomes 1024 - 300 = 724.
			Rectangle area = Screen.GetWorkingArea(Form);
			if (Top < area.Top)
				Top = area.Top;

			if (Left < area.Left)
				Left = area.Left;

			// If the window is wider than the working area, Left falls back to the area's left
			// edge rather than going off it.
			if (Left > (area.Right - Width))
				Left = Math.Max(area.Left, area.Right - Width);

			if (Top > (area.Bottom - Height))
				Top = Math.Max(area.Top, area.Bottom - Height);
			
			Form.Top = Top;
			Form.Left = Left;
			Form.Height = Height;
			Form.Width = Width;
			Form.WindowState = (FormWindowState)WindowState;
			// A stored minimized state is not restored, so the form reopens normal.
			if(Form.WindowState == FormWindowState.Minimized)
				Form.WindowState = FormWindowState.Normal;
		}

    	public void AttachForm(Form form)
    	{
    		_form = form;
    		RestoreSettings();
    		
    		_form.Move += new EventHandler(OnMove);
    		_form.Resize += new EventHandler(OnResize);
    	}

		private void OnMove(object sender, EventArgs e)
		{
			WindowState = (int)Form.WindowState;
			// Bounds are only copied in the normal state, so maximizing does not overwrite the
			// size to return to.
			if(Form.WindowState == FormWindowState.Normal)
			{
				Top = Form.Top;
				Left = Form.Left;
			}
		}

		private void OnResize(object sender, EventArgs e)
		{
			WindowState = (int)Form.WindowState;
			if(Form.WindowState == FormWindowState.Normal)
			{
				Height = Form.Height;
				Width = Form.Width;
			}
		}
    }
}
