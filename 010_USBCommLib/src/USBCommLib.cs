/*
 * Wraps a USB device as a Windows Forms component that tracks whether it is attached, runs
 * bootloader and application operations on worker threads, and reports the outcomes through
 * events. DeviceChange probes the device and records AttachedState. A UI timer turns that state
 * and RunMode into OnDeviceStatusChanged and OnMessageReceived events. The public Device* and
 * request methods each set a state byte, zero the matching result byte and start a thread. The
 * SysManager background loop polls those result bytes every 200 ms, advances the state machine and
 * fires OnNewNotification.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace USBCommLib
{
	/// <summary>
	/// Carries a two-element array: index 0 is the source, which matches the bootloader state that
	/// finished (0 query, 3 verify, 6 reset, 7 flash), and index 1 is the code (1 for success in
	/// every call shown).
	/// </summary>
	public class NewNotificationEventArgs : EventArgs
	{
		private int[] notification;

		public int[] Notification
		{
			get
			{
				return this.notification;
			}
		}

		public NewNotificationEventArgs(int source, int code)
		{
			this.notification = new int[2];
			this.notification[0] = source;
			this.notification[1] = code;
		}
	}

	public class MessageReceivedEventArgs : EventArgs
	{
		private byte[] message;

		public byte[] Message
		{
			get
			{
				return this.message;
			}
		}

		public MessageReceivedEventArgs(byte[] msg)
		{
			// Copies exactly 64 bytes (PACKET_SIZE), so handlers get a snapshot that later reuse
			// of the receive buffer cannot change. The source must hold at least 64 bytes.
			this.message = new byte[64];
			int i = 0;
			do
			{
				this.message[i] = msg[i];
				i++;
			}
			while (i < 64);
		}

		public unsafe MessageReceivedEventArgs(byte* msg)
		{
			// Same 64-byte copy as the array overload; the pointer must reference at least 64
			// readable bytes.
			this.message = new byte[64];
			int i = 0;
			do
			{
				this.message[i] = msg[i];
				i++;
			}
			while (i < 64);
		}
	}

	public partial class USBDevice : Component
	{
		private IntPtr container_control;

		private DeviceMessageListener message_listener;

		private bool RaiseNewNotification;

		private int notification_source;

		private int notification_value;

		private string device_id;

		private bool is_device_attached;

		private bool config_word_programming_check;

		private bool unlock_status;

		private string fw_version;

		private int device_model;

		private int device_revision;

		private int customization;

		/// <summary>
		/// Set to 1 by DeviceChange once the probe and GetTargetInfo succeed, and to 0 otherwise.
		/// UpdateTimer_Tick reads it to decide what to report.
		/// </summary>
		private int AttachedState;

		/// <summary>
		/// 1 when the device path exists but opening it or GetTargetInfo failed. DeviceChange then
		/// retries the probe on its next call even though AttachedState is 0.
		/// </summary>
		private int AttachedButBroken;

		/// <summary>
		/// Selects the SysManager loop: 2 runs BootloaderProcess, 1 runs ApplicationProcess, and
		/// any other value idles. DeviceRemoved sets it to 0.
		/// </summary>
		private int RunMode;

		private System.Windows.Forms.Timer UpdateTimer;

		private byte[] wr_buffer;

		private byte[] rd_buffer;

		private int DevLastErr;

		/// <summary>
		/// The mode last reported to listeners; UpdateTimer_Tick compares it with RunMode to detect
		/// a change.
		/// </summary>
		private int running_mode;

		private Thread ReadThread;

		private Thread ProgramThread;

		private Thread EraseThread;

		private Thread QueryThread;

		private Thread VerifyThread;

		private Thread UnlockConfigThread;

		private Thread ResetThread;

		private Thread FlashThread;

		/// <summary>
		/// Each *Results byte uses 0 for pending, 1 for success, other small values for failures or
		/// sub-steps, and byte.MaxValue once BootloaderProcess or ApplicationProcess has consumed
		/// the outcome.
		/// </summary>
		private byte QueryThreadResults;

		private byte ProgramThreadResults;

		private byte EraseThreadResults;

		private byte VerifyThreadResults;

		private byte ReadThreadResults;

		private byte UnlockConfigThreadResults;

		private byte ResetThreadResults;

		private byte FlashThreadResults;

		/// <summary>
		/// Static, so every USBDevice instance shares it, and Final on any instance frees it for
		/// all of them. It is indexed up to memoryRegionsDetected.
		/// </summary>
		private static unsafe _MEMORY_REGION* memoryRegions;

		private unsafe byte* dspData;

		private uint dspDataLen;

		/// <summary>
		/// Selects which result byte BootloaderProcess inspects; byte.MaxValue means no operation
		/// is in progress.
		/// </summary>
		private byte bootloaderState;

		private byte bytesPerInstructionWord;

		private byte bytesPerAddressInHex;

		private byte bytesPerAddress;

		private byte bytesPerPacket;

		private byte memoryRegionsDetected;

		/// <summary>
		/// Scratch pointer used while freeing or allocating the per-region buffers pData0..pData5.
		/// </summary>
		private unsafe byte* pData;

		private unsafe byte* pData0;

		private unsafe byte* pData1;

		private unsafe byte* pData2;

		private unsafe byte* pData3;

		private unsafe byte* pData4;

		private unsafe byte* pData5;

		private Thread ReadRequestThread;

		private Thread WriteRequestThread;

		private byte ReadRequestThreadResults;

		private byte WriteRequestThreadResults;

		private byte applicationState;

		/// <summary>
		/// Set on the worker loop when a read request succeeds. UpdateTimer_Tick clears it and
		/// raises OnMessageReceived on the UI thread.
		/// </summary>
		private bool read_request_available;

		private unsafe _SP_DEVICE_INTERFACE_DETAIL_DATA_W* DetailedInterfaceDataStructure;

		private BackgroundWorker SysManager;

		private IContainer components;

		public event DeviceStatusEventHandler OnDeviceStatusChanged;

		public event NewNotificationEventHandler OnNewNotification;

		public event MessageReceivedEventHandler OnMessageReceived;

		public IntPtr ParentControl
		{
			get
			{
				return this.container_control;
			}
		}

		public int PACKET_SIZE
		{
			get
			{
				return 64;
			}
		}

		public byte[] WR_PACKET
		{
			get
			{
				return this.wr_buffer;
			}
			set
			{
				this.wr_buffer = value;
			}
		}

		public byte[] RD_PACKET
		{
			get
			{
				return this.rd_buffer;
			}
		}

		public bool IsBusy
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Each thread field is copied to a local first, because SysManager sets the field
				// to null when a request completes.
				Thread readRequestThread = this.ReadRequestThread;
				if (readRequestThread != null && readRequestThread.IsAlive)
				{
					return true;
				}
				Thread writeRequestThread = this.WriteRequestThread;
				return writeRequestThread != null && writeRequestThread.IsAlive;
			}
		}

		public string DEVICE_ID
		{
			get
			{
				return this.device_id;
			}
		}

		public int DEVICE_MODEL
		{
			get
			{
				return this.device_model;
			}
		}

		public int DEVICE_REVISION
		{
			get
			{
				return this.device_revision;
			}
		}

		public int CUSTOMIZATION
		{
			get
			{
				return this.customization;
			}
		}

		public bool IsDeviceAttached
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this.is_device_attached;
			}
		}

		public int DeviceLastError
		{
			get
			{
				// Reading this property also clears the stored error, so a second read returns 0
				// until a new error occurs.
				int devLastErr = DevLastErr;
				DevLastErr = 0;
				return devLastErr;
			}
		}

		public int RunningMode
		{
			get
			{
				return this.running_mode;
			}
		}

		public string FirmwareVersion
		{
			get
			{
				return fw_version;
			}
		}

		public USBDevice(IContainer container)
		{
			container.Add(this);
			this.InitializeComponent();
			this.container_control = IntPtr.Zero;
		}

		public USBDevice()
		{
			this.InitializeComponent();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Final()
		{
			// Only requests cancellation; the loop in SysManager_DoWork stops after its current
			// pass and 200 ms sleep. Always returns true.
			SysManager.CancelAsync();
			NativeMethods.Delete(memoryRegions);
			memoryRegions = null;
			NativeMethods.free(dspData);
			dspData = null;
			return true;
		}

		private void UpdateTimer_Start()
		{
			UpdateTimer.Enabled = true;
		}

		private void UpdateTimer_Stop()
		{
			UpdateTimer.Enabled = false;
		}

		public unsafe void DeviceChange()
		{
			try
			{
				// Both handles start as -1 and are used only as probes, then closed before
				// GetTargetInfo runs.
				void* writeHandle = (void*)(-1);
				void* readHandle = (void*)(-1);
				DevLastErr = 0;
				// When the device is already attached and not broken, nothing changes, so repeated
				// device-change notifications are cheap.
				if (CheckIfPresentAndGetUSBDevicePath() != 0)
				{
					if (AttachedState == 0 || AttachedButBroken == 1)
					{
						// Passes the address 4 bytes into the interface detail structure, which is
						// where the device path string follows the leading size field. The write
						// handle is opened first; the read handle is tried only if that succeeds.
						writeHandle = NativeMethods.CreateFileW((char*)((byte*)DetailedInterfaceDataStructure + 4), 1073741824u, 3u, null, 3u, 0u, null);
						if (NativeMethods.GetLastError() == 0)
						{
							readHandle = NativeMethods.CreateFileW((char*)((byte*)DetailedInterfaceDataStructure + 4), 2147483648u, 3u, null, 3u, 0u, null);
							if (NativeMethods.GetLastError() == 0)
							{
								NativeMethods.CloseHandle(writeHandle);
								NativeMethods.CloseHandle(readHandle);
								// The probe handles are closed first, so GetTargetInfo is not
								// competing with them for the device.
								if (GetTargetInfo())
								{
									DeviceAttached();
									AttachedState = 1;
									AttachedButBroken = 0;
								}
								else
								{
									AttachedState = 0;
									AttachedButBroken = 1;
									DevLastErr = 6;
								}
								return;
							}
							// The read open failed, so only the write handle is still open here;
							// the code then falls through to the broken-state handling below.
							NativeMethods.CloseHandle(writeHandle);
						}
						AttachedState = 0;
						AttachedButBroken = 1;
						DeviceRemoved();
						DevLastErr = 6;
					}
				}
				else
				{
					AttachedState = 0;
					AttachedButBroken = 0;
					DeviceRemoved();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void FireDeviceStatusChanged(int status)
		{
			DeviceStatusEventArgs e = new DeviceStatusEventArgs(status);
			OnDeviceStatusChanged?.Invoke(this, e);
		}

		private void FireMessageReceived()
		{
			MessageReceivedEventArgs e = new MessageReceivedEventArgs(this.rd_buffer);
			OnMessageReceived?.Invoke(this, e);
		}

		private void FireNewNotification(int source, int value)
		{
			NewNotificationEventArgs e = new NewNotificationEventArgs(source, value);
			this.OnNewNotification?.Invoke(this, e);
		}

		private void UpdateTimer_Tick(object sender, EventArgs e)
		{
			try
			{
				// The timer is stopped during the tick so a slow event handler cannot cause ticks
				// to overlap. Both the normal path and the catch path restart it.
				UpdateTimer_Stop();
				if (AttachedState == 1)
				{
					if (!is_device_attached)
					{
						is_device_attached = true;
						read_request_available = false;
						// On first attach, status 1 or 2 is reported only for RunMode 1 or 2. Any
						// other mode leaves running_mode unchanged and reports nothing until a
						// later tick sees a difference.
						switch (RunMode)
						{
						case 1:
							running_mode = 1;
							FireDeviceStatusChanged(1);
							break;
						case 2:
							running_mode = 2;
							FireDeviceStatusChanged(2);
							break;
						}
					}
					else
					{
						int runMode = RunMode;
						if (runMode != running_mode)
						{
							running_mode = runMode;
							int status = 0;
							// A mode change while attached reports 1 or 2, or -1 for any other
							// RunMode value, such as 0 after DeviceRemoved.
							switch (runMode)
							{
							case 1:
								status = 1;
								break;
							case 2:
								status = 2;
								break;
							default:
								status = -1;
								break;
							}
							FireDeviceStatusChanged(status);
						}
					}
					if (read_request_available)
					{
						read_request_available = false;
						FireMessageReceived();
					}
				}
				// Detachment is reported once: clearing is_device_attached stops this branch from
				// firing again on later ticks.
				if (AttachedState == 0 && is_device_attached)
				{
					is_device_attached = false;
					FireDeviceStatusChanged(0);
				}
				UpdateTimer_Start();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
				UpdateTimer_Start();
			}
		}

		private unsafe void BootloaderProcess()
		{
			// Only the query-success branch reads this flag. It starts false there and becomes
			// true when a region allocation returns null.
			bool allocationFailed = true;
			try
			{
				switch (bootloaderState)
				{
				case 0:
					// A result of 0 means the thread is still running, so the state is kept and
					// the next 200 ms pass checks again.
					switch (QueryThreadResults)
					{
					default:
						bootloaderState = byte.MaxValue;
						QueryThreadResults = byte.MaxValue;
						break;
					case 0:
						break;
					case 1:
						allocationFailed = false;
						byte region = 0;
						// Frees buffers left by an earlier query before allocating new ones, so a
						// re-query (for example after an unlock) does not leak memory.
						while (region < 6u)
						{
							this.pData = getMemoryRegion(region);
							if (this.pData != null)
							{
								NativeMethods.free(this.pData);
								setMemoryRegion(region, null);
							}
							region++;
						}
						region = 0;
						while (region < memoryRegionsDetected)
						{
							// Allocates one extra address per region (Size + 1). For example, Size
							// 0x100 with bytesPerAddress 2 gives 514 bytes, of which the fill
							// below initialises 512.
							uint regionSize = memoryRegions[region].Size + 1;
							this.pData = (byte*)NativeMethods.malloc(bytesPerAddress * regionSize);
							setMemoryRegion(region, this.pData);
							if (this.pData == null)
							{
								allocationFailed = true;
								break;
							}
							region++;
						}
						// A partial allocation is undone in full, so callers see either all region
						// buffers or none. In that case no query notification is fired.
						if (allocationFailed)
						{
							region = 0;
							while (region < 6u)
							{
								this.pData = getMemoryRegion(region);
								if (this.pData != null)
								{
									NativeMethods.free(this.pData);
									setMemoryRegion(region, null);
								}
								region++;
							}
							bootloaderState = byte.MaxValue;
							QueryThreadResults = byte.MaxValue;
							break;
						}
						region = 0;
						while (region < memoryRegionsDetected)
						{
							byte* data = getMemoryRegion(region);
							uint offset = 0u;
							while (offset < bytesPerAddress * memoryRegions[region].Size)
							{
								// Fills each buffer with 0xFF, except that with 2 bytes per
								// address every fourth byte is 0. For example, offsets 0, 1 and 2
								// get 0xFF and offset 3 gets 0, then the pattern repeats.
								if (bytesPerAddress == 2 && ((offset + 1) & 3) == 0)
								{
									*data = 0;
								}
								else
								{
									*data = byte.MaxValue;
								}
								data++;
								offset++;
							}
							region++;
						}
						bootloaderState = byte.MaxValue;
						QueryThreadResults = byte.MaxValue;
						FireNewNotification(0, 1);
						break;
					case 2:
					case 3:
						bootloaderState = byte.MaxValue;
						QueryThreadResults = byte.MaxValue;
						break;
					}
					break;
				case 1:
					switch (ProgramThreadResults)
					{
					default:
						bootloaderState = byte.MaxValue;
						ProgramThreadResults = byte.MaxValue;
						break;
					case 0:
						break;
					case 1:
					{
						// A successful program moves straight into verify: after a 200 ms pause
						// the state switches to 3 before the verify thread starts, so the next
						// pass reads VerifyThreadResults.
						bootloaderState = 3;
						NativeMethods.Sleep(200u);
						VerifyThreadResults = 0;
						Thread verifyThread = VerifyThread;
						if (verifyThread == null || !verifyThread.IsAlive)
						{
							VerifyThread = new Thread(VerifyThreadStart);
							VerifyThread.Start();
						}
						break;
					}
					case 2:
					case 3:
						bootloaderState = byte.MaxValue;
						ProgramThreadResults = byte.MaxValue;
						break;
					// Values 5 and 6 are intermediate program results; the state is kept and the
					// loop waits for a final value.
					case 5:
					case 6:
						break;
					}
					break;
				case 2:
					switch (EraseThreadResults)
					{
					default:
						bootloaderState = byte.MaxValue;
						EraseThreadResults = byte.MaxValue;
						break;
					case 0:
						break;
					case 1:
					{
						// A successful erase chains a query while staying in state 2.
						// EraseThreadResults 6 means the code is waiting on that query. Because
						// the state is not 0, the query result does not reallocate the region
						// buffers here.
						Thread queryThread = QueryThread;
						if (queryThread == null || !queryThread.IsAlive)
						{
							QueryThreadResults = 0;
							QueryThread = new Thread(QueryThreadStart);
							QueryThread.Start();
							EraseThreadResults = 6;
						}
						break;
					}
					case 2:
					case 5:
						bootloaderState = byte.MaxValue;
						EraseThreadResults = byte.MaxValue;
						break;
					// The chained query maps onto the erase result: success gives 7 and any
					// failure gives 5, and both end the erase on the next pass.
					case 6:
						switch (QueryThreadResults)
						{
						case 0:
							break;
						case 1:
							EraseThreadResults = 7;
							break;
						default:
							EraseThreadResults = 5;
							break;
						}
						break;
					case 7:
						bootloaderState = byte.MaxValue;
						EraseThreadResults = byte.MaxValue;
						break;
					}
					break;
				case 3:
					switch (VerifyThreadResults)
					{
					default:
						bootloaderState = byte.MaxValue;
						VerifyThreadResults = byte.MaxValue;
						break;
					case 0:
						break;
					case 1:
						// Verify finishing also closes out a program that led into it, so
						// ProgramThreadResults does not stay at 1.
						if (ProgramThreadResults != byte.MaxValue)
						{
							ProgramThreadResults = byte.MaxValue;
						}
						bootloaderState = byte.MaxValue;
						VerifyThreadResults = byte.MaxValue;
						FireNewNotification(3, 1);
						break;
					case 2:
					case 3:
					case 4:
						if (ProgramThreadResults != byte.MaxValue)
						{
							ProgramThreadResults = byte.MaxValue;
						}
						bootloaderState = byte.MaxValue;
						VerifyThreadResults = byte.MaxValue;
						break;
					}
					break;
				case 4:
					switch (ReadThreadResults)
					{
					default:
						bootloaderState = byte.MaxValue;
						ReadThreadResults = byte.MaxValue;
						break;
					case 0:
						break;
					case 1:
						bootloaderState = byte.MaxValue;
						ReadThreadResults = byte.MaxValue;
						break;
					case 2:
					case 3:
						bootloaderState = byte.MaxValue;
						ReadThreadResults = byte.MaxValue;
						break;
					}
					break;
				case 5:
					switch (UnlockConfigThreadResults)
					{
					// A successful unlock reruns the query in state 0, so memory regions and
					// buffers are rebuilt from the device's new state.
					case 1:
					{
						bootloaderState = byte.MaxValue;
						UnlockConfigThreadResults = byte.MaxValue;
						bootloaderState = 0;
						QueryThreadResults = 0;
						Thread queryThread2 = QueryThread;
						if (queryThread2 == null || !queryThread2.IsAlive)
						{
							QueryThread = new Thread(QueryThreadStart);
							QueryThread.Start();
						}
						break;
					}
					case 2:
						bootloaderState = byte.MaxValue;
						UnlockConfigThreadResults = byte.MaxValue;
						break;
					}
					break;
				case 6:
					switch (ResetThreadResults)
					{
					case 1:
						FireNewNotification(6, 1);
						bootloaderState = byte.MaxValue;
						ResetThreadResults = byte.MaxValue;
						break;
					case 2:
						bootloaderState = byte.MaxValue;
						ResetThreadResults = byte.MaxValue;
						break;
					}
					break;
				case 7:
					// Flash never resets bootloaderState, so state 7 remains selected after
					// completion. byte.MaxValue is treated like 0 here so that a consumed result
					// is ignored on later passes.
					switch (FlashThreadResults)
					{
					default:
						FlashThreadResults = byte.MaxValue;
						break;
					case byte.MaxValue:
					case 0:
						break;
					case 1:
						FireNewNotification(7, 1);
						FlashThreadResults = byte.MaxValue;
						break;
					case 2:
					case 3:
						FlashThreadResults = byte.MaxValue;
						break;
					case 4:
						break;
					}
					break;
				case 16:
				{
					switch (WriteRequestThreadResults)
					{
					case 1:
						bootloaderState = byte.MaxValue;
						WriteRequestThreadResults = byte.MaxValue;
						WriteRequestThread = null;
						break;
					case 2:
						bootloaderState = byte.MaxValue;
						WriteRequestThreadResults = byte.MaxValue;
						WriteRequestThread = null;
						break;
					case 3:
						bootloaderState = byte.MaxValue;
						WriteRequestThreadResults = byte.MaxValue;
						WriteRequestThread = null;
						break;
					}
					break;
				}
				case 17:
				{
					switch (ReadRequestThreadResults)
					{
					case 1:
						bootloaderState = byte.MaxValue;
						ReadRequestThreadResults = byte.MaxValue;
						ReadRequestThread = null;
						// Hands the received packet to the UI thread via read_request_available
						// rather than raising the event from this worker loop.
						read_request_available = true;
						break;
					case 2:
					case 3:
						bootloaderState = byte.MaxValue;
						ReadRequestThreadResults = byte.MaxValue;
						ReadRequestThread = null;
						break;
					// Result 4 is the value ReadRequest stores when a blocking read times out.
					case 4:
						bootloaderState = byte.MaxValue;
						ReadRequestThreadResults = byte.MaxValue;
						ReadRequestThread = null;
						break;
					}
					break;
				}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Application-mode counterpart of request states 16 and 17: 0 tracks a write request and 1
		/// tracks a read request, with the same result codes and cleanup.
		/// </summary>
		private void ApplicationProcess()
		{
			try
			{
				switch (applicationState)
				{
				case 0:
					switch (WriteRequestThreadResults)
					{
					case 1:
						applicationState = byte.MaxValue;
						WriteRequestThreadResults = byte.MaxValue;
						WriteRequestThread = null;
						break;
					case 2:
						applicationState = byte.MaxValue;
						WriteRequestThreadResults = byte.MaxValue;
						WriteRequestThread = null;
						break;
					case 3:
						applicationState = byte.MaxValue;
						WriteRequestThreadResults = byte.MaxValue;
						WriteRequestThread = null;
						break;
					}
					break;
				case 1:
				{
					switch (ReadRequestThreadResults)
					{
					case 1:
						applicationState = byte.MaxValue;
						ReadRequestThreadResults = byte.MaxValue;
						ReadRequestThread = null;
						read_request_available = true;
						break;
					case 2:
					case 3:
						applicationState = byte.MaxValue;
						ReadRequestThreadResults = byte.MaxValue;
						ReadRequestThread = null;
						break;
					case 4:
						applicationState = byte.MaxValue;
						ReadRequestThreadResults = byte.MaxValue;
						ReadRequestThread = null;
						break;
					}
					break;
				}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Runs until cancellation, checking once per pass. Each pass dispatches on the current
		/// RunMode and then sleeps 200 ms, which sets the polling rate for all thread results.
		/// </summary>
		private void SysManager_DoWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker backgroundWorker = (BackgroundWorker)sender;
			if (!backgroundWorker.CancellationPending)
			{
				do
				{
					int runMode = RunMode;
					if (runMode == 2)
					{
						BootloaderProcess();
					}
					else if (runMode == 1)
					{
						ApplicationProcess();
					}
					NativeMethods.Sleep(200u);
				}
				while (!backgroundWorker.CancellationPending);
			}
		}

		private unsafe void DeviceRemoved()
		{
			// Setting RunMode to 0 makes the SysManager loop idle, so no state machine touches the
			// buffers freed below.
			RunMode = 0;
			unlock_status = false;
			byte region = 0;
			do
			{
				this.pData = getMemoryRegion(region);
				if (this.pData != null)
				{
					NativeMethods.free(this.pData);
					setMemoryRegion(region, null);
				}
				region++;
			}
			while (region < 6u);
			// The detail structure holds the device path, so DeviceChange must obtain it again
			// before the next probe.
			NativeMethods.free(DetailedInterfaceDataStructure);
			DetailedInterfaceDataStructure = null;
		}

		private void DeviceAttached()
		{
			// In bootloader mode, attaching starts a query in state 0 so that the region buffers
			// are allocated on success.
			if (RunMode == 2)
			{
				bootloaderState = 0;
				QueryThreadResults = 0;
				Thread queryThread = QueryThread;
				if (queryThread == null || !queryThread.IsAlive)
				{
					QueryThread = new Thread(QueryThreadStart);
					QueryThread.Start();
				}
			}
		}

		public void DeviceReset()
		{
			if (RunMode == 2)
			{
				config_word_programming_check = false;
				unlock_status = false;
				// Both the config-word check and the unlock status are cleared before reset, so
				// any later unlock starts from false.
				bootloaderState = 6;
				ResetThreadResults = 0;
				Thread resetThread = ResetThread;
				if (resetThread == null || !resetThread.IsAlive)
				{
					ResetThread = new Thread(ResetThreadStart);
					ResetThread.Start();
				}
			}
		}

		public void DeviceErase()
		{
			if (RunMode == 2)
			{
				bootloaderState = 2;
				// Each operation clears its result to 0 before starting the thread, so
				// BootloaderProcess reads "pending" rather than a stale outcome. If a thread of
				// that kind is still alive, no new one is started.
				EraseThreadResults = 0;
				Thread eraseThread = EraseThread;
				if (eraseThread == null || !eraseThread.IsAlive)
				{
					EraseThread = new Thread(EraseThreadStart);
					EraseThread.Start();
				}
			}
		}

		public void DeviceProgram()
		{
			if (RunMode == 2)
			{
				bootloaderState = 1;
				ProgramThreadResults = 0;
				Thread programThread = ProgramThread;
				if (programThread == null || !programThread.IsAlive)
				{
					ProgramThread = new Thread(ProgramThreadStart);
					ProgramThread.Start();
				}
			}
		}

		public void DeviceRead()
		{
			if (RunMode == 2)
			{
				Thread readThread = ReadThread;
				if (readThread == null || !readThread.IsAlive)
				{
					bootloaderState = 4;
					ReadThreadResults = 0;
					ReadThread = new Thread(ReadThreadStart);
					ReadThread.Start();
				}
			}
		}

		public void DeviceUnlockConfig()
		{
			if (RunMode == 2)
			{
				Thread unlockConfigThread = UnlockConfigThread;
				if (unlockConfigThread == null || !unlockConfigThread.IsAlive)
				{
					// Captures config_word_programming_check as the unlock status at the moment
					// the unlock starts.
					unlock_status = config_word_programming_check;
					bootloaderState = 5;
					UnlockConfigThreadResults = 0;
					UnlockConfigThread = new Thread(UnlockConfigThreadStart);
					UnlockConfigThread.Start();
				}
			}
		}

		public void DeviceVerify()
		{
			if (RunMode == 2)
			{
				bootloaderState = 3;
				VerifyThreadResults = 0;
				Thread verifyThread = VerifyThread;
				if (verifyThread == null || !verifyThread.IsAlive)
				{
					VerifyThread = new Thread(VerifyThreadStart);
					VerifyThread.Start();
				}
			}
		}

		public void FlashProgram()
		{
			if (RunMode == 2)
			{
				bootloaderState = 7;
				FlashThreadResults = 0;
				Thread flashThread = FlashThread;
				if (flashThread == null || !flashThread.IsAlive)
				{
					FlashThread = new Thread(FlashThreadStart);
					FlashThread.Start();
				}
			}
		}

		public int WriteRequest([MarshalAs(UnmanagedType.U1)] bool blocking)
		{
			// The state byte and result are set before the busy check, so they are overwritten
			// even when 1 is returned because a write is already running.
			switch (RunMode)
			{
			case 1:
				applicationState = 0;
				break;
			case 2:
				bootloaderState = 16;
				break;
			}
			WriteRequestThreadResults = 0;
			Thread writeRequestThread = WriteRequestThread;
			if (writeRequestThread != null && writeRequestThread.IsAlive)
			{
				return 1;
			}
			// Joined through the local: SysManager clears the field once the request completes.
			writeRequestThread = WriteRequestThread = new Thread(WriteRequestThreadStart);
			writeRequestThread.Start();
			// A blocking call waits up to 10 seconds. On timeout it aborts the thread and stores
			// result 3, which the process loop then consumes like any other final result. The
			// method returns 0 once a thread has been started, whatever the outcome.
			if (blocking && !writeRequestThread.Join(10000))
			{
				writeRequestThread.Abort();
				WriteRequestThreadResults = 3;
			}
			return 0;
		}

		public int ReadRequest([MarshalAs(UnmanagedType.U1)] bool blocking)
		{
			switch (RunMode)
			{
			case 1:
				applicationState = 1;
				break;
			case 2:
				bootloaderState = 17;
				break;
			}
			ReadRequestThreadResults = 0;
			Thread readRequestThread = ReadRequestThread;
			if ((readRequestThread != null) && readRequestThread.IsAlive)
			{
				return 1;
			}
			// Joined through the local: SysManager clears the field once the request completes.
			readRequestThread = ReadRequestThread = new Thread(ReadRequestThreadStart);
			readRequestThread.Start();
			// A blocking read waits up to 60 seconds; on timeout it records result 4.
			if (blocking && !readRequestThread.Join(60000))
			{
				readRequestThread.Abort();
				ReadRequestThreadResults = 4;
			}
			return 0;
		}

		private unsafe byte* getMemoryRegion(byte region)
		{
			// Maps region indices 0–5 onto the six pointer fields. Any other index yields null,
			// and setMemoryRegion ignores it.
			switch (region)
			{
			case 0:
				return pData0;
			case 1:
				return pData1;
			case 2:
				return pData2;
			case 3:
				return pData3;
			case 4:
				return pData4;
			case 5:
				return pData5;
			default:
				return null;
			}
		}

		private unsafe void setMemoryRegion(byte region, byte* p)
		{
			switch (region)
			{
			case 0:
				pData0 = p;
				break;
			case 1:
				pData1 = p;
				break;
			case 2:
				pData2 = p;
				break;
			case 3:
				pData3 = p;
				break;
			case 4:
				pData4 = p;
				break;
			case 5:
				pData5 = p;
				break;
			}
		}

		/// <summary>
		/// Parses hexadecimal digits right to left with growing powers of 16. For example, "1A"
		/// gives 10·1 + 1·16 = 26. Both upper and lower case letters are accepted, and an empty
		/// string returns 0.
		/// </summary>
		private uint StringToHex(string s)
		{
			uint value = 0u;
			uint weight = 1u;
			byte index = 0;
			if (0 < s.Length)
			{
				do
				{
					char c = s[s.Length - index - 1];
					c = (c >= 'A' && c <= 'F') ? (char)(c - 55) : ((c < 'a' || c > 'f') ? (char)(c - 48) : (char)(c - 87));
					value = c * weight + value;
					weight *= 16u;
					index++;
				}
				while (index < s.Length);
			}
			return value;
		}

		private unsafe void ReleaseResources()
		{
			byte region = 0;
			do
			{
				this.pData = getMemoryRegion(region);
				if (this.pData != null)
				{
					NativeMethods.free(this.pData);
					setMemoryRegion(region, null);
				}
				region++;
			}
			while (region < 6u);
			NativeMethods.free(dspData);
			// components is disposed only when it was created.
			if (components != null)
			{
				components.Dispose();
			}
		}

		private void InitializeComponent()
		{
			SysManager = new BackgroundWorker();
			SysManager.WorkerReportsProgress = true;
			SysManager.WorkerSupportsCancellation = true;
			SysManager.DoWork += SysManager_DoWork;
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					ReleaseResources();
				}
				finally
				{
					// base.Dispose runs in finally, so the component's own disposal still happens
					// if freeing native memory throws.
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
	}
}
