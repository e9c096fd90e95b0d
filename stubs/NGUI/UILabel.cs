// Stands in for NGUI 2's UILabel: a widget showing text.
using UnityEngine;

public class UILabel : UIWidget
{
	public string text = "";
	// Width in pixels (the label's parent units) past which lines wrap; 0 means no wrapping.
	public int lineWidth;
	public Color effectColor = Color.black;

	// Measured plainly: every character is one unit wide and every line one unit high, and the
	// label's localScale is its font size; lines wrap at lineWidth.
	internal override Vector2 localSize
	{
		get
		{
			if (string.IsNullOrEmpty(text))
				return new Vector2(0f, 0f);
			float glyph = Mathf.Abs(transform.localScale.x);
			int perLine = (lineWidth > 0 && glyph > 0f) ? (int)(lineWidth / glyph) : int.MaxValue;
			if (perLine < 1)
				perLine = 1;
			int widest = 0, lines = 0;
			foreach (string line in text.Split('\n'))
			{
				int length = line.Length;
				if (length <= perLine)
				{
					lines++;
					if (length > widest)
						widest = length;
				}
				else
				{
					lines += (length + perLine - 1) / perLine;
					widest = perLine > widest ? perLine : widest;
				}
			}
			return new Vector2(widest, lines);
		}
	}
}
