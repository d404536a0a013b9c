/*
 * Builds one selectable item per possible physical output and then per possible logical output of
 * a mapping. An item starts checked when the mapping's output list already holds that output, and
 * each toggle writes straight back into that list. Next pops the select pages on top of the stack
 * and returns to the page that started the flow.
 */
using System.Collections.Generic;
using System.Linq;
using BrilaTor.Enums;
using BrilaTor.Translation;
using PriteDor.Interfaces.Project;
using PriteDor.Views.FunctionMapping;
using Xamarin.Forms;

namespace PriteDor.ViewModels.FunctionMapping
{
    /// <summary>
    /// The outputs a mapping switches, physical and logical. Next closes the select pages.
    /// </summary>
    public class SelectConnectorsViewModel : SelectViewModel
    {
        public SelectConnectorsViewModel(IFunctionMapping mapping)
        {
            Title = Translation.GetTranslation("menu.functionMapping");
            Add(mapping.PossibleOutsPhysical, mapping.OutsPhysical);
            Add(mapping.PossibleOutsLogical, mapping.OutsLogical);
            NextCommand = new Command(async () =>
            {
                var navigation = GeneralViewModel.Navigation;
                // Pops while the top page is a select page, so the outputs page and the keys page
                // close in one step; it stops at the first other page.
                while (navigation.NavigationStack.Last() is SelectConnectorsPage || navigation.NavigationStack.Last() is SelectFunctionKeysPage)
                    await navigation.PopAsync();
            });
        }

        private void Add(eConnectorName[] possible, IList<eConnectorName> outputs)
        {
            // Without an output list there is nothing to write into, so that kind gets no items; a
            // null possible array also adds none.
            if (outputs == null)
                return;
            foreach (var output in possible ?? new eConnectorName[0])
                Items.Add(new SelectItem(output.ToString(), outputs.Contains(output), item =>
                {
                    if (item.IsSelected)
                        outputs.Add(output);
                    else
                        outputs.Remove(output);
                }));
        }
    }
}
