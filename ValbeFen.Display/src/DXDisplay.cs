using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using ValbeFen.Entita;
using ValbeFen.Interfaces;
using System.IO;

namespace ValbeFen.Display
{
    public class DXDisplay : DisplayPesate
    {
        /// <summary>
        /// Direct3D device
        /// </summary>
        private Device DX_Device = null; // Direct X

        /// <summary>
        /// Object for rendering sprites and text (used in pedana)
        /// </summary>
        Sprite m_sprite_font = null;

        /// <summary>
        /// Object for rendering sprite (used in pedana)
        /// </summary>
        Sprite m_sprite = null;

        /// <summary>
        /// Rendering line (used in pedana)
        /// </summary>
        Line m_line = null;

        /// <summary>
        /// Antialiased rendering line (used in pedana)
        /// </summary>
        Line m_line_aa = null;
        
        /// <summary>
        /// Rendering font object (used in pedana)
        /// </summary>
        Microsoft.DirectX.Direct3D.Font m_font = null;

        /// <summary>
        /// Rendering small font object (used in bioimpedenziometria)
        /// </summary>
        Microsoft.DirectX.Direct3D.Font m_font_small = null;

        /// <summary>
        /// Pedana image - bar target piede (used in pedana)
        /// </summary>
        Texture m_tex_bar_piede = null;
        /// <summary>
        /// Pedana image - bar target tot (used in pedana)
        /// </summary>
        Texture m_tex_bar_tot = null;
        /// <summary>
        /// Pedana image - bar target grigia (used in pedana)
        /// </summary>
        Texture m_tex_bar_bn = null;

        /// <summary>
        /// Pedana image - feet (used in pedana)
        /// </summary>
        Texture[] m_tex_ped = null;

        /// <summary>
        /// Pedana image - sensors green in the middle of feet (used in pedana)
        /// </summary>
        Texture m_tex_giu_g = null;
        /// <summary>
        /// Pedana image - sensors red in the middle of feet (used in pedana)
        /// </summary>
        Texture m_tex_giu_r = null;
        /// <summary>
        /// Pedana image - sensors blue in the middle of feet (used in pedana)
        /// </summary>
        Texture m_tex_giu_v = null;

        /// <summary>
        /// Pedana image - sensors green at the side of feet (used in pedana)
        /// </summary>
        Texture m_tex_su_g = null;
        /// <summary>
        /// Pedana image - sensors red at the side of feet (used in pedana)
        /// </summary>
        Texture m_tex_su_r = null;
        /// <summary>
        /// Pedana image - sensors blue at the side of feet (used in pedana)
        /// </summary>
        Texture m_tex_su_v = null;

        /// <summary>
        /// Pedana image - red arrow for left leg (used in pedana)
        /// </summary>
        Texture m_tex_sx_r = null;
        /// <summary>
        /// Pedana image - red arrow for right leg (used in pedana)
        /// </summary>
        Texture m_tex_dx_r = null;

        /// <summary>
        /// Pedana image - green arrow for left leg (used in pedana)
        /// </summary>
        Texture m_tex_sx_g = null;
        /// <summary>
        /// Pedana image - green arrow for right leg (used in pedana)
        /// </summary>
        Texture m_tex_dx_g = null;

        /// <summary>
        /// Pedana image - blue arrow for left leg (used in pedana)
        /// </summary>
        Texture m_tex_sx_v = null;
        /// <summary>
        /// Pedana image - blue arrow for right leg (used in pedana)
        /// </summary>
        Texture m_tex_dx_v = null;

        /// <summary>
        /// Pedana image - text separator (used in pedana)
        /// </summary>
        Texture m_tex_trat = null;

        /// <summary>
        /// Bio image - background images (used in bioimpedenziometria)
        /// </summary>
        Texture[] t_bio = null;
        /// <summary>
        /// Bio image - target and hits images (used in bioimpedenziometria)
        /// </summary>
        Texture[] t_bio_dis = null;

        /// <summary>
        /// Bound rect (Bio)
        /// </summary>
        System.Drawing.Rectangle[] r_bio_dis;
        /// <summary>
        /// Bound size (Bio)
        /// </summary>
        System.Drawing.SizeF[] s_bio_dis;


        /// <summary>
        /// Images of the pedana: feet
        /// </summary>
        System.Drawing.Rectangle r_ped;

        /// <summary>
        /// Images of the pedana: centro di gravita'
        /// </summary>
        System.Drawing.Rectangle r_bar;
        /// <summary>
        /// Images of the pedana: info sensors
        /// </summary>
        System.Drawing.Rectangle r_info;
        /// <summary>
        /// Images of the pedana: info arrows
        /// </summary>
        System.Drawing.Rectangle r_info_small;

        /// <summary>
        /// Size of feet image
        /// </summary>
        SizeF s_ped;
        /// <summary>
        /// Size of centro di gravita' image
        /// </summary>
        SizeF s_bar;
        /// <summary>
        /// Size of info sensors image
        /// </summary>
        SizeF s_info;
        /// <summary>
        /// Size of info arrows image
        /// </summary>
        SizeF s_info_small;

        /// <summary>
        /// Position of the arrow for left leg
        /// </summary>
        System.Drawing.PointF f_sx;
        /// <summary>
        /// Position of the arrow for right leg
        /// </summary>
        System.Drawing.PointF f_dx;

        /// <summary>
        /// Position of sensors for left leg in order S1
        /// </summary>
        System.Drawing.PointF f_s1, f_s2, f_s3;

        /// <summary>
        /// Position of sensors for right leg in order D1
        /// </summary>
        System.Drawing.PointF f_d1, f_d2, f_d3;

