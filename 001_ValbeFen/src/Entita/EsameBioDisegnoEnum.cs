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

		DisegnoArmaDefault,
		DisegnoBersaglioDefault,
	}
}
