/*
 * Shows one object's sound files as a bindable list: the constructor stores the object and wires a
 * command, and running that command refills Files from the object's ISounds view, with IsBusy
 * guarding the reload.
 */
using PriteDor.Interfaces.Project.Sound;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace PriteDor.ViewModels.Sound
{
    public class SoundfilesViewModel : BaseViewModel
    {
        public Command LoadFilesCommand { get; set; }
        public object CurrentObject { get; private set; }
        public ObservableCollection<ISoundfile> Files { get; private set; } = new ObservableCollection<ISoundfile>();

        public SoundfilesViewModel(object currentObject)
        {
            CurrentObject = currentObject;

            Title = "Soundfiles";

            LoadFilesCommand = new Command(() => ExecuteLoadFilesCommand());
        }

        private void ExecuteLoadFilesCommand()
        {
            // A run started while another is still loading returns at once, so Files is not
            // cleared mid-fill.
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;

            try
            {
                Files.Clear();
                foreach (var file in (CurrentObject as Interfaces.Project.ISounds).GetSoundfiles())
                {
                    Files.Add(file);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Reset in finally so a failed load still lets the command run again.
                IsBusy = false;
            }
        }
    }
}