        /// <summary>
        /// Labels all'interno dei piedi sinistri
        /// </summary>
        private DXLabel[] PSx;
        /// <summary>
        /// Labels all'interno dei piedi destri
        /// </summary>
        private DXLabel[] PDx;
        /// <summary>
        /// Label grandi peso totale gamba
        /// </summary>
        private DXLabel[] PLeg;
        /// <summary>
        /// Label all'interno dei sensori
        /// Label all'interno delle frecce sx dx
        /// </summary>
        private DXLabel[] PInfo;

        private DXLabel LabelBio;

        /// <summary>
        /// Vector per il baricentro generale
        /// </summary>
        Vector2 _BG;
        /// <summary>
        /// Vector per il baricentro della gamba sinistra
        /// </summary>
        Vector2 _BS;
        /// <summary>
        /// Vector per il baricentro della gamba destra
        /// </summary>
        Vector2 _BD;

        /// <summary>
        /// Vector 2 per il baricentro ideale gamba sinistra destra
        /// </summary>
        private Vector2[] _BS_Ideal, _BD_Ideal;

        /// <summary>
        /// Colori Background frecce PERCENTUALI per pedana
        /// </summary>
        Color[] SfondiFrecce;

        /// <summary>
        /// Create a new DirectX display
        /// </summary>
        public DXDisplay()
            : base()
        {

        }

        /// <summary>
        /// Create a new DirectX display in a RenderWindow
        /// </summary>
        /// <param name="renderWindow">Control where the display will be rendered</param>
        public DXDisplay(Control renderWindow)
            : base(renderWindow)
        {

        }

        /// <summary>
        /// Load texture from file
        /// </summary>
        /// <param name="nomefile">file name</param>
        /// <returns>texture object</returns>
        protected Texture LoadTexture(string nomefile, int w, int h)
        {
            // Pixels of exactly RGB (209, 225, 242) become fully transparent through the colour
            // key. The image is loaded at w×h with no filtering and no mip chain.
            return Microsoft.DirectX.Direct3D.TextureLoader.FromFile(DX_Device, nomefile, w, h, 0, Microsoft.DirectX.Direct3D.Usage.None, Microsoft.DirectX.Direct3D.Format.A8B8G8R8, Pool.Managed, Filter.None, Filter.None, Color.FromArgb(209, 225, 242).ToArgb());
        }

