using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using PriteDor.Interfaces.Project;
using PriteDor.ViewModels.FunctionKeys;
using PriteDor.Views.FunctionMapping;
using Xamarin.Forms;

namespace PriteDor.ViewModels.FunctionMapping
{
    /// <summary>
    /// One mapping: its keys and outputs, which the select pages change, and its removal.
    /// </summary>
    public class MappingDetailViewModel : BaseViewModel
    {
        private readonly IFunctionMappings functionMappings;

        public MappingDetailViewModel(IFunctionMappings functionMappings, IFunctionMapping mapping)
        {
            this.functionMappings = functionMappings;
            Mapping = mapping;
            Title = Text;
            foreach (var list in new INotifyCollectionChanged[] { mapping.Ons, mapping.Offs, mapping.OutsPhysical, mapping.OutsLogical, mapping.OutsSound }.Where(list => list != null))
                list.CollectionChanged += (sender, e) => Title = Text;
            SelectFunctionKeysCommand = new Command(async () => await GeneralViewModel.Navigation.PushAsync(new SelectFunctionKeysPage(new SelectFunctionKeysViewModel(functionMappings, mapping))));
            SelectConnectorsCommand = new Command(async () => await GeneralViewModel.Navigation.PushAsync(new SelectConnectorsPage(new SelectConnectorsViewModel(mapping))));
            // Runs off the main thread (MappingDetailPage); the page goes back on it.
            DeleteMappingCommand = new Command(() =>
            {
                functionMappings.RemoveFunctionMapping(mapping);
                Device.BeginInvokeOnMainThread(async () => await GeneralViewModel.Navigation.PopAsync());
            });
        }

        public IFunctionMapping Mapping { get; }

        /// <summary>
        /// The keys (off keys with "!"), the direction where one is set, and the outputs; the
        /// title shows it.
        /// </summary>
        private string Text => string.Join(", ", Mapping.Ons.Select(FunctionDetailViewModel.ToggleFunctionKeyItem.GetText).Concat((Mapping.HasOffs && Mapping.Offs != null ? Mapping.Offs.ToArray() : new IFunctionKey[0]).Select(key => "!" + FunctionDetailViewModel.ToggleFunctionKeyItem.GetText(key))))
            + (Mapping.Direction == null ? string.Empty : $" ({Mapping.Direction})") + " > "
            + string.Join(", ", (Mapping.OutsPhysical?.GetList() ?? new BrilaTor.Enums.eConnectorName[0]).Concat(Mapping.OutsLogical?.GetList() ?? new BrilaTor.Enums.eConnectorName[0]).Select(output => output.ToString()).Concat((Mapping.OutsSound?.GetList() ?? new byte[0]).Select(id => "Sound " + id)));

        /// <summary>
        /// A project's mappings and a decoder's complex ones can be removed; the simple mapping
        /// of a decoder is fixed.
        /// </summary>
        public bool CanRemove => functionMappings.IsComplexMappingEnabled || functionMappings is IProject;

        public ICommand DeleteMappingCommand { get; }

        public ICommand SelectFunctionKeysCommand { get; }

        public ICommand SelectConnectorsCommand { get; }
    }
}
