/*
 * Plots one centre-of-pressure trace for an exam on a single panel, drawn into an off-screen
 * bitmap that a PictureBox shows. The exam's mode picks the centroid: the left foot for Sinistra,
 * the right foot for Destra, the combined one for Entrambi. Inizializza creates the bitmap and its
 * Graphics, and StampaPesata then runs per sample. Before the first point it paints the axes,
 * average lines and statistics; after that it joins each point to the one kept from the previous
 * call. Each sample ends with a refresh on the window's UI thread, and DisplayClose frees the
 * drawing resources.
 */
using System;
using System.Drawing;
using ValbeFen.Entita;
using ValbeFen.Interfaces;
using System.Windows.Forms;

namespace ValbeFen.Display
{
	public class GDIDisplayBaricentroSingolo : DisplayPesate
	{
		public delegate void RenderDelegate(object sender, EventArgs e);
		private Bitmap GDI_Bitmap;
		private Graphics GDI_Device;
		protected Point BG_old;
		protected Point BS_old;
		protected Point BD_old;
		protected Point PT1_old;
		protected Point PT2_old;
		/// <summary>
		/// One panel 261 pixels wide whose centre, 130, is shared by all three centroids, so the
		/// modes differ only in which centroid is plotted.
		/// </summary>
		private static int xpiano_width = 261;
		private static int xassexS = 130;
		/// <summary>
		/// Static initializers run in declaration order; moved above xassexS, these two would read
		/// 0.
		/// </summary>
		private static int xassexG = xassexS;
		private static int xassexD = xassexS;
		private Font m_font;
		private Font m_font_small;
		public GDIDisplayBaricentroSingolo()
		{
		}

		public GDIDisplayBaricentroSingolo(Control renderWindow) : base(renderWindow)
		{
		}

