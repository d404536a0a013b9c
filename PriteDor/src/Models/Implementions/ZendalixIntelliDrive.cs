using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Threading.Tasks;
using PriteDor.Interfaces.Project;
using PriteDor.Interfaces.Project.Protocol;
using PriteDor.Interfaces.Project.BrakeControl;
using PriteDor.Interfaces.Project.Effects;
using PriteDor.Interfaces.Project.MotorControlTheory;
using PriteDor.Interfaces.CommandStation;
using BrilaTor.Enums;
using BrilaTor.Models;
using BrilaTor.Models.Abstracts;

namespace PriteDor.Models.Implementions
{
    public partial class ZendalixIntelliDrive : BaseDecoder, IDirectCurrent, IRailcom, IMfx, ISelectrix, IMM,
                                          IFunctionKeys, IFunctionKeyManipulation, IIntellimatic,
                                          IABC, IDC, IConstantBrakingDistance, IShuntingTango,
                                          IConnectors, IAdvancedConnectorSettings, IBlinkGenerator1, IFade, IEnergySavingLamp, INeonLight, IFireboxesFlicker, IExtendedBlinkGenerators, ICoupling, ISmokeUnit, IServo1, IServo2,
                                          IBaseControlTheory, IDynamicPeriode, IAnalog, ISX, IPID,
                                          IEngineDirectCurrent, ILissy, IFunctionMappings, IErrorLog, IDecoderDetail,
                                          IPowerManagement, INotifyPropertyChanged, ISimulation, IReset, IEngineSpeedRate2, IEngineSpeedRate3
    {
        /// <summary>
        /// Returns true on every path. After the first conversion, IsComplexMappingEnabled is true,
        /// so later calls return at once and leave the complex lines as they are.
        /// </summary>
        public override async Task<bool> ConvertSimpleMappingToComplexMapping()
        {
            if (IsComplexMappingEnabled) return true;

            // Turns off automatic CV writing, so the many edits made below are not written one by
            // one. It is turned back on only in the final branch, when direct writing is enabled.
            // Otherwise it stays off after the method returns.
            Decoder.AutomaticWriteConfigurationVariable = false;

            // One entry per function key, 0 to 28. Every later index into this dictionary must
            // stay below 29. The ABV and servo key numbers are checked for that, and the
            // lighting-off keys stay in range because they are masked to 0–15.
            var dummies = new Dictionary<byte, ConvertSimpleMappingToComplexMappingDummy>();
            for (byte i = 0; i < 29; i++)
                dummies.Add(i, new ConvertSimpleMappingToComplexMappingDummy());

            // CV100 holds the shift bits for CVs 33–38: bit 4 for the forward F0 byte, bit 5 for
            // the backward F0 byte, and bits 0–3 for CVs 35–38. A missing value becomes 0, which
            // means no shift.
            var punktopunkttemp = Decoder.GetConfigurationVariable(0, 0, 100, eConfigurationVariableType.eZahl1Byte, "Function Mapping Shift", "Änderung der Zuordnung in CV33-38").Value.GetValueOrDefault();
            // The value is a nullable byte, so the test below is false for both null and 0, and no
            // F0 forward outputs are added from this CV.
            var einfachezuordnung0 = Decoder.GetConfigurationVariable(0, 0, 33, eConfigurationVariableType.eZahl1Byte, "Einfaches Function Mapping").Value;
            if (einfachezuordnung0 > 0)
            {
                // Without the shift, bits 0–7 map in order to AUX0_FRONT, AUX0_REAR, AUX1, AUX2,
                // AUX3, AUX4, Staging and ABV1. With the shift, the same bits map three places
                // further along the sequence AUX0_FRONT, AUX0_REAR, AUX1, AUX2, AUX3, AUX4,
                // Staging, ABV1, AUX5, AUX6, AUX7, so bit 0 gives AUX2. Example: CV33 = 3 with the
                // shift clear gives AUX0_FRONT and AUX0_REAR. With the shift set, it gives AUX2
                // and AUX3.
                if ((einfachezuordnung0 & (1 << 0)) > 0) dummies[0].ForwardsConnectorsPhysical.Add((punktopunkttemp & (1 << 4)) > 0 ? eConnectorPhysical.AUX2 : eConnectorPhysical.AUX0_FRONT);
                if ((einfachezuordnung0 & (1 << 1)) > 0) dummies[0].ForwardsConnectorsPhysical.Add((punktopunkttemp & (1 << 4)) > 0 ? eConnectorPhysical.AUX3 : eConnectorPhysical.AUX0_REAR);
                if ((einfachezuordnung0 & (1 << 2)) > 0) dummies[0].ForwardsConnectorsPhysical.Add((punktopunkttemp & (1 << 4)) > 0 ? eConnectorPhysical.AUX4 : eConnectorPhysical.AUX1);
                // The unbraced else belongs to the inner if that tests the shift bit, not to the
                // test of mapping bit 3. The outer test alone decides whether anything is added at
                // all.
                if ((einfachezuordnung0 & (1 << 3)) > 0) if ((punktopunkttemp & (1 << 4)) > 0) dummies[0].ForwardsConnectorsLogical.Add(eConnectorLogical.Staging); else dummies[0].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX2);
                if ((einfachezuordnung0 & (1 << 4)) > 0) if ((punktopunkttemp & (1 << 4)) > 0) dummies[0].ForwardsConnectorsLogical.Add(eConnectorLogical.ABV1); else dummies[0].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX3);
                if ((einfachezuordnung0 & (1 << 5)) > 0) dummies[0].ForwardsConnectorsPhysical.Add((punktopunkttemp & (1 << 4)) > 0 ? eConnectorPhysical.AUX5 : eConnectorPhysical.AUX4);
                if ((einfachezuordnung0 & (1 << 6)) > 0) if ((punktopunkttemp & (1 << 4)) > 0) dummies[0].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX6); else dummies[0].ForwardsConnectorsLogical.Add(eConnectorLogical.Staging);
                if ((einfachezuordnung0 & (1 << 7)) > 0) if ((punktopunkttemp & (1 << 4)) > 0) dummies[0].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX7); else dummies[0].ForwardsConnectorsLogical.Add(eConnectorLogical.ABV1);
            }

            // CV34 fills only F0's backward lists, using bit 5 of CV100 as its shift. The two F0
            // directions can therefore differ and end up as two mapping lines.
            var einfachezuordnung1 = Decoder.GetConfigurationVariable(0, 0, 34, eConfigurationVariableType.eZahl1Byte, "Einfaches Function Mapping").Value;
            if (einfachezuordnung1 > 0)
            {
                if ((einfachezuordnung1 & (1 << 0)) > 0) dummies[0].BackwardsConnectorsPhysical.Add((punktopunkttemp & (1 << 5)) > 0 ? eConnectorPhysical.AUX2 : eConnectorPhysical.AUX0_FRONT);
                if ((einfachezuordnung1 & (1 << 1)) > 0) dummies[0].BackwardsConnectorsPhysical.Add((punktopunkttemp & (1 << 5)) > 0 ? eConnectorPhysical.AUX3 : eConnectorPhysical.AUX0_REAR);
                if ((einfachezuordnung1 & (1 << 2)) > 0) dummies[0].BackwardsConnectorsPhysical.Add((punktopunkttemp & (1 << 5)) > 0 ? eConnectorPhysical.AUX4 : eConnectorPhysical.AUX1);
                if ((einfachezuordnung1 & (1 << 3)) > 0) if ((punktopunkttemp & (1 << 5)) > 0) dummies[0].BackwardsConnectorsLogical.Add(eConnectorLogical.Staging); else dummies[0].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX2);
                if ((einfachezuordnung1 & (1 << 4)) > 0) if ((punktopunkttemp & (1 << 5)) > 0) dummies[0].BackwardsConnectorsLogical.Add(eConnectorLogical.ABV1); else dummies[0].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX3);
                if ((einfachezuordnung1 & (1 << 5)) > 0) dummies[0].BackwardsConnectorsPhysical.Add((punktopunkttemp & (1 << 5)) > 0 ? eConnectorPhysical.AUX5 : eConnectorPhysical.AUX4);
                if ((einfachezuordnung1 & (1 << 6)) > 0) if ((punktopunkttemp & (1 << 5)) > 0) dummies[0].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX6); else dummies[0].BackwardsConnectorsLogical.Add(eConnectorLogical.Staging);
                if ((einfachezuordnung1 & (1 << 7)) > 0) if ((punktopunkttemp & (1 << 5)) > 0) dummies[0].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX7); else dummies[0].BackwardsConnectorsLogical.Add(eConnectorLogical.ABV1);
            }

            // CVs 35–38 map to keys F1–F4 through i - 34, and they fill the forward and backward
            // lists alike. A key from these CVs therefore normally becomes one combined line.
            for (byte i = 35; i < 39; i++)
            {
                var einfachezuordnung = Decoder.GetConfigurationVariable(0, 0, i, eConfigurationVariableType.eZahl1Byte, "Einfaches Function Mapping").Value;
                byte basis = 0;
                // basis holds the masked bit value, not 0 or 1. For CV38 with bit 3 set it is 8.
                // Only the test basis > 0 is used, and every mask fits in a byte.
                switch (i)
                {
                    case 35: basis = (byte)(punktopunkttemp & (1 << 0)); break;
                    case 36: basis = (byte)(punktopunkttemp & (1 << 1)); break;
                    case 37: basis = (byte)(punktopunkttemp & (1 << 2)); break;
                    case 38: basis = (byte)(punktopunkttemp & (1 << 3)); break;
                }
                // The bit-to-connector table is the same as for CV33. Each set bit adds the same
                // connector to both directions.
                if (einfachezuordnung > 0)
                {
                    if ((einfachezuordnung & (1 << 0)) > 0)
                    {
                        if (basis > 0) dummies[(byte)(i - 34)].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX2);
                        else dummies[(byte)(i - 34)].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX0_FRONT);

                        if (basis > 0) dummies[(byte)(i - 34)].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX2);
                        else dummies[(byte)(i - 34)].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX0_FRONT);
                    }
                    if ((einfachezuordnung & (1 << 1)) > 0)
                    {
                        if (basis > 0) dummies[(byte)(i - 34)].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX3);
                        else dummies[(byte)(i - 34)].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX0_REAR);

                        if (basis > 0) dummies[(byte)(i - 34)].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX3);
                        else dummies[(byte)(i - 34)].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX0_REAR);
                    }
                    if ((einfachezuordnung & (1 << 2)) > 0)
                    {
                        if (basis > 0) dummies[(byte)(i - 34)].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX4);
                        else dummies[(byte)(i - 34)].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX1);

                        if (basis > 0) dummies[(byte)(i - 34)].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX4);
                        else dummies[(byte)(i - 34)].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX1);
                    }
                    // From bit 3 on, the shifted case switches between logical and physical lists:
                    // bits 3 and 4 become Staging and ABV1 when shifted, while bits 6 and 7 become
                    // Staging and ABV1 when not shifted.
                    if ((einfachezuordnung & (1 << 3)) > 0)
                    {
                        if (basis > 0) dummies[(byte)(i - 34)].ForwardsConnectorsLogical.Add(eConnectorLogical.Staging);
                        else dummies[(byte)(i - 34)].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX2);

                        if (basis > 0) dummies[(byte)(i - 34)].BackwardsConnectorsLogical.Add(eConnectorLogical.Staging);
                        else dummies[(byte)(i - 34)].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX2);
                    }
                    if ((einfachezuordnung & (1 << 4)) > 0)
                    {
                        if (basis > 0) dummies[(byte)(i - 34)].ForwardsConnectorsLogical.Add(eConnectorLogical.ABV1);
                        else dummies[(byte)(i - 34)].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX3);

                        if (basis > 0) dummies[(byte)(i - 34)].BackwardsConnectorsLogical.Add(eConnectorLogical.ABV1);
                        else dummies[(byte)(i - 34)].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX3);
                    }
                    if ((einfachezuordnung & (1 << 5)) > 0)
                    {
                        if (basis > 0) dummies[(byte)(i - 34)].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX5);
                        else dummies[(byte)(i - 34)].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX4);

                        if (basis > 0) dummies[(byte)(i - 34)].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX5);
                        else dummies[(byte)(i - 34)].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX4);
                    }
                    if ((einfachezuordnung & (1 << 6)) > 0)
                    {
                        if (basis > 0) dummies[(byte)(i - 34)].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX6);
                        else dummies[(byte)(i - 34)].ForwardsConnectorsLogical.Add(eConnectorLogical.Staging);

                        if (basis > 0) dummies[(byte)(i - 34)].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX6);
                        else dummies[(byte)(i - 34)].BackwardsConnectorsLogical.Add(eConnectorLogical.Staging);
                    }
                    if ((einfachezuordnung & (1 << 7)) > 0)
                    {
                        if (basis > 0) dummies[(byte)(i - 34)].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX7);
                        else dummies[(byte)(i - 34)].ForwardsConnectorsLogical.Add(eConnectorLogical.ABV1);

                        if (basis > 0) dummies[(byte)(i - 34)].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX7);
                        else dummies[(byte)(i - 34)].BackwardsConnectorsLogical.Add(eConnectorLogical.ABV1);
                    }
                }
            }

            // The variable is reused for CV101, whose bits 0–7 give the shift for CVs 39–46. Those
            // CVs map through i - 34 to keys F5 (CV39) to F12 (CV46).
            punktopunkttemp = Decoder.GetConfigurationVariable(0, 0, 101, eConfigurationVariableType.eZahl1Byte, "Function Mapping Shift", "Änderung der Zuordnung in CV39-46").Value.GetValueOrDefault();
            for (byte i = 39; i < 47; i++)
            {
                var einfachezuordnung = Decoder.GetConfigurationVariable(0, 0, i, eConfigurationVariableType.eZahl1Byte, "Einfaches Function Mapping").Value;
                byte basis = 0;
                switch (i)
                {
                    case 39: basis = (byte)(punktopunkttemp & (1 << 0)); break;
                    case 40: basis = (byte)(punktopunkttemp & (1 << 1)); break;
                    case 41: basis = (byte)(punktopunkttemp & (1 << 2)); break;
                    case 42: basis = (byte)(punktopunkttemp & (1 << 3)); break;
                    case 43: basis = (byte)(punktopunkttemp & (1 << 4)); break;
                    case 44: basis = (byte)(punktopunkttemp & (1 << 5)); break;
                    case 45: basis = (byte)(punktopunkttemp & (1 << 6)); break;
                    case 46: basis = (byte)(punktopunkttemp & (1 << 7)); break;
                }
                // Same table and same handling of both directions as for CVs 35–38.
                if (einfachezuordnung > 0)
                {
                    if ((einfachezuordnung & (1 << 0)) > 0)
                    {
                        if (basis > 0) dummies[(byte)(i - 34)].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX2);
                        else dummies[(byte)(i - 34)].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX0_FRONT);

                        if (basis > 0) dummies[(byte)(i - 34)].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX2);
                        else dummies[(byte)(i - 34)].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX0_FRONT);
                    }
                    if ((einfachezuordnung & (1 << 1)) > 0)
                    {
                        if (basis > 0) dummies[(byte)(i - 34)].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX3);
                        else dummies[(byte)(i - 34)].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX0_REAR);

                        if (basis > 0) dummies[(byte)(i - 34)].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX3);
                        else dummies[(byte)(i - 34)].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX0_REAR);
                    }
                    if ((einfachezuordnung & (1 << 2)) > 0)
                    {
                        if (basis > 0) dummies[(byte)(i - 34)].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX4);
                        else dummies[(byte)(i - 34)].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX1);

                        if (basis > 0) dummies[(byte)(i - 34)].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX4);
                        else dummies[(byte)(i - 34)].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX1);
                    }
                    if ((einfachezuordnung & (1 << 3)) > 0)
                    {
                        if (basis > 0) dummies[(byte)(i - 34)].ForwardsConnectorsLogical.Add(eConnectorLogical.Staging);
                        else dummies[(byte)(i - 34)].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX2);

                        if (basis > 0) dummies[(byte)(i - 34)].BackwardsConnectorsLogical.Add(eConnectorLogical.Staging);
                        else dummies[(byte)(i - 34)].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX2);
                    }
                    if ((einfachezuordnung & (1 << 4)) > 0)
                    {
                        if (basis > 0) dummies[(byte)(i - 34)].ForwardsConnectorsLogical.Add(eConnectorLogical.ABV1);
                        else dummies[(byte)(i - 34)].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX3);

                        if (basis > 0) dummies[(byte)(i - 34)].BackwardsConnectorsLogical.Add(eConnectorLogical.ABV1);
                        else dummies[(byte)(i - 34)].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX3);
                    }
                    if ((einfachezuordnung & (1 << 5)) > 0)
                    {
                        if (basis > 0) dummies[(byte)(i - 34)].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX5);
                        else dummies[(byte)(i - 34)].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX4);

                        if (basis > 0) dummies[(byte)(i - 34)].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX5);
                        else dummies[(byte)(i - 34)].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX4);
                    }
                    if ((einfachezuordnung & (1 << 6)) > 0)
                    {
                        if (basis > 0) dummies[(byte)(i - 34)].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX6);
                        else dummies[(byte)(i - 34)].ForwardsConnectorsLogical.Add(eConnectorLogical.Staging);

                        if (basis > 0) dummies[(byte)(i - 34)].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX6);
                        else dummies[(byte)(i - 34)].BackwardsConnectorsLogical.Add(eConnectorLogical.Staging);
                    }
                    if ((einfachezuordnung & (1 << 7)) > 0)
                    {
                        if (basis > 0) dummies[(byte)(i - 34)].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX7);
                        else dummies[(byte)(i - 34)].ForwardsConnectorsLogical.Add(eConnectorLogical.ABV1);

                        if (basis > 0) dummies[(byte)(i - 34)].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX7);
                        else dummies[(byte)(i - 34)].BackwardsConnectorsLogical.Add(eConnectorLogical.ABV1);
                    }
                }
            }

            // In CV113 a set bit removes that AUX output from every key's forward list. Bit 0 is
            // not tested, so AUX0_FRONT and AUX0_REAR are never removed here. An unreadable CV is
            // treated as 255, which removes AUX1–AUX7 from every forward list.
            var zuschaltstatus = Decoder.GetConfigurationVariable(0, 0, 113, eConfigurationVariableType.eZahl1Byte, "Ausschalten des Funktionsausgänge in Fahrtrichtung vorwärts", "0: Ausgang ein, 1: Ausgang aus").Value;
            if (!zuschaltstatus.HasValue) zuschaltstatus = 255;
            // This runs after all simple mappings have been collected but before the lighting-off,
            // ABV and servo additions, so outputs added later are not filtered by this mask.
            for (byte i = 0; i < 29; i++)
            {
                if ((zuschaltstatus & (1 << 1)) > 0) dummies[i].ForwardsConnectorsPhysical.Remove(eConnectorPhysical.AUX1);
                if ((zuschaltstatus & (1 << 2)) > 0) dummies[i].ForwardsConnectorsPhysical.Remove(eConnectorPhysical.AUX2);
                if ((zuschaltstatus & (1 << 3)) > 0) dummies[i].ForwardsConnectorsPhysical.Remove(eConnectorPhysical.AUX3);
                if ((zuschaltstatus & (1 << 4)) > 0) dummies[i].ForwardsConnectorsPhysical.Remove(eConnectorPhysical.AUX4);
                if ((zuschaltstatus & (1 << 5)) > 0) dummies[i].ForwardsConnectorsPhysical.Remove(eConnectorPhysical.AUX5);
                if ((zuschaltstatus & (1 << 6)) > 0) dummies[i].ForwardsConnectorsPhysical.Remove(eConnectorPhysical.AUX6);
                if ((zuschaltstatus & (1 << 7)) > 0) dummies[i].ForwardsConnectorsPhysical.Remove(eConnectorPhysical.AUX7);
            }

            // CV114 does the same for the backward lists. A missing value again becomes 255 and
            // strips AUX1–AUX7 in that direction.
            zuschaltstatus = Decoder.GetConfigurationVariable(0, 0, 114, eConfigurationVariableType.eZahl1Byte, "Ausschalten des Funktionsausgänge in Fahrtrichtung rückwärts", "0: Ausgang ein, 1: Ausgang aus").Value;
            if (!zuschaltstatus.HasValue) zuschaltstatus = 255;
            for (byte i = 0; i < 29; i++)
            {
                if ((zuschaltstatus & (1 << 1)) > 0) dummies[i].BackwardsConnectorsPhysical.Remove(eConnectorPhysical.AUX1);
                if ((zuschaltstatus & (1 << 2)) > 0) dummies[i].BackwardsConnectorsPhysical.Remove(eConnectorPhysical.AUX2);
                if ((zuschaltstatus & (1 << 3)) > 0) dummies[i].BackwardsConnectorsPhysical.Remove(eConnectorPhysical.AUX3);
                if ((zuschaltstatus & (1 << 4)) > 0) dummies[i].BackwardsConnectorsPhysical.Remove(eConnectorPhysical.AUX4);
                if ((zuschaltstatus & (1 << 5)) > 0) dummies[i].BackwardsConnectorsPhysical.Remove(eConnectorPhysical.AUX5);
                if ((zuschaltstatus & (1 << 6)) > 0) dummies[i].BackwardsConnectorsPhysical.Remove(eConnectorPhysical.AUX6);
                if ((zuschaltstatus & (1 << 7)) > 0) dummies[i].BackwardsConnectorsPhysical.Remove(eConnectorPhysical.AUX7);
            }

            var funktionstasteaus = Decoder.GetConfigurationVariable(0, 0, 107, eConfigurationVariableType.eZahl1Byte, "Beleuchtung vorne abschalten", "Ausgang (Rotes Licht Hinten) * 16 + Funktionstaste").Value;
            var funktionstasteaus2 = Decoder.GetConfigurationVariable(0, 0, 108, eConfigurationVariableType.eZahl1Byte, "Beleuchtung hinten abschalten", "Ausgang (Rotes Licht Vorne) * 16 + Funktionstaste").Value;
            // Both CVs must be readable, nonzero and not 255. A null on either side makes the
            // comparisons false, so the block is skipped.
            if (funktionstasteaus > 0 && funktionstasteaus2 > 0 && funktionstasteaus != 255 && funktionstasteaus2 != 255)
            {
                // The low nibble gives the key number (0–15) and the high nibble selects the
                // output. Example: CV107 = 35 (0x23) gives key 3 and connector value 10 + 2 = 12.
                var funktionstaste = (byte)(funktionstasteaus & (1 + 2 + 4 + 8)); var funktionstaste2 = (byte)(funktionstasteaus2 & (1 + 2 + 4 + 8));
                var konnektor1 = (eConnectorPhysical)(10 + (funktionstasteaus >> 4)); var konnektor2 = (eConnectorPhysical)(10 + (funktionstasteaus2 >> 4));
                // The first key gets the outputs from the high nibbles, and the second key gets
                // AUX0_FRONT forward and AUX0_REAR backward. Both keys are then listed as off keys
                // for F0, so every line built for F0 carries them in Offs.
                dummies[funktionstaste].ForwardsConnectorsPhysical.Add(konnektor1);
                dummies[funktionstaste].BackwardsConnectorsPhysical.Add(konnektor2);
                dummies[funktionstaste2].ForwardsConnectorsPhysical.Add(eConnectorPhysical.AUX0_FRONT);
                dummies[funktionstaste2].BackwardsConnectorsPhysical.Add(eConnectorPhysical.AUX0_REAR);
                dummies[0].FunctionKeysOff.Add(funktionstaste);
                dummies[0].FunctionKeysOff.Add(funktionstaste2);
            }

            // CV148 names the key for ABV2, and 255 means off. A missing value becomes 255, and
            // any value of 29 or more is ignored, which keeps the index inside the dictionary.
            var ausgang2 = Decoder.GetConfigurationVariable(0, 0, 148, eConfigurationVariableType.eZahl1Byte, "Funktionstastennummer für ABV 2", "255 = aus").Value;
            if (!ausgang2.HasValue) ausgang2 = 255;
            if (ausgang2 < 29)
            {
                dummies[ausgang2.Value].ForwardsConnectorsLogical.Add(eConnectorLogical.ABV2);
                dummies[ausgang2.Value].BackwardsConnectorsLogical.Add(eConnectorLogical.ABV2);
            }

            // CV149 works the same way for ABV3. The variable is reused.
            ausgang2 = Decoder.GetConfigurationVariable(0, 0, 149, eConfigurationVariableType.eZahl1Byte, "Funktionstastennummer für ABV 3", "255 = aus").Value;
            if (!ausgang2.HasValue) ausgang2 = 255;
            if (ausgang2 < 29)
            {
                dummies[ausgang2.Value].ForwardsConnectorsLogical.Add(eConnectorLogical.ABV3);
                dummies[ausgang2.Value].BackwardsConnectorsLogical.Add(eConnectorLogical.ABV3);
            }

            // The as cast yields null for any instance that is not that subclass, so the servo
            // keys are read for every other decoder of this class.
            if (this as SolderaSmartDecoder4_1G == null) //4.1 G bot keine SUSI-Servos
            {
                // CV167 puts SUSICLK on both directions of the named key. Values of 29 or more,
                // including 255 and unreadable CVs, add nothing.
                var ausgang2servo1 = Decoder.GetConfigurationVariable(0, 0, 167, eConfigurationVariableType.eZahl1Byte, "Funktionstastennummer für Servo 1", "An SUSI-CLK").Value;
                if (!ausgang2servo1.HasValue) ausgang2servo1 = 255;
                if (ausgang2servo1 < 29)
                {
                    dummies[ausgang2servo1.Value].ForwardsConnectorsPhysical.Add(eConnectorPhysical.SUSICLK);
                    dummies[ausgang2servo1.Value].BackwardsConnectorsPhysical.Add(eConnectorPhysical.SUSICLK);
                }

                // CV168 does the same with SUSIDATA.
                var ausgang2servo2 = Decoder.GetConfigurationVariable(0, 0, 168, eConfigurationVariableType.eZahl1Byte, "Funktionstastennummer für Servo 2", "An SUSI-Data").Value;
                if (!ausgang2servo2.HasValue) ausgang2servo2 = 255;
                if (ausgang2servo2 < 29)
                {
                    dummies[ausgang2servo2.Value].ForwardsConnectorsPhysical.Add(eConnectorPhysical.SUSIDATA);
                    dummies[ausgang2servo2.Value].BackwardsConnectorsPhysical.Add(eConnectorPhysical.SUSIDATA);
                }
            }

            // The flag is set before the complex lines are cleared and rebuilt. From here on, a
            // repeated call returns at the top of the method.
            IsComplexMappingEnabled = true;

            for (byte i = 1; i <= 32; i++)
            {
                var line = new ZendalixIntelliDrive.ZendalixIntelliDriveFunctionComplexMappingLine(this, i);
                if (line.IsUsed) line.Clear();
            }

            //add from dummy
            for (byte f = 0; f < 29; f++)
            {
                // A key gets one line when both directions hold the same outputs, and two lines
                // otherwise; a key without outputs gets none. The check compares counts, then
                // checks that every forward item is present in the backward list. Duplicates can
                // therefore make two lists with different contents compare as equal.
                var equal = dummies[f].ForwardsConnectorsLogical.Count == dummies[f].BackwardsConnectorsLogical.Count && dummies[f].ForwardsConnectorsPhysical.Count == dummies[f].BackwardsConnectorsPhysical.Count
                    && dummies[f].ForwardsConnectorsLogical.Count + dummies[f].ForwardsConnectorsPhysical.Count > 0;
                // Example: F1 with AUX1 in both directions passes every check and becomes a single
                // line. F0 with AUX0_FRONT forward and AUX0_REAR backward fails the membership
                // check and becomes two lines.
                if (equal)
                {
                    for (int i = 0; i < dummies[f].ForwardsConnectorsLogical.Count; i++)
                    {
                        if (!dummies[f].BackwardsConnectorsLogical.Contains(dummies[f].ForwardsConnectorsLogical[i])) { equal = false; break; }
                    }
                }
                if (equal)
                {
                    for (int i = 0; i < dummies[f].ForwardsConnectorsPhysical.Count; i++)
                    {
                        if (!dummies[f].BackwardsConnectorsPhysical.Contains(dummies[f].ForwardsConnectorsPhysical[i])) { equal = false; break; }
                    }
                }
                if (equal)
                {
                    // The combined line keeps whatever Direction AddFunctionMapping gives it, and
                    // the name is built from that value, for example "F3: " followed by the
                    // direction.
                    var functionMapping = AddFunctionMapping();
                    functionMapping.Ons.Add(GetFunctionKey(f));
                    // Off keys are only ever collected for F0, so for other keys this loop adds
                    // nothing.
                    foreach (var off in dummies[f].FunctionKeysOff) functionMapping.Offs.Add(GetFunctionKey(off));
                    // Logical and physical connector values go into the outputs lists as they are.
                    foreach (var item in dummies[f].ForwardsConnectorsLogical) functionMapping.OutsLogical.Add(item);
                    foreach (var item in dummies[f].ForwardsConnectorsPhysical) functionMapping.OutsPhysical.Add(item);
                    functionMapping.Name = string.Format("F{0}: {1}", f, functionMapping.Direction.ToString());
                }
                else
                {
                    // Without a match, each direction that has any output gets its own line. A key
                    // with outputs in one direction only yields a single line for that direction.
                    if (dummies[f].ForwardsConnectorsLogical.Count > 0 || dummies[f].ForwardsConnectorsPhysical.Count > 0)
                    {
                        var functionMapping = AddFunctionMapping();
                        functionMapping.Direction = eDirections.Forwards;
                        functionMapping.Ons.Add(GetFunctionKey(f));
                        foreach (var off in dummies[f].FunctionKeysOff) functionMapping.Offs.Add(GetFunctionKey(off));
                        functionMapping.Direction = eDirections.Forwards;
                        foreach (var item in dummies[f].ForwardsConnectorsLogical) functionMapping.OutsLogical.Add(item);
                        foreach (var item in dummies[f].ForwardsConnectorsPhysical) functionMapping.OutsPhysical.Add(item);
                        functionMapping.Name = string.Format("F{0}: {1}", f, functionMapping.Direction.ToString());
                    }
                    // The backward line takes the same keys and off keys but the backward
                    // connector lists, and is named with the Backwards direction.
                    if (dummies[f].BackwardsConnectorsLogical.Count > 0 || dummies[f].BackwardsConnectorsPhysical.Count > 0)
                    {
                        var functionMapping = AddFunctionMapping();
                        functionMapping.Direction = eDirections.Backwards;
                        functionMapping.Ons.Add(GetFunctionKey(f));
                        foreach (var off in dummies[f].FunctionKeysOff) functionMapping.Offs.Add(GetFunctionKey(off));
                        functionMapping.Direction = eDirections.Backwards;
                        foreach (var item in dummies[f].BackwardsConnectorsLogical) functionMapping.OutsLogical.Add(item);
                        foreach (var item in dummies[f].BackwardsConnectorsPhysical) functionMapping.OutsPhysical.Add(item);
                        functionMapping.Name = string.Format("F{0}: {1}", f, functionMapping.Direction.ToString());
                    }
                }
            }
            // Only when direct CV writing is enabled are the changed CVs written in one awaited
            // batch and automatic writing turned back on. Otherwise the changes stay pending.
            if (Datastore.IsWriteCvDirectEnabled)
            {
                await Decoder.WriteChangedConfigurationVariables();
                Decoder.AutomaticWriteConfigurationVariable = true;
            }
            return true;
        }
    }
}
