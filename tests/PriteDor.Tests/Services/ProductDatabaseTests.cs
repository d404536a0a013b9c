/*
 * Checks the product-database update against a local product server that each test starts, inside
 * a temporary program-data folder that the constructor installs and Dispose removes. xUnit builds
 * a new instance for every fact, so every test begins with an empty database and the server
 * address stored as a setting. The shared "ProgramData" collection keeps these classes from
 * running in parallel, since App.ProgramDataPath and the settings are static. The facts cover a
 * successful update and what it stores, the firmware containers it delivers, failure with the
 * server gone or a bad address, the read state of notifications across updates, and telemetry
 * upload.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrilaTor.Files;
using BrilaTor.Models;
using BrilaTor.Models.DataStore;
using Xunit;

namespace PriteDor.Tests.Services
{
    using App = BrilaTor.Models.App;

    /// <summary>
    /// The product database updated from the product server stand-in, in a program-data folder
    /// of its own.
    /// </summary>
    [Collection("ProgramData")]
    public class ProductDatabaseTests : IDisposable
    {
        private readonly ProductServer.Server server = new ProductServer.Server();
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured at field initialisation, before the constructor body switches the path, so
        /// Dispose can put the former folder back.
        /// </summary>
        private readonly string formerFolder = App.ProgramDataPath;

        public ProductDatabaseTests()
        {
            // Each test gets a fresh empty folder, so every update starts with no local rows.
            App.ProgramDataPath = folder;
            server.Start();
            // The server's address is read only after Start, so the setting is written after it.
            App.SetSetting("ProductServerAddress", server.Address);
        }

        public void Dispose()
        {
            server.Stop();
            App.ProgramDataPath = formerFolder;
            // Recursive delete removes the database and any other files the test left, after the
            // path no longer points here.
            Directory.Delete(folder, true);
        }

        [Fact]
        public async Task UpdateFillsTheDatabaseFromTheServer()
        {
            bool notified = false;
            // The handler is kept in a variable so the same delegate can be removed in finally;
            // otherwise the static event would keep calling into this test.
            EventHandler handler = (s, e) => notified = true;
            Notification.NotificationUpdated += handler;
            var progress = new ProgressStateInfo();
            try
            {
                Assert.True(await ProductDatabase.Update(progress));
            }
            finally
            {
                Notification.NotificationUpdated -= handler;
            }

            // 1D is the progress value a completed update leaves.
            Assert.Equal(1D, progress.Progress);
            Assert.True(notified);
            Assert.Equal("SOLDERA", (await NmraManufacturer.GetNmraManufacturer(162)).Name);
            // Id 163 has no row, so the database holds only what the server delivered.
            Assert.Null(await NmraManufacturer.GetNmraManufacturer(163));
            var model = await DecoderModel.GetDecoderModel("A2000000", "380C3C29");
            Assert.Equal("652", model.Socket);
            // The same model id under another manufacturer gives null, so the lookup matches on
            // both values.
            Assert.Null(await DecoderModel.GetDecoderModel("A1000000", "380C3C29"));
            Assert.Contains(await DecoderModel.GetDecoderModels(), m => m.Class == "XP5_1" && m.Socket == "36511" && m.HasFeatureSolderaSound);
            // The query SolderaSmartProgrammer runs on the database itself.
            var xp = await App.Database.Table<DecoderModel>().Where(m => m.Class == "XP5_1" && m.Socket == "65822" && m.HasFeatureSolderaSound == false).FirstOrDefaultAsync();
            Assert.Equal("XP5_1", xp.FirmwareId);
            // The first update leaves exactly one unread notification.
            Assert.Single(await Notification.GetUnReadedNotifications());
        }

        [Fact]
        public async Task FirmwareImagesComeInTheirContainers()
        {
            await ProductDatabase.Update();

            var xp = await SoftwareVersion.GetSoftwareVersion("XP5_1");
            Assert.True(new Version(xp.Version) > new Version("5.0"));
            Assert.NotEqual(string.Empty, xp.ReleaseNotes.Translation);
            var image = await xp.GetData();
            var firmwareFile = SolderaDecoderFirmwareFile.Load(image);
            // The container has an 8-byte header; FileData is everything after it, so it equals
            // the image minus its first 8 bytes.
            Assert.Equal(image.Skip(8), firmwareFile.FileData);
            // An image one byte short gives null rather than an exception.
            Assert.Null(SolderaDecoderFirmwareFile.Load(image.Take(image.Length - 1).ToArray()));

            var intelliDrive = await (await SoftwareVersion.GetSoftwareVersion("IntelliDrive2")).GetData();
            // The other container format also has 8 header bytes: an image of length n carries n -
            // 8 bytes of firmware.
            Assert.Equal(intelliDrive.Length - 8, ZendalixFirmwareFile.Load(intelliDrive).FirmwareData.Length);
            // This loader throws InvalidDataException on a foreign image, while the loader below
            // returns null for one.
            Assert.Throws<InvalidDataException>(() => ZendalixFirmwareFile.Load(image));
            Assert.Null(SolderaDecoderFirmwareFile.Load(intelliDrive));

            Assert.Null(await SoftwareVersion.GetSoftwareVersion("unknown"));
        }

        [Fact]
        public async Task UpdateFailsWithAMessageWhenTheServerIsDown()
        {
            // The first update fills the database, so the later failure can be seen to keep its
            // rows.
            await ProductDatabase.Update();
            server.Stop();
            var progress = new ProgressStateInfo();

            // The same progress object is reused below; the second failure overwrites its message.
            Assert.False(await ProductDatabase.Update(progress));

            Assert.StartsWith("The product server could not be reached", progress.Message);
            // The rows of the last update stay, so the start page may still go on.
            Assert.NotNull(await NmraManufacturer.GetNmraManufacturer(162));

            // An address that is no usable URL ends the same way.
            App.SetSetting("ProductServerAddress", "htp:/broken");
            Assert.False(await ProductDatabase.Update(progress));
            Assert.StartsWith("The product server could not be reached", progress.Message);
        }

        [Fact]
        public async Task ANotificationReadStaysReadAfterAnUpdate()
        {
            await ProductDatabase.Update();
            // Building the item view model with IsLoaded set marks the notification read; the
            // object itself is discarded.
            new PriteDor.ViewModels.Common.NotificationViewModel.NotificationItemViewModel(Assert.Single(await Notification.GetUnReadedNotifications())) { IsLoaded = true };
            // Marking happens asynchronously, so the test polls for up to 100 × 50 ms = 5 s until
            // nothing is unread.
            for (int i = 0; i < 100 && (await Notification.GetUnReadedNotifications()).Length > 0; i++)
            {
                await Task.Delay(50);
            }

            // A second update must not make the read notification unread again.
            Assert.True(await ProductDatabase.Update());
            Assert.Empty(await Notification.GetUnReadedNotifications());
        }

        [Fact]
        public async Task TelemetryEntriesReachTheServer()
        {
            // The entry is sent in the background, so the loop below waits up to 5 s for the
            // server to receive it.
            Telemetry.CreateEntry("app.crash", new System.Collections.Generic.Dictionary<string, string>() { { "error", "boom" } });

            for (int i = 0; i < 100 && server.TelemetryEntries.Count == 0; i++)
            {
                await Task.Delay(50);
            }
            // Single requires exactly one received entry, and its text must carry the value
            // "boom".
            Assert.Contains("boom", Assert.Single(server.TelemetryEntries));
        }
    }
}