		/// <summary>
		/// Builds the bitmap and its Graphics and, for a PictureBox window, makes the bitmap its
		/// image. If the window has zero width or height, the Bitmap constructor throws, the
		/// exception is stored in LastException and false is returned.
		/// </summary>
		protected bool InitializeGDI()
		{
			try
			{
				GDI_Bitmap = new Bitmap(RenderWindow.Width, RenderWindow.Height);
				GDI_Device = Graphics.FromImage(GDI_Bitmap);
				if (RenderWindow is PictureBox)
				{
					((PictureBox)RenderWindow).Image = GDI_Bitmap;
				}
				m_font = new Font(FontFamily.GenericSansSerif, 14f);
				m_font_small = new Font(FontFamily.GenericSansSerif, 7f);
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
		/// Sets Initialized only when a non-null device exists, then shows the window and raises it
		/// above its siblings.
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
			RenderWindow.Visible = true;
			RenderWindow.BringToFront();
			return Initialized;
		}

		/// <summary>
		/// Runs through Invoke from StampaPesata, so the control is refreshed on its own thread.
		/// </summary>
		public void RenderRefresh(object sender, EventArgs e)
		{
			((Control)sender).Refresh();
		}

		/// <summary>
		/// Assumes Inizializza succeeded, as the device and bitmap are dereferenced directly. The
		/// PictureBox image is cleared only when it is still this bitmap, so the box never keeps a
		/// disposed image.
		/// </summary>
		public override void DisplayClose()
		{
			GDI_Device.Dispose();
			GDI_Device = null;
			if (RenderWindow is PictureBox && ((PictureBox)RenderWindow).Image == GDI_Bitmap)
			{
				((PictureBox)RenderWindow).Image = null;
			}
			GDI_Bitmap.Dispose();
			GDI_Bitmap = null;
			Initialized = false;
		}

		/// <summary>
		/// Draws one sample; an EsameBio exam is skipped. With no exam, the mode is Entrambi and no
		/// averages or statistics are drawn. Exceptions during drawing are swallowed, leaving the
		/// bitmap with whatever was drawn before the failure.
		/// </summary>
		public override void StampaPesata(IPesata pesata)
		{
			Pesata pesataCorrente = (Pesata)pesata;
			Esame esame = (Esame)IstanzaEsame;
			// A failed lazy initialization drops this sample only; Initialized stays false, so the
			// next call tries again.
			if (!Initialized && !Inizializza())
			{
				return;
			}
			if (esame != null && esame is EsameBio)
			{
				return;
			}
			try
			{
				MonoPodalicoEnum monoPodalicoEnum = MonoPodalicoEnum.Entrambi;
				if (esame != null)
				{
					monoPodalicoEnum = esame.MonoPodalico;
				}
				Graphics g = GDI_Device;
				if (!PrimaPesataStampata)
				{
					if (!SfondoStampato)
					{
						// Clearing is attempted up to five times, stopping at the first success;
						// failures are ignored and the clear below runs once more.
						for (int i = 0; i < 5; i++)
						{
							try
							{
								g.Clear(BackColorLight);
								break;
							}
							catch
							{
							}
						}
						try
						{
							g.Clear(BackColorLight);
							// The horizontal axis spans x 5 to 256 at y 133; the vertical centre
							// axis appears only for Entrambi.
							g.DrawLine(Black, new Point(5, 133), new Point(256, 133));
							if (monoPodalicoEnum == MonoPodalicoEnum.Entrambi)
							{
								g.DrawLine(Black, new Point(xassexG, 10), new Point(xassexG, 256));
							}
							g.DrawString("+X", m_font_small, Brushes.Black, new RectangleF(246f, 135f, 50f, 10f));
							g.DrawString("-", m_font_small, Brushes.Black, new RectangleF(5f, 135f, 50f, 10f));
							g.DrawString("+Y", m_font_small, Brushes.Black, new RectangleF(133f, 8f, 50f, 10f));
							g.DrawString("-", m_font_small, Brushes.Black, new RectangleF(133f, 243f, 50f, 10f));
							if (esame != null && esame.DatiEsame != null && esame.DatiEsameSx != null && esame.DatiEsameDx != null)
							{
								// Each mode draws one item set: Sinistra the left-foot average
								// lines and statistics, Destra the right-foot ones, Entrambi the
								// pink combined lines and combined statistics.
								if (monoPodalicoEnum == MonoPodalicoEnum.Sinistra)
								{
									g.DrawLine(LightBlue, new Point(Convert.ToInt32((float)xassexS + (float)esame.DatiEsameSx.Bx * XBarShift), 10), new Point(Convert.ToInt32((float)xassexS + (float)esame.DatiEsameSx.Bx * XBarShift), 256));
								}
								if (monoPodalicoEnum == MonoPodalicoEnum.Destra)
								{
									g.DrawLine(LightBlue, new Point(Convert.ToInt32((float)xassexD + (float)esame.DatiEsameDx.Bx * XBarShift), 10), new Point(Convert.ToInt32((float)xassexD + (float)esame.DatiEsameDx.Bx * XBarShift), 256));
								}
								if (monoPodalicoEnum == MonoPodalicoEnum.Sinistra)
								{
									// The average Y line is scaled by YBarShift, as the trace Y
									// below is.
									g.DrawLine(LightBlue, new Point(xassexS - xpiano_width / 2, Convert.ToInt32(133f - (float)esame.DatiEsameSx.By * YBarShift)), new Point(xassexS + xpiano_width / 2, Convert.ToInt32(133f - (float)esame.DatiEsameSx.By * YBarShift)));
								}
								if (monoPodalicoEnum == MonoPodalicoEnum.Destra)
								{
									g.DrawLine(LightBlue, new Point(xassexD - xpiano_width / 2, Convert.ToInt32(133f - (float)esame.DatiEsameDx.By * YBarShift)), new Point(xassexD + xpiano_width / 2, Convert.ToInt32(133f - (float)esame.DatiEsameDx.By * YBarShift)));
								}
								if (monoPodalicoEnum == MonoPodalicoEnum.Entrambi)
								{
									g.DrawLine(LightPink, new Point(Convert.ToInt32((float)xassexG + (float)esame.DatiEsame.Bx * XBarShift), 10), new Point(Convert.ToInt32((float)xassexG + (float)esame.DatiEsame.Bx * XBarShift), 256));
									// Horizontal average lines run from 130 - 130 = 0 to 130 + 130
									// = 260, as 261 / 2 is 130 in integer division.
									g.DrawLine(LightPink, new Point(xassexG - xpiano_width / 2, Convert.ToInt32(133f - (float)esame.DatiEsame.By * YBarShift)), new Point(xassexG + xpiano_width / 2, Convert.ToInt32(133f - (float)esame.DatiEsame.By * YBarShift)));
								}
								if (monoPodalicoEnum == MonoPodalicoEnum.Sinistra)
								{
									// Every statistics rectangle starts at x = 130 - 130 + 5 = 5
									// and y 253; only one is drawn per mode.
									g.DrawString(string.Format("A: {0:0.00}   VV: {1:0.00}   RF: {2:0.00}", esame.DatiEsameSx.Area, esame.DatiEsameSx.VarianzaVelocita, esame.DatiEsameSx.RapportodiForma), m_font_small, Brushes.Black, new Rectangle(xassexS - xpiano_width / 2 + 5, 253, xpiano_width, 10));
								}
								if (monoPodalicoEnum == MonoPodalicoEnum.Entrambi)
								{
									g.DrawString(string.Format("A: {0:0.00}   VV: {1:0.00}   RF: {2:0.00}", esame.DatiEsame.Area, esame.DatiEsame.VarianzaVelocita, esame.DatiEsame.RapportodiForma), m_font_small, Brushes.Black, new Rectangle(xassexG - xpiano_width / 2 + 5, 253, xpiano_width, 10));
								}
								if (monoPodalicoEnum == MonoPodalicoEnum.Destra)
								{
									g.DrawString(string.Format("A: {0:0.00}   VV: {1:0.00}   RF: {2:0.00}", esame.DatiEsameDx.Area, esame.DatiEsameDx.VarianzaVelocita, esame.DatiEsameDx.RapportodiForma), m_font_small, Brushes.Black, new Rectangle(xassexD - xpiano_width / 2 + 5, 253, xpiano_width, 10));
								}
							}
						}
						catch
						{
						}
					}
					// Set even if painting failed, so the background is not repainted until the
					// flags are reset.
					SfondoStampato = true;
				}
				if (pesataCorrente != null)
				{
					// Side X values go through Pesata.BSX and Pesata.BDX before scaling; the
					// combined X is used directly.
					double bxSinistro = Pesata.BSX(pesataCorrente.BaricentroSinistro.X);
					double bxDestro = Pesata.BDX(pesataCorrente.BaricentroDestro.X);
					// All centroids share the same origin: Bx 1.5 with XBarShift 20 gives x = 130
					// + 30 = 160, and Y is 133 minus Y times YBarShift, so it grows upward.
					Point puntoG = new Point(Convert.ToInt32((float)xassexG + pesataCorrente.BaricentroGenerale.X * XBarShift), Convert.ToInt32(133f - pesataCorrente.BaricentroGenerale.Y * YBarShift));
					Point puntoS = new Point(Convert.ToInt32((float)xassexS + (float)bxSinistro * XBarShift), Convert.ToInt32(133f - pesataCorrente.BaricentroSinistro.Y * YBarShift));
					Point puntoD = new Point(Convert.ToInt32((float)xassexD + (float)bxDestro * XBarShift), Convert.ToInt32(133f - pesataCorrente.BaricentroDestro.Y * YBarShift));
					// Only the ideal axis of the plotted foot is drawn; for Entrambi none is
					// added, since the black centre axis already runs at that x.
					if (DisplayPesate.StampaBaricentriIdeali)
					{
						if (monoPodalicoEnum == MonoPodalicoEnum.Sinistra)
						{
							g.DrawLine(BariPenLight, new Point(xassexS, 10), new Point(xassexS, 256));
						}
						if (monoPodalicoEnum == MonoPodalicoEnum.Destra)
						{
							g.DrawLine(BariPenLight, new Point(xassexD, 10), new Point(xassexD, 256));
						}
					}
					// The first point only stores positions; each later sample draws a segment to
					// its predecessor for the plotted centroid.
					if (PrimaPesataStampata)
					{
						if (monoPodalicoEnum == MonoPodalicoEnum.Sinistra)
						{
							g.DrawLine(BariPenLight, puntoS, BS_old);
						}
						if (monoPodalicoEnum == MonoPodalicoEnum.Destra)
						{
							g.DrawLine(BariPenLight, puntoD, BD_old);
						}
						if (monoPodalicoEnum == MonoPodalicoEnum.Entrambi)
						{
							g.DrawLine(BariLinePenLight, puntoG, BG_old);
						}
					}
					// All three positions are stored on every sample, whatever the mode.
					PrimaPesataStampata = true;
					BG_old = puntoG;
					BS_old = puntoS;
					BD_old = puntoD;
				}
				// Invoke waits for the UI thread to run RenderRefresh; if the control has no
				// handle, the resulting exception is absorbed by the catch.
				RenderWindow.Invoke(new RenderDelegate(RenderRefresh), RenderWindow, new EventArgs());
			}
			catch
			{
			}
		}

		public override void ScreenRefresh()
		{
		}

		/// <summary>
		/// Returns the live bitmap rather than a copy, so later samples change it and DisplayClose
		/// disposes it.
		/// </summary>
		public override Bitmap GetScreenShot()
		{
			return GDI_Bitmap;
		}
	}
}
