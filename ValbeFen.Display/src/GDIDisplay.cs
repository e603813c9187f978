/*
 * Draws a weighing platform view and a separate training-exam view into an offscreen GDI+ bitmap,
 * which a PictureBox render window shows directly. Inizializza calls InitializeGDI to create the
 * bitmap and Graphics, load the sprites from the Img folder and lay out fixed labels. The drawing
 * methods then paint into that shared Graphics and, when CihamaInvokeRefresh is set, ask the
 * window to refresh through Invoke. The public StampaPesata chooses between the standard view and
 * StampaPesataBio based on the current exam. The standard view keeps the previous reading's
 * positions so each new reading first greys out the old markers, which leaves a trail.
 * DisplayClose disposes the Graphics and the bitmap.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ValbeFen.Entita;
using ValbeFen.Interfaces;

namespace ValbeFen.Display
{
    public class GDIDisplay : DisplayPesate
    {        
        /// <summary>
        /// Offscreen surface that every drawing method paints into. It is sized from the render
        /// window at initialisation, or 438 by 450 without one, and GetScreenShot returns it as is.
        /// </summary>
        private Bitmap GDI_Bitmap;
        private Graphics GDI_Device;

        /// <summary>
        /// Top-left corners of the general, left and right barycentre sprites and the two ends of
        /// the connecting line from the last drawn reading. The next reading overdraws them with
        /// the grey sprite and a trail line. BG_old stays empty until a reading has been drawn,
        /// which skips that step.
        /// </summary>
        protected Point BG_old, BS_old, BD_old, PT1_old, PT2_old;         

        private Image m_tex_bar_piede,
                      m_tex_bar_tot,
                      m_tex_bar_bn;

        /// <summary>
        /// Three platform backgrounds indexed by NumPedana, so NumPedana must be 0, 1 or 2.
        /// SfondiFrecce uses the same index.
        /// </summary>
        private Image[] m_tex_ped;

        /// <summary>
        /// Zone load sprites chosen from VerificaCarico: the giu set for -3..-1, m_tex_trat for 0
        /// and the su set for 1..3, with the r variant at ±3, g at ±2 and v at ±1. The sx/dx pairs
        /// are the imbalance arrows, and their variant is chosen from the left-side percentage.
        /// </summary>
        private Image m_tex_giu_g,
                      m_tex_giu_r,
                      m_tex_giu_v,
                      m_tex_su_g,
                      m_tex_su_r,
                      m_tex_su_v,
                      m_tex_sx_r,
                      m_tex_dx_r,
                      m_tex_sx_g,
                      m_tex_dx_g,
                      m_tex_sx_v,
                      m_tex_dx_v,
                      m_tex_trat;

        private Font m_font;
        private Font m_font_small;
        private Rectangle r_ped,
                            r_bar,
                            r_info, r_info_small;

        private SizeF   s_ped,
                        s_bar,
                        s_info,
                        s_info_small;

        /// <summary>
        /// f_sx and f_dx anchor the imbalance arrows in the legend row. f_s1..f_d3 anchor the zone
        /// sprites 25 px below each zone label.
        /// </summary>
        private PointF f_sx, f_dx, f_s1, f_s2, f_s3, f_d1, f_d2, f_d3;

        /// <summary>
        /// Background of the six zone info boxes per platform, indexed by NumPedana. The third
        /// entry copies BackColor as it is when InitializeGDI runs.
        /// </summary>
        private Color[] SfondiFrecce; 

        /// <summary>
        /// PLeg shows left total, absolute difference and right total. PSx and PDx show the three
        /// zone values of each foot. PInfo are borderless boxes under the zone sprites and arrows;
        /// no text is set on them here, and they are rendered before the sprites are drawn over
        /// them.
        /// </summary>
        private GDILabel[] PSx, PDx, PLeg, PInfo;

        #region BIO
        /// <summary>
        /// Eight training backgrounds indexed by the int value of TipoBio.
        /// </summary>
        private Image[] t_bio;

        /// <summary>
        /// Fourteen target and barycentre sprites indexed by the int value of the drawing enum.
        /// r_bio_dis gives each one's drawn size, and s_bio_dis holds the same sizes as SizeF for
        /// centring.
        /// </summary>
        private Image[] t_bio_dis;

        private Rectangle[] r_bio_dis;

        private SizeF[] s_bio_dis;

        /// <summary>
        /// Single status line for score and hit targets, drawn with the smaller font.
        /// </summary>
        private GDILabel LabelBio;
        # endregion BIO

        /// <summary>
        /// When set and PesataMedia is not null, the numbers and arrows come from PesataMedia,
        /// while the sprite positions still come from the live reading.
        /// </summary>
        public bool StampaSoloValoriPesataMedia;
        public Pesata PesataMedia;
        /// <summary>
        /// Cycles between 0 and 20 to shift the trail line colour; OldLineDelta is the step, +1 or
        /// -1.
        /// </summary>
        private int OldLineCount;
        /// <summary>
        /// When false, drawing only updates the bitmap and the window is not asked to refresh.
        /// </summary>
        public bool CihamaInvokeRefresh = true;
        private int OldLineDelta = 1;

        public GDIDisplay() : base()
        {
            
        }
        public GDIDisplay(Size renderSize) : base(renderSize)
        {

        }
        public GDIDisplay(Control renderWindow)
            : base(renderWindow)
        {
            
        }

        protected Image LoadImage(string nomefile, int w, int h)
        {
            return Image.FromFile(nomefile);
        }
        protected Image LoadImage(string nomefile)
        {
            return Image.FromFile(nomefile);
        }

        /// <summary>
        /// Inizializza Graphics usato per il rendering
        /// </summary>
        protected bool InitializeGDI()
        {
            // Any failure, such as a missing image file, is caught, stored in LastException and
            // reported as false. Fields assigned before the failure keep their new values.
            try
            {
                if (RenderWindow != null)
                {
                    // The bitmap takes the window's size at this moment; a later resize of the
                    // window does not change it.
                    GDI_Bitmap = new Bitmap(RenderWindow.Width, RenderWindow.Height);
                }
                else
                {
                    GDI_Bitmap = new Bitmap(438, 450);
                }
                GDI_Device = Graphics.FromImage(GDI_Bitmap);
                
                // Only a PictureBox gets the bitmap attached; for any other control nothing here
                // puts the bitmap on screen.
                if ((RenderWindow != null) && (RenderWindow is PictureBox))
                {
                    PictureBox pb = (PictureBox) RenderWindow;
                    pb.Image = GDI_Bitmap;
                }

                m_font = new Font(FontFamily.GenericSansSerif, 10f);
                m_font_small = new Font(FontFamily.GenericSansSerif, 9f);

                
                // The paths are relative, so Image.FromFile resolves them against the process's
                // current directory.
                string imgFolder = "Img" + Path.DirectorySeparatorChar;
                m_tex_bar_piede = LoadImage(imgFolder + "esterno.png");
                m_tex_bar_tot = LoadImage(imgFolder + "centro.png");
                m_tex_bar_bn = LoadImage(imgFolder + "grigia.png");
                int ImgW = 35, ImgH = 25;
                m_tex_giu_g = LoadImage(imgFolder + "fbg.png", ImgW, ImgH);
                m_tex_giu_r = LoadImage(imgFolder + "fbr.png", ImgW, ImgH);
                m_tex_giu_v = LoadImage(imgFolder + "fbv.png", ImgW, ImgH);
                m_tex_su_g = LoadImage(imgFolder + "fag.png", ImgW, ImgH);
                m_tex_su_r = LoadImage(imgFolder + "far.png", ImgW, ImgH);
                m_tex_su_v = LoadImage(imgFolder + "fav.png", ImgW, ImgH);

                m_tex_sx_r = LoadImage(imgFolder + "freccias.png", 20, 20);
                m_tex_dx_r = LoadImage(imgFolder + "frecciad.png", 20, 20);
                m_tex_sx_g = LoadImage(imgFolder + "frecciasg.png", 20, 20);
                m_tex_dx_g = LoadImage(imgFolder + "frecciadg.png", 20, 20);
                m_tex_sx_v = LoadImage(imgFolder + "frecciasv.png", 20, 20);
                m_tex_dx_v = LoadImage(imgFolder + "frecciadv.png", 20, 20);

                m_tex_trat = LoadImage(imgFolder + "trattino.png", 35, 25);

                m_tex_ped = new Image[3];
                m_tex_ped[0] = LoadImage(string.Format(imgFolder + "Pedana_{0}.png", 0), 438, 400);
                m_tex_ped[1] = LoadImage(string.Format(imgFolder + "Pedana_{0}.png", 1), 438, 400);
                m_tex_ped[2] = LoadImage(string.Format(imgFolder + "Pedana_{0}.png", 2), 438, 400);
                
                // s_ped is the drawn size of both the platform and the training backgrounds.
                s_ped = new SizeF(438f, 400f);
                s_bar = new SizeF(30f, 30f);
                s_info = new SizeF(35f, 25f);
                s_info_small = new SizeF(20f, 20f);

                r_ped = new Rectangle(0, 0, 438, 400);
                r_bar = new Rectangle(0, 0, 30, 30);
                r_info = new Rectangle(0, 0, 35, 25);
                r_info_small = new Rectangle(0, 0, 20, 20);


                // Labels receive the shared Graphics, so they draw into GDI_Bitmap. Their
                // rectangles are read back below to place the arrows and zone sprites.
                PLeg    = new GDILabel[3]; 
                PLeg[0] = new GDILabel(GDI_Device, m_font, 114, 415, 35, 24);
                PLeg[1] = new GDILabel(GDI_Device, m_font, 202, 415, 35, 23);
                PLeg[2] = new GDILabel(GDI_Device, m_font, 289, 415, 35, 24);

                PSx    = new GDILabel[3];
                PSx[0] = new GDILabel(GDI_Device, m_font, 134, 25, 35, 24);
                PSx[1] = new GDILabel(GDI_Device, m_font,   7, 81, 35, 24);
                PSx[2] = new GDILabel(GDI_Device, m_font, 111, 350, 35, 24);

                PDx = new GDILabel[3];
                PDx[0] = new GDILabel(GDI_Device, m_font, 269, 25, 35, 24);
                PDx[1] = new GDILabel(GDI_Device, m_font, 396, 81, 35, 24);
                PDx[2] = new GDILabel(GDI_Device, m_font, 292, 350, 35, 24);

                // Both arrows sit 2 px below the top of the legend row: the left one at x 165 and
                // the right one at x 252, between the legend labels.
                f_sx = new PointF(165f, PLeg[0].rect.Y + 2);
                f_dx = new PointF(252f, PLeg[0].rect.Y + 2);

                // Each zone anchor shares its label's X and sits 25 px lower; for example, PSx[1]
                // at (7, 81) puts f_s2 at (7, 106).
                f_s1 = new PointF(PSx[0].rect.X, PSx[0].rect.Y + 25);
                f_s2 = new PointF(PSx[1].rect.X, PSx[1].rect.Y + 25);
                f_s3 = new PointF(PSx[2].rect.X, PSx[2].rect.Y + 25);
                f_d1 = new PointF(PDx[0].rect.X, PDx[0].rect.Y + 25);
                f_d2 = new PointF(PDx[1].rect.X, PDx[1].rect.Y + 25);
                f_d3 = new PointF(PDx[2].rect.X, PDx[2].rect.Y + 25);

                SfondiFrecce = new Color[3];
                SfondiFrecce[0] = Color.FromArgb(255, 255, 255);
                SfondiFrecce[1] = Color.FromArgb(246, 221, 240);
                SfondiFrecce[2] = BackColor;

                PInfo = new GDILabel[8];
                // NumPedana outside 0..2 throws here, which makes initialisation fail. The six
                // zone boxes are given their colour again each time the background is repainted.
                PInfo[0] = new GDILabel(GDI_Device, m_font, (int)f_s1.X, (int)f_s1.Y, 35, 25, Color.Black, SfondiFrecce[NumPedana], BackColor);
                PInfo[1] = new GDILabel(GDI_Device, m_font, (int)f_s2.X, (int)f_s2.Y, 35, 25, Color.Black, SfondiFrecce[NumPedana], BackColor);
                PInfo[2] = new GDILabel(GDI_Device, m_font, (int)f_s3.X, (int)f_s3.Y, 35, 25, Color.Black, SfondiFrecce[NumPedana], BackColor);
                PInfo[3] = new GDILabel(GDI_Device, m_font, (int)f_d1.X, (int)f_d1.Y, 35, 25, Color.Black, SfondiFrecce[NumPedana], BackColor);
                PInfo[4] = new GDILabel(GDI_Device, m_font, (int)f_d2.X, (int)f_d2.Y, 35, 25, Color.Black, SfondiFrecce[NumPedana], BackColor);
                PInfo[5] = new GDILabel(GDI_Device, m_font, (int)f_d3.X, (int)f_d3.Y, 35, 25, Color.Black, SfondiFrecce[NumPedana], BackColor);
                PInfo[6] = new GDILabel(GDI_Device, m_font, (int)f_sx.X, (int)f_sx.Y, 22, 22, Color.Black, BackColor, BackColor);
                PInfo[7] = new GDILabel(GDI_Device, m_font, (int)f_dx.X, (int)f_dx.Y, 22, 22, Color.Black, BackColor, BackColor);

                PInfo[0].StampaBordo = PInfo[1].StampaBordo = PInfo[2].StampaBordo = PInfo[3].StampaBordo = PInfo[4].StampaBordo = PInfo[5].StampaBordo = PInfo[6].StampaBordo = PInfo[7].StampaBordo = false;


                #region BIO
                t_bio = new Image[8];
                t_bio[0] = LoadImage(imgFolder + "BioE_0.png", 438, 400);
                t_bio[1] = LoadImage(imgFolder + "BioE_1.png", 438, 400);
                t_bio[2] = LoadImage(imgFolder + "BioE_2.png", 438, 400);
                t_bio[3] = LoadImage(imgFolder + "BioE_3.png", 438, 400);
                t_bio[4] = LoadImage(imgFolder + "BioE_4.png", 438, 400);
                t_bio[5] = LoadImage(imgFolder + "BioE_5.png", 438, 400);
                t_bio[6] = LoadImage(imgFolder + "BioE_6.png", 438, 400);
                t_bio[7] = LoadImage(imgFolder + "BioE_7.png", 438, 400);
                    
                // Drawn sizes of the fourteen training sprites; the same index selects the file
                // BioD_n below.
                r_bio_dis = new Rectangle[14];
                r_bio_dis[0] = new Rectangle(0, 0, 30, 30);
                r_bio_dis[1] = new Rectangle(0, 0, 10, 10);
                r_bio_dis[2] = new Rectangle(0, 0, 30, 30);
                r_bio_dis[3] = new Rectangle(0, 0, 10, 10);
                r_bio_dis[4] = new Rectangle(0, 0, 20, 20);
                r_bio_dis[5] = new Rectangle(0, 0, 20, 20);
                r_bio_dis[6] = new Rectangle(0, 0, 20, 20);
                r_bio_dis[7] = new Rectangle(0, 0, 20, 20);
                r_bio_dis[8] = new Rectangle(0, 0, 30, 30);
                r_bio_dis[9] = new Rectangle(0, 0, 30, 30);
                r_bio_dis[10] = new Rectangle(0, 0, 30, 30);
                r_bio_dis[11] = new Rectangle(0, 0, 30, 30);
                r_bio_dis[12] = new Rectangle(0, 0, 16, 16);
                r_bio_dis[13] = new Rectangle(0, 0, 16, 16);


                t_bio_dis = new Image[14];
                for (int a = 0; a < t_bio_dis.Length; a++)
                {
                    t_bio_dis[a] = LoadImage(imgFolder + "BioD_" + a + ".png", r_bio_dis[a].Width, r_bio_dis[a].Height);
                }

                
                s_bio_dis = new SizeF[14];
                for (int a = 0; a < s_bio_dis.Length; a++)
                {
                    s_bio_dis[a] = new SizeF(r_bio_dis[a].Width, r_bio_dis[a].Height);
                }

                LabelBio = new GDILabel(GDI_Device, m_font_small,    49, 415, 340, 24, Color.Black, Color.White, Color.Gray);
                
                #endregion BIO

                return true;
            }
            catch (Exception ex)
            {
                LastException = ex;
                return false;
            }
        }

        protected override void OnSetupPedana()
        {

        }

        /// <summary>
        /// Returns true only when InitializeGDI succeeds and the Graphics exists; on success the
        /// render window is shown and brought to the front. Calling it again rebuilds the bitmap,
        /// Graphics, images and labels.
        /// </summary>
        public override bool Inizializza()
        {
            if (!InitializeGDI())
            {
                Initialized = false;
                return false;
            }
            
            if (GDI_Device == null)
            {
                Initialized = false;
                return false;
            }
            Initialized = true;

            if (RenderWindow != null)
            {
                RenderWindow.Visible = true;
                RenderWindow.BringToFront();
            }

            return Initialized;
        }

        /// <summary>
        /// Signature used to run RenderRefresh on the window's thread through Control.Invoke.
        /// </summary>
        public delegate void RenderDelegate(object sender, EventArgs e);
        /// <summary>
        /// Runs on the UI thread. Refresh repaints the control synchronously, so a PictureBox shows
        /// the bitmap as just drawn.
        /// </summary>
        public void RenderRefresh(object sender, EventArgs e)
        {
            ((Control)sender).Refresh();
        }

        /// <summary>
        /// After this call the Graphics and bitmap are null, and so is the screenshot. The next
        /// drawing initialises the display again.
        /// </summary>
        public override void DisplayClose()
        {
            // The Graphics is disposed first because it draws into the bitmap. The PictureBox is
            // detached before the bitmap is disposed, so it does not paint a disposed image.
            GDI_Device.Dispose();
            GDI_Device = null;
            if (RenderWindow is PictureBox && ((PictureBox)RenderWindow).Image == GDI_Bitmap)
                ((PictureBox)RenderWindow).Image = null;
            GDI_Bitmap.Dispose();
            GDI_Bitmap = null;
            Initialized = false;
        }

        public override void ScreenRefresh()
        {
        }

        /// <summary>
        /// Returns the live bitmap itself, so later drawing keeps changing it. Take a copy to keep
        /// a fixed snapshot.
        /// </summary>
        public override System.Drawing.Bitmap GetScreenShot()
        {
            return GDI_Bitmap;
        }

        /// <summary>
        /// Without an exam, or with a training exam of type Nodisegno, the standard two-foot
        /// view is drawn. Other training exams use the training view, and regular exams use their
        /// own one-foot setting.
        /// </summary>
        public override void StampaPesata(IPesata pesata)
        {
            // These casts throw InvalidCastException for any other IPesata or exam type, before
            // initialisation is attempted; a null reading passes through.
            Pesata p = (Pesata)pesata;
            Esame e = (Esame)IstanzaEsame;
            // Initialisation happens on first use; if it fails, nothing is drawn.
            if (!Initialized && !Inizializza())
                return;
            if (e == null)
                StampaPesata(p, MonoPodalicoEnum.Entrambi);
            else
            {
                if (e is EsameBio)
                {
                    EsameBio EB = (EsameBio)e;
                    if (EB.TipoBio == EsameBioEnum.Nodisegno)
                    {
                        StampaPesata(p, MonoPodalicoEnum.Entrambi);
                    }
                    else
                    {
                        StampaPesataBio(p, EB);
                    }
                }
                else
                    StampaPesata(p, e.MonoPodalico);
            }
        }// StampaPesata
        /// <summary>
        /// Draws one reading on the cumulative view. The first call paints the platform background;
        /// later calls grey out the previous markers. It then draws the new barycentres, labels,
        /// imbalance arrow and zone sprites, and refreshes the window. MonoPodalico limits this to
        /// one foot, but the legend and PInfo[6..7] are drawn in every mode. Exceptions end up in
        /// LastException.
        /// </summary>
        private void StampaPesata(Pesata p, MonoPodalicoEnum MonoPodalico)
        {

            if (!Initialized && !Inizializza())
                return;

            try
            {
                Graphics GDI = GDI_Device;
                if (PrimaPesataStampata == true)
                {
                    if (!BG_old.IsEmpty)
                    {
                        // The colour is computed before the counter moves. For example,
                        // OldLineCount 10 gives RGB (160, 130, 25), and the range 0..20 keeps
                        // every channel within 0..255.
                        System.Drawing.Pen penScia = new Pen(System.Drawing.Color.FromArgb(100 + OldLineCount * 6, 210 - OldLineCount * 8, 5 + OldLineCount * 2));
                        if (MonoPodalico == MonoPodalicoEnum.Entrambi)
                            GDI.DrawLine(penScia, PT1_old, PT2_old);
                        if (MonoPodalico == MonoPodalicoEnum.Entrambi || MonoPodalico == MonoPodalicoEnum.Sinistra)
                            GDI.DrawImage(m_tex_bar_bn, BS_old);
                        if (MonoPodalico == MonoPodalicoEnum.Entrambi || MonoPodalico == MonoPodalicoEnum.Destra)
                            GDI.DrawImage(m_tex_bar_bn, BD_old);
                        if (MonoPodalico == MonoPodalicoEnum.Entrambi)
                            GDI.DrawImage(m_tex_bar_bn, BG_old);

                        // The counter bounces. After 20, adding one gives 21, which resets to 19
                        // going down. After 0, subtracting one gives -1, which resets to 1 going
                        // up. So 20 and 0 are each used once per cycle.
                        OldLineCount += OldLineDelta;
                        if (OldLineCount > 20)
                        {
                            OldLineDelta = -1; OldLineCount = 19;
                        }
                        if (OldLineCount < 0)
                        {
                            OldLineDelta = 1; OldLineCount = 1;
                        }
                    }
                }
                else
                {
                    // The background is painted only while SfondoStampato is false. Until a
                    // reading arrives, PrimaPesataStampata stays false, so this branch runs again
                    // on later calls but skips the paint.
                    if (SfondoStampato == false)
                    {
                        // Clear is tried up to five times, stopping at the first attempt that does
                        // not throw; errors are ignored.
                        for (int attempt = 0; attempt < 5; attempt++)
                        {
                            try
                            {
                                GDI.Clear(BackColor);
                                break;
                            }
                            catch { }
                        }

                        // Clears again and draws the platform image for NumPedana at 438 by 400; a
                        // failure here is ignored and drawing continues.
                        try
                        {
                            GDI.Clear(BackColor);
                            GDI.DrawImage(m_tex_ped[NumPedana], 0, 0, s_ped.Width, s_ped.Height);
                        }
                        catch { }

                        
                        PInfo[0].backColor = SfondiFrecce[NumPedana];
                        PInfo[1].backColor = SfondiFrecce[NumPedana];
                        PInfo[2].backColor = SfondiFrecce[NumPedana];
                        PInfo[3].backColor = SfondiFrecce[NumPedana];
                        PInfo[4].backColor = SfondiFrecce[NumPedana];
                        PInfo[5].backColor = SfondiFrecce[NumPedana];

                    }
                    SfondoStampato = true;
                }
                // A null reading only prepares the background or trail; nothing new is drawn and
                // the old positions are kept.
                if (p != null)
                {
                    PrimaPesataStampata = true;
                    
                    // Bitmap coordinates come from the integer barycentres: X is scaled by XShift
                    // from 204, and Y is subtracted from 185 so that larger Y draws higher. For
                    // example, X 10, Y 20 and XShift 2 give (224, 165).
                    Point PointG = new Point(Convert.ToInt32(204f + p.BaricentroGeneraleInt.X * XShift), 185 - p.BaricentroGeneraleInt.Y);
                    Point PointS = new Point(Convert.ToInt32(204f + p.BaricentroSinistroInt.X * XShift), 185 - p.BaricentroSinistroInt.Y);
                    Point PointD = new Point(Convert.ToInt32(204f + p.BaricentroDestroInt.X * XShift), 185 - p.BaricentroDestroInt.Y);

                    // The line ends sit 15 px right of and below the left and right sprite
                    // corners, which is half of the 30 px s_bar size.
                    Point PointT1 = new Point(PointS.X + 15, PointS.Y + 15);
                    Point PointT2 = new Point(PointD.X + 15, PointD.Y + 15);


                    #region Centratura
                    if (StampaBaricentriIdeali)
                    {
                        // Two vertical guides run from y 60 to 340, mirrored about x 219 at
                        // ±102.33 times XShift; XShift 1 puts them at x 117 and 321.
                        GDI.DrawLine(BariPen, new Point(Convert.ToInt32(219f + (float)(-102.33333333333333 * XShift)), 60), new Point(Convert.ToInt32(219f + (float)(-102.33333333333333 * XShift)), 340));
                        GDI.DrawLine(BariPen, new Point(Convert.ToInt32(219f + (float)(102.33333333333333 * XShift)), 60), new Point(Convert.ToInt32(219f + (float)(102.33333333333333 * XShift)), 340));
                    }
                    #endregion


                    // The line is drawn first so the foot sprites cover its ends, and the general
                    // sprite is drawn last, on top.
                    if (MonoPodalico == MonoPodalicoEnum.Entrambi)
                    {
                        GDI.DrawLine(BariLinePen, PointT1, PointT2);
                    }

                    if (MonoPodalico == MonoPodalicoEnum.Entrambi || MonoPodalico == MonoPodalicoEnum.Sinistra)
                        GDI.DrawImage(m_tex_bar_piede, PointS);

                    if (MonoPodalico == MonoPodalicoEnum.Entrambi || MonoPodalico == MonoPodalicoEnum.Destra)
                        GDI.DrawImage(m_tex_bar_piede, PointD);

                    if (MonoPodalico == MonoPodalicoEnum.Entrambi)
                        GDI.DrawImage(m_tex_bar_tot, PointG);

                    if (StampaSoloValoriPesataMedia && (PesataMedia != null))
                        p = PesataMedia;

                    // Format 00.0 gives at least two integer digits and one decimal, so 7.26 shows
                    // as 07.3, using the current culture's separator. The middle label is an
                    // absolute value, so only the arrow shows which side is heavier.
                    PLeg[0].Text = string.Format("{0:00.0}", p.PesoTotaleSinistro);
                    PLeg[1].Text = string.Format("{0:00.0}", Math.Abs(p.SinistroMenoDestro));
                    PLeg[2].Text = string.Format("{0:00.0}", p.PesoTotaleDestro);

                    PLeg[0].Render();
                    PLeg[1].Render();
                    PLeg[2].Render();

                    if (MonoPodalico == MonoPodalicoEnum.Entrambi || MonoPodalico == MonoPodalicoEnum.Sinistra)
                    {
                        PSx[0].Text = string.Format("{0:00.0}", p.S1);
                        PSx[1].Text = string.Format("{0:00.0}", p.S2);
                        PSx[2].Text = string.Format("{0:00.0}", p.S3);

                        PSx[0].Render();
                        PSx[1].Render();
                        PSx[2].Render();
                    }

                    if (MonoPodalico == MonoPodalicoEnum.Entrambi || MonoPodalico == MonoPodalicoEnum.Destra)
                    {
                        PDx[0].Text = string.Format("{0:00.0}", p.D1);
                        PDx[1].Text = string.Format("{0:00.0}", p.D2);
                        PDx[2].Text = string.Format("{0:00.0}", p.D3);

                        PDx[0].Render();
                        PDx[1].Render();
                        PDx[2].Render();
                    }

                    // The info boxes are rendered before the zone sprites are drawn over them at
                    // the same anchors.
                    if (MonoPodalico == MonoPodalicoEnum.Entrambi || MonoPodalico == MonoPodalicoEnum.Sinistra)
                    {
                        PInfo[0].Render();
                        PInfo[1].Render();
                        PInfo[2].Render();
                    }

                    if (MonoPodalico == MonoPodalicoEnum.Entrambi || MonoPodalico == MonoPodalicoEnum.Destra)
                    {
                        PInfo[3].Render();
                        PInfo[4].Render();
                        PInfo[5].Render();
                    }

                    PInfo[6].Render();
                    PInfo[7].Render();


                    // The value from CalcolaPercentuale picks the arrow variant: 49..51 inclusive
                    // gives v, otherwise 48..52 gives g, and anything else gives r. So 50.5 gives
                    // v, 48.5 gives g and 47 gives r. A negative SinistroMenoDestro draws the dx
                    // arrow, a positive one the sx arrow, and zero draws neither. The size always
                    // comes from the r image.
                    double percentuale = Pesata.CalcolaPercentuale(p.PesoTotaleSinistro, p.PesoTotale);
                    if (p.SinistroMenoDestro < 0)
                    {
                        Image img = m_tex_dx_r;
                        if (percentuale >= 49 && percentuale <= 51)
                        {
                            img = m_tex_dx_v;
                        }
                        else if (percentuale >= 48 && percentuale <= 52)
                        {
                            img = m_tex_dx_g;
                        }
                        GDI.DrawImage(img, f_dx.X, f_dx.Y, m_tex_dx_r.Width, m_tex_dx_r.Height);
                    }
                    else if (p.SinistroMenoDestro > 0)
                    {
                        Image img = m_tex_sx_r;
                        if (percentuale >= 49 && percentuale <= 51)
                        {
                            img = m_tex_sx_v;
                        }
                        else if (percentuale >= 48 && percentuale <= 52)
                        {
                            img = m_tex_sx_g;
                        }
                        GDI.DrawImage(img, f_sx.X, f_sx.Y, m_tex_sx_r.Width, m_tex_sx_r.Height);
                    }

                    // Zone indexes 1..3 are the left foot and 4..6 the right foot. In one-foot
                    // mode only that foot's range is drawn, so primaZona/ultimaZona become 1..3
                    // or 4..6.
                    int primaZona = 1, ultimaZona = 6;
                    if (MonoPodalico == MonoPodalicoEnum.Sinistra)
                        ultimaZona = 3;
                    if (MonoPodalico == MonoPodalicoEnum.Destra)
                        primaZona = 4;
                    for (int j = primaZona; j <= ultimaZona; j++)
                    {
                        Image img; PointF PF;
                        if (j == 1)
                            PF = f_s1;
                        else if (j == 2)
                            PF = f_s2;
                        else if (j == 3)
                            PF = f_s3;
                        else if (j == 4)
                            PF = f_d1;
                        else if (j == 5)
                            PF = f_d2;
                        else if (j == 6)
                            PF = f_d3;
                        else continue;

                        // Any value outside -3..3 skips that zone, leaving the info box drawn
                        // there just before.
                        int valuecarico = p.VerificaCarico(j);
                        if (valuecarico == -3)
                            img = m_tex_giu_r;
                        else if (valuecarico == -2)
                            img = m_tex_giu_g;
                        else if (valuecarico == -1)
                            img = m_tex_giu_v;
                        else if (valuecarico == 0)
                            img = m_tex_trat;
                        else if (valuecarico == 1)
                            img = m_tex_su_v;
                        else if (valuecarico == 2)
                            img = m_tex_su_g;
                        else if (valuecarico == 3)
                            img = m_tex_su_r;
                        else continue;

                        GDI.DrawImage(img, PF.X, PF.Y, img.Width, img.Height);
                    }

                    // Positions are saved only after a full draw, so the next call greys exactly
                    // these spots.
                    BG_old = PointG;
                    BS_old = PointS;
                    BD_old = PointD;
                    PT1_old = PointT1;
                    PT2_old = PointT2;
                }

                // Invoke blocks until the UI thread has repainted. It throws if the window's
                // handle has not been created, and that exception lands in LastException.
                if (CihamaInvokeRefresh && (RenderWindow != null))
                    RenderWindow.Invoke(new RenderDelegate(RenderRefresh), new object[] { RenderWindow, new EventArgs() });
            }
            catch (Exception ex)
            {
                LastException = ex;
            }
        }//StampaPesata

        /// <summary>
        /// Redraws the whole training view on every call: the background for TipoBio, each target
        /// not yet IsEsploso, the barycentre sprite and a status line. No trail is kept, and
        /// Initialized is not checked here; the public StampaPesata does that first.
        /// </summary>
        private void StampaPesataBio(Pesata p, EsameBio esameBio)
        {
            try
            {
                Graphics GDI = GDI_Device;
                GDI.Clear(BackColor);
                GDI.DrawImage(t_bio[(int)esameBio.TipoBio], 0, 0, s_ped.Width, s_ped.Height);

                if (esameBio.ListaTarget != null)
                {
                    foreach (EsameBioBersaglio bersaglio in esameBio.ListaTarget)
                    {
                        if (!bersaglio.IsEsploso)
                        {
                            int indiceTarget = (int)bersaglio.TipoBersaglio;
                            // RandomBersaglio is replaced by the exam's default drawing, whose int
                            // value must be within 0..13 to index the sprite arrays.
                            if (bersaglio.TipoBersaglio == EsameBioDisegnoEnum.RandomBersaglio)
                            {
                                indiceTarget = (int)esameBio.TipoDisegnoBersaglioDefault;
                            }
                            // The target's X and Y are used as the sprite's top-left corner, at
                            // the size given in r_bio_dis.
                            GDI.DrawImage(t_bio_dis[indiceTarget], bersaglio.X, bersaglio.Y, r_bio_dis[indiceTarget].Width, r_bio_dis[indiceTarget].Height);
                        }
                    }
                }

                if (p != null)
                {
                    // Uses the float barycentre scaled by EsameBio.ScalaShift from (219, 200),
                    // with Y subtracted, then centres the sprite on it. For example, X 5,
                    // ScalaShift 4 and a 20 px sprite give x 219 + 20 − 10 = 229.
                    PointF punto = new PointF(219f + p.BaricentroGenerale.X * EsameBio.ScalaShift, 200f - p.BaricentroGenerale.Y * EsameBio.ScalaShift);
                    int indiceFreccia = (int)esameBio.TipoDisegnoBaricentro;//estraggo l'indice del baricentro
                    punto.X = punto.X - (s_bio_dis[indiceFreccia].Width / 2);
                    punto.Y = punto.Y - (s_bio_dis[indiceFreccia].Height / 2);
                    GDI.DrawImage(t_bio_dis[indiceFreccia], punto.X, punto.Y, r_bio_dis[indiceFreccia].Width, r_bio_dis[indiceFreccia].Height);
                }

                // The score is shown when IDESAME > 0 and the targets when NumeroBersagliTotali >
                // 0, with three spaces between them. For example: "<score label>: 12   <hits
                // label>: 3 / 5". With neither, LabelBio is not rendered.
                if (esameBio.IDESAME > 0 || esameBio.NumeroBersagliTotali > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    bool textSeparatorRequired = false;
                    if (esameBio.IDESAME > 0)
                    {
                        sb.AppendFormat("{0}: {1}", Lingue.Punteggio, esameBio.PunteggioEsame);
                        textSeparatorRequired = true;
                    }
                    if (esameBio.NumeroBersagliTotali > 0)
                    {
                        if (textSeparatorRequired)
                        {
                            sb.Append("   ");
                        }
                        sb.AppendFormat("{0}: {1} / {2}", Lingue.BersagliColpiti, esameBio.NumeroBersagliCentrati, esameBio.NumeroBersagliTotali);
                    }
                    LabelBio.Text = sb.ToString();
                    LabelBio.Render();
                }

                if (CihamaInvokeRefresh && (RenderWindow != null))
                    RenderWindow.Invoke(new RenderDelegate(RenderRefresh), new object[] { RenderWindow, new EventArgs() });
            }
            catch (Exception ex)
            {
                LastException = ex;
            }
        }

        /// <summary>
        /// Shared Graphics of the display; drawing through it changes the same bitmap. It is null
        /// before initialisation and after DisplayClose.
        /// </summary>
        public Graphics GetGraphics()
        {
            return GDI_Device;
        }
    }
}
