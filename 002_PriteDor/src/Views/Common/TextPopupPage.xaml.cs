namespace PriteDor.Views.Common
{
    public partial class TextPopupPage
    {
        private void InitializeComponent()
        {
            __InitComponentRuntime();
        }
    }
}
