/*
 * Checks three standalone helpers: translation lookup that falls back to the key, the four-byte
 * production-date conversion in both directions, and reading RIFF chunks from a file.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using BrilaTor.Files;
using BrilaTor.Helpers;
using BrilaTor.Translation;
using Xunit;

namespace PriteDor.Tests.Services
{
    public class ServiceHelpersTests
    {
        [Fact]
        public void TranslationReadsTheTableAndReturnsUnknownKeys()
        {
            Assert.Equal("OK", Translation.GetTranslation("dialog.ok"));
            Assert.Equal("Light", Translation.GetTranslation("eFunctionIconRailCom.FunctionLight", false));
            // An unknown key comes back unchanged rather than as null or empty.
            Assert.Equal("no.such.key", Translation.GetTranslation("no.such.key"));
        }

        [Fact]
        public void ProductionDateConvertsBothWays()
        {
            // 500,000,000 s after 2000-01-01 is 0x1DCD6500, CV272 the highest byte.
            var date = new DateTime(2000, 1, 1).AddSeconds(500000000);
            Assert.Equal(new byte[] { 0x00, 0x65, 0xCD, 0x1D }, RailCom.ProductionDateConverter(date));
            // The bytes go in lowest first: 0x00, 0x65, 0xCD, 0x1D rebuild 0x1DCD6500.
            Assert.Equal(date, RailCom.ProductionDateConverter(0x00, 0x65, 0xCD, 0x1D));
            // Above 2^31 s the date still converts (2068).
            Assert.Equal(new DateTime(2000, 1, 1).AddSeconds(0xF0000001u), RailCom.ProductionDateConverter(0x01, 0x00, 0x00, 0xF0));
        }

        [Fact]
        public async Task RiffWaveAudioSplitsChunks()
        {
            var file = Path.GetTempFileName();
            try
            {
                // RIFF, an odd-sized chunk with its pad byte, then the data chunk.
                File.WriteAllBytes(file, new byte[] { 0x52, 0x49, 0x46, 0x46, 22, 0, 0, 0, 0x57, 0x41, 0x56, 0x45,
                    0x4C, 0x49, 0x53, 0x54, 1, 0, 0, 0, 7, 0,
                    0x64, 0x61, 0x74, 0x61, 2, 0, 0, 0, 1, 2 });
                // The one-byte chunk is followed by a pad byte; the parser has to skip it, or the
                // data chunk header would be read one byte early.
                var wave = await RiffWaveAudio.CreateFromFile(file);
                Assert.Equal(new[] { "LIST", "data" }, Array.ConvertAll(wave.Chunks, c => c.Header));
                Assert.Equal(new byte[] { 1, 2 }, wave.Chunks[1].Data);

                File.WriteAllBytes(file, new byte[16]);
                // A file with no RIFF header gives null instead of an exception.
                Assert.Null(await RiffWaveAudio.CreateFromFile(file));
            }
            finally
            {
                // GetTempFileName creates the file, so it is deleted even when an assertion fails.
                File.Delete(file);
            }
        }
    }
}
