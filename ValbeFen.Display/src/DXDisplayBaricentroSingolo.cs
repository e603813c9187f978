/*
 * Draws the center-of-pressure trace of a weighing platform into a Windows control with Managed
 * DirectX. Inizializza creates the device and the line, sprite and font objects, and StampaPesata
 * creates them itself if that has not happened yet. Each call to StampaPesata handles one sample:
 * on the first call of an exam it paints the background (axes, labels, mean lines and summary
 * values for the left foot, the right foot or both), and on later calls it joins the previous
 * stored point to the new one. The previous points live in _BG, _BS and _BD between calls, so
 * samples must arrive in order. GetScreenShot reads back the image built up this way.
 */
using ValbeFen.Entita;
using Microsoft.DirectX.Direct3D;
using System;
using System.Drawing;
using System.Windows.Forms;


namespace ValbeFen.Display
{
	public class DXDisplayBaricentroSingolo : DisplayPesate
	{
		#region Variabili locali
		Device DX_Device;
		Sprite m_sprite_font;
		Sprite m_sprite;
		Line m_line;
		Line m_line_aa;
		Microsoft.DirectX.Direct3D.Font m_font;
		Microsoft.DirectX.Direct3D.Font m_font_small;

		/// <summary>
		/// Screen points of the general, left and right centers from the last drawn sample; each
		/// new segment starts at one of them, and they hold real values only once
		/// PrimaPesataStampata is true.
		/// </summary>
		private Microsoft.DirectX.Vector2 _BG;
		private Microsoft.DirectX.Vector2 _BS;
		private Microsoft.DirectX.Vector2 _BD;

		/// <summary>
		/// Vertical reference segments on the left and right axis, from y = 10 to y = 256; they
		/// exist only after InitializeDirect3D has run.
		/// </summary>
		Microsoft.DirectX.Vector2[] _BS_Ideal;
		Microsoft.DirectX.Vector2[] _BD_Ideal;

		/// <summary>
		/// The reference lines span xassex ± xpiano_width / 2, and integer division gives 130, so
		/// they run from x = 0 to x = 260. All three axes share x = 130 because the left, right and
		/// general traces overlay one view.
		/// </summary>
		private static int xpiano_width = 261;
		private static int xassexS = 130;
		private static int xassexG = xassexS;
		private static int xassexD = xassexS;

		#endregion
		#region Costruttori

		public DXDisplayBaricentroSingolo()
			: base()
		{
		}

		public DXDisplayBaricentroSingolo(Control renderWindow)
			: base(renderWindow)
		{

		}
		#endregion

		#region Display inizializers
		/// <summary>
		/// Returns false and stores the exception in LastException if any step fails; it needs
		/// RenderWindow, so it only works with the constructor that takes a control.
		/// </summary>
		protected bool InitializeDirect3D()
		{
			try
			{
				//  Fill in the presentation parameters:
				PresentParameters presentparams = new PresentParameters();
				presentparams.Windowed = true;
				presentparams.SwapEffect = SwapEffect.Copy;
				// Immediate presentation does not wait for the vertical retrace, so a Present on
				// each sample does not block the caller.
				presentparams.PresentationInterval = PresentInterval.Immediate;

				// Uses adapter 0 as a hardware device but with software vertex processing.
				DX_Device = new Microsoft.DirectX.Direct3D.Device(
				  0,                             //  Always use the default adapter.
				  DeviceType.Hardware,        //  Use T&L and pixel shaders
				  RenderWindow,                       //  Render to this window
				  CreateFlags.SoftwareVertexProcessing,   //  Use Software processing
				  presentparams);

				DX_Device.RenderState.AntiAliasedLineEnable = true;
				DX_Device.RenderState.Lighting = false;
				DX_Device.RenderState.PointSpriteEnable = true;
				DX_Device.RenderState.PointScaleEnable = true;

				m_line_aa = new Microsoft.DirectX.Direct3D.Line(DX_Device);
				m_line = new Microsoft.DirectX.Direct3D.Line(DX_Device);

				m_sprite = new Sprite(DX_Device);
				m_sprite_font = new Sprite(DX_Device);

				m_line_aa.Antialias = true;

				m_font = new Microsoft.DirectX.Direct3D.Font(DX_Device, 25, 0, FontWeight.Regular, 0, false, CharacterSet.Default, Microsoft.DirectX.Direct3D.Precision.Default, FontQuality.Proof, PitchAndFamily.DefaultPitch, "Microsoft Sans Serif");

				m_font_small = new Microsoft.DirectX.Direct3D.Font(DX_Device, 12, 0, FontWeight.Regular, 0, false, CharacterSet.Default, Microsoft.DirectX.Direct3D.Precision.Default, FontQuality.Proof, PitchAndFamily.DefaultPitch, "Microsoft Sans Serif");

				_BS_Ideal = new Microsoft.DirectX.Vector2[2];
				_BD_Ideal = new Microsoft.DirectX.Vector2[2];

				_BS_Ideal[0] = new Microsoft.DirectX.Vector2(xassexS, 10);
				_BS_Ideal[1] = new Microsoft.DirectX.Vector2(xassexS, 256);

				_BD_Ideal[0] = new Microsoft.DirectX.Vector2(xassexD, 10);
				_BD_Ideal[1] = new Microsoft.DirectX.Vector2(xassexD, 256);

				return true;
			}
			catch (Exception ex)
			{
				LastException = ex;
			}
			return false;
		}

