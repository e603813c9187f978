namespace ValbeFen.Interfaces
{
    /// <summary>
    /// A sample of an exam (platform Pesata or glasses PesataOcchiale); consumers cast to the
    /// concrete type.
    /// </summary>
    public interface IPesata
    {
        int NPesata { get; set; }
    }
}
