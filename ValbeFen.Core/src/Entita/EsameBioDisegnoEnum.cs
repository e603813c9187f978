/*
 * Names the drawings a display can show, serialized by data contract; the later members are
 * aliases that reuse earlier values, so each alias compares equal to its original.
 */
namespace ValbeFen.Entita
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum EsameBioDisegnoEnum
	{
		/// <summary>
		/// Values count up from 0 in declaration order, so TargetColpito is 13; inserting a member
		/// would renumber every later one.
		/// </summary>
		[EnumMember] SferaBaricentro,
		[EnumMember] SferaBaricentroMini,
		[EnumMember] Anello,
		[EnumMember] AnelloMini,
		[EnumMember] DisegnoArma1,
		[EnumMember] DisegnoArma2,
		[EnumMember] DisegnoArma3,
		[EnumMember] DisegnoArma4,
		[EnumMember] DisegnoBersaglio1,
		[EnumMember] DisegnoBersaglio2,
		[EnumMember] DisegnoBersaglio3,
		[EnumMember] DisegnoBersaglio4,
		[EnumMember] TargetNormale,
		[EnumMember] TargetColpito,

		[EnumMember] DisegnoArmaDefault,
		[EnumMember] DisegnoBersaglioDefault,

		// Names used by the displays (ValbeFen.Display) for the same values.
		BaricentroNonInMovimento = SferaBaricentro,
		/// <summary>
		/// Aliases carry no EnumMember, and one switch cannot have case labels for both an alias
		/// and its original.
		/// </summary>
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
		/// Both this and BerzaglioDefault equal 15, so no code can tell them apart by value.
		/// </summary>
		RandomBersaglio = DisegnoBersaglioDefault,
	}
}
