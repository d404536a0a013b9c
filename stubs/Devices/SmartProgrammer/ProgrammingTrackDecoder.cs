// Stands in for the decoder on the SmartProgrammer's track: its CV memory (CV31/CV32 select the
// page of CV257-512, as NMRA's indexed CVs do), its RailCom answer, its firmware flash and the speed
// its motor gives the loco. 8 written to CV8 (NMRA's decoder reset) brings back the CVs it was made
// with.
using System;
using System.Collections.Generic;

namespace Devices.SmartProgrammer
{
    public class ProgrammingTrackDecoder
    {
        private readonly Dictionary<int, byte> cvs = new Dictionary<int, byte>();
        private readonly Dictionary<int, byte> pagedCvs = new Dictionary<int, byte>();
        private readonly Dictionary<int, byte> factoryCvs;
        private readonly Dictionary<int, byte> factoryPagedCvs;

        public bool IsSupportingRailCom { get; set; } = true;

        /// <summary>The strength of its RailCom answer, as a calibration measures it.</summary>
        public int RailComLevel { get; set; } = 40;

        /// <summary>The decoder's application image, as the last rail update left it.</summary>
        public byte[] Firmware { get; set; }

        /// <summary>The SUSI module's image, as the last SUSI update left it.</summary>
        public byte[] SusiFirmware { get; set; }

        /// <summary>True from a rail update until the programmer starts the application.</summary>
        public bool IsInBootloader { get; set; }

        /// <summary>A SOLDERA SmartDecoder XP 5.1 PluX22 (manufacturer 162, firmware 5.1.12) with a SUSI module.</summary>
        public ProgrammingTrackDecoder()
        {
            Set(1, 3); Set(7, 5); Set(8, 162); Set(17, 192); Set(18, 100); Set(29, 0x06);
            Set(31, 0); Set(32, 255);
            // NMRA speed CVs: start, acceleration, deceleration, maximum and medium speed.
            Set(2, 1); Set(3, 8); Set(4, 6); Set(5, 255); Set(6, 128);
            // SUSI: CV900 the module's manufacturer, CV980 no second module, CV1021 bank.
            Set(900, 162); Set(980, 0); Set(1021, 0);
            // Page 0/255: manufacturer and product (database key), serial, build date, version.
            SetPaged(0, 255, 257, 0xA2, 0x00, 0x00, 0x00, 0x2A, 0x11, 0x0C, 0x29);
            SetPaged(0, 255, 265, 0x78, 0x56, 0x34, 0x12, 0x00, 0x65, 0xCD, 0x1D);
            SetPaged(0, 255, 273, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 5, 1, 12);
            SetPaged(0, 255, 314, 0, 12, 34, 56, 0, 1, 0);
            // Page 255/9: plug data, CV274 sound, CV275 plug code, CV276 0x33 when valid.
            SetPaged(0xFF, 9, 273, 0x00, 0x00, 0x01, 0x33);
            factoryCvs = new Dictionary<int, byte>(cvs);
            factoryPagedCvs = new Dictionary<int, byte>(pagedCvs);
        }

        /// <summary>
        /// The loco's speed in mm/s at a speed step (1 to 126): the motor's level runs from CV2 at
        /// step 1 through CV6 at step 63 to CV5 at step 126, each taken on a scale of 0 to 63 (a
        /// higher value is 63). Below level 4 the loco stands; each level is 10 mm/s.
        /// </summary>
        public uint SpeedAt(int step)
        {
            double start = Math.Min(cvs.GetValueOrDefault(2), (byte)63), middle = Math.Min(cvs.GetValueOrDefault(6), (byte)63), top = Math.Min(cvs.GetValueOrDefault(5), (byte)63);
            step = Math.Min(step, 126);
            double level = step < 1 ? 0 : step <= 63 ? start + (middle - start) * (step - 1) / 62 : middle + (top - middle) * (step - 63) / 63;
            return level < 4 ? 0 : (uint)Math.Round(level * 10);
        }

        public ushort Address => (ushort)(((cvs[29] & 0x20) == 0) ? cvs[1] : ((cvs[17] - 192) << 8) + cvs[18]);

        public void Set(int cv, byte value)
        {
            cvs[cv] = value;
        }

        public void SetPaged(byte cv31, byte cv32, int firstCv, params byte[] values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                pagedCvs[PageKey(cv31, cv32, firstCv + i)] = values[i];
            }
        }

        /// <summary>False when the decoder holds no such CV and so gives no acknowledge.</summary>
        public bool TryRead(int cv, out byte value)
        {
            if (cv >= 257 && cv <= 512)
            {
                return pagedCvs.TryGetValue(PageKey(cvs[31], cvs[32], cv), out value);
            }

            return cvs.TryGetValue(cv, out value);
        }

        public bool TryReadPaged(byte cv31, byte cv32, int cv, out byte value)
        {
            return pagedCvs.TryGetValue(PageKey(cv31, cv32, cv), out value);
        }

        public bool Write(int cv, byte value)
        {
            if (cv < 1 || cv > 1024)
            {
                return false;
            }

            if (cv == 8)
            {
                // CV8 keeps the manufacturer; 8 resets the decoder.
                if (value == 8)
                {
                    Reset(cvs, factoryCvs);
                    Reset(pagedCvs, factoryPagedCvs);
                }
            }
            else if (cv >= 257 && cv <= 512)
            {
                pagedCvs[PageKey(cvs[31], cvs[32], cv)] = value;
            }
            else
            {
                cvs[cv] = value;
            }

            return true;
        }

        private static void Reset(Dictionary<int, byte> memory, Dictionary<int, byte> factory)
        {
            memory.Clear();
            foreach (var cv in factory)
            {
                memory[cv.Key] = cv.Value;
            }
        }

        private static int PageKey(byte cv31, byte cv32, int cv)
        {
            return (cv31 << 16) | (cv32 << 8) | (cv - 257);
        }
    }
}
