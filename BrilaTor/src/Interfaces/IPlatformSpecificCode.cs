namespace BrilaTor.Interfaces
{
    /// <summary>
    /// The platform head's own services, fetched through the DependencyService; its presence
    /// tells that the platform can install programmer updates.
    /// </summary>
    public interface IPlatformSpecificCode
    {
    }
}
