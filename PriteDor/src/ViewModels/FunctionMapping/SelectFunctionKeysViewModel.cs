/*
 * Offers each possible switching function of a mapping as a selectable item, checked when the key
 * is already in Ons. Each toggle keeps Ons in step. Next moves on to the outputs page once at
 * least one key is chosen. Otherwise it removes the mapping, shows an alert and pops back.
 */
using System.Linq;
using BrilaTor.Translation;
using PriteDor.Interfaces.Project;
using PriteDor.ViewModels.FunctionKeys;
using PriteDor.Views.FunctionMapping;
using Xamarin.Forms;

namespace PriteDor.ViewModels.FunctionMapping
{
    /// <summary>
    /// The keys that switch a mapping. Next goes on to its outputs; a mapping without a key is
    /// refused: it is removed again, as a project drops it when building its decoder.
    /// </summary>
    public class SelectFunctionKeysViewModel : SelectViewModel
    {
        public SelectFunctionKeysViewModel(IFunctionMappings functionMappings, IFunctionMapping mapping)
        {
            Title = Translation.GetTranslation("menu.functionMapping");
            foreach (var key in mapping.PossibleSwitchingFunctions)
            {
                // The item text comes from the same helper the function key pages use, so a key
                // reads alike in both places.
                Items.Add(new SelectItem(FunctionDetailViewModel.ToggleFunctionKeyItem.GetText(key), mapping.Ons.Contains(key), item =>
                {
                    if (!item.IsSelected)
                    {
                        mapping.Ons.Remove(key);
                        return;
                    }
                    // For a single-key mapping, every other checked item is unchecked before this
                    // key is added, so the view shows at most one chosen key.
                    if (!mapping.IsOnsMultiSelect)
                    {
                        foreach (var other in Items.Where(other => other != item && other.IsSelected))
                            other.IsSelected = false;
                    }
                    mapping.Ons.Add(key);
                }));
            }
            NextCommand = new Command(async () =>
            {
                // Any chosen key lets the flow continue; Ons is not checked against the outputs
                // here.
                if (mapping.Ons.Count > 0)
                {
                    await GeneralViewModel.Navigation.PushAsync(new SelectConnectorsPage(new SelectConnectorsViewModel(mapping)));
                    return;
                }
                // Removed before the alert and pop, so the list page, which refreshes when loaded
                // again, no longer shows the keyless mapping.
                functionMappings.RemoveFunctionMapping(mapping);
                await GeneralViewModel.Alert("functionMappingNoKey");
                await GeneralViewModel.Navigation.PopAsync();
            });
        }
    }
}
