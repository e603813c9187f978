/*
 * Paints a filled, optionally bordered text box onto a Graphics supplied at construction, redrawn
 * each time Render is called.
 */
using System.Drawing;

namespace ValbeFen.Display
{
	public class GDILabel
	{
		public int padding = 3;
		public Rectangle rect;
		public string Text = "";
		private Graphics g;
		private Font m_font;
		private Pen forePen = new Pen(Color.Black);
		private Pen backPen = new Pen(Color.White);
		private Pen borderPen = new Pen(Color.Black);
		public Color foreColor = Color.Black;
		public Color backColor = Color.FromArgb(213, 229, 229);
		public Color borderColor = Color.Black;
		public bool StampaBordo = true;
		/// <summary>
		/// Text and border pens stay black, and the fill uses the default pale background colour.
		/// </summary>
		public GDILabel(Graphics _g, Font font, int x, int y, int w, int h)
		{
			g = _g;
			m_font = font;
			rect = new Rectangle(x, y, w, h);
			backPen = new Pen(backColor);
		}

		/// <summary>
		/// Render draws with the pens built here from these colours, not with the colour fields.
		/// </summary>
		public GDILabel(Graphics _g, Font font, int x, int y, int w, int h, Color fColor, Color bColor, Color brdColor)
		{
			g = _g;
			m_font = font;
			rect = new Rectangle(x, y, w, h);
			foreColor = fColor;
			backColor = bColor;
			borderColor = brdColor;
			forePen = new Pen(foreColor);
			backPen = new Pen(backColor);
			borderPen = new Pen(borderColor);
		}

		/// <summary>
		/// Paints the fill, then the text inset by padding pixels, then the border, so the fill
		/// never covers the border. Drawing exceptions are discarded.
		/// </summary>
		public void Render()
		{
			try
			{
				g.FillRectangle(backPen.Brush, rect);
				g.DrawString(Text, m_font, forePen.Brush, rect.X + padding, rect.Y + padding);
				if (StampaBordo)
				{
					g.DrawRectangle(borderPen, rect);
				}
			}
			catch
			{
			}
		}
	}
}
