/*
 * Draws a bordered text box with Direct3D objects that the caller supplies and keeps. Render fills
 * the label's rectangle with the back colour by clearing only that area of the device. It then
 * draws the border with the shared Line, if one was given, and draws the text with the shared Font
 * and Sprite.
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;


namespace ValbeFen.Display
{
    public class DXLabel
    {
        /// <summary>
        /// The public colour, format and Text fields are read on every Render, so changes show on
        /// the next call. Changing rect later does not move rect_a or border, which are fixed in
        /// the constructor.
        /// </summary>
        public DrawTextFormat format = DrawTextFormat.Center | DrawTextFormat.VerticalCenter;
        public Color foreColor = System.Drawing.Color.Black;
        public Color backColor = System.Drawing.Color.FromArgb(213, 229, 229);
        public Color borderColor = System.Drawing.Color.Black;
        public Rectangle rect;
        public string Text = string.Empty;

        private Microsoft.DirectX.Direct3D.Font m_font;
        private Microsoft.DirectX.Direct3D.Line m_line;
        private Rectangle[] rect_a;
        /// <summary>
        /// Five points so the polyline closes back on its first corner.
        /// </summary>
        private Microsoft.DirectX.Vector2[] border = new Microsoft.DirectX.Vector2[5];
        private Microsoft.DirectX.Direct3D.Sprite m_sprite_font;

        public DXLabel(Microsoft.DirectX.Direct3D.Line line, Microsoft.DirectX.Direct3D.Font font,
            Microsoft.DirectX.Direct3D.Sprite m_sprite,
            int x, int y, int w, int h)
        {
            this.m_line = line;
            this.m_font = font;
            this.rect = new Rectangle(x, y, w, h);
            rect_a = new Rectangle[1];
            rect_a[0] = rect;
            this.m_sprite_font = m_sprite;

            // The corners here reach x + w and y + h. The second constructor uses x + w - 1 and y
            // + h - 1, so with x 10 and w 100 the right edge is 110 here but 109 there.
            border[0] = new Microsoft.DirectX.Vector2(x, y);
            border[1] = new Microsoft.DirectX.Vector2(x + w, y);
            border[2] = new Microsoft.DirectX.Vector2(x + w, y + h);
            border[3] = new Microsoft.DirectX.Vector2(x, y + h);
            border[4] = border[0];
        }

        public DXLabel(Microsoft.DirectX.Direct3D.Line line, Microsoft.DirectX.Direct3D.Font font,
            Microsoft.DirectX.Direct3D.Sprite m_sprite,
            int x, int y, int w, int h, System.Drawing.Color fColor, System.Drawing.Color bColor, System.Drawing.Color brdColor
            , Microsoft.DirectX.Direct3D.DrawTextFormat formato)
        {
            this.m_line = line;
            this.m_font = font;
            this.rect = new Rectangle(x, y, w, h);
            rect_a = new Rectangle[1];
            rect_a[0] = rect;
            this.m_sprite_font = m_sprite;
            this.foreColor = fColor;
            this.backColor = bColor;
            this.borderColor = brdColor;
            this.format = formato;

            border[0] = new Microsoft.DirectX.Vector2(x, y);
            border[1] = new Microsoft.DirectX.Vector2(x + w - 1, y);
            border[2] = new Microsoft.DirectX.Vector2(x + w - 1, y + h - 1);
            border[3] = new Microsoft.DirectX.Vector2(x, y + h - 1);
            border[4] = border[0];
        }

        public void Render()
        {
            // Passing rect_a limits the Clear to the label's area. The device is the one the font
            // was created on.
            m_font.Device.Clear(Microsoft.DirectX.Direct3D.ClearFlags.Target, backColor, 1, 0, rect_a);
            // With no Line, the label is drawn without a border.
            if (m_line != null) m_line.Draw(border, borderColor);
            m_font.DrawText(m_sprite_font, Text, rect, format, foreColor);
        }
    }
}
