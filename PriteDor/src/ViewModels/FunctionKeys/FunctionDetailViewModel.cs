using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BrilaTor.Enums.RailCom;
using BrilaTor.Translation;
using PriteDor.Interfaces.Project;
using Xamarin.Forms;

namespace PriteDor.ViewModels.FunctionKeys
{
    /// <summary>
    /// One function key's details: name, symbol and whether it is momentary or a toggle key.
    /// Built without a key (ToggleFunctionKeyPage) it lists the keys of the object whose menu is
    /// open; the key chosen there is the one whose details follow.
    /// </summary>
    public class FunctionDetailViewModel : BaseViewModel
    {
        private IFunctionKey function;
        private ToggleFunctionKeyItem toggleFunctionKeysSelectedItem;

        public FunctionDetailViewModel() : this(MasterViewModel.OpenObject as IFunctionKeys, null)
        {
            Title = Translation.GetTranslation("menu.toggleFunctionKey");
            ToggleFunctionKeys = Manager?.GetFunctionKeys().Select(key => new ToggleFunctionKeyItem(key)).ToList() ?? new List<ToggleFunctionKeyItem>();
        }

        public FunctionDetailViewModel(IFunctionKeys manager, IFunctionKey function)
        {
            Manager = manager;
            Function = function;
            Title = function == null ? string.Empty : ToggleFunctionKeyItem.GetText(function);
            // Makes the chosen key a toggle key or a momentary one.
            ToggleFunctionKeyCommand = new Command(() =>
            {
                if (Function != null)
                    IsMoment = !IsMoment;
            });
        }

        public IFunctionKeys Manager { get; }

        public IFunctionKey Function
        {
            get => function;
            private set
            {
                SetProperty(ref function, value);
                foreach (var name in new[] { nameof(Name), nameof(HasSymbol), nameof(SymbolIndex), nameof(HasMoment), nameof(IsMoment) })
                    OnPropertyChanged(name);
            }
        }

        public List<ToggleFunctionKeyItem> ToggleFunctionKeys { get; }

        public ToggleFunctionKeyItem ToggleFunctionKeysSelectedItem
        {
            get => toggleFunctionKeysSelectedItem;
            set
            {
                SetProperty(ref toggleFunctionKeysSelectedItem, value);
                Function = value?.FunctionKey;
            }
        }

        public ICommand ToggleFunctionKeyCommand { get; }

        public string Name
        {
            get => Function?.Name;
            set
            {
                if (Function == null || value == Name)
                    return;
                Function.Name = value;
                OnPropertyChanged();
            }
        }

        public bool HasSymbol => Function is IRailcomFunction railcom && railcom.HasRailcomFunction;

        public List<string> Symbols { get; } = Enum.GetNames(typeof(eFunctionIcon)).Select(name => Translation.GetTranslation("eFunctionIconRailCom." + name)).ToList();

        /// <summary>
        /// The RailCom symbol, by its place in Symbols.
        /// </summary>
        public int SymbolIndex
        {
            get => HasSymbol ? (int)((IRailcomFunction)Function).FunctionRailComIcon : -1;
            set
            {
                if (HasSymbol && value >= 0 && value != SymbolIndex)
                    ((IRailcomFunction)Function).FunctionRailComIcon = (eFunctionIcon)value;
                OnPropertyChanged();
            }
        }

        public bool HasMoment => HasSymbol || Function is IMfxFunction mfx && mfx.HasMfxFunction;

        /// <summary>
        /// True for a momentary key, false for a toggle key; written for RailCom and mfx alike.
        /// </summary>
        public bool IsMoment
        {
            get => IsFunctionMoment(Function);
            set
            {
                if (value == IsMoment)
                    return;
                if (HasSymbol)
                    ((IRailcomFunction)Function).IsFunctionMoment = value;
                if (Function is IMfxFunction mfx && mfx.HasMfxFunction)
                    mfx.IsFunctionMoment = value;
                OnPropertyChanged();
            }
        }

        private static bool IsFunctionMoment(IFunctionKey functionKey)
        {
            return functionKey is IRailcomFunction railcom && railcom.HasRailcomFunction ? railcom.IsFunctionMoment : functionKey is IMfxFunction mfx && mfx.IsFunctionMoment;
        }

        /// <summary>
        /// A key in ToggleFunctionKeyPage's list; the chosen one is active.
        /// </summary>
        public class ToggleFunctionKeyItem : BaseViewModel
        {
            private bool isActive;

            public ToggleFunctionKeyItem(IFunctionKey functionKey)
            {
                FunctionKey = functionKey;
                Title = GetText(functionKey);
                functionKey.PropertyChanged += (sender, e) =>
                {
                    Title = GetText(functionKey);
                    OnPropertyChanged(nameof(Mode));
                };
            }

            public IFunctionKey FunctionKey { get; }

            public bool IsActive
            {
                get => isActive;
                set => SetProperty(ref isActive, value);
            }

            public string Mode => Translation.GetTranslation(IsFunctionMoment(FunctionKey) ? "label.momentary" : "label.toggle");

            /// <summary>
            /// "F" and the number, and the key's name where it has another.
            /// </summary>
            public static string GetText(IFunctionKey functionKey)
            {
                var number = "F" + functionKey.Number;
                return string.IsNullOrEmpty(functionKey.Name) || functionKey.Name == number ? number : number + " " + functionKey.Name;
            }
        }
    }
}
