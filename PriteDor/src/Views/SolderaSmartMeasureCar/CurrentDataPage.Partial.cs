/*
 * Marks the view model as not loaded whenever the page disappears, before the base class handles
 * it.
 */
namespace PriteDor.Views.SolderaSmartMeasureCar
{
    public partial class CurrentDataPage
    {
        protected override void OnDisappearing()
        {
            ViewModel.IsLoaded = false;
            base.OnDisappearing();
        }
    }
}
