using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace PriteDor.ViewModels.FunctionMapping
{
    /// <summary>
    /// A select page: items switched on and off, by their switch or by choosing them.
    /// </summary>
    public abstract class SelectViewModel : BaseViewModel
    {
        public List<SelectItem> Items { get; } = new List<SelectItem>();

        public SelectItem SelectedItem
        {
            get => null;
            set
            {
                if (value != null)
                    value.IsSelected = !value.IsSelected;
                OnPropertyChanged();
            }
        }

        public ICommand NextCommand { get; protected set; }
    }

    /// <summary>
    /// One key or output; a change is handed on at once.
    /// </summary>
    public class SelectItem : BaseViewModel
    {
        private readonly Action<SelectItem> changed;
        private bool isSelected;

        public SelectItem(string text, bool isSelected, Action<SelectItem> changed)
        {
            Title = text;
            this.isSelected = isSelected;
            this.changed = changed;
        }

        public bool IsSelected
        {
            get => isSelected;
            set
            {
                if (SetProperty(ref isSelected, value))
                    changed(this);
            }
        }
    }
}
