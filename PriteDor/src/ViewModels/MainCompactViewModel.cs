namespace PriteDor.ViewModels
{
    /// <summary>
    /// MainCompactPage: the hub's object without the search.
    /// </summary>
    public class MainCompactViewModel : MainViewModel
    {
    }
}
