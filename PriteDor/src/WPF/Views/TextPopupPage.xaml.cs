/*
 * Shows the title and message from ShowHudEventArgs in a window with rounded corners, and follows
 * later changes to both. It closes when Label_MouseLeftButtonUp runs.
 */
using BrilaTor.EventArgs;
using PriteDor.WPF.Renderer;
using System;
using System.Windows;
using System.Windows.Input;

namespace PriteDor.WPF.Views
{
    /// <summary>
    /// Interaction logic for TextPopupPage.xaml
    /// </summary>
    public partial class TextPopupPage : Window
    {
        public TextPopupPage()
        {
            InitializeComponent();
            // Apply gets the handle with EnsureHandle, so it works before the window is shown, and
            // it swallows any error.
            Window11RoundCornersHelper.Apply(this);
        }

        public TextPopupPage(ShowHudEventArgs args) : this()
        {
            Title = args.Title;
            Message = args.Message;
            // Only the exact names "Title" and "Message" are matched; any other property change is
            // ignored.
            args.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName.Equals("Title"))
                {
                    Title = args.Title;
                }
                if (e.PropertyName.Equals("Message"))
                {
                    Message = args.Message;
                }
            };
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
        }

        public string Message
        {
            get
            {
                return LabelMessage.Text.ToString();
            }
            set
            {
                LabelMessage.Text = value;
            }
        }

        private void Label_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Close();
        }
    }
}
