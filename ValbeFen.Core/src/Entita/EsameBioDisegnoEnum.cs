namespace ValbeFen.Entita
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum EsameBioDisegnoEnum
	{
		SferaBaricentro,
		SferaBaricentroMini,
		Anello,
		AnelloMini,
		DisegnoArma1,
		DisegnoArma2,
		DisegnoArma3,
		DisegnoArma4,
		DisegnoBersaglio1,
		DisegnoBersaglio2,
		DisegnoBersaglio3,
		DisegnoBersaglio4,
		TargetNormale,
		TargetColpito,

		/// <summary>
		/// Implicit values continue from TargetColpito. Inserting a member anywhere above shifts
		/// every later value and the aliases bound to them.
		/// </summary>
		DisegnoArmaDefault,
		DisegnoBersaglioDefault,

		// Names used by the displays (ValbeFen.Display) for the same values.
		BaricentroNonInMovimento = SferaBaricentro,
		BaricentroInMovimento = SferaBaricentroMini,
		BerzaglioNonColpito = Anello,
		BerzaglioColpito = AnelloMini,
		BalloonNonColpito = DisegnoArma1,
		BalloonColpito = DisegnoArma2,
		BalloonErrore = DisegnoArma3,
		BalloonEsploso = DisegnoArma4,
		BerzaglioNonColpito2 = DisegnoBersaglio1,
		BerzaglioColpito2 = DisegnoBersaglio2,
		BerzaglioNonColpito3 = DisegnoBersaglio3,
		BerzaglioColpito3 = DisegnoBersaglio4,
		PuntoNonColpito = TargetNormale,
		PuntoColpito = TargetColpito,
		BerzaglioDefault = DisegnoBersaglioDefault,
		/// <summary>
		/// RandomBersaglio and BerzaglioDefault hold the same value as DisegnoBersaglioDefault, so
		/// a switch or comparison cannot tell them apart.
		/// </summary>
		RandomBersaglio = DisegnoBersaglioDefault,
	}
}
