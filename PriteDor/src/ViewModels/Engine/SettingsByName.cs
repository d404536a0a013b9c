using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace PriteDor.ViewModels.Engine
{
    /// <summary>
    /// A decoder's or project's settings by name, read and written through its interfaces, for the
    /// pages' bindings ("Settings[Name]"). A value is written only when it differs, so that showing
    /// a page changes nothing; one that does not fit the setting's type is refused and the page
    /// shows the setting's value again.
    /// </summary>
    public class SettingsByName : INotifyPropertyChanged
    {
        private readonly object target;
        private readonly Type[] interfaces;

        public SettingsByName(object target, params Type[] interfaces)
        {
            this.target = target;
            this.interfaces = interfaces;
            if (target is INotifyPropertyChanged source)
                source.PropertyChanged += (sender, e) => OnChanged(e.PropertyName);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public object this[string name]
        {
            get => Property(name)?.GetValue(target);
            set
            {
                var property = Property(name);
                object converted;
                try
                {
                    converted = Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture);
                }
                catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidCastException)
                {
                    OnChanged(name);
                    return;
                }
                if (!Equals(converted, property.GetValue(target)))
                    property.SetValue(target, converted);
            }
        }

        private PropertyInfo Property(string name)
        {
            return interfaces.Where(type => type.IsInstanceOfType(target)).Select(type => type.GetProperty(name)).FirstOrDefault(property => property != null);
        }

        private void OnChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[" + name + "]"));
        }
    }
}
