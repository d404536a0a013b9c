// Stand-in for Xamarin.Forms.Platform.WPF's ExportRendererAttribute: names the renderer of an
// element type for the platform's registrar.
using System;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }
}
