/*
 * Builds a multi-line text summary (Title) from an array of configuration variables and keeps it
 * current: the constructor subscribes to each variable's PropertyChanged and runs the same rebuild
 * handler once itself. The rebuild counts variables by a key made of Cv31, Cv32, Cv1021 and Index,
 * then prints either one grouped line per key or one line per variable. IsVisible combines the
 * array's presence, IsHide and a global datastore flag.
 */
using PriteDor.Models;
using System.Collections.Generic;
using System.ComponentModel;
using Xamarin.Forms;

namespace PriteDor.ViewModels
{
    public class ConfigurationVariableViewModel : BaseViewModel
    {
        private bool groupCvs;
        private LineBreakMode lineBreakMode;
        private bool isHide;

        /// <summary>
        /// Get the <see cref="PriteDor.Models.ConfigurationVariable"/> for this item
        /// </summary>
        public ConfigurationVariable[] ConfigurationVariables { get; private set; }

        public ConfigurationVariableViewModel(ConfigurationVariable[] configurationVariables, bool groupCvs = false)
        {
            ConfigurationVariables = configurationVariables;
            GroupCvs = groupCvs;
            if (configurationVariables != null)
                for (int index = 0; index < ConfigurationVariables.Length; index++)
                    ConfigurationVariables[index].PropertyChanged += ConfigurationVariableViewModel_PropertyChanged;
            // An empty property name fills Title right away, before any variable has changed.
            ConfigurationVariableViewModel_PropertyChanged(this, new PropertyChangedEventArgs(""));

            SetProperty(ref isLoaded, true);
            OnPropertyChanged(nameof(Title));
        }

        private void ConfigurationVariableViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            LineBreakMode = LineBreakMode.CharacterWrap;
            if (ConfigurationVariables == null)
                Title = string.Empty;
            else if (ConfigurationVariables.Length == 0)
                Title = string.Empty;
            else
            {
                // The first pass counts how many variables share each key; the second pass uses
                // those counts to choose grouped or single output.
                Dictionary<string, byte> cvGrouping
                    = new Dictionary<string, byte>();
                foreach (ConfigurationVariable cv in ConfigurationVariables)
                {
                    // GetValueOrDefault turns a null part into 0, so a null field and an explicit
                    // 0 produce the same key.
                    string key = $"{cv.Cv31.GetValueOrDefault()}#{cv.Cv32.GetValueOrDefault()}#{cv.Cv1021.GetValueOrDefault()}#{cv.Index.GetValueOrDefault()}";
                    if (cvGrouping.ContainsKey(key))
                        cvGrouping[key] += 1;
                    else
                        cvGrouping.Add(key, 1);
                }
                string text = string.Empty;
                for (int index = 0; index < ConfigurationVariables.Length; index++)
                {
                    string key = $"{ConfigurationVariables[index].Cv31.GetValueOrDefault()}#{ConfigurationVariables[index].Cv32.GetValueOrDefault()}#{ConfigurationVariables[index].Cv1021.GetValueOrDefault()}#{ConfigurationVariables[index].Index.GetValueOrDefault()}";
                    bool written = false;
                    if (cvGrouping.ContainsKey(key))
                    {
                        // 255 marks a key whose grouped line is already in the text, so later
                        // variables with that key add nothing.
                        if (cvGrouping[key] == 255)
                            written = true;
                        else if (cvGrouping[key] >= 8 || GroupCvs)
                        {
                            text += ConfigurationVariables[index].ToString(true) + "\n";
                            written = true;
                            cvGrouping[key] = 255;
                        }
                    }
                    if (!written)
                        text += ConfigurationVariables[index].ToString(false) + "\n";
                }
                // The title is set on the main thread, so it can land after the LineBreakMode
                // assignment below; the null and empty cases set it at once instead.
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Remove last line break
                    Title = text.TrimEnd();
                });
            }
            // This overrides the CharacterWrap set at the start, so each rebuild raises
            // LineBreakMode twice.
            if(Device.RuntimePlatform == Device.iOS)
                LineBreakMode = LineBreakMode.WordWrap;
            else
                LineBreakMode = LineBreakMode.NoWrap;
        }

        /// <summary>
        /// Get or set if the group CV property is set
        /// </summary>
        public bool GroupCvs
        {
            get
            {
                return groupCvs;
            }
            set
            {
                // Changing this does not rebuild Title; it only takes effect the next time a
                // variable raises PropertyChanged.
                SetProperty(ref groupCvs, value);
            }
        }

        /// <summary>
        /// Get if this item should be displayed
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return ConfigurationVariables != null && !IsHide && Models.Datastore.IsShowCvInfoBoxEnabled;
            }
        }

        /// <summary>
        /// Get or set the line break mode
        /// </summary>
        public LineBreakMode LineBreakMode
        {
            get
            {
                return lineBreakMode;
            }
            set
            {
                SetProperty(ref lineBreakMode, value);
            }
        }

        /// <summary>
        /// Get or set if this item is hidden
        /// </summary>
        public bool IsHide
        {
            get
            {
                return isHide;
            }
            set
            {
                SetProperty(ref isHide, value);
                // IsVisible is computed from IsHide, so its change is raised by hand here.
                OnPropertyChanged(nameof(IsVisible));
            }
        }
    }
}
