/*
 * Tests drive a USBDevice against the simulated amplifier in libusbdevice.so and check the events
 * it raises. XDisplay gives the collection an X display before any StubAmplifier is built.
 * StubAmplifier creates the device on its own STA thread running a WinForms message loop, and
 * sends device changes and shutdown to that thread through Invoke. Event handlers fill blocking
 * queues, and the test thread takes from them in order with Next. Each test plugs the amplifier in
 * a mode, waits for the status event, exchanges packets or flash commands, then unplugs and
 * disposes.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using USBCommLib;
using Xunit;

namespace DspAmp.Tests
{
    /// <summary>Mono's WinForms (USBDevice's timer) needs an X display: without one, a private
    /// Xvfb that ends after this test process.</summary>
    public sealed class XDisplay
    {
        /// <summary>
        /// xUnit builds this once for the "UsbDevice" collection, so every StubAmplifier in it sees
        /// the same DISPLAY.
        /// </summary>
        public XDisplay()
        {
            // An existing non-empty DISPLAY is kept as it is.
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
                return;
            int pid = Process.GetCurrentProcess().Id; // a display number of its own: another run's
            // With pid 123456 the display is :23556 (100 + 123456 % 50000). The shell starts Xvfb
            // in the background and polls the test process once a second with kill -0, killing
            // Xvfb once that process is gone. -displayfd 1 makes Xvfb write its display number to
            // standard output once it is ready.
            string watch = "Xvfb :" + (100 + pid % 50000) // server may still be ending
                + " -displayfd 1 -nolisten tcp & x=$!; while kill -0 " + pid + " 2>/dev/null; do sleep 1; done; kill $x";
            var xvfb = Process.Start(new ProcessStartInfo("sh", "-c \"" + watch + "\"")
                { UseShellExecute = false, RedirectStandardOutput = true });
            // ReadLine blocks until Xvfb reports, so DISPLAY is set only once the server is up.
            Environment.SetEnvironmentVariable("DISPLAY", ":" + xvfb.StandardOutput.ReadLine());
        }
    }

    /// <summary>Tests that use the stand-in device (one simulated amplifier) run one at a time.</summary>
    [CollectionDefinition("UsbDevice")]
    public class UsbDeviceCollection : ICollectionFixture<XDisplay> { }

    /// <summary>A USBDevice set up as a program sets it up (Init on a WinForms thread with its
    /// message loop) in front of the amplifier's stand-in (stubs/usbdevice); it records the
    /// events. Tests using it belong to the "UsbDevice" collection.</summary>
    internal sealed class StubAmplifier : IDisposable
    {
        /// <summary>
        /// mode follows the constructor and Plug: 0 unplugged, 1 application, 2 bootloader.
        /// </summary>
        [DllImport("libusbdevice.so")] private static extern void usbdevice_plug(int mode);
        [DllImport("libusbdevice.so")] public static extern void usbdevice_corrupt(uint offset);

        public USBDevice Dev;
        /// <summary>
        /// Filled by handlers on the device's thread and drained by Next on the test thread. Status
        /// codes seen in the tests are 1 for application, 2 for bootloader and 0 for detached.
        /// </summary>
        public readonly BlockingCollection<int> Status = new BlockingCollection<int>();
        public readonly BlockingCollection<int[]> Notes = new BlockingCollection<int[]>();
        public readonly BlockingCollection<byte[]> Messages = new BlockingCollection<byte[]>();
        private Control ui;

        /// <summary>mode: 1 application, 2 bootloader.</summary>
        public StubAmplifier(int mode)
        {
            // The amplifier is plugged before Init runs, so the first status event reports this
            // mode.
            usbdevice_plug(mode);
            var ready = new ManualResetEventSlim();
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try
                {
                    ui = new Control();
                    ui.CreateControl();
                    Dev = new USBDevice();
                    // Handlers are attached before Init so that events raised during Init are not
                    // missed.
                    Dev.OnDeviceStatusChanged += (s, e) => Status.Add(e.StatusCode);
                    Dev.OnNewNotification += (s, e) => Notes.Add(e.Notification);
                    Dev.OnMessageReceived += (s, e) => Messages.Add(e.Message);
                    Dev.Init(IntPtr.Zero);
                }
                catch (Exception e)
                {
                    // The exception is only recorded, so ready is still set and Assert.Null below
                    // reports it on the test thread.
                    failure = e;
                }
                ready.Set();
                // The loop serves the device's timer and Invoke calls until Dispose calls
                // ExitThread.
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(ready.Wait(10000));
            Assert.Null(failure);
        }

        /// <summary>Plugs the stand-in in another mode (0 unplugged) and does what the window's
        /// WM_DEVICECHANGE does.</summary>
        public void Plug(int mode)
        {
            usbdevice_plug(mode);
            // Invoke runs DeviceChange on the loop's thread and waits for it to return.
            ui.Invoke(new Action(Dev.DeviceChange));
        }

        public T Next<T>(BlockingCollection<T> events)
        {
            // Each event must arrive within ten seconds or the test fails.
            Assert.True(events.TryTake(out T e, 10000), "no event");
            return e;
        }

        public void Dispose()
        {
            // Final, Dispose and ExitThread all run on the loop's thread, and ExitThread ends
            // Application.Run there.
            ui.Invoke(new Action(() => { Dev.Final(); Dev.Dispose(); Application.ExitThread(); }));
        }
    }

    /// <summary>
    /// Tests in this collection run one at a time, because they share one simulated amplifier.
    /// </summary>
    [Collection("UsbDevice")]
    public class UsbTests
    {
        [Fact]
        public void ApplicationAttachPacketsAndDetach()
        {
            using (var amp = new StubAmplifier(1))
            {
                Assert.Equal(1, amp.Next(amp.Status));
                Assert.True(amp.Dev.IsDeviceAttached);
                Assert.Equal("1.4.2", amp.Dev.FirmwareVersion);
                Assert.Equal(2, amp.Dev.CUSTOMIZATION);

                var level = new byte[64];
                level[0] = 0x7E; level[1] = 3; level[2] = 0x10; level[3] = 0x20;
                amp.Dev.WR_PACKET = level;
                // The test expects a synchronous read to return the written packet unchanged. The
                // message event it also raises is taken so that later Next calls see only new
                // messages.
                Assert.Equal(0, amp.Dev.WriteRequest(true));
                Assert.Equal(0, amp.Dev.ReadRequest(true));
                Assert.Equal(level, amp.Dev.RD_PACKET);
                amp.Next(amp.Messages);

                amp.Dev.WR_PACKET = new byte[64];
                amp.Dev.WR_PACKET[0] = 0x7E; amp.Dev.WR_PACKET[1] = 3; amp.Dev.WR_PACKET[2] = 0x10;
                // With 0xFF in the last byte, the amplifier replies with the stored level packet.
                // ReadRequest(false) delivers it only through the Messages event.
                amp.Dev.WR_PACKET[63] = 0xFF;   // read request
                amp.Dev.WriteRequest(true);
                amp.Dev.ReadRequest(false);
                Assert.Equal(level, amp.Next(amp.Messages));

                amp.Plug(0);
                Assert.Equal(0, amp.Next(amp.Status));
                Assert.False(amp.Dev.IsDeviceAttached);
            }
        }

        private static string Record(uint address, byte type, params byte[] data)
        {
            var bytes = new[] { (byte)data.Length, (byte)(address >> 8), (byte)address, type }.Concat(data).ToArray();
            // Intel HEX record: count, big-endian 16-bit address, type, data, then the two's
            // complement of the byte sum. For Record(0, 1) the bytes 00 00 00 01 sum to 1, giving
            // ":00000001FF".
            return ":" + string.Concat(bytes.Select(b => b.ToString("X2"))) + ((byte)-bytes.Sum(b => b)).ToString("X2");
        }

        [Fact]
        public void BootloaderProgramVerifyFlash()
        {
            string hex = Path.GetTempFileName();
            using (var amp = new StubAmplifier(2))
            {
                Assert.Equal(2, amp.Next(amp.Status));
                Assert.Equal(new[] { 0, 1 }, amp.Next(amp.Notes));    // query: regions known
                string data = Record(0x0800, 0, 0x00, 0x04, 0x12, 0x00, 0x34, 0x56, 0x78, 0x00); // program memory at 0x400
                // The first 9 characters are the colon, count, address and type. Characters 9 and
                // 10 are the first data byte, so this turns 00 into FF without updating the
                // checksum.
                File.WriteAllLines(hex, new[] { data.Substring(0, 9) + "FF" + data.Substring(11), Record(0, 1) });
                Assert.False(amp.Dev.LoadHexFile(hex));                 // wrong checksum
                // The count still declares 8 bytes while only 7 remain.
                File.WriteAllLines(hex, new[] { data.Remove(9, 2), Record(0, 1) });
                Assert.False(amp.Dev.LoadHexFile(hex));                 // cut record (a zero byte short: the sum still 0)
                // A type 04 record sets the upper 16 address bits to 0x8000, so the next data
                // record lies at 0x80000000.
                File.WriteAllLines(hex, new[] { data,
                    Record(0, 4, 0x80, 0x00), Record(0, 0, 1, 2, 3, 4, 5),           // DSP image
                    Record(0, 1) });
                Assert.True(amp.Dev.LoadHexFile(hex));

                amp.Dev.FlashProgram();
                Assert.Equal(new[] { 7, 1 }, amp.Next(amp.Notes));    // DSP image sent and checked
                amp.Dev.DeviceProgram();
                Assert.Equal(new[] { 3, 1 }, amp.Next(amp.Notes));    // programmed, verified
                Thread.Sleep(300); // lets the verify thread end

                // This alters a byte of the simulated flash, so DeviceVerify must not report
                // success within 1.5 s.
                StubAmplifier.usbdevice_corrupt(5);
                amp.Dev.DeviceVerify();
                Assert.False(amp.Notes.TryTake(out _, 1500), "verify passed over corrupted flash");
                StubAmplifier.usbdevice_corrupt(5); // flips the byte back
                amp.Dev.DeviceVerify();
                Assert.Equal(new[] { 3, 1 }, amp.Next(amp.Notes));
                amp.Dev.DeviceReset();
                Assert.Equal(new[] { 6, 1 }, amp.Next(amp.Notes));

                amp.Plug(0);
                Assert.Equal(0, amp.Next(amp.Status));
            }
            File.Delete(hex);
        }
    }
}
