namespace ValbeFen.Entita
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum EsameBioEnum
	{
		[EnumMember] Postura,
		[EnumMember] Ovali,
		[EnumMember] SpiraleOraria,
		[EnumMember] SpiraleAntiOraria,
		[EnumMember] LabirintoOrario,
		[EnumMember] LabirintoAntiOrario,
		[EnumMember] PosizioneAutomatica,
		[EnumMember] PosizioneManuale,
	}
	
}
