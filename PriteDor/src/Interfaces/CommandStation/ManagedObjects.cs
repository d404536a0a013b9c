/*
 * Declares the contracts for objects a command station keeps: cars with their function keys,
 * accessories, equipment sensors and automatic-mode scenarios. Editable items pair each settable
 * value with an Is...Changed flag and expose ShowSaveIcon. Pending edits stay apart until
 * StoreChanges writes them or DismissChanges drops them. Collections are reached through Get, Add
 * and Remove methods on separate interfaces.
 */
using System.Collections.Generic;
using System.ComponentModel;
using BrilaTor.Enums;
using BrilaTor.Enums.RailCom;
using BrilaTor.Models.Abstracts;
using BrilaTor.Translation;
using Xamarin.Forms;

namespace PriteDor.Interfaces.CommandStation
{
    public interface IManagedCars
    {
        IManagedCar[] GetManagedCars();
        /// <summary>
        /// Addresses are ushort, so values from 0 to 65535 fit the type; AddManagedCar returns the
        /// created car.
        /// </summary>
        IManagedCar AddManagedCar(string name, ushort address);
        void RemoveManagedCar(IManagedCar car);
    }

    /// <summary>
    /// A car stored in a command station; changes are held until StoreChanges or DismissChanges.
    /// </summary>
    public interface IManagedCar
    {
        string Name { get; set; }
        bool IsNameChanged { get; }
        ushort Address { get; set; }
        bool IsAddressChanged { get; }
        /// <summary>
        /// ImageIndex and LocomotiveType are edited like Name and Address: set the value, read its
        /// Is...Changed flag, then store or dismiss.
        /// </summary>
        byte ImageIndex { get; set; }
        bool IsImageIndexChanged { get; }
        eEsuLocoType LocomotiveType { get; set; }
        bool IsLocomotiveTypeChanged { get; }
        bool ShowSaveIcon { get; set; }
        IManagedCarFunctionKey[] Functions { get; }
        iCar Locomotive { get; }
        void DismissChanges();
        void StoreChanges();
        void Delete();
    }

    public interface IManagedCarFunctionKey
    {
        /// <summary>
        /// Each function key carries its own change flags and its own store/dismiss pair, separate
        /// from those of the car.
        /// </summary>
        int Index { get; }
        eFunctionIcon Icon { get; set; }
        bool IsIconChanged { get; }
        bool IsNameEditable { get; }
        string Name { get; set; }
        bool IsActive { get; set; }
        bool IsActiveChanged { get; }
        bool IsMoment { get; set; }
        bool IsMomentChanged { get; }
        bool IsInverted { get; set; }
        bool IsInverseChanged { get; }
        /// <summary>
        /// Here ShowSaveIcon is read-only, unlike on IManagedCar, where it can also be set.
        /// </summary>
        bool ShowSaveIcon { get; }
        void StoreChanges();
        void DismissChanges();
    }

    public interface IManagedAccessories
    {
        IManagedAccessory[] GetManagedAccessories();
        IManagedAccessory AddManagedAccessory(ushort address);
        void RemoveManagedAccessory(IManagedAccessory accessory);
    }

    /// <summary>
    /// An accessory stored in a command station; changes are held until StoreChanges or DismissChanges.
    /// </summary>
    public interface IManagedAccessory : INotifyPropertyChanged
    {
        string Id { get; }
        ushort Address { get; set; }
        bool IsAddressChanged { get; }
        string Name1 { get; set; }
        bool IsName1Changed { get; }
        string Name2 { get; set; }
        bool IsName2Changed { get; }
        string Name3 { get; set; }
        bool IsName3Changed { get; }
        bool ShowSaveIcon { get; }
        /// <summary>
        /// State is a byte, with PossibleStates listing byte values; ToggleState also returns a
        /// byte state.
        /// </summary>
        byte State { get; set; }
        bool IsSwitching { get; }
        byte[] PossibleStates { get; }
        byte SymbolIndex { get; set; }
        bool IsSymbolIndexChanged { get; }
        void DismissChanges();
        void StoreChanges();
        byte ToggleState();
        void Delete();
    }

    public interface IEquipmentSensors
    {
        IEquipmentSensor[] GetEquipmentSensors();
    }

    public interface IEquipmentSensor : INotifyPropertyChanged
    {
        /// <summary>
        /// Each sensor feature comes with a Has flag, and IsInvertedCv lists the configuration
        /// variables behind IsInverted.
        /// </summary>
        bool HasName { get; }
        string Name { get; set; }
        bool HasIsInverted { get; }
        bool IsInverted { get; set; }
        Models.ConfigurationVariable[] IsInvertedCv { get; }
        bool HasLiveState { get; }
        /// <summary>
        /// LiveState has only a getter, so it is read and never written through this interface.
        /// </summary>
        bool LiveState { get; }
    }

    /// <summary>
    /// Marks a station that runs automatic-mode scenarios.
    /// </summary>
    public interface IAutomaticMode
    {
    }

    public interface IAutomaticModeScenario
    {
        string Name { get; set; }
        ImageSource Image { get; }
        byte[] Data { get; }
        IAutomaticModeScenarioState[] GetStates();
        void RemoveState(IAutomaticModeScenarioState state);
        /// <summary>
        /// The sensor mapping is keyed by a pair of a ushort and a translated name, while cars and
        /// accessories are keyed by a byte id.
        /// </summary>
        Dictionary<KeyValuePair<ushort, TranslationDictionary>, IEquipmentSensor> GetAutomaticModeMappingSensors();
        void SetAutomaticModeMappingSensors(byte sensor_id, IEquipmentSensor sensor);
        /// <summary>
        /// Map values are nullable, so an id can be listed with no car or accessory assigned. Each
        /// entry pairs an address with an inversion flag, matching the setter's arguments.
        /// </summary>
        Dictionary<byte, KeyValuePair<ushort, bool>?> GetAutomaticModeMappingCars();
        void SetAutomaticModeMappingCar(byte car_id, ushort car_address, bool is_inverted);
        Dictionary<byte, KeyValuePair<ushort, bool>?> GetAutomaticModeMappingAccessories();
        void SetAutomaticModeMappingAccessory(byte accessory_id, ushort accessory_address, bool is_inverted);
    }

    /// <summary>
    /// One state of an automatic-mode scenario.
    /// </summary>
    public interface IAutomaticModeScenarioState
    {
    }
}
