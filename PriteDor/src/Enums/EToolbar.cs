namespace PriteDor.Enums
{
    /// <summary>
    /// How a page's view model shows its toolbar items.
    /// </summary>
    public enum EToolbar
    {
        Single
    }
}
