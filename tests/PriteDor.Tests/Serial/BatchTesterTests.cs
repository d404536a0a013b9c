/*
 * Checks that SolderaBatchTester, connected over a serial port to a BatchTesterDevice created with
 * 3, reports the slot states from the frames it receives. Two slots are filled and the third is
 * left empty. The first frame whose first byte is not Testing ends the wait, and its data must
 * list Passed, Failed and Empty in slot order.
 */
using BrilaTor.Models.CommandStations.SolderaBatchTester;
using Devices.BatchTester;
using System;
using System.Threading.Tasks;
using Xunit;

namespace PriteDor.Tests.Serial
{
    public class BatchTesterTests
    {
        [Fact]
        public async Task BatchTesterReadsTheSlotStatesFromItsFrames()
        {
            using (BatchTesterDevice device = new BatchTesterDevice(3))
            {
                // The two inserted values are what make slot 0 pass and slot 1 fail.
                device.Insert(0, 80);
                device.Insert(1, 900);
                TaskCompletionSource<SolderaBatchTesterFrameReceivedEventArgs> tested = new TaskCompletionSource<SolderaBatchTesterFrameReceivedEventArgs>();
                SolderaBatchTester tester = SolderaBatchTester.GetInstance(new SolderaBatchTesterConnectionSerial(device.PortName), (sender, e) =>
                {
                    // Frames sent while testing is still under way are skipped.
                    if (e.Data[0] != BatchTesterDevice.Testing)
                    {
                        tested.TrySetResult(e);
                    }
                });

                // Fails if no finished frame arrives within 10000 ms.
                Assert.Same(tested.Task, await Task.WhenAny(tested.Task, Task.Delay(10000)));
                Assert.Equal("STAT", tested.Task.Result.Command);
                Assert.Equal(new byte[] { BatchTesterDevice.Passed, BatchTesterDevice.Failed, BatchTesterDevice.Empty }, tested.Task.Result.Data);
                // Disconnects before the using block disposes the device.
                await tester.Connection.Disconnect();
            }
        }
    }
}
