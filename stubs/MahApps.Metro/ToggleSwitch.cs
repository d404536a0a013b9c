// Stand-in for MahApps.Metro, which no registry here serves: the ToggleSwitch members that
// PriteDor's SolderaSwitchRenderer sets. A plain WPF toggle button carrying its labels and brushes.
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace MahApps.Metro.Controls
{
    public class ToggleSwitch : ToggleButton
    {
        public string OnLabel { get; set; }
        public string OffLabel { get; set; }
        public Brush OnSwitchBrush { get; set; }
        public Brush OffSwitchBrush { get; set; }
        public Brush ThumbIndicatorBrush { get; set; }

        public ToggleSwitch()
        {
            Checked += (sender, e) => Content = OnLabel;
            Unchecked += (sender, e) => Content = OffLabel;
        }
    }
}
