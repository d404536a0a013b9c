/*
 * Describes one function key of a decoder model on top of a library Function, and every setter
 * raises PropertyChanged with the caller's property name. The number and name are read from the
 * Function, while the three flags are kept only in fields of this object. Derived key classes
 * override the virtual members for the settings their decoder supports.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using BrilaTor.Models.Decoders;
using BrilaTor.Translation;
using PriteDor.Interfaces.Project;

namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// A function key of a decoder model over the library's function; the settings a decoder
    /// supports are overridden by its own key class.
    /// </summary>
    public class BaseDecoderFunctionKey : IFunctionKey
    {
        /// <summary>
        /// Backing values of the three flags; they start false and are never written to Function.
        /// </summary>
        private bool enabledAtDirectCurrent;
        private bool isControlledByConsistAddress;
        private bool isControlledByConsistAddressBackwards;

        public BaseDecoderFunctionKey(Function function)
        {
            Function = function;
        }

        public Function Function { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public byte Number => Function.Number;

        /// <summary>
        /// The function's name; "F" and the key number until one is given.
        /// </summary>
        public virtual string Name
        {
            // A missing or empty translation falls back on the key number, so key 3 without a name
            // reads as F3.
            get => string.IsNullOrEmpty(Function.Name?.Translation) ? $"F{Number}" : Function.Name.Translation;
            set
            {
                // A key without a name has no dictionary yet, so one is created before the
                // translation is written.
                if (Function.Name == null)
                    Function.Name = new TranslationDictionary();
                Function.Name.Translation = value;
                OnPropertyChanged();
            }
        }

        public virtual bool CanEnabledAtDirectCurrent => false;

        public virtual bool EnabledAtDirectCurrent
        {
            get => enabledAtDirectCurrent;
            set
            {
                enabledAtDirectCurrent = value;
                OnPropertyChanged();
            }
        }

        public virtual bool IsControlledByConsistAddress
        {
            get => isControlledByConsistAddress;
            set
            {
                isControlledByConsistAddress = value;
                OnPropertyChanged();
            }
        }

        public virtual bool IsControlledByConsistAddressBackwards
        {
            get => isControlledByConsistAddressBackwards;
            set
            {
                isControlledByConsistAddressBackwards = value;
                OnPropertyChanged();
            }
        }
    }
}