        /// <summary>
        /// Initialize the display attributes
        /// </summary>
        /// <returns>the initialization result</returns>
        protected bool InitializeDirect3D()
        {
            try
            {
                //Directx
                PresentParameters present_params = new PresentParameters(); // create a struct to hold various device information

                present_params.Windowed = true; // even when running in windowed mode // If application runs in Windowed or FullScreen
                present_params.SwapEffect = Microsoft.DirectX.Direct3D.SwapEffect.Discard; // discard old frames // Discard all unwanted image frames once swapped ("Discard all image frames that are no longer needed")
                // Immediate presentation does not wait for vertical sync, so each Present shows
                // the frame at once.
                present_params.PresentationInterval = PresentInterval.Immediate;

                // Vertex processing runs in software on the hardware device of adapter 0. The
                // device renders into RenderWindow, so that control must already exist.
                DX_Device = new Microsoft.DirectX.Direct3D.Device(0, DeviceType.Hardware, RenderWindow, CreateFlags.SoftwareVertexProcessing, present_params);

                DX_Device.RenderState.AntiAliasedLineEnable = true;
                DX_Device.RenderState.Lighting = false;
                DX_Device.RenderState.PointSpriteEnable = true;
                DX_Device.RenderState.PointScaleEnable = true;

                // Create the Line objects for drawing
                m_line_aa = new Line(DX_Device);
                m_line = new Line(DX_Device);

                //Sprite
                m_sprite = new Sprite(DX_Device);

                // Create a Direct3D Sprite object for drawing text
                m_sprite_font = new Sprite(DX_Device);

                // Antialiased line
                m_line_aa.Antialias = true;

                m_font = new Microsoft.DirectX.Direct3D.Font(DX_Device, 17, 0, FontWeight.Normal, 0, false, CharacterSet.Default, Precision.Default, FontQuality.Proof, PitchAndFamily.DefaultPitch, "Microsoft Sans Serif");

                m_font_small = new Microsoft.DirectX.Direct3D.Font(DX_Device, 16, 0, FontWeight.Normal, 0, false, CharacterSet.Default, Precision.Default, FontQuality.Proof, PitchAndFamily.DefaultPitch, "Microsoft Sans Serif");

                // load the texture object
                m_tex_bar_piede = TextureLoader.FromFile(DX_Device, "Img" + Path.DirectorySeparatorChar + "esterno.png");
                m_tex_bar_tot = TextureLoader.FromFile(DX_Device, "Img" + Path.DirectorySeparatorChar + "centro.png");
                m_tex_bar_bn = TextureLoader.FromFile(DX_Device, "Img" + Path.DirectorySeparatorChar + "grigia.png");

                m_tex_giu_g = LoadTexture("Img" + Path.DirectorySeparatorChar + "fbg.png", 35, 25);
                m_tex_giu_r = LoadTexture("Img" + Path.DirectorySeparatorChar + "fbr.png", 35, 25);
                m_tex_giu_v = LoadTexture("Img" + Path.DirectorySeparatorChar + "fbv.png", 35, 25);

                m_tex_su_g = LoadTexture("Img" + Path.DirectorySeparatorChar + "fag.png", 35, 25);
                m_tex_su_r = LoadTexture("Img" + Path.DirectorySeparatorChar + "far.png", 35, 25);
                m_tex_su_v = LoadTexture("Img" + Path.DirectorySeparatorChar + "fav.png", 35, 25);

                m_tex_sx_r = LoadTexture("Img" + Path.DirectorySeparatorChar + "freccias.png", 20, 20);
                m_tex_dx_r = LoadTexture("Img" + Path.DirectorySeparatorChar + "frecciad.png", 20, 20);

                m_tex_sx_g = LoadTexture("Img" + Path.DirectorySeparatorChar + "frecciasg.png", 20, 20);
                m_tex_dx_g = LoadTexture("Img" + Path.DirectorySeparatorChar + "frecciadg.png", 20, 20);

                m_tex_sx_v = LoadTexture("Img" + Path.DirectorySeparatorChar + "frecciasv.png", 20, 20);
                m_tex_dx_v = LoadTexture("Img" + Path.DirectorySeparatorChar + "frecciadv.png", 20, 20);

                m_tex_trat = LoadTexture("Img" + Path.DirectorySeparatorChar + "trattino.png", 35, 25);

                // Pedane

                m_tex_ped = new Texture[3];
                // Platform backgrounds use white as the transparent colour key. There are 3 of
                // them, so NumPedana must be 0, 1 or 2 wherever it is used as an index.
                m_tex_ped[0] = TextureLoader.FromFile(DX_Device, string.Format("Img" + Path.DirectorySeparatorChar + "Pedana_{0}.png", 0), 438, 400, 0, Usage.None, Format.A8B8G8R8, Pool.Managed, Filter.None, Filter.None, Color.White.ToArgb());
                m_tex_ped[1] = TextureLoader.FromFile(DX_Device, string.Format("Img" + Path.DirectorySeparatorChar + "Pedana_{0}.png", 1), 438, 400, 0, Usage.None, Format.A8B8G8R8, Pool.Managed, Filter.None, Filter.None, Color.White.ToArgb());
                m_tex_ped[2] = TextureLoader.FromFile(DX_Device, string.Format("Img" + Path.DirectorySeparatorChar + "Pedana_{0}.png", 2), 438, 400, 0, Usage.None, Format.A8B8G8R8, Pool.Managed, Filter.None, Filter.None, Color.White.ToArgb());

                // Immagini
                this.s_ped = new SizeF(438, 400);
                this.s_bar = new SizeF(30, 30);
                this.s_info = new SizeF(35, 25);
                this.s_info_small = new SizeF(20, 20);

                // Rect
                this.r_ped = new System.Drawing.Rectangle(0, 0, 438, 400);
                this.r_bar = new System.Drawing.Rectangle(0, 0, 30, 30);
                this.r_info = new System.Drawing.Rectangle(0, 0, 35, 25);
                this.r_info_small = new System.Drawing.Rectangle(0, 0, 20, 20);

                PLeg = new DXLabel[3];
                PLeg[0] = new DXLabel(m_line, m_font, m_sprite_font, 114, 415, 35, 24);
                PLeg[1] = new DXLabel(m_line, m_font, m_sprite_font, 202, 415, 35, 24);
                PLeg[2] = new DXLabel(m_line, m_font, m_sprite_font, 289, 415, 35, 24);

                PSx = new DXLabel[3];
                PSx[0] = new DXLabel(m_line, m_font, m_sprite_font, 134, 25, 35, 24);
                PSx[1] = new DXLabel(m_line, m_font, m_sprite_font, 7, 81, 35, 24);
                PSx[2] = new DXLabel(m_line, m_font, m_sprite_font, 111, 350, 35, 24);

                PDx = new DXLabel[3];
                PDx[0] = new DXLabel(m_line, m_font, m_sprite_font, 269, 25, 35, 24);
                PDx[1] = new DXLabel(m_line, m_font, m_sprite_font, 396, 81, 35, 24);
                PDx[2] = new DXLabel(m_line, m_font, m_sprite_font, 292, 350, 35, 24);

                // Vector 2 & Point F

                // Vector 2 per il baricentro ideale gamba sinistra destra
                this._BS_Ideal = new Vector2[2];
                this._BD_Ideal = new Vector2[2];

                // Point F per le frecce in alto al centro
                this.f_sx = new PointF(165f, PLeg[0].rect.Y + 2);
                this.f_dx = new PointF(252f, PLeg[0].rect.Y + 2);

                this.f_s1 = new PointF(PSx[0].rect.X - 1, PSx[0].rect.Y + 24);
                this.f_s2 = new PointF(PSx[1].rect.X - 1, PSx[1].rect.Y + 24);
                this.f_s3 = new PointF(PSx[2].rect.X - 1, PSx[2].rect.Y + 24);

                this.f_d1 = new PointF(PDx[0].rect.X - 1, PDx[0].rect.Y + 24);
                this.f_d2 = new PointF(PDx[1].rect.X - 1, PDx[1].rect.Y + 24);
                this.f_d3 = new PointF(PDx[2].rect.X - 1, PDx[2].rect.Y + 24);

                // Colori Background frecce PERCENTUALI per pedana
                this.SfondiFrecce = new Color[3];
                // Index 2 takes the display's BackColor, so on platform 2 the sensor labels blend
                // with the background.
                this.SfondiFrecce[0] = Color.FromArgb(255, 255, 255);
                this.SfondiFrecce[1] = Color.FromArgb(246, 221, 240);
                this.SfondiFrecce[2] = DisplayPesate.BackColor;

                // PInfo
                this.PInfo = new DXLabel[8];
                this.PInfo[0] = new DXLabel(null, m_font, m_sprite_font, (int)f_s1.X, (int)f_s1.Y, 35, 25, Color.Black, SfondiFrecce[DisplayPesate.NumPedana], DisplayPesate.BackColor, DrawTextFormat.Center);
                this.PInfo[1] = new DXLabel(null, m_font, m_sprite_font, (int)f_s2.X, (int)f_s2.Y, 35, 25, Color.Black, SfondiFrecce[DisplayPesate.NumPedana], DisplayPesate.BackColor, DrawTextFormat.Center);
                this.PInfo[2] = new DXLabel(null, m_font, m_sprite_font, (int)f_s3.X, (int)f_s3.Y, 35, 25, Color.Black, SfondiFrecce[DisplayPesate.NumPedana], DisplayPesate.BackColor, DrawTextFormat.Center);
                this.PInfo[3] = new DXLabel(null, m_font, m_sprite_font, (int)f_d1.X, (int)f_d1.Y, 35, 25, Color.Black, SfondiFrecce[DisplayPesate.NumPedana], DisplayPesate.BackColor, DrawTextFormat.Center);
                this.PInfo[4] = new DXLabel(null, m_font, m_sprite_font, (int)f_d2.X, (int)f_d2.Y, 35, 25, Color.Black, SfondiFrecce[DisplayPesate.NumPedana], DisplayPesate.BackColor, DrawTextFormat.Center);
                this.PInfo[5] = new DXLabel(null, m_font, m_sprite_font, (int)f_d3.X, (int)f_d3.Y, 35, 25, Color.Black, SfondiFrecce[DisplayPesate.NumPedana], DisplayPesate.BackColor, DrawTextFormat.Center);
                this.PInfo[6] = new DXLabel(null, m_font, m_sprite_font, (int)f_sx.X, (int)f_sx.Y, 22, 22, Color.Black, DisplayPesate.BackColor, DisplayPesate.BackColor, DrawTextFormat.Center);
                this.PInfo[7] = new DXLabel(null, m_font, m_sprite_font, (int)f_dx.X, (int)f_dx.Y, 22, 22, Color.Black, DisplayPesate.BackColor, DisplayPesate.BackColor, DrawTextFormat.Center);

                // The ideal balance lines are vertical lines from y = 60 to y = 340. They sit
                // 102.333… × XShift pixels to each side of the image centre at 219. For example,
                // with XShift 1 they fall at about x = 116.67 and x = 321.33. XShift is read only
                // here, so a later change does not move them.
                _BS_Ideal[0] = new Vector2(219f + (float)(-102.3333333333333339 * DisplayPesate.XShift), 60f);
                _BS_Ideal[1] = new Vector2(219f + (float)(-102.3333333333333339 * DisplayPesate.XShift), 340f);
                _BD_Ideal[0] = new Vector2(219f + (float)(102.3333333333333339 * DisplayPesate.XShift), 60f);
                _BD_Ideal[1] = new Vector2(219f + (float)(102.3333333333333339 * DisplayPesate.XShift), 340f);

                //
                // BIO
                //

                t_bio = new Texture[8];
                t_bio[0] = TextureLoader.FromFile(DX_Device, "Img" + Path.DirectorySeparatorChar + "BioE_0.png", 438, 400, 0, Usage.None, Format.A8B8G8R8, Pool.Managed, Filter.None, Filter.None, Color.White.ToArgb());
                t_bio[1] = TextureLoader.FromFile(DX_Device, "Img" + Path.DirectorySeparatorChar + "BioE_1.png", 438, 400, 0, Usage.None, Format.A8B8G8R8, Pool.Managed, Filter.None, Filter.None, Color.White.ToArgb());
                t_bio[2] = TextureLoader.FromFile(DX_Device, "Img" + Path.DirectorySeparatorChar + "BioE_2.png", 438, 400, 0, Usage.None, Format.A8B8G8R8, Pool.Managed, Filter.None, Filter.None, Color.White.ToArgb());
                t_bio[3] = TextureLoader.FromFile(DX_Device, "Img" + Path.DirectorySeparatorChar + "BioE_3.png", 438, 400, 0, Usage.None, Format.A8B8G8R8, Pool.Managed, Filter.None, Filter.None, Color.White.ToArgb());
                t_bio[4] = TextureLoader.FromFile(DX_Device, "Img" + Path.DirectorySeparatorChar + "BioE_4.png", 438, 400, 0, Usage.None, Format.A8B8G8R8, Pool.Managed, Filter.None, Filter.None, Color.White.ToArgb());
                t_bio[5] = TextureLoader.FromFile(DX_Device, "Img" + Path.DirectorySeparatorChar + "BioE_5.png", 438, 400, 0, Usage.None, Format.A8B8G8R8, Pool.Managed, Filter.None, Filter.None, Color.White.ToArgb());
                t_bio[6] = TextureLoader.FromFile(DX_Device, "Img" + Path.DirectorySeparatorChar + "BioE_6.png", 438, 400, 0, Usage.None, Format.A8B8G8R8, Pool.Managed, Filter.None, Filter.None, Color.White.ToArgb());
                t_bio[7] = TextureLoader.FromFile(DX_Device, "Img" + Path.DirectorySeparatorChar + "BioE_7.png", 438, 400, 0, Usage.None, Format.A8B8G8R8, Pool.Managed, Filter.None, Filter.None, Color.White.ToArgb());

                // The 14 sizes are indexed by the numeric value of EsameBioDisegnoEnum. Image
                // BioD_i is loaded at the size in slot i, so file numbering, enum values and these
                // slots must stay in step.
                r_bio_dis = new Rectangle[14];
                r_bio_dis[(int)EsameBioDisegnoEnum.BaricentroNonInMovimento] = new Rectangle(0, 0, 30, 30);
                r_bio_dis[(int)EsameBioDisegnoEnum.BaricentroInMovimento] = new Rectangle(0, 0, 10, 10);
                r_bio_dis[(int)EsameBioDisegnoEnum.BerzaglioNonColpito] = new Rectangle(0, 0, 30, 30);
                r_bio_dis[(int)EsameBioDisegnoEnum.BerzaglioColpito] = new Rectangle(0, 0, 10, 10);
                r_bio_dis[(int)EsameBioDisegnoEnum.BalloonNonColpito] = new Rectangle(0, 0, 20, 20);
                r_bio_dis[(int)EsameBioDisegnoEnum.BalloonColpito] = new Rectangle(0, 0, 20, 20);
                r_bio_dis[(int)EsameBioDisegnoEnum.BalloonErrore] = new Rectangle(0, 0, 20, 20);
                r_bio_dis[(int)EsameBioDisegnoEnum.BalloonEsploso] = new Rectangle(0, 0, 20, 20);
                r_bio_dis[(int)EsameBioDisegnoEnum.BerzaglioNonColpito2] = new Rectangle(0, 0, 30, 30);
                r_bio_dis[(int)EsameBioDisegnoEnum.BerzaglioColpito2] = new Rectangle(0, 0, 30, 30);
                r_bio_dis[(int)EsameBioDisegnoEnum.BerzaglioNonColpito3] = new Rectangle(0, 0, 30, 30);
                r_bio_dis[(int)EsameBioDisegnoEnum.BerzaglioColpito3] = new Rectangle(0, 0, 30, 30);
                r_bio_dis[(int)EsameBioDisegnoEnum.PuntoNonColpito] = new Rectangle(0, 0, 16, 16);
                r_bio_dis[(int)EsameBioDisegnoEnum.PuntoColpito] = new Rectangle(0, 0, 16, 16);

                t_bio_dis = new Texture[14];
                for (int i = 0; i < t_bio_dis.Length; i++)
                {
                    t_bio_dis[i] = TextureLoader.FromFile(DX_Device, "Img" + Path.DirectorySeparatorChar + "BioD_" + i + ".png", r_bio_dis[i].Width, r_bio_dis[i].Height, 0, Usage.None, Format.A8B8G8R8, Pool.Managed, Filter.None, Filter.None, Color.White.ToArgb());
                }

                // The sizes are copied as SizeF so that markers can be centred with fractional
                // halves.
                s_bio_dis = new System.Drawing.SizeF[14];
                for (int i = 0; i < s_bio_dis.Length; i++)
                {
                    s_bio_dis[i] = new SizeF(r_bio_dis[i].Width, r_bio_dis[i].Height);
                }

                // This label is wide and uses the small font. It draws black text on white with a
                // gray border colour.
                LabelBio = new DXLabel(m_line, m_font_small, m_sprite_font, 49, 415, 340, 24, Color.Black, Color.White, Color.Gray, DrawTextFormat.Center);

                // If any resource fails to load, the exception is kept in LastException and false
                // is returned. Objects created before the failure are left in place.
                return true;
            }
            catch (InvalidCallException eic)
            {
                LastException = eic;
                return false;
            }
            catch (Exception e)
            {
                LastException = e;
                return false;
            }
        }