		protected override void OnSetupPedana()
		{
		}

		/// <summary>
		/// Both checks leave Initialized false on failure; StampaPesata reads that flag to decide
		/// whether to retry initialization.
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
		/// Errors during disposal are swallowed. Clearing Initialized makes the next StampaPesata
		/// call run Inizializza again.
		/// </summary>
		public override void DisplayClose()
		{
			if (DX_Device != null)
			{
				try
				{
					DX_Device.Dispose();
				}
				catch
				{
				}
			}
			DX_Device = null;
			Initialized = false;
		}

		#endregion
		#region Display functions

		public override void StampaPesata(Interfaces.IPesata pesata)
		{
			// Both casts run outside the try block, so an argument or exam of another type throws
			// an InvalidCastException to the caller instead of filling LastException.
			Pesata currPesata = (Pesata)pesata;
			Esame current_e = (Esame)IstanzaEsame;
			if (!Initialized && !Inizializza())
				return;
			// Exams of type EsameBio draw nothing here.
			if (current_e != null && current_e is EsameBio)
			{
				return;
			}

			try
			{
				// With no exam, the view falls back to the both-feet layout, and the
				// data-dependent background parts are skipped.
				MonoPodalicoEnum _monoPodalico = MonoPodalicoEnum.Entrambi;
				if (current_e != null)
					_monoPodalico = current_e.MonoPodalico;
				DX_Device.BeginScene();
				m_line_aa.Begin();

				// The background (clear, axes, mean lines, figures) is painted only once per exam.
				// Later calls draw over the previous frame without clearing, so the path builds up
				// over time; SwapEffect.Copy keeps the back buffer after Present.
				if (!PrimaPesataStampata)
				{
					// The clear and the background need both flags unset; if SfondoStampato is
					// already set, the earlier background stays untouched.
					if (!SfondoStampato)
					{
						DX_Device.Clear(ClearFlags.Target, DisplayPesate.BackColorLight, 1.0f, 0);

						Microsoft.DirectX.Vector2[] lines = new Microsoft.DirectX.Vector2[2];

						// The horizontal axis at y = 133 is also the origin for every plate Y
						// conversion below.
						lines[0] = new Microsoft.DirectX.Vector2(5, 133);
						lines[1] = new Microsoft.DirectX.Vector2(256, 133);
						m_line_aa.Draw(lines, Color.Black);

						// The vertical axis appears only in both-feet mode; one-foot modes can
						// show _BS_Ideal or _BD_Ideal instead.
						if (_monoPodalico == MonoPodalicoEnum.Entrambi)
						{
							lines[0] = new Microsoft.DirectX.Vector2(xassexG, 10);
							lines[1] = new Microsoft.DirectX.Vector2(xassexG, 256);
							m_line_aa.Draw(lines, Color.Black);
						}

						m_sprite_font.Begin(SpriteFlags.ObjectSpace);
						m_font_small.DrawText(m_sprite_font, "+X", new Rectangle(246, 135, 50, 10), DrawTextFormat.None, Color.Black);

						m_font_small.DrawText(m_sprite_font, "-", new Rectangle(5, 135, 50, 10), DrawTextFormat.None, Color.Black);

						m_font_small.DrawText(m_sprite_font, "+Y", new Rectangle(135 - 2, 5 + 3, 50, 10), DrawTextFormat.None, Color.Black);

						m_font_small.DrawText(m_sprite_font, "-", new Rectangle(135 - 2, 243, 50, 10), DrawTextFormat.None, Color.Black);


						m_sprite_font.End();

						// The mean lines and summary text need all three data sets to be non-null,
						// even though each mode reads only one of them.
						if (current_e != null && current_e.DatiEsame != null && current_e.DatiEsameSx != null && current_e.DatiEsameDx != null)
						{
							if (_monoPodalico == MonoPodalicoEnum.Sinistra)
							{
								// The mean X is scaled around the axis: with Bx = 2 and an
								// XBarShift of 10, the line sits at x = 150.
								lines[0] = new Microsoft.DirectX.Vector2(xassexS + (float)current_e.DatiEsameSx.Bx * DisplayPesate.XBarShift, 10);
								lines[1] = new Microsoft.DirectX.Vector2(xassexS + (float)current_e.DatiEsameSx.Bx * DisplayPesate.XBarShift, 256);
								m_line_aa.Draw(lines, Color.LightBlue);
							}

							if (_monoPodalico == MonoPodalicoEnum.Destra)
							{
								lines[0] = new Microsoft.DirectX.Vector2(xassexD + (float)current_e.DatiEsameDx.Bx * DisplayPesate.XBarShift, 10);
								lines[1] = new Microsoft.DirectX.Vector2(xassexD + (float)current_e.DatiEsameDx.Bx * DisplayPesate.XBarShift, 256);
								m_line_aa.Draw(lines, Color.LightBlue);
							}

							if (_monoPodalico == MonoPodalicoEnum.Sinistra)
							{
								// Plate Y goes up the screen: with By = 1.5 and a YBarShift of 20,
								// the line sits at y = 133 − 30 = 103, above the axis.
								lines[0] = new Microsoft.DirectX.Vector2(xassexS - xpiano_width / 2, 133f - (float)current_e.DatiEsameSx.By * DisplayPesate.YBarShift);
								lines[1] = new Microsoft.DirectX.Vector2(xassexS + xpiano_width / 2, 133f - (float)current_e.DatiEsameSx.By * DisplayPesate.YBarShift);
								m_line_aa.Draw(lines, Color.LightBlue);
							}

							if (_monoPodalico == MonoPodalicoEnum.Destra)
							{
								lines[0] = new Microsoft.DirectX.Vector2(xassexD - xpiano_width / 2, 133f - (float)current_e.DatiEsameDx.By * DisplayPesate.YBarShift);
								lines[1] = new Microsoft.DirectX.Vector2(xassexD + xpiano_width / 2, 133f - (float)current_e.DatiEsameDx.By * DisplayPesate.YBarShift);
								m_line_aa.Draw(lines, Color.LightBlue);
							}

							if (_monoPodalico == MonoPodalicoEnum.Entrambi)
							{
								lines[0] = new Microsoft.DirectX.Vector2(xassexG + (float)current_e.DatiEsame.Bx * DisplayPesate.XBarShift, 10);
								lines[1] = new Microsoft.DirectX.Vector2(xassexG + (float)current_e.DatiEsame.Bx * DisplayPesate.XBarShift, 256);
								m_line_aa.Draw(lines, Color.LightPink);

								lines[0] = new Microsoft.DirectX.Vector2(xassexG - xpiano_width / 2, 133f - (float)current_e.DatiEsame.By * DisplayPesate.YBarShift);
								lines[1] = new Microsoft.DirectX.Vector2(xassexG + xpiano_width / 2, 133f - (float)current_e.DatiEsame.By * DisplayPesate.YBarShift);
								m_line_aa.Draw(lines, Color.LightPink);
							}

							m_sprite_font.Begin(SpriteFlags.ObjectSpace);

							if (_monoPodalico == MonoPodalicoEnum.Sinistra)
							{
								// The summary row sits at y = 253, centered across the 261-pixel
								// plate width, with each value shown to two decimals.
								m_font_small.DrawText(m_sprite_font, string.Format("A: {0:0.00}   VV: {1:0.00}   RF: {2:0.00}", current_e.DatiEsameSx.Area, current_e.DatiEsameSx.VarianzaVelocita, current_e.DatiEsameSx.RapportodiForma),
								new Rectangle(xassexS - xpiano_width / 2 + 5, 253, xpiano_width, 10), DrawTextFormat.Center, Color.Black);
							}

							if (_monoPodalico == MonoPodalicoEnum.Entrambi)
							{
								m_font_small.DrawText(m_sprite_font, string.Format("A: {0:0.00}   VV: {1:0.00}   RF: {2:0.00}", current_e.DatiEsame.Area, current_e.DatiEsame.VarianzaVelocita, current_e.DatiEsame.RapportodiForma),
								new Rectangle(xassexG - xpiano_width / 2 + 5, 253, xpiano_width, 10), DrawTextFormat.Center, Color.Black);
							}

							if (_monoPodalico == MonoPodalicoEnum.Destra)
							{
								m_font_small.DrawText(m_sprite_font, string.Format("A: {0:0.00}   VV: {1:0.00}   RF: {2:0.00}", current_e.DatiEsameDx.Area, current_e.DatiEsameDx.VarianzaVelocita, current_e.DatiEsameDx.RapportodiForma),
								new Rectangle(xassexD - xpiano_width / 2 + 5, 253, xpiano_width, 10), DrawTextFormat.Center, Color.Black);
							}

							m_sprite_font.End();
						}
					}
					SfondoStampato = true;
				}

				// The ideal lines are redrawn on every call, not only with the background, using
				// the non-antialiased line object.
				if (StampaBaricentriIdeali)
				{
					m_line.Begin();

					if (_monoPodalico == MonoPodalicoEnum.Sinistra)
						m_line.Draw(_BS_Ideal, Color.DarkBlue);
					if (_monoPodalico == MonoPodalicoEnum.Destra)
						m_line.Draw(_BD_Ideal, Color.DarkBlue);

					m_line.End();
				}
				// Without a sample, the antialiased batch ends here; otherwise it ends after the
				// new segment is drawn.
				if (currPesata == null)
					m_line_aa.End();
					
				if (currPesata != null)
				{
					// Left and right X go through Pesata.BSX and Pesata.BDX before scaling, while
					// the general X is scaled as it is.
					double bsx = Pesata.BSX(currPesata.BaricentroSinistro.X);
					double bdx = Pesata.BDX(currPesata.BaricentroDestro.X);

					// Screen Y grows downward, so plate Y is subtracted from the horizontal axis
					// at 133; X uses XBarShift and Y uses YBarShift, as the mean lines above.
					Microsoft.DirectX.Vector2 bgj = new Microsoft.DirectX.Vector2(xassexG + currPesata.BaricentroGenerale.X * DisplayPesate.XBarShift, 133f - currPesata.BaricentroGenerale.Y * DisplayPesate.YBarShift);
					Microsoft.DirectX.Vector2 bsj = new Microsoft.DirectX.Vector2(xassexS + (float)bsx * DisplayPesate.XBarShift, 133f - currPesata.BaricentroSinistro.Y * DisplayPesate.YBarShift);
					Microsoft.DirectX.Vector2 bdj = new Microsoft.DirectX.Vector2(xassexD + (float)bdx * DisplayPesate.XBarShift, 133f - currPesata.BaricentroDestro.Y * DisplayPesate.YBarShift);


					Microsoft.DirectX.Vector2[] _LineArraySx = new Microsoft.DirectX.Vector2[2];
					Microsoft.DirectX.Vector2[] _LineArrayDx = new Microsoft.DirectX.Vector2[2];
					Microsoft.DirectX.Vector2[] _LineArrayGenerale = new Microsoft.DirectX.Vector2[2];

					_LineArraySx[0] = bsj;
					_LineArraySx[1] = _BS;
					_LineArrayDx[0] = bdj;
					_LineArrayDx[1] = _BD;
					_LineArrayGenerale[0] = bgj;
					_LineArrayGenerale[1] = _BG;

					// The first sample of an exam has no previous point, so it only seeds the
					// stored points. After that, only the segment for the current mode is drawn,
					// but all three points are still updated.
					if (PrimaPesataStampata)
					{
						
						if (_monoPodalico == MonoPodalicoEnum.Sinistra) m_line_aa.Draw(_LineArraySx, BariPenLight.Color);
						if (_monoPodalico == MonoPodalicoEnum.Destra) m_line_aa.Draw(_LineArrayDx, BariPenLight.Color);
						if (_monoPodalico == MonoPodalicoEnum.Entrambi) m_line_aa.Draw(_LineArrayGenerale, BariLinePenLight.Color);
						
					}

					m_line_aa.End();

					m_sprite.Begin(SpriteFlags.ObjectSpace);
					m_line.Begin();
					m_sprite_font.Begin(SpriteFlags.ObjectSpace);
					m_sprite_font.End();

					m_line.End();

					m_sprite.End();

					// These become the start of the next segment, whatever mode was drawn.
					_BG = bgj;
					_BD = bdj;
					_BS = bsj;

					PrimaPesataStampata = true;
				}
				DX_Device.EndScene();
				DX_Device.Present();
			}
			catch (Exception ex)
			{
				LastException = ex;
			}
		}

		/// <summary>
		/// Presents the current back buffer without clearing or drawing, so the accumulated trace
		/// is shown again. If the device is null, the NullReferenceException ends up in
		/// LastException.
		/// </summary>
		public override void ScreenRefresh()
		{
			try
			{
				DX_Device.BeginScene();
				DX_Device.EndScene();
				DX_Device.Present();
			}
			catch (Exception ex)
			{
				LastException = ex;
			}
		}

		/// <summary>
		/// Encodes back buffer 0 as JPEG into a stream and decodes that stream into a Bitmap. There
		/// is no try block here, so a null device or a failed read throws to the caller.
		/// </summary>
		public override Bitmap GetScreenShot()
		{
			Surface dxSurface = DX_Device.GetBackBuffer(0, 0, BackBufferType.Mono);
			return (Bitmap)Bitmap.FromStream(SurfaceLoader.SaveToStream(ImageFileFormat.Jpg, dxSurface));
		}
		#endregion
	}
}
