using System;
using System.ComponentModel;

namespace PriteDor.ViewModels.Intellimatic
{
    /// <summary>
    /// An entry of a page's list: its text, which follows what it stands for, and that item.
    /// </summary>
    public class ListItemViewModel : BaseViewModel
    {
        public ListItemViewModel(object item, Func<string> title)
        {
            Item = item;
            Title = title();
            if (item is INotifyPropertyChanged source)
                source.PropertyChanged += (sender, e) => Title = title();
        }

        public object Item { get; }
    }
}