        /// <summary>
        /// Nothing needs redoing here, because the platform-dependent colours are reapplied while
        /// the background is drawn.
        /// </summary>
        protected override void OnSetupPedana()
        {
        }

        /// <summary>
        /// Initializes the DirectX display
        /// </summary>
        /// <returns>result of the initialization</returns>
        public override bool Inizializza()
        {
            // The second check covers a device that ended up null even though initialisation
            // reported success.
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

            // The render window is shown and brought to the front only after a successful
            // initialisation.
            RenderWindow.Visible = true;
            RenderWindow.BringToFront();
            return Initialized;
        }

        /// <summary>
        /// Closes the device
        /// </summary>
        public override void DisplayClose()
        {
            // Close Device
            if (DX_Device != null)
            {
                try
                {
                    // Errors raised while disposing are swallowed, so closing never throws and
                    // always leaves the device null.
                    DX_Device.Dispose();
                }
                catch { }
            }
            DX_Device = null;
            Initialized = false;
        }

        /// <summary>
        /// Method to present a rendered frame
        /// </summary>
        public override void ScreenRefresh()
        {
            // Presents an empty scene so the window is repainted from the back buffer. Most errors
            // are recorded in LastException and DisplayError; InvalidCallException is dropped
            // silently.
            try
            {
                DX_Device.BeginScene();
                DX_Device.EndScene();

                DX_Device.Present();// invio output a renderwindow
            }
            catch (InvalidCallException)
            {
            }
            catch (Exception ex)
            {
                LastException = ex;
                DisplayError = true;
            }
        }

