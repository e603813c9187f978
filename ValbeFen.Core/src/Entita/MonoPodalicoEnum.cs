/*
 * Serializable side selection: both (the zero default), left or right.
 */
namespace ValbeFen.Entita
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum MonoPodalicoEnum
    {
        [EnumMember] Entrambi = 0,
        [EnumMember] Sinistra = 1,
        [EnumMember] Destra = 2,
    }
}
