using System;
using BrilaTor.Translation;
using Xamarin.Forms;

namespace PriteDor.Views.Throttle
{
    /// <summary>
    /// The throttle pages' toolbar items: the text of "toolbar.&lt;name&gt;" and the page's handler.
    /// </summary>
    internal static class ThrottleToolbar
    {
        public static ToolbarItem Create(string name, EventHandler clicked)
        {
            var toolbarItem = new ToolbarItem { Text = Translation.GetTranslation("toolbar." + name) };
            toolbarItem.Clicked += clicked;
            return toolbarItem;
        }
    }
}