        /// <summary>
        /// Metodo per ottenere lo screenshot della schermata
        /// </summary>
        /// <returns>Restituisce lo screenshot della schermata in Bitmap</returns>
        public override Bitmap GetScreenShot()
        {
            // The back buffer is encoded as JPEG into a stream and decoded back into a Bitmap, so
            // the capture goes through lossy compression.
            Surface BackSurface = DX_Device.GetBackBuffer(0, 0, BackBufferType.Mono);

            return (Bitmap)Bitmap.FromStream(SurfaceLoader.SaveToStream(ImageFileFormat.Jpg, BackSurface));
        }

        /// <summary>
        /// Method to Stampa the result of a weighing in the pedana
        /// </summary>
        /// <param name="pesata">result to display</param>
        public override void StampaPesata(IPesata pesata)
        {
            Pesata p = (Pesata)pesata;
            Esame istanzaCorrente = (Esame)IstanzaEsame;

            // Initialisation is attempted lazily on the first weighing. If it fails, nothing is
            // drawn.
            if (!Initialized)
                if (!Inizializza())
                    return;

            // Without an exam, both legs are drawn. A Bio exam with TipoBio Nodisegno also uses
            // the plain two-leg view.
            if (IstanzaEsame == null)
            {
                this.StampaPesata(p, MonoPodalicoEnum.Entrambi);
                return;
            }

            if (IstanzaEsame is EsameBio)
            {

                EsameBio esameBio = (EsameBio)IstanzaEsame;

                if (esameBio.TipoBio == EsameBioEnum.Nodisegno)
                {
                    this.StampaPesata(p, MonoPodalicoEnum.Entrambi);
                    return;
                }

                this.StampaPesataBio(p, esameBio);

            }
            else
                this.StampaPesata(p, istanzaCorrente.MonoPodalico);
        }

