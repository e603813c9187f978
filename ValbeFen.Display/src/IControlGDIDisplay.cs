using System.Windows.Forms;

namespace ValbeFen.Display
{
    /// <summary>
    /// Interfaccia dedicata ai controlli physics, per la navigation bar
    /// </summary>
    public interface IControlGDIDisplay
    {
        /// <summary>
        /// SOTTOSCAFO 1 Label sinistra
        /// </summary>
        Label _lab_S1 { get; }

        /// <summary>
        /// SOTTOSCAFO 2 Label sinistra
        /// </summary>
        Label _lab_S2 { get; }

        /// <summary>
        /// SOTTOSCAFO 3 Label sinistra
        /// </summary>
        Label _lab_S3 { get; }

        /// <summary>
        /// SOTTOSCAFO 1 Label destra
        /// </summary>
        Label _lab_D1 { get; }

        /// <summary>
        /// SOTTOSCAFO 2 Label destra
        /// </summary>
        Label _lab_D2 { get; }

        /// <summary>
        /// SOTTOSCAFO 3 Label destra
        /// </summary>
        Label _lab_D3 { get; }

        /// <summary>
        /// Totali sinistra label
        /// </summary>
        Label _lab_PS { get; }

        /// <summary>
        /// Totali destra label
        /// </summary>
        Label _lab_PD { get; }

        /// <summary>
        /// Differenza delle due pedane label
        /// </summary>
        Label _lab_DIFF { get; }

        /// <summary>
        /// SOTTOSCAFO 1 Rx PictureBox
        /// </summary>
        PictureBox _imgS1 { get; }

        /// <summary>
        /// SOTTOSCAFO 2 Rx PictureBox
        /// </summary>
        PictureBox _imgS2 { get; }

        /// <summary>
        /// SOTTOSCAFO 3 Rx PictureBox
        /// </summary>
        PictureBox _imgS3 { get; }

        /// <summary>
        /// SOTTOSCAFO 1 Dx PictureBox
        /// </summary>
        PictureBox _imgD1 { get; }

        /// <summary>
        /// SOTTOSCAFO 2 Dx PictureBox
        /// </summary>
        PictureBox _imgD2 { get; }

        /// <summary>
        /// SOTTOSCAFO 3 Dx PictureBox
        /// </summary>
        PictureBox _imgD3 { get; }

        /// <summary>
        /// Riferimento al PictureBox direzione destra
        /// </summary>
        PictureBox _imgDirDestra { get; }

        /// <summary>
        /// Riferimento al PictureBox direzione sinistra
        /// </summary>
        PictureBox _imgDirSinistra { get; }

        /// <summary>
        /// Riferimento PictureBox per il rendering pedana
        /// </summary>
        PictureBox _DisegnoPedana { get; }

        /// <summary>
        /// Riferimento al valore decimale per il player
        /// </summary>
        float _StatoPlayer { get; }
    }
}
