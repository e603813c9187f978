/*
 * Holds a text and a rectangle and paints them as a boxed label, either in fixed light-blue and
 * blue colors or with a brush and pen supplied by the caller.
 */
using System.Drawing;

namespace ValbeFen.Grafici {
	public class GLabel {
		private Font font;
		private Pen Blue = new Pen(Color.Blue);
		private string _Text;
		public string Text {
			get{
				return _Text;
			}
			set {
				_Text  = value;
			}
		}

		public Rectangle rect;
	    
		public GLabel(Font f, Rectangle r) {
			rect = r;
	    		font = f;
		}

	    	public GLabel(Font f, Rectangle r, string text) {
			rect = r;
			font = f;
			_Text = text;
		}

		public void Paint(Graphics g) {
	    		g.FillRectangle(Brushes.LightBlue, rect);
				g.DrawRectangle(Blue, rect);
				g.DrawString(_Text, font, Brushes.Blue, new PointF(rect.X + 5, rect.Y + 5));
	    	}

	    	/// <summary>
	    	/// Skips any null brush or pen and discards any exception raised while drawing.
	    	/// </summary>
	    	public void Paint(Graphics g, Brush sfondo, Brush testo, Pen bordo) {
			try {
				if(sfondo != null)
					g.FillRectangle(sfondo, rect);

				if(bordo != null)
					g.DrawRectangle(bordo, rect);

				if(testo != null)
					g.DrawString(_Text, font, testo, new PointF(rect.X + 5, rect.Y + 3));
			}
			catch {}
		}
	}
}