        /// <summary>
        /// Draws one weighing frame on the platform image. The background is cleared only once
        /// (guarded by SfondoStampato), and later frames are drawn over earlier ones. Before the
        /// new centres are drawn, the centres from the previous frame are redrawn in grey and their
        /// joining line in light grey, so they mark where the last reading was. Exceptions never
        /// escape: InvalidCallException is dropped silently, and any other exception is stored in
        /// LastException and sets DisplayError.
        /// </summary>
        private void StampaPesata(Pesata p, MonoPodalicoEnum MonoPodalico)
        {

            try
            {
                DX_Device.BeginScene();  // begin scene

                //----------------------------
                // Draw a line
                //----------------------------
                m_line_aa.Begin();
                //
                // Setup the line in a array
                //
                Vector2[] BS_BD = new Vector2[2];
                // PrimaPesataStampata is set only after a non-null weighing has been drawn, so
                // _BS, _BD and _BG hold real positions before they are reused here.
                if (PrimaPesataStampata)
                {
                    BS_BD[0] = _BS;
                    BS_BD[1] = _BD;

                    if (MonoPodalico == MonoPodalicoEnum.Entrambi)
                    {
                        m_line_aa.Draw(BS_BD, Color.LightGray);
                    }
                    // The grey markers are centred by moving left and up by half of the 30×30
                    // image.
                    m_sprite.Begin(SpriteFlags.AlphaBlend);
                    if (MonoPodalico == MonoPodalicoEnum.Entrambi || MonoPodalico == MonoPodalicoEnum.Sinistra)
                        m_sprite.Draw(m_tex_bar_bn, r_bar, new Vector3(0, 0, 0), new Vector3(_BS.X - s_bar.Width / 2, _BS.Y - s_bar.Height / 2, 0f), Color.White);
                    if (MonoPodalico == MonoPodalicoEnum.Entrambi || MonoPodalico == MonoPodalicoEnum.Destra)
                        m_sprite.Draw(m_tex_bar_bn, r_bar, new Vector3(0, 0, 0), new Vector3(_BD.X - s_bar.Width / 2, _BD.Y - s_bar.Height / 2, 0f), Color.White);
                    if (MonoPodalico == MonoPodalicoEnum.Entrambi)
                        m_sprite.Draw(m_tex_bar_bn, r_bar, new Vector3(0, 0, 0), new Vector3(_BG.X - s_bar.Width / 2, _BG.Y - s_bar.Height / 2, 0f), Color.White);

                    m_sprite.End();
                }
                else
                {
                    // Ogni volta che chiamo BeginScene pulisco la precedente visualizzazione
                    if (!SfondoStampato)
                    {
                        DX_Device.Clear(ClearFlags.Target, DisplayPesate.BackColor, 1.0f, 0);
                        m_sprite.Begin(SpriteFlags.None);
                        m_sprite.Draw(m_tex_ped[DisplayPesate.NumPedana], r_ped, new Vector3(0, 0, 0), new Vector3(0, 0, 0), Color.White);
                        m_sprite.End();

                        // The sensor label backgrounds are reset here because NumPedana may have
                        // changed since initialisation set them. Only labels 0–5 follow the
                        // platform. The arrow labels 6 and 7 keep BackColor.
                        this.PInfo[0].backColor = this.SfondiFrecce[DisplayPesate.NumPedana];
                        this.PInfo[1].backColor = this.SfondiFrecce[DisplayPesate.NumPedana];
                        this.PInfo[2].backColor = this.SfondiFrecce[DisplayPesate.NumPedana];
                        this.PInfo[3].backColor = this.SfondiFrecce[DisplayPesate.NumPedana];
                        this.PInfo[4].backColor = this.SfondiFrecce[DisplayPesate.NumPedana];
                        this.PInfo[5].backColor = this.SfondiFrecce[DisplayPesate.NumPedana];
                    }
                    SfondoStampato = true;
                }

                // The ideal lines are redrawn on every frame when enabled, so they stay on top of
                // the grey trail.
                if (DisplayPesate.StampaBaricentriIdeali)
                {
                    m_line.Begin();
                    m_line.Draw(this._BS_Ideal, this.BariPen.Color);
                    m_line.Draw(this._BD_Ideal, this.BariPen.Color);
                    m_line.End();
                }

                // With no weighing, the antialiased line batch is closed here. Otherwise it stays
                // open until the current-centre line has been drawn.
                if (p == null)
                {
                    m_line_aa.End();
                }


                if (p != null)
                {

                    //
                    // Calcolo e disegno
                    //
                    Vector2 BG = new Vector2(219f + (p.BaricentroGenerale.X * DisplayPesate.XShift), 200 - (p.BaricentroGenerale.Y));
                    Vector2 BS = new Vector2(219f + (p.BaricentroSinistro.X * DisplayPesate.XShift), 200 - (p.BaricentroSinistro.Y));
                    Vector2 BD = new Vector2(219f + (p.BaricentroDestro.X * DisplayPesate.XShift), 200 - (p.BaricentroDestro.Y));

                    BS_BD[0] = BS;
                    BS_BD[1] = BD;


                    // The line between the two leg centres is drawn only when both legs are in
                    // use.
                    if (MonoPodalico == MonoPodalicoEnum.Entrambi)
                    {
                        m_line_aa.Draw(BS_BD, BariLinePen.Color);
                    }

                    m_line_aa.End();


                    m_sprite.Begin(SpriteFlags.AlphaBlend);
                    if (MonoPodalico == MonoPodalicoEnum.Entrambi || MonoPodalico == MonoPodalicoEnum.Sinistra)
                        m_sprite.Draw(m_tex_bar_piede, r_bar, new Vector3(0, 0, 0), new Vector3(BS.X - s_bar.Width / 2, BS.Y - s_bar.Height / 2, 0f), Color.White);
                    if (MonoPodalico == MonoPodalicoEnum.Entrambi || MonoPodalico == MonoPodalicoEnum.Destra)
                        m_sprite.Draw(m_tex_bar_piede, r_bar, new Vector3(0, 0, 0), new Vector3(BD.X - s_bar.Width / 2, BD.Y - s_bar.Height / 2, 0f), Color.White);
                    if (MonoPodalico == MonoPodalicoEnum.Entrambi)
                        m_sprite.Draw(m_tex_bar_tot, r_bar, new Vector3(0, 0, 0), new Vector3(BG.X - s_bar.Width / 2, BG.Y - s_bar.Height / 2, 0f), Color.White);

                    //
                    // Stampo il peso totale e i singoli sensori
                    //
                    m_line.Begin();
                    m_sprite_font.Begin(SpriteFlags.AlphaBlend);

                    // Values are shown with two integer digits and one decimal place, so 7.46
                    // appears as "07.5". The middle label shows the size of the left-minus-right
                    // difference; the arrow shows its direction.
                    this.PLeg[0].Text = string.Format("{0:00.0}", p.PesoTotaleSinistro);
                    this.PLeg[1].Text = string.Format("{0:00.0}", Math.Abs(p.SinistroMenoDestro));
                    this.PLeg[2].Text = string.Format("{0:00.0}", p.PesoTotaleDestro);
                    this.PLeg[0].Render();
                    this.PLeg[1].Render();
                    this.PLeg[2].Render();

                    if (MonoPodalico == MonoPodalicoEnum.Entrambi || MonoPodalico == MonoPodalicoEnum.Sinistra)
                    {
                        this.PSx[0].Text = string.Format("{0:00.0}", p.S1);
                        this.PSx[1].Text = string.Format("{0:00.0}", p.S2);
                        this.PSx[2].Text = string.Format("{0:00.0}", p.S3);
                        this.PSx[0].Render();
                        this.PSx[1].Render();
                        this.PSx[2].Render();
                    }

                    if (MonoPodalico == MonoPodalicoEnum.Entrambi || MonoPodalico == MonoPodalicoEnum.Destra)
                    {
                        this.PDx[0].Text = string.Format("{0:00.0}", p.D1);
                        this.PDx[1].Text = string.Format("{0:00.0}", p.D2);
                        this.PDx[2].Text = string.Format("{0:00.0}", p.D3);
                        this.PDx[0].Render();
                        this.PDx[1].Render();
                        this.PDx[2].Render();
                    }

                    if (MonoPodalico == MonoPodalicoEnum.Entrambi || MonoPodalico == MonoPodalicoEnum.Sinistra)
                    {
                        this.PInfo[0].Render();
                        this.PInfo[1].Render();
                        this.PInfo[2].Render();
                    }

                    if (MonoPodalico == MonoPodalicoEnum.Entrambi || MonoPodalico == MonoPodalicoEnum.Destra)
                    {
                        this.PInfo[3].Render();
                        this.PInfo[4].Render();
                        this.PInfo[5].Render();
                    }

                    // The arrow labels are rendered in every mode, including single-leg modes.
                    this.PInfo[6].Render();
                    this.PInfo[7].Render();

                    m_sprite_font.End();
                    m_line.End();

                    // PercS is the left leg's share of the total weight, as a percentage. The
                    // arrow points towards the heavier leg. It is blue when the share is 49–51,
                    // green when it is 48–52, and red otherwise. For example, 50.5 gives blue,
                    // 51.7 gives green and 53 gives red. When both legs weigh the same, no arrow
                    // is drawn.
                    double PercS = Pesata.CalcolaPercentuale(p.PesoTotaleSinistro, p.PesoTotale);

                    if (p.SinistroMenoDestro < 0)
                    {
                        Texture t_freccia = m_tex_dx_r;
                        if (PercS >= 49 && PercS <= 51) t_freccia = m_tex_dx_v;
                        else if (PercS >= 48 && PercS <= 52) t_freccia = m_tex_dx_g;

                        m_sprite.Draw(t_freccia, r_info_small, new Vector3(0, 0, 0), new Vector3(f_dx.X, f_dx.Y, 0f), Color.White);
                    }
                    else if (p.SinistroMenoDestro > 0)
                    {
                        Texture t_freccia = m_tex_sx_r;
                        if (PercS >= 49 && PercS <= 51) t_freccia = m_tex_sx_v;
                        else if (PercS >= 48 && PercS <= 52) t_freccia = m_tex_sx_g;

                        m_sprite.Draw(t_freccia, r_info_small, new Vector3(0, 0, 0), new Vector3(f_sx.X, f_sx.Y, 0f), Color.White);
                    }

                    // Sensor indices 1–3 belong to the left foot and 4–6 to the right. Sinistra
                    // limits the loop to 1–3, and Destra limits it to 4–6.
                    int primaZona = 1, ultimaZona = 6;
                    if (MonoPodalico == MonoPodalicoEnum.Sinistra) ultimaZona = 3;
                    if (MonoPodalico == MonoPodalicoEnum.Destra) primaZona = 4;

                    for (int i = primaZona; i <= ultimaZona; i++)
                    {
                        Texture t;
                        PointF pf;

                        if (i == 1) pf = f_s1;
                        else if (i == 2) pf = f_s2;
                        else if (i == 3) pf = f_s3;
                        else if (i == 4) pf = f_d1;
                        else if (i == 5) pf = f_d2;
                        else if (i == 6) pf = f_d3;
                        else continue;

                        // VerificaCarico results from -3 to 3 choose a down, dash or up marker,
                        // with red at ±3, green at ±2 and blue at ±1. Any other value draws
                        // nothing for that sensor.
                        int SegnoPiede = p.VerificaCarico(i);
                        if (SegnoPiede == -3)
                            t = m_tex_giu_r;
                        else if (SegnoPiede == -2)
                            t = m_tex_giu_g;
                        else if (SegnoPiede == -1)
                            t = m_tex_giu_v;
                        else if (SegnoPiede == 0)
                            t = m_tex_trat;
                        else if (SegnoPiede == 1)
                            t = m_tex_su_v;
                        else if (SegnoPiede == 2)
                            t = m_tex_su_g;
                        else if (SegnoPiede == 3)
                            t = m_tex_su_r;
                        else continue;

                        m_sprite.Draw(t, r_info, new Vector3(0, 0, 0), new Vector3(pf.X, pf.Y, 0f), Color.White);
                    }

                    m_sprite.End();



                    // These positions are kept so that the next frame can redraw them in grey as
                    // the previous reading.
                    this._BG = BG;
                    this._BS = BS;
                    this._BD = BD;


                    PrimaPesataStampata = true;
                }

                DX_Device.EndScene();  // end scene
                DX_Device.Present();// invio output a renderwindow
            }
            catch (InvalidCallException)
            {
            }
            catch (Exception ex)
            {
                LastException = ex;
                DisplayError = true;
            }
        }

