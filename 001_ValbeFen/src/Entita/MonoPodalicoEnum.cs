namespace ValbeFen.Entita
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum MonoPodalicoEnum
    {
        [EnumMember] Entrambi = 0,
        [EnumMember] Sinistra = 1,
        [EnumMember] Destra = 2,

        // Other names the parts use for the same three values (no EnumMember: the contract keeps the three above).
        Bipodalico = Entrambi, Double = Entrambi, DoublePed = Entrambi, AMBI = Entrambi,
        MonoPodalicoComune = Entrambi, Normale = Entrambi, Statico = Entrambi,
        Sinistro = Sinistra, SX = Sinistra, Left = Sinistra, MonoSinistro = Sinistra,
        MonoPodalicoSinistro = Sinistra, SoloSin = Sinistra, Monopodalico_sx = Sinistra, Bipodalico_SX = Sinistra,
        Destro = Destra, DX = Destra, Right = Destra, MonoDestro = Destra,
        MonoPodalicoDestro = Destra, SoloDes = Destra, Monopodalico_dx = Destra, Bipodalico_DX = Destra,
    }
}
