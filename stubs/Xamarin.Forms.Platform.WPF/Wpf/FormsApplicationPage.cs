// Stand-in for Xamarin.Forms.Platform.WPF's FormsApplicationPage: a WPF window that loads a
// Xamarin.Forms application. No renderer is rebuilt here: the window shows the title of the
// application's current page.
using System.Windows;
using System.Windows.Controls;

namespace Xamarin.Forms.Platform.WPF
{
    public class FormsApplicationPage : Window
    {
        protected Application Application { get; private set; }

        public void LoadApplication(Application application)
        {
            Application = application;
            Application.SetCurrentApplication(application);
            var title = new TextBlock { Margin = new System.Windows.Thickness(12) };
            Content = title;
            application.PageAppearing += (sender, page) =>
                Dispatcher.BeginInvoke(new System.Action(() => title.Text = page.Title));
            (application.MainPage as IPageController)?.SendAppearing();
        }
    }
}
