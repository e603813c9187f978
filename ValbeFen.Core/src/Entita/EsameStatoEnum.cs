/*
 * Serializable exam states; the completed states start at 10, apart from 0 to 2.
 */
namespace ValbeFen.Entita
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum EsameStatoEnum
	{
		[EnumMember] InAttesa = 0,
		[EnumMember] InCorso = 1,
		[EnumMember] Interrotto = 2,
		[EnumMember] Completato = 10,
		[EnumMember] CompletatoConErrori = 11,
    }
}
