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

		// No drawing (outside the 0..7 image indices; not part of the contract).
		Nodisegno = -1,
	}
	
}