        /// <summary>
        /// Draws an exercise frame. Unlike the platform view, it clears the target and repaints the
        /// background every time, so nothing carries over between frames.
        /// </summary>
        private void StampaPesataBio(Pesata p, EsameBio esameBio)
        {
            try
            {
                DX_Device.BeginScene();  // begin scene

                DX_Device.Clear(ClearFlags.Target, DisplayPesate.BackColor, 1.0f, 0);

                m_sprite.Begin(SpriteFlags.AlphaBlend);
                // TipoBio is used directly as an index into the 8 loaded backgrounds (BioE_0 to
                // BioE_7), so its value must lie between 0 and 7.
                m_sprite.Draw(t_bio[(int)esameBio.TipoBio], r_ped, new Vector3(0, 0, 0), new Vector3(0, 0, 0), Color.White);
                m_sprite.End();

                //
                // Disegno il target sulla pedana
                //
                if (esameBio.ListaTarget != null)
                    foreach (EsameBioBersaglio esameBioBersaglio in esameBio.ListaTarget)
                    {
                        // Exploded targets are left out. Every other target is drawn with its X
                        // and Y as the image's top-left corner, not its centre.
                        if (esameBioBersaglio.IsEsploso) continue;
                        int ind = (int)esameBioBersaglio.TipoBersaglio;
                        // BerzaglioDefault is replaced by the exam's default drawing, which must
                        // itself be one of the 14 loaded images.
                        if (esameBioBersaglio.TipoBersaglio == EsameBioDisegnoEnum.BerzaglioDefault)
                            ind = (int)esameBio.TipoDisegnoBersaglioDefault;
                        m_sprite.Begin(SpriteFlags.AlphaBlend);
                        m_sprite.Draw(t_bio_dis[ind], r_bio_dis[ind], new Vector3(0, 0, 0), new Vector3(esameBioBersaglio.X, esameBioBersaglio.Y, 0f), Color.White);
                        m_sprite.End();
                    }
                //
                // Disegno il centro gravità
                //
                if (p != null)
                {
                    // In exercise mode both axes are scaled by ScalaShift and centred on (219,
                    // 200). For example, X = 10, Y = 30 with ScalaShift 2 gives (239, 140). The
                    // marker is centred on that point by subtracting half its size.
                    Vector2 BG = new Vector2(219f + (p.BaricentroGenerale.X * EsameBio.ScalaShift), 200 - (p.BaricentroGenerale.Y * EsameBio.ScalaShift));
                    m_sprite.Begin(SpriteFlags.AlphaBlend);
                    int ind = (int)esameBio.TipoDisegnoBaricentro;
                    m_sprite.Draw(t_bio_dis[ind], r_bio_dis[ind], new Vector3(0, 0, 0), new Vector3(BG.X - s_bio_dis[ind].Width / 2, BG.Y - s_bio_dis[ind].Height / 2, 0f), Color.White);
                    m_sprite.End();
                }


                // The label is drawn only when there is a score or a target count to show. When
                // both are present they are separated by three spaces, for example "<Punteggio>:
                // 12   <BersagliColpiti>: 3 / 5".
                if (esameBio.IDESAME > 0 || esameBio.NumeroBersagliTotali > 0)
                {
                    m_line.Begin();
                    m_sprite_font.Begin(SpriteFlags.AlphaBlend);
                    StringBuilder txt = new StringBuilder();
                    bool atLeastOne = false;
                    if (esameBio.IDESAME > 0)
                    {
                        txt.AppendFormat("{0}: {1}", Lingue.Punteggio, esameBio.PunteggioEsame);
                        atLeastOne = true;
                    }
                    if (esameBio.NumeroBersagliTotali > 0)
                    {
                        if (atLeastOne)
                            txt.Append("   ");
                        txt.AppendFormat("{0}: {1} / {2}", Lingue.BersagliColpiti, esameBio.NumeroBersagliCentrati, esameBio.NumeroBersagliTotali);
                    }
                    this.LabelBio.Text = txt.ToString();
                    this.LabelBio.Render();
                    m_sprite_font.End();
                    m_line.End();
                }

                DX_Device.EndScene();  // end scene
                DX_Device.Present();// invio output a renderwindow
            }
            catch (InvalidCallException)
            {
            }
            catch (Exception ex)
            {
                LastException = ex;
                DisplayError = true;
            }
        }
    }

}
