namespace ValbeFen
{
    /// <summary>
    /// Passo di una procedura guidata mostrata da FormGenericStep
    /// </summary>
    internal interface IGenericStep
    {
        void GestisciPasso();
        void IncrementaPasso();
        void SetRispostaRB(int index);
        void SetValoreTB1(string valore);
        void SetValoreTB2(string valore);
        void SetValoreTB3(string valore);
    }
}
