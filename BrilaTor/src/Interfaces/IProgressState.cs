namespace BrilaTor.Interfaces
{
    /// <summary>
    /// Progress of a long job (a firmware update, the database update) as the job reports it.
    /// </summary>
    public interface IProgressState
    {
        string Message { get; set; }

        /// <summary>
        /// Fraction done, 0 to 1.
        /// </summary>
        double Progress { get; set; }
    }
}
