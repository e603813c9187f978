/*
 * Draws a live barycenter trace in three side-by-side panels (left, general, right) with Direct3D
 * into the render window supplied by the base class. Inizializza builds the device and drawing
 * objects through InitializeDirect3D, and StampaPesata initializes lazily when it has not been
 * done. The first StampaPesata call clears the target and draws the fixed axes, reference lines
 * and statistics. Later calls draw a segment from the previous point to the current one in each
 * panel. Nothing clears the back buffer after that first call, so the segments pile up into a
 * trail. _BG, _BS and _BD carry the previous points between calls, and DisplayClose releases the
 * device so that the next StampaPesata call rebuilds it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using ValbeFen.Display;
using ValbeFen.Interfaces;
using ValbeFen.Entita;

namespace ValbeFen.Display
{
    public class DXDisplayBaricentri : DisplayPesate
    {
        /// <summary>
        /// Each panel is 162 pixels wide. xassexG and xassexD are computed from this field and
        /// xassexS, so these two must stay declared above them; static initializers run in textual
        /// order, and moving them below would leave them at 0.
        /// </summary>
        private static int xpiano_width = 162;
        private static int xassexS = 81;

        // Posizioni orizzontali del tavolo generale e del tavolo destro.
        private static int xassexG = xassexS + xpiano_width;
        /// <summary>
        /// Example: 81 + 162 * 2 = 405, the centre of the third panel, just as xassexS = 81 is the
        /// centre of the first panel (0 to 162).
        /// </summary>
        private static int xassexD = xassexS + (xpiano_width * 2);

        /// <summary>
        /// Null until InitializeDirect3D succeeds and again after DisplayClose.
        /// </summary>
        Device DX_Device;
        Sprite m_sprite_font;
        Sprite m_sprite;
        Line m_line;
        Line m_line_aa;
        Microsoft.DirectX.Direct3D.Font m_font;
        Microsoft.DirectX.Direct3D.Font m_font_small;
        /// <summary>
        /// Screen position of the previous general point. It is the zero vector until the first
        /// weighing is stored, which is why segments are drawn only once PrimaPesataStampata is
        /// true.
        /// </summary>
        Vector2 _BG;
        Vector2 _BS;
        Vector2 _BD;
        /// <summary>
        /// Fixed vertical segments through the centres of the left and right panels, set up once in
        /// InitializeDirect3D.
        /// </summary>
        Vector2[] _BS_Ideal;
        Vector2[] _BD_Ideal;

        public DXDisplayBaricentri() : base() { }
        public DXDisplayBaricentri(Control renderWindow) : base(renderWindow) { }

        /// <summary>
        /// Creates the device, sets render state, builds the line, sprite and font objects and the
        /// ideal lines. Any exception is stored in LastException and reported as false instead of
        /// being thrown.
        /// </summary>
        protected bool InitializeDirect3D()
        {
            try
            {
                PresentParameters pres = new PresentParameters();

                pres.Windowed = true;
                // With Copy the back buffer keeps its content after Present. GetScreenShot
                // reads whatever the back buffer holds when it is called.
                pres.SwapEffect = SwapEffect.Copy;
                pres.PresentationInterval = PresentInterval.Immediate;

                // Adapter 0, hardware device with software vertex processing, presenting into
                // RenderWindow.
                DX_Device = new Device(0, DeviceType.Hardware, this.RenderWindow, CreateFlags.SoftwareVertexProcessing, new PresentParameters[] { pres });

                DX_Device.RenderState.AntiAliasedLineEnable = true;
                DX_Device.RenderState.Lighting = false;
                DX_Device.RenderState.PointSpriteEnable = true;
                DX_Device.RenderState.PointScaleEnable = true;

                m_line_aa = new Line(DX_Device);
                m_line = new Line(DX_Device);
                m_sprite = new Sprite(DX_Device);
                m_sprite_font = new Sprite(DX_Device);

                // Only m_line_aa is antialiased. m_line, used for the ideal lines, draws without
                // it.
                m_line_aa.Antialias = true;

                // The two fonts differ only in height, 25 and 12. All the axis labels and
                // statistics in StampaPesata use the 12-high m_font_small.
                m_font = new Microsoft.DirectX.Direct3D.Font(DX_Device, 25, 0, FontWeight.Normal, 0, false, CharacterSet.Default, Precision.Default, FontQuality.Proof, PitchAndFamily.DefaultPitch, "Microsoft Sans Serif");
                m_font_small = new Microsoft.DirectX.Direct3D.Font(DX_Device, 12, 0, FontWeight.Normal, 0, false, CharacterSet.Default, Precision.Default, FontQuality.Proof, PitchAndFamily.DefaultPitch, "Microsoft Sans Serif");

                _BS_Ideal = new Vector2[2];
                _BD_Ideal = new Vector2[2];

                // The ideal lines span y 10 to 256, the same span as the central Y axis.
                _BS_Ideal[0] = new Vector2(xassexS, 10);
                _BS_Ideal[1] = new Vector2(xassexS, 256);

                _BD_Ideal[0] = new Vector2(xassexD, 10);
                _BD_Ideal[1] = new Vector2(xassexD, 256);

                return true;
            }
            catch (Exception e)
            {
                LastException = e;
                return false;
            }
        }

        protected override void OnSetupPedana() { }

        /// <summary>
        /// On failure it leaves Initialized false and returns false, with any exception in
        /// LastException. On success it also shows the window and brings it to the front.
        /// </summary>
        public override bool Inizializza()
        {
            if (!InitializeDirect3D())
            {
                Initialized = false;
                return false;
            }

            if (DX_Device == null) 
            {
                Initialized = false;
                return false;
            }
            
            Initialized = true;
            RenderWindow.Visible = true;
            RenderWindow.BringToFront();
            return Initialized;
        }

        /// <summary>
        /// Exceptions from Dispose are swallowed. Clearing DX_Device and Initialized makes the next
        /// StampaPesata call go back through Inizializza.
        /// </summary>
        public override void DisplayClose()
        {
            if (DX_Device != null)
                try
                {
                    DX_Device.Dispose();
                }
                catch { }
            DX_Device = null;
            Initialized = false;
        }

        public override void StampaPesata(IPesata pesata)
        {
            // These casts are outside the try, so an IPesata or exam instance of another type
            // throws to the caller instead of landing in LastException.
            Pesata p = (Pesata)pesata;
            Esame esame = (Esame)IstanzaEsame;

            // If lazy initialization fails, the call returns without drawing.
            if (!Initialized)
                if (!Inizializza())
                    return;


            // Non fare niente se l'esame è di tipo EsameBio.
            if (esame != null && esame is EsameBio) 
                return;

            try
            {
                // Definiamo il tipo di esame
                MonoPodalicoEnum tipo_esame = MonoPodalicoEnum.Entrambi;
                // With no exam, tipo_esame stays Entrambi and all three panels are drawn.
                if (esame != null)
                    tipo_esame = esame.MonoPodalico;

                // Every path after this point must end m_line_aa before EndScene. It is ended at
                // one of two places depending on whether p is null.
                DX_Device.BeginScene();
                m_line_aa.Begin();


                #region Render Fisso Prima Pesata

                // Runs only until a weighing has been plotted. After that, PrimaPesataStampata
                // keeps this whole block from running.
                if (!PrimaPesataStampata)
                {
                    #region Render

                    if (!SfondoStampato)
                    {
                        // This is the only Clear in the drawing path. Everything drawn afterwards
                        // stays in the back buffer.
                        DX_Device.Clear(ClearFlags.Target, BackColorLight, 1f, 0);

                        Vector2[] v2 = new Vector2[2];
                        // The X axis at y 133 spans all three panels (x 5 to 481). Y 133 is also
                        // the zero every Y value below is measured from.
                        v2[0] = new Vector2(5, 133);
                        v2[1] = new Vector2(481, 133);
                        m_line_aa.Draw(v2, Color.Black);

                        // Central Y axis at xassexG (x 243).
                        v2[0] = new Vector2(xassexG, 10);
                        v2[1] = new Vector2(xassexG, 256);
                        m_line_aa.Draw(v2, Color.Black);

                        m_sprite_font.Begin(SpriteFlags.AlphaBlend);
                        m_font_small.DrawText(m_sprite_font, "+X", new Rectangle(470, 135, 50, 10), DrawTextFormat.None, Color.Black);
                        m_font_small.DrawText(m_sprite_font, "-", new Rectangle(5, 135, 50, 10), DrawTextFormat.None, Color.Black);

                        m_font_small.DrawText(m_sprite_font, "+Y", new Rectangle(246, 8, 50, 10), DrawTextFormat.None, Color.Black);
                        m_font_small.DrawText(m_sprite_font, "-", new Rectangle(246, 243, 50, 10), DrawTextFormat.None, Color.Black);
                        m_sprite_font.End();

                        // Reference lines and statistics appear only when all three data sets
                        // exist, even for a single-side exam.
                        if (esame != null && esame.DatiEsame != null && esame.DatiEsameSx != null && esame.DatiEsameDx != null)
                        {
                            // Stampa del Baricentro Sinistro
                            if (tipo_esame == MonoPodalicoEnum.Entrambi || tipo_esame == MonoPodalicoEnum.Sinistra)
                            {
                                // Example: with Bx 2 and XBarShift 10 the line sits at x 81 + 20 =
                                // 101. As for the live points below, X is scaled by XBarShift and
                                // Y by YBarShift.
                                v2[0] = new Vector2(xassexS + (float)esame.DatiEsameSx.Bx * XBarShift, 10);
                                v2[1] = new Vector2(xassexS + (float)esame.DatiEsameSx.Bx * XBarShift, 256);
                                m_line_aa.Draw(v2, Color.LightBlue);
                            }

                            // Stampa Baricentro Destro
                            if (tipo_esame == MonoPodalicoEnum.Entrambi || tipo_esame == MonoPodalicoEnum.Destra)
                            {
                                v2[0] = new Vector2(xassexD + (float)esame.DatiEsameDx.Bx * XBarShift, 10);
                                v2[1] = new Vector2(xassexD + (float)esame.DatiEsameDx.Bx * XBarShift, 256);
                                m_line_aa.Draw(v2, Color.LightBlue);
                            }

                            // Stampa Piano Sinistro
                            if (tipo_esame == MonoPodalicoEnum.Entrambi || tipo_esame == MonoPodalicoEnum.Sinistra)
                            {
                                // A horizontal line across the whole left panel (x 0 to 162).
                                // Screen Y grows downward, so subtracting moves positive By
                                // upward: By 3 with YBarShift 10 gives y 103.
                                v2[0] = new Vector2(xassexS - xpiano_width / 2, 133 - (float)esame.DatiEsameSx.By * YBarShift);
                                v2[1] = new Vector2(xassexS + xpiano_width / 2, 133 - (float)esame.DatiEsameSx.By * YBarShift);
                                m_line_aa.Draw(v2, Color.LightBlue);
                            }

                            // Stampa Piano Destro
                            if (tipo_esame == MonoPodalicoEnum.Entrambi || tipo_esame == MonoPodalicoEnum.Destra)
                            {
                                v2[0] = new Vector2(xassexD - xpiano_width / 2, 133 - (float)esame.DatiEsameDx.By * YBarShift);
                                v2[1] = new Vector2(xassexD + xpiano_width / 2, 133 - (float)esame.DatiEsameDx.By * YBarShift);
                                m_line_aa.Draw(v2, Color.LightBlue);
                            }

                            // Stampa del Baricentro Generale e del Piano Generale
                            if (tipo_esame == MonoPodalicoEnum.Entrambi)
                            {
                                // [Baricentro]
                                v2[0] = new Vector2(xassexG + (float)esame.DatiEsame.Bx * XBarShift, 10);
                                v2[1] = new Vector2(xassexG + (float)esame.DatiEsame.Bx * XBarShift, 256);
                                m_line_aa.Draw(v2, Color.LightPink);

                                // [Piano]
                                v2[0] = new Vector2(xassexG - xpiano_width / 2, 133 - (float)esame.DatiEsame.By * YBarShift);
                                v2[1] = new Vector2(xassexG + xpiano_width / 2, 133 - (float)esame.DatiEsame.By * YBarShift);
                                m_line_aa.Draw(v2, Color.LightPink);
                            }

                            #region Stampa Membrana ed Area
                            m_sprite_font.Begin(SpriteFlags.AlphaBlend);

                            if (tipo_esame == MonoPodalicoEnum.Entrambi || tipo_esame == MonoPodalicoEnum.Sinistra)
                            {
                                // Each panel's statistics go on one line at y 253, centred in a
                                // box starting 5 pixels inside the panel's left edge, with two
                                // decimals per value.
                                m_font_small.DrawText(m_sprite_font,
                                        "A: " + esame.DatiEsameSx.Area.ToString("0.00")
                                        + "   VV: " + esame.DatiEsameSx.VarianzaVelocita.ToString("0.00")
                                        + "   RF: " + esame.DatiEsameSx.RapportodiForma.ToString("0.00"),
                                        new System.Drawing.Rectangle(
                                            xassexS - xpiano_width / 2 + 5, 253, xpiano_width, 10),
                                            DrawTextFormat.Center, Color.Black);
                            }

                            if (tipo_esame == MonoPodalicoEnum.Entrambi)
                            {
                                m_font_small.DrawText(m_sprite_font,
                                    "A: " + esame.DatiEsame.Area.ToString("0.00")
                                    + "   VV: " + esame.DatiEsame.VarianzaVelocita.ToString("0.00")
                                    + "   RF: " + esame.DatiEsame.RapportodiForma.ToString("0.00"),
                                    new System.Drawing.Rectangle(
                                        xassexG - xpiano_width / 2 + 5, 253, xpiano_width, 10),
                                        DrawTextFormat.Center, Color.Black);
                            }

                            if (tipo_esame == MonoPodalicoEnum.Entrambi || tipo_esame == MonoPodalicoEnum.Destra)
                            {
                                m_font_small.DrawText(m_sprite_font,
                                    "A: " + esame.DatiEsameDx.Area.ToString("0.00")
                                    + "   VV: " + esame.DatiEsameDx.VarianzaVelocita.ToString("0.00")
                                    + "   RF: " + esame.DatiEsameDx.RapportodiForma.ToString("0.00"),
                                    new System.Drawing.Rectangle(
                                        xassexD - xpiano_width / 2 + 5, 253, xpiano_width, 10),
                                        DrawTextFormat.Center, Color.Black);
                            }

                            m_sprite_font.End();
                            #endregion
                        }
                    }
                    #endregion


                    // Set even when the exam data were missing, so the background is drawn once
                    // per display lifetime unless something resets the flag.
                    SfondoStampato = true;
                }

                #endregion


                #region Render_Fisso_Baricentri_Ideali
                // Redrawn on every call, including calls with no weighing. The flag is a static on
                // DisplayPesate, so it is shared by every display.
                if (DisplayPesate.StampaBaricentriIdeali)
                {
                    m_line.Begin();
                        m_line.Draw(_BS_Ideal, Color.DarkBlue);
                        m_line.Draw(_BD_Ideal, Color.DarkBlue);
                    m_line.End();
                }
                #endregion

                
                // With no weighing, m_line_aa is ended here. Otherwise it is ended after the trail
                // segments below.
                if (p == null) 
                    m_line_aa.End();

                // Visualizzazione del baricentro attuale.
                if (p != null)
                {
                    // Only the left and right X values go through Pesata.BSX and Pesata.BDX before
                    // scaling. The general X is used as is.
                    double Xsx = Pesata.BSX((double)p.BaricentroSinistro.X);
                    double Xdx = Pesata.BDX((double)p.BaricentroDestro.X);

                    // Example: X 1.5, Y -2, XBarShift 10 and YBarShift 10 give (243 + 15, 133 +
                    // 20) = (258, 153).
                    Vector2 BG = new Vector2(xassexG + p.BaricentroGenerale.X * XBarShift, 133 - p.BaricentroGenerale.Y * YBarShift);
                    Vector2 BS = new Vector2(xassexS + (float)Xsx * XBarShift, 133 - p.BaricentroSinistro.Y * YBarShift);
                    Vector2 BD = new Vector2(xassexD + (float)Xdx * XBarShift, 133 - p.BaricentroDestro.Y * YBarShift);

                    Vector2[] v2_BS = new Vector2[2];
                    Vector2[] v2_BD = new Vector2[2];
                    Vector2[] v2_BG = new Vector2[2];

                    // Each segment runs from the current point back to the point stored by the
                    // previous call.
                    v2_BS[0] = BS;
                    v2_BS[1] = _BS;
                    v2_BD[0] = BD;
                    v2_BD[1] = _BD;
                    v2_BG[0] = BG;
                    v2_BG[1] = _BG;

                    // Tavolo Sinistro
                    if (PrimaPesataStampata)
                    {
                        if (tipo_esame == MonoPodalicoEnum.Entrambi || tipo_esame == MonoPodalicoEnum.Sinistra)
                            m_line_aa.Draw(v2_BS, BariPenLight.Color);

                        // Tavolo Destro
                        if (tipo_esame == MonoPodalicoEnum.Entrambi || tipo_esame == MonoPodalicoEnum.Destra)
                            m_line_aa.Draw(v2_BD, BariPenLight.Color);

                        // Tavolo Generale
                        if (tipo_esame == MonoPodalicoEnum.Entrambi)
                            m_line_aa.Draw(v2_BG, BariLinePenLight.Color);
                    }
                    #region Render

                    m_line_aa.End();

                    m_sprite.Begin(SpriteFlags.AlphaBlend);
                    m_line.Begin();

                    m_sprite_font.Begin(SpriteFlags.AlphaBlend);

                    m_sprite_font.End();

                    m_line.End();
                    #endregion

                    m_sprite.End();

                    // These become the start points of the next call's segments.
                    _BG = BG;
                    _BS = BS;
                    _BD = BD;

                    // Setting this also stops the background block from ever running again.
                    PrimaPesataStampata = true;
                }


                this.DX_Device.EndScene();
                // Present shows the frame. Because of SwapEffect.Copy the accumulated trail is
                // still in the back buffer for the next call.
                this.DX_Device.Present();
            }
            catch (Exception ex)
            {
                // Drawing errors are kept in LastException, not rethrown.
                LastException = ex;
            }
        }
        /// <summary>
        /// Presents an empty scene, which shows whatever the back buffer already holds. With no
        /// device, the resulting exception ends up in LastException.
        /// </summary>
        public override void ScreenRefresh()
        {
            try
            {
                this.DX_Device.BeginScene();

                this.DX_Device.EndScene();
                this.DX_Device.Present();
            }
            catch (Exception ex)
            {
                LastException = ex;
            }
        }

        /// <summary>
        /// This is not wrapped in a try, so with no device or a failed save the exception reaches
        /// the caller.
        /// </summary>
        public override System.Drawing.Bitmap GetScreenShot()
        {
            // The JPEG is encoded from the current back buffer. Its contents are kept after
            // Present because of SwapEffect.Copy.
            Surface target = this.DX_Device.GetBackBuffer(0, 0, BackBufferType.Mono);
            // The encoded JPEG stream is decoded again into a Bitmap for the caller.
            return (Bitmap)Image.FromStream(SurfaceLoader.SaveToStream(ImageFileFormat.Jpg, target));
        }
    }
}
