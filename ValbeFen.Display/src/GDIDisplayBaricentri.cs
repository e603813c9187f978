/*
 * Plots centre-of-pressure traces for one exam on three side-by-side panels: left foot, both feet
 * combined, and right foot. Everything is drawn into an off-screen bitmap that a PictureBox shows.
 * Inizializza creates the bitmap and its Graphics, and StampaPesata then runs once per sample.
 * Before the first point it paints the axes, the exam's average lines and its statistics. Each
 * later point is joined to the previous one, kept in BG_old, BS_old and BD_old. Every sample ends
 * with a refresh on the window's UI thread, and DisplayClose releases the bitmap and the Graphics.
 */
using System;
using System.Drawing;
using ValbeFen.Entita;
using ValbeFen.Interfaces;
using System.Windows.Forms;

namespace ValbeFen.Display
{
	public class GDIDisplayBaricentri : DisplayPesate
	{
		public delegate void RenderDelegate(object sender, EventArgs e);
		/// <summary>
		/// Off-screen surface for all drawing; its size is fixed to the render window's size at the
		/// moment InitializeGDI runs.
		/// </summary>
		private Bitmap GDI_Bitmap;
		private Graphics GDI_Device;
		protected Point BG_old;
		protected Point BS_old;
		protected Point BD_old;
		protected Point PT1_old;
		protected Point PT2_old;
		/// <summary>
		/// Each panel is 162 pixels wide, so the centres xassexS, xassexG and xassexD come to 81,
		/// 243 and 405, and the panels cover 0–162, 162–324 and 324–486.
		/// </summary>
		private static int xpiano_width = 162;
		private static int xassexS = 81;
		/// <summary>
		/// Static initializers run in declaration order, so these two must stay below xassexS and
		/// xpiano_width or they would read zeros.
		/// </summary>
		private static int xassexG = xassexS + xpiano_width;
		private static int xassexD = xassexS + xpiano_width * 2;
		private Font m_font;
		private Font m_font_small;
		public GDIDisplayBaricentri()
		{
		}

		public GDIDisplayBaricentri(Control renderWindow) : base(renderWindow)
		{
		}

		/// <summary>
		/// Creates the bitmap and its Graphics, and when the window is a PictureBox, sets the
		/// bitmap as its image so repaints show what is drawn. A zero-sized window makes the Bitmap
		/// constructor throw; the exception is kept in LastException and false is returned.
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
		/// Initialized becomes true only after InitializeGDI succeeds with a non-null device; the
		/// window is then made visible and raised above its siblings.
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
		/// Target of the Invoke in StampaPesata, so Refresh runs on the thread that owns the
		/// control.
		/// </summary>
		public void RenderRefresh(object sender, EventArgs e)
		{
			((Control)sender).Refresh();
		}

