/*
 * Draws a status-bar panel as a progress bar whose fill tracks Value within the Minimum to Maximum
 * range. The Minimum and Maximum setters push the other bound and clamp Value so that Minimum <=
 * Value <= Maximum holds. Value throws when set outside that range, while Increment clamps instead
 * of throwing. Every effective change except Step repaints the parent status bar.
 */
using System;
using System.Windows.Forms;

internal class ProgressStatusPanel : StatusPanelBase
{
	#region Public Constructors

	public ProgressStatusPanel()
	{
	}

	#endregion

	#region Fields

	private int _minimum = 0;
	private int _maximum = 100;
	private int _value = 0;
	private int _step = 10;

	#endregion

	#region Public Proeprties

	public int Minimum
	{
		get { return _minimum; }
		set 
		{ 
			if(_minimum == value)
				return;
			if (value < 0) 
				throw new ArgumentException("Minimum property value must be a non-negative integer."); 
 
			if (_maximum < value) 
				_maximum = value; 
 
			_minimum = value; 
			if (_value < _minimum)
				_value = _minimum;
			RefreshParent();
		}
	}

	public int Maximum
	{
		get { return _maximum; }
		set 
		{
			if(value == _maximum)
				return;

			if (value < 0) 
				throw new ArgumentException("Maximum property value must be a non-negative integer."); 
 
			if (_minimum > value) 
				_minimum = value; 
 
			_maximum = value; 
			if (_value > _maximum)
				_value = _maximum;
			RefreshParent();
		}
	}

	public int Value
	{
		get { return _value; }
		set 
		{
			if(_value == value)
				return;
			if (value < _minimum || value > _maximum)
				throw new ArgumentException( string.Format("Value is not between the minimum and maximum values of {0} and {1}.", Minimum, Maximum)); 
 
			_value = value; 
			RefreshParent();
		}
	}

	public void SetRangeAndValue(int minimum, int maximum, int value)
	{
		// Sets all three values without the range checks or clamping done by the property setters.
		_minimum = minimum;
		_maximum = maximum;
		_value = value;
		RefreshParent();
	}

	public int Step
	{
		get { return _step; }
		set 
		{ 
			_step = value; 
		} 
	} 

	public void PerformStep() 
	{ 
		Increment(_step); 
	} 
 
	public void Increment(int stepSize) 
	{ 
		// The step may be negative; the result is clamped into range rather than rejected.
		_value += stepSize; 
		if (_value < _minimum) 
			_value = _minimum; 
		if (_value > _maximum) 
			_value = _maximum; 
		RefreshParent();
	}
	#endregion

	#region Overrides

	public override void OnDrawItem(StatusBarDrawItemEventArgs e)
	{
		System.Drawing.Rectangle rect = e.Bounds;
		rect.Width = rect.Width -1;
		rect.Height = rect.Height - 2;
  
		System.Drawing.Graphics gr = e.Graphics;
		gr.DrawRectangle(System.Drawing.SystemPens.ControlDark, rect);

		// Decimal arithmetic keeps the ratio fractional. With a 107-pixel bound the fill area is
		// 100 pixels wide, so Minimum 0, Maximum 100 and Value 40 give a 40-pixel bar.
		decimal progress = Value - Minimum;
		decimal maximum = Maximum;
		decimal diff = maximum - Minimum;
		decimal width = rect.Width - 6;
		using (System.Drawing.SolidBrush br = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(178, 180, 191)))
		{
			rect = e.Bounds;
			rect.X = rect.X + 3;
			rect.Y = rect.Y + 3;
			// An empty range gives no fill instead of dividing by zero; the bar is inset 3 pixels
			// inside the border.
			rect.Width = diff > 0 ? Convert.ToInt32(width * (progress / diff)) : 0;
			rect.Height -= 7;

			using (System.Drawing.Region region = new System.Drawing.Region(rect))
				e.Graphics.FillRegion(br, region);
		}

	}
	#endregion
}
