using System;
using System.Drawing;
using ValbeFen.Entita;
using ValbeFen.Interfaces;
using System.Windows.Forms;

namespace ValbeFen.Display
{
	/// <summary>
	/// Draws both feet and the combined centre side by side on three 162-pixel planes inside one
	/// panel.
	/// </summary>
	public class GDIDisplayBaricentri : DisplayPesate
	{
		public delegate void RenderDelegate(object sender, EventArgs e);
		private Bitmap GDI_Bitmap;
		private Graphics GDI_Device;
		protected Point BG_old;
		protected Point BS_old;
		protected Point BD_old;
		protected Point PT1_old;
		protected Point PT2_old;
		private static int xpiano_width = 162;
		private static int xassexS = 81;
		/// <summary>
		/// Plane centres: left at 81, combined at 81 + 162 = 243, right at 81 + 324 = 405.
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
		/// Bitmap is fixed at the window size at call time; later resizes leave it unchanged.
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
		/// On failure Initialized stays false, so the next sample tries again.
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

		public void RenderRefresh(object sender, EventArgs e)
		{
			((Control)sender).Refresh();
		}

		/// <summary>
		/// Throws if called before a successful Inizializza, since both fields are still null.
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
		/// The background is drawn once; afterwards each sample adds segments from the previous
		/// points, so traces accumulate until the flags are reset.
		/// </summary>
		public override void StampaPesata(IPesata pesata)
		{
			Pesata pesata2 = (Pesata)pesata;
			Esame esame = (Esame)IstanzaEsame;
			if (!Initialized && !Inizializza())
			{
				return;
			}
			// EsameBio exams are not drawn here.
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
				Graphics gDI_Device = GDI_Device;
				if (!PrimaPesataStampata)
				{
					if (!SfondoStampato)
					{
						// Up to five clear attempts with failures swallowed; the full background
						// pass follows anyway.
						for (int i = 0; i < 5; i++)
						{
							try
							{
								gDI_Device.Clear(BackColorLight);
								break;
							}
							catch
							{
							}
						}
						try
						{
							gDI_Device.Clear(BackColorLight);
							// The vertical axis at x = 243 is the combined plane's centre.
							gDI_Device.DrawLine(Black, new Point(5, 133), new Point(481, 133));
							gDI_Device.DrawLine(Black, new Point(243, 10), new Point(243, 256));
							gDI_Device.DrawString("+X", m_font_small, Brushes.Black, new RectangleF(470f, 135f, 50f, 10f));
							gDI_Device.DrawString("-", m_font_small, Brushes.Black, new RectangleF(5f, 135f, 50f, 10f));
							gDI_Device.DrawString("+Y", m_font_small, Brushes.Black, new RectangleF(246f, 8, 50f, 10f));
							gDI_Device.DrawString("-", m_font_small, Brushes.Black, new RectangleF(246f, 243, 50f, 10f));
							// All three data sets must be present before any average line or
							// figures are drawn.
							if (esame != null && esame.DatiEsame != null && esame.DatiEsameSx != null && esame.DatiEsameDx != null)
							{
								if (monoPodalicoEnum == MonoPodalicoEnum.Entrambi || monoPodalicoEnum == MonoPodalicoEnum.Sinistra)
								{
									gDI_Device.DrawLine(LightBlue, new Point(Convert.ToInt32((float)xassexS + (float)esame.DatiEsameSx.Bx * XBarShift), 10), new Point(Convert.ToInt32((float)xassexS + (float)esame.DatiEsameSx.Bx * XBarShift), 256));
								}
								if (monoPodalicoEnum == MonoPodalicoEnum.Entrambi || monoPodalicoEnum == MonoPodalicoEnum.Destra)
								{
									gDI_Device.DrawLine(LightBlue, new Point(Convert.ToInt32((float)xassexD + (float)esame.DatiEsameDx.Bx * XBarShift), 10), new Point(Convert.ToInt32((float)xassexD + (float)esame.DatiEsameDx.Bx * XBarShift), 256));
								}
								if (monoPodalicoEnum == MonoPodalicoEnum.Entrambi || monoPodalicoEnum == MonoPodalicoEnum.Sinistra)
								{
									// The Y average is scaled with YBarShift, as the trace Y
									// is.
									gDI_Device.DrawLine(LightBlue, new Point(xassexS - xpiano_width / 2, Convert.ToInt32(133f - (float)esame.DatiEsameSx.By * YBarShift)), new Point(xassexS + xpiano_width / 2, Convert.ToInt32(133f - (float)esame.DatiEsameSx.By * YBarShift)));
								}
								if (monoPodalicoEnum == MonoPodalicoEnum.Entrambi || monoPodalicoEnum == MonoPodalicoEnum.Destra)
								{
									gDI_Device.DrawLine(LightBlue, new Point(xassexD - xpiano_width / 2, Convert.ToInt32(133f - (float)esame.DatiEsameDx.By * YBarShift)), new Point(xassexD + xpiano_width / 2, Convert.ToInt32(133f - (float)esame.DatiEsameDx.By * YBarShift)));
								}
								if (monoPodalicoEnum == MonoPodalicoEnum.Entrambi)
								{
									gDI_Device.DrawLine(LightPink, new Point(Convert.ToInt32((float)xassexG + (float)esame.DatiEsame.Bx * XBarShift), 10), new Point(Convert.ToInt32((float)xassexG + (float)esame.DatiEsame.Bx * XBarShift), 256));
									gDI_Device.DrawLine(LightPink, new Point(xassexG - xpiano_width / 2, Convert.ToInt32(133f - (float)esame.DatiEsame.By * YBarShift)), new Point(xassexG + xpiano_width / 2, Convert.ToInt32(133f - (float)esame.DatiEsame.By * YBarShift)));
								}
								if (monoPodalicoEnum == MonoPodalicoEnum.Entrambi || monoPodalicoEnum == MonoPodalicoEnum.Sinistra)
								{
									gDI_Device.DrawString(string.Format("A: {0:0.00}   VV: {1:0.00}   RF: {2:0.00}", esame.DatiEsameSx.Area, esame.DatiEsameSx.VarianzaVelocita, esame.DatiEsameSx.RapportodiForma), m_font_small, Brushes.Black, new Rectangle(xassexS - xpiano_width / 2 + 5, 253, xpiano_width, 10));
								}
								if (monoPodalicoEnum == MonoPodalicoEnum.Entrambi)
								{
									gDI_Device.DrawString(string.Format("A: {0:0.00}   VV: {1:0.00}   RF: {2:0.00}", esame.DatiEsame.Area, esame.DatiEsame.VarianzaVelocita, esame.DatiEsame.RapportodiForma), m_font_small, Brushes.Black, new Rectangle(xassexG - xpiano_width / 2 + 5, 253, xpiano_width, 10));
								}
								if (monoPodalicoEnum == MonoPodalicoEnum.Entrambi || monoPodalicoEnum == MonoPodalicoEnum.Destra)
								{
									gDI_Device.DrawString(string.Format("A: {0:0.00}   VV: {1:0.00}   RF: {2:0.00}", esame.DatiEsameDx.Area, esame.DatiEsameDx.VarianzaVelocita, esame.DatiEsameDx.RapportodiForma), m_font_small, Brushes.Black, new Rectangle(xassexD - xpiano_width / 2 + 5, 253, xpiano_width, 10));
								}
							}
						}
						catch
						{
						}
					}
					// Set even if the background drawing threw, so it is not attempted again.
					SfondoStampato = true;
				}
				if (pesata2 != null)
				{
					double num = Pesata.BSX(pesata2.BaricentroSinistro.X);
					// Foot X values are mapped by BSX and BDX before scaling; the combined X is
					// not.
					double num2 = Pesata.BDX(pesata2.BaricentroDestro.X);
					// Y is subtracted from 133 because screen Y grows downward.
					Point point = new Point(Convert.ToInt32((float)xassexG + pesata2.BaricentroGenerale.X * XBarShift), Convert.ToInt32(133f - pesata2.BaricentroGenerale.Y * YBarShift));
					Point point2 = new Point(Convert.ToInt32((float)xassexS + (float)num * XBarShift), Convert.ToInt32(133f - pesata2.BaricentroSinistro.Y * YBarShift));
					Point point3 = new Point(Convert.ToInt32((float)xassexD + (float)num2 * XBarShift), Convert.ToInt32(133f - pesata2.BaricentroDestro.Y * YBarShift));
					// Both foot reference lines are drawn on every sample whatever the mode.
					if (DisplayPesate.StampaBaricentriIdeali)
					{
						gDI_Device.DrawLine(BariPenLight, new Point(Convert.ToInt32(xassexS), 10), new Point(Convert.ToInt32(xassexS), 256));
						gDI_Device.DrawLine(BariPenLight, new Point(Convert.ToInt32(xassexD), 10), new Point(Convert.ToInt32(xassexD), 256));
					}
					// The first sample only records its points, so no segment starts from the
					// default (0,0).
					if (PrimaPesataStampata)
					{
						if (monoPodalicoEnum == MonoPodalicoEnum.Entrambi || monoPodalicoEnum == MonoPodalicoEnum.Sinistra)
						{
							gDI_Device.DrawLine(BariPenLight, point2, BS_old);
						}
						if (monoPodalicoEnum == MonoPodalicoEnum.Entrambi || monoPodalicoEnum == MonoPodalicoEnum.Destra)
						{
							gDI_Device.DrawLine(BariPenLight, point3, BD_old);
						}
						if (monoPodalicoEnum == MonoPodalicoEnum.Entrambi)
						{
							gDI_Device.DrawLine(BariLinePenLight, point, BG_old);
						}
					}
					PrimaPesataStampata = true;
					BG_old = point;
					BS_old = point2;
					BD_old = point3;
				}
				// Invoke runs Refresh on the thread that owns the control.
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
		/// Returns the live bitmap, which is disposed by DisplayClose.
		/// </summary>
		public override Bitmap GetScreenShot()
		{
			return GDI_Bitmap;
		}
	}
}