		/// <summary>
		/// Expects a prior successful Inizializza, since both the device and the bitmap are used
		/// without null checks. The PictureBox is detached only if it still shows this bitmap, so
		/// it is not left holding a disposed image.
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
		/// Draws one sample. Nothing is drawn for an EsameBio exam. Without an exam, the mode
		/// defaults to both feet and the average lines and statistics are left out. Any exception
		/// in the drawing is discarded, so whatever was drawn before it stays on the bitmap.
		/// </summary>
		public override void StampaPesata(IPesata pesata)
		{
			Pesata pesataCorrente = (Pesata)pesata;
			Esame esame = (Esame)IstanzaEsame;
			// Initializes lazily on the first sample; if that fails, the sample is dropped and the
			// next call tries again, because Initialized stays false.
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
				// The background is painted only before the first point of a trace, and only while
				// SfondoStampato is still false.
				if (!PrimaPesataStampata)
				{
					if (!SfondoStampato)
					{
						// Up to five attempts to clear, leaving the loop at the first that does
						// not throw; if all five fail, the error is ignored and the clear below is
						// tried once more.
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
							// The vertical axis at xassexG (x = 243) is the combined plane's centre.
							g.DrawLine(Black, new Point(5, 133), new Point(481, 133));
							g.DrawLine(Black, new Point(xassexG, 10), new Point(xassexG, 256));
							g.DrawString("+X", m_font_small, Brushes.Black, new RectangleF(470f, 135f, 50f, 10f));
							g.DrawString("-", m_font_small, Brushes.Black, new RectangleF(5f, 135f, 50f, 10f));
							g.DrawString("+Y", m_font_small, Brushes.Black, new RectangleF(246f, 8, 50f, 10f));
							g.DrawString("-", m_font_small, Brushes.Black, new RectangleF(246f, 243, 50f, 10f));
							if (esame != null && esame.DatiEsame != null && esame.DatiEsameSx != null && esame.DatiEsameDx != null)
							{
								// Entrambi draws the left, combined and right items, Sinistra only
								// the left ones and Destra only the right ones; the pink combined
								// lines appear only for Entrambi.
								if (monoPodalicoEnum == MonoPodalicoEnum.Entrambi || monoPodalicoEnum == MonoPodalicoEnum.Sinistra)
								{
									// Average X becomes a vertical line at the panel centre plus
									// Bx times XBarShift; for example, Bx 2 with XBarShift 10
									// gives x = 81 + 20 = 101 on the left panel.
									g.DrawLine(LightBlue, new Point(Convert.ToInt32((float)xassexS + (float)esame.DatiEsameSx.Bx * XBarShift), 10), new Point(Convert.ToInt32((float)xassexS + (float)esame.DatiEsameSx.Bx * XBarShift), 256));
								}
								if (monoPodalicoEnum == MonoPodalicoEnum.Entrambi || monoPodalicoEnum == MonoPodalicoEnum.Destra)
								{
									g.DrawLine(LightBlue, new Point(Convert.ToInt32((float)xassexD + (float)esame.DatiEsameDx.Bx * XBarShift), 10), new Point(Convert.ToInt32((float)xassexD + (float)esame.DatiEsameDx.Bx * XBarShift), 256));
								}
								if (monoPodalicoEnum == MonoPodalicoEnum.Entrambi || monoPodalicoEnum == MonoPodalicoEnum.Sinistra)
								{
									// The Y average is scaled with YBarShift, as the trace Y
									// is.
									g.DrawLine(LightBlue, new Point(xassexS - xpiano_width / 2, Convert.ToInt32(133f - (float)esame.DatiEsameSx.By * YBarShift)), new Point(xassexS + xpiano_width / 2, Convert.ToInt32(133f - (float)esame.DatiEsameSx.By * YBarShift)));
								}
								if (monoPodalicoEnum == MonoPodalicoEnum.Entrambi || monoPodalicoEnum == MonoPodalicoEnum.Destra)
								{
									g.DrawLine(LightBlue, new Point(xassexD - xpiano_width / 2, Convert.ToInt32(133f - (float)esame.DatiEsameDx.By * YBarShift)), new Point(xassexD + xpiano_width / 2, Convert.ToInt32(133f - (float)esame.DatiEsameDx.By * YBarShift)));
								}
								if (monoPodalicoEnum == MonoPodalicoEnum.Entrambi)
								{
									g.DrawLine(LightPink, new Point(Convert.ToInt32((float)xassexG + (float)esame.DatiEsame.Bx * XBarShift), 10), new Point(Convert.ToInt32((float)xassexG + (float)esame.DatiEsame.Bx * XBarShift), 256));
									// Y grows upward from the axis at 133: By 3 with YBarShift 10
									// lands at y = 133 - 30 = 103, above the axis.
									g.DrawLine(LightPink, new Point(xassexG - xpiano_width / 2, Convert.ToInt32(133f - (float)esame.DatiEsame.By * YBarShift)), new Point(xassexG + xpiano_width / 2, Convert.ToInt32(133f - (float)esame.DatiEsame.By * YBarShift)));
								}
								if (monoPodalicoEnum == MonoPodalicoEnum.Entrambi || monoPodalicoEnum == MonoPodalicoEnum.Sinistra)
								{
									// Statistics sit at y 253 under each panel, starting 5 pixels
									// in from its left edge: x = 5, 167 and 329 for left, combined
									// and right.
									g.DrawString(string.Format("A: {0:0.00}   VV: {1:0.00}   RF: {2:0.00}", esame.DatiEsameSx.Area, esame.DatiEsameSx.VarianzaVelocita, esame.DatiEsameSx.RapportodiForma), m_font_small, Brushes.Black, new Rectangle(xassexS - xpiano_width / 2 + 5, 253, xpiano_width, 10));
								}
								if (monoPodalicoEnum == MonoPodalicoEnum.Entrambi)
								{
									g.DrawString(string.Format("A: {0:0.00}   VV: {1:0.00}   RF: {2:0.00}", esame.DatiEsame.Area, esame.DatiEsame.VarianzaVelocita, esame.DatiEsame.RapportodiForma), m_font_small, Brushes.Black, new Rectangle(xassexG - xpiano_width / 2 + 5, 253, xpiano_width, 10));
								}
								if (monoPodalicoEnum == MonoPodalicoEnum.Entrambi || monoPodalicoEnum == MonoPodalicoEnum.Destra)
								{
									g.DrawString(string.Format("A: {0:0.00}   VV: {1:0.00}   RF: {2:0.00}", esame.DatiEsameDx.Area, esame.DatiEsameDx.VarianzaVelocita, esame.DatiEsameDx.RapportodiForma), m_font_small, Brushes.Black, new Rectangle(xassexD - xpiano_width / 2 + 5, 253, xpiano_width, 10));
								}
							}
						}
						catch
						{
						}
					}
					// Set even when painting threw, so a failed background is not retried for this
					// trace.
					SfondoStampato = true;
				}
				if (pesataCorrente != null)
				{
					// The side X values pass through Pesata.BSX and Pesata.BDX before scaling,
					// while the combined X is scaled as it comes.
					double bxSinistro = Pesata.BSX(pesataCorrente.BaricentroSinistro.X);
					double bxDestro = Pesata.BDX(pesataCorrente.BaricentroDestro.X);
					// Convert.ToInt32 rounds to the nearest integer with halves going to even, so
					// 243.5 maps to 244 and 244.5 also maps to 244.
					Point puntoG = new Point(Convert.ToInt32((float)xassexG + pesataCorrente.BaricentroGenerale.X * XBarShift), Convert.ToInt32(133f - pesataCorrente.BaricentroGenerale.Y * YBarShift));
					Point puntoS = new Point(Convert.ToInt32((float)xassexS + (float)bxSinistro * XBarShift), Convert.ToInt32(133f - pesataCorrente.BaricentroSinistro.Y * YBarShift));
					Point puntoD = new Point(Convert.ToInt32((float)xassexD + (float)bxDestro * XBarShift), Convert.ToInt32(133f - pesataCorrente.BaricentroDestro.Y * YBarShift));
					// While the static StampaBaricentriIdeali is set, the two side-panel centre
					// axes are redrawn on every sample, whatever the mode.
					if (DisplayPesate.StampaBaricentriIdeali)
					{
						g.DrawLine(BariPenLight, new Point(xassexS, 10), new Point(xassexS, 256));
						g.DrawLine(BariPenLight, new Point(xassexD, 10), new Point(xassexD, 256));
					}
					// The first point only records the positions; from the second sample on, each
					// one draws a segment from its predecessor, building the trace as a polyline.
					if (PrimaPesataStampata)
					{
						if (monoPodalicoEnum == MonoPodalicoEnum.Entrambi || monoPodalicoEnum == MonoPodalicoEnum.Sinistra)
						{
							g.DrawLine(BariPenLight, puntoS, BS_old);
						}
						if (monoPodalicoEnum == MonoPodalicoEnum.Entrambi || monoPodalicoEnum == MonoPodalicoEnum.Destra)
						{
							g.DrawLine(BariPenLight, puntoD, BD_old);
						}
						if (monoPodalicoEnum == MonoPodalicoEnum.Entrambi)
						{
							g.DrawLine(BariLinePenLight, puntoG, BG_old);
						}
					}
					PrimaPesataStampata = true;
					BG_old = puntoG;
					BS_old = puntoS;
					BD_old = puntoD;
				}
				// Invoke blocks until the UI thread has run RenderRefresh, so drawing done on
				// another thread becomes visible; if the control has no handle, Invoke throws and
				// the catch absorbs it.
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
		/// Returns the live bitmap, not a copy: later samples keep drawing on it, and DisplayClose
		/// disposes it.
		/// </summary>
		public override Bitmap GetScreenShot()
		{
			return GDI_Bitmap;
		}
	}
}
