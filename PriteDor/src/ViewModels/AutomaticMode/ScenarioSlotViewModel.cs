using System;

namespace PriteDor.ViewModels.AutomaticMode
{
    /// <summary>
    /// One locomotive, sensor or accessory slot of a scenario: the choice given to it and whether
    /// it runs inverted. Changes are handed on once the page is shown (not while it binds).
    /// </summary>
    public class ScenarioSlotViewModel : BaseViewModel
    {
        private readonly Action<int, bool> store;
        private int selectedIndex;
        private bool isInverted;

        public ScenarioSlotViewModel(string title, string[] choices, int selectedIndex, bool isInverted, Action<int, bool> store)
        {
            Name = title;
            Choices = choices;
            this.selectedIndex = selectedIndex;
            this.isInverted = isInverted;
            this.store = store;
            Title = Name + (selectedIndex >= 0 ? ": " + choices[selectedIndex] : string.Empty);
        }

        /// <summary>
        /// The slot's name in the scenario; the title adds the choice given to it.
        /// </summary>
        public string Name { get; }

        public string[] Choices { get; }

        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                if (SetProperty(ref selectedIndex, value))
                {
                    Store();
                }
            }
        }

        public bool IsInverted
        {
            get => isInverted;
            set
            {
                if (SetProperty(ref isInverted, value))
                {
                    Store();
                }
            }
        }

        private void Store()
        {
            if (IsLoaded && SelectedIndex >= 0)
            {
                store(SelectedIndex, IsInverted);
                Title = Name + ": " + Choices[SelectedIndex];
            }
        }
    }
}
