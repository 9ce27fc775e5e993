/*
 * Drives the amplifier over USB HID: it finds the device among the present HID interfaces, tells
 * application from bootloader firmware by the id in the interface path, and exchanges 64-byte
 * packets as 65-byte reports. A subclassed window turns device arrival and removal into
 * DeviceChange calls, and Init wires that up, allocates the buffers and region table and starts
 * the worker and timer. In bootloader mode QueryThreadStart fills the memory-region table,
 * LoadHexFile fills the region buffers and a DSP image, and the *ThreadStart methods program,
 * verify, read, erase, unlock, reset and flash, each leaving a result byte where 1 means done.
 * Handles open lazily on the first send or receive.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace USBCommLib
{
	public class DeviceStatusEventArgs : EventArgs
	{
		private int status_code;

		/// <summary>0 detached, 1 application, 2 bootloader, -1 another mode after a change.</summary>
		public int StatusCode
		{
			get
			{
				return this.status_code;
			}
		}

		public DeviceStatusEventArgs(int status)
		{
			this.status_code = status;
		}
	}

	public delegate void DeviceStatusEventHandler(object sender, DeviceStatusEventArgs e);

	public delegate void NewNotificationEventHandler(object sender, NewNotificationEventArgs e);

	public delegate void MessageReceivedEventHandler(object sender, MessageReceivedEventArgs e);

	/// <summary>Subclasses the owner's window and calls DeviceChange() on HID arrival/removal.</summary>
	internal class DeviceMessageListener : NativeWindow
	{
		/// <summary>
		/// Only arrival and removal-complete trigger a rescan; other WM_DEVICECHANGE codes pass
		/// through untouched.
		/// </summary>
		private const int WM_DEVICECHANGE = 0x0219;

		private const int DBT_DEVICEARRIVAL = 0x8000;

		private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

		private readonly USBDevice owner;

		public unsafe DeviceMessageListener(USBDevice owner, IntPtr hwnd)
		{
			this.owner = owner;
			// Subclasses the window so WndProc sees its messages first; base.WndProc then hands
			// every message on to the original handler.
			AssignHandle(hwnd);
			_DEV_BROADCAST_DEVICEINTERFACE_W filter = default(_DEV_BROADCAST_DEVICEINTERFACE_W);
			filter.dbcc_size = (uint)sizeof(_DEV_BROADCAST_DEVICEINTERFACE_W);
			// 5 is DBT_DEVTYP_DEVICEINTERFACE, so notifications are filtered by interface class,
			// here the HID class; flag 0 means hwnd is a window handle.
			filter.dbcc_devicetype = 5u;
			NativeMethods.HidD_GetHidGuid(&filter.dbcc_classguid);
			NativeMethods.RegisterDeviceNotificationW(hwnd, &filter, 0u);
		}

		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			if (m.Msg == WM_DEVICECHANGE)
			{
				// Going through long avoids the overflow check a direct IntPtr-to-int cast makes
				// in a 64-bit process.
				int evt = (int)(long)m.WParam;
				if (evt == DBT_DEVICEARRIVAL || evt == DBT_DEVICEREMOVECOMPLETE)
				{
					// Fires for any HID interface, not only the amplifier's.
					owner.DeviceChange();
				}
			}
			base.WndProc(ref m);
		}
	}

	public partial class USBDevice
	{
		// The amplifier enumerates as a HID device; its product id tells the running firmware.
		private const string VID_PID_APPLICATION = "vid_04d8&pid_003f";

		private const string VID_PID_BOOTLOADER = "vid_04d8&pid_003c";

		private const byte MSG_PING = 0x99; // application mode: reply carries the identity

		// Bootloader commands (byte 0 of a packet); program/get-data carry address (4), size (1)
		// and the data right-aligned at the end of the packet.
		private const byte QUERY_DEVICE = 0x02;

		private const byte UNLOCK_CONFIG = 0x03;

		private const byte ERASE_DEVICE = 0x04;

		private const byte PROGRAM_DEVICE = 0x05;

		private const byte PROGRAM_COMPLETE = 0x06;

		private const byte GET_DATA = 0x07;

		private const byte RESET_DEVICE = 0x08;

		private const byte FLASH_DSP = 0x86;

		private const byte FLASH_DSP_STATUS = 0x92;

		/// <summary>
		/// Region type that TransferRegions skips while unlock_status is false.
		/// </summary>
		private const byte REGION_CONFIG = 3;

		/// <summary>
		/// Type byte that ends the region list in the query reply.
		/// </summary>
		private const byte REGION_END = 0xFF;

		/// <summary>Hex-file addresses from here on hold the DSP image.</summary>
		private const uint DSP_IMAGE_HEX_BASE = 0x80000000u;

		/// <summary>
		/// -1 (INVALID_HANDLE_VALUE) marks a closed handle; OpenLink and CloseLink compare against
		/// it, not against null.
		/// </summary>
		private unsafe void* write_handle = (void*)(-1);

		private unsafe void* read_handle = (void*)(-1);

		/// <summary>Starts the link: call once on the UI thread, with the window that receives
		/// WM_DEVICECHANGE (IntPtr.Zero: the caller calls DeviceChange() itself).</summary>
		public unsafe void Init(IntPtr parentControl)
		{
			container_control = parentControl;
			wr_buffer = new byte[PACKET_SIZE];
			rd_buffer = new byte[PACKET_SIZE];
			// The region table holds up to 6 entries, the limit QueryThreadStart reads, and is
			// allocated once even if Init runs again.
			if (memoryRegions == null)
			{
				memoryRegions = (_MEMORY_REGION*)NativeMethods.malloc((nuint)(6 * sizeof(_MEMORY_REGION)));
			}
			components = new Container();
			UpdateTimer = new System.Windows.Forms.Timer(components);
			UpdateTimer.Interval = 100;
			UpdateTimer.Tick += UpdateTimer_Tick;
			if (parentControl != IntPtr.Zero)
			{
				message_listener = new DeviceMessageListener(this, parentControl);
			}
			SysManager.RunWorkerAsync();
			// Scans once now, since a device that is already plugged in sends no arrival message.
			DeviceChange();
			UpdateTimer_Start();
		}

		/// <summary>Reads an Intel HEX file: bytes inside the queried memory regions go to their
		/// buffers, bytes from DSP_IMAGE_HEX_BASE on form the DSP image. Bootloader mode only.</summary>
		public unsafe bool LoadHexFile(string fileName)
		{
			// Needs bootloader mode (RunMode 2) and a finished query, because region addresses and
			// bytesPerAddressInHex come from QueryThreadStart.
			if (RunMode != 2 || memoryRegionsDetected == 0 || getMemoryRegion(0) == null)
			{
				return false;
			}
			List<byte> dsp = new List<byte>();
			uint extended = 0u;
			foreach (string raw in File.ReadAllLines(fileName))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line[0] != ':')
				{
					continue;
				}
				// A record is refused when cut short or when its bytes do not sum to 0 mod 256.
				if (line.Length < 11 || line.Length != 11 + 2 * StringToHex(line.Substring(1, 2)))
				{
					return false;
				}
				// Every byte after the colon, checksum included, is added into a byte so it wraps
				// mod 256; e.g. :0300300002337A1E has length 11+2*3=17 and 03+00+30+00+02+33+7A+1E
				// = 0x100, which wraps to 0.
				byte sum = 0;
				for (int k = 1; k < line.Length; k += 2)
				{
					sum += (byte)StringToHex(line.Substring(k, 2));
				}
				if (sum != 0)
				{
					return false;
				}
				uint count = StringToHex(line.Substring(1, 2));
				uint address = StringToHex(line.Substring(3, 4));
				uint type = StringToHex(line.Substring(7, 2));
				// Type 1 ends the file; any lines after it are ignored.
				if (type == 1)
				{
					break;
				}
				if (type == 2 || type == 4)
				{
					// Type 2 gives a segment shifted by 4, type 4 the upper 16 bits; e.g. a type-4
					// record 8000 sets extended to 0x80000000, so later data lands in the DSP
					// image.
					extended = StringToHex(line.Substring(9, 4)) << ((type == 2) ? 4 : 16);
					continue;
				}
				// Other record types, such as start addresses, carry no data to store.
				if (type != 0)
				{
					continue;
				}
				for (uint i = 0u; i < count; i++)
				{
					byte value = (byte)StringToHex(line.Substring((int)(9 + 2 * i), 2));
					uint hexAddress = extended + address + i;
					if (hexAddress >= DSP_IMAGE_HEX_BASE)
					{
						int offset = (int)(hexAddress - DSP_IMAGE_HEX_BASE);
						// Gaps are filled with 0xFF, so the image runs from offset 0 to the
						// highest byte written.
						while (dsp.Count <= offset)
						{
							dsp.Add(byte.MaxValue);
						}
						dsp[offset] = value;
						continue;
					}
					// A byte goes to the first region whose byte range holds it, at its offset
					// from the region start; bytes outside every region are dropped.
					for (byte r = 0; r < memoryRegionsDetected; r++)
					{
						uint start = memoryRegions[r].Address * bytesPerAddressInHex;
						if (hexAddress >= start && hexAddress < start + memoryRegions[r].Size * bytesPerAddressInHex)
						{
							getMemoryRegion(r)[hexAddress - start] = value;
							break;
						}
					}
				}
			}
			// The old image is replaced only once the whole file parsed, so a rejected file leaves
			// it in place; at least one byte is allocated while dspDataLen may stay 0.
			NativeMethods.free(dspData);
			dspData = (byte*)NativeMethods.malloc((nuint)Math.Max(dsp.Count, 1));
			for (int j = 0; j < dsp.Count; j++)
			{
				dspData[j] = dsp[j];
			}
			dspDataLen = (uint)dsp.Count;
			return true;
		}

		private unsafe int CheckIfPresentAndGetUSBDevicePath()
		{
			Guid hidGuid;
			NativeMethods.HidD_GetHidGuid(&hidGuid);
			void* deviceInfoSet = NativeMethods.SetupDiGetClassDevsW(&hidGuid, null, null, NativeMethods.DIGCF_PRESENT | NativeMethods.DIGCF_DEVICEINTERFACE);
			int found = 0;
			if (deviceInfoSet != (void*)(-1))
			{
				_SP_DEVICE_INTERFACE_DATA interfaceData = default(_SP_DEVICE_INTERFACE_DATA);
				interfaceData.cbSize = (uint)sizeof(_SP_DEVICE_INTERFACE_DATA);
				// Stops at the first amplifier found or when enumeration returns 0 past the last
				// interface.
				for (uint index = 0u; found == 0 && NativeMethods.SetupDiEnumDeviceInterfaces(deviceInfoSet, null, &hidGuid, index, &interfaceData) != 0; index++)
				{
					uint size = 0u;
					// First call passes no buffer and only learns the required size.
					NativeMethods.SetupDiGetDeviceInterfaceDetailW(deviceInfoSet, &interfaceData, null, 0u, &size, null);
					NativeMethods.free(DetailedInterfaceDataStructure);
					// Kept in the field because OpenLink later reads the path from it; each pass
					// frees the previous block first.
					DetailedInterfaceDataStructure = (_SP_DEVICE_INTERFACE_DETAIL_DATA_W*)NativeMethods.malloc(size + 2);
					if (DetailedInterfaceDataStructure == null)
					{
						break;
					}
					DetailedInterfaceDataStructure->cbSize = (uint)((IntPtr.Size == 8) ? 8 : 6);
					if (NativeMethods.SetupDiGetDeviceInterfaceDetailW(deviceInfoSet, &interfaceData, DetailedInterfaceDataStructure, size, null, null) == 0)
					{
						// An interface whose detail cannot be read is skipped for the next index.
						continue;
					}
					string path = new string(&DetailedInterfaceDataStructure->DevicePath).ToLowerInvariant();
					if (path.Contains(VID_PID_APPLICATION))
					{
						RunMode = 1;
						found = 1;
					}
					else if (path.Contains(VID_PID_BOOTLOADER))
					{
						RunMode = 2;
						found = 1;
					}
				}
				NativeMethods.SetupDiDestroyDeviceInfoList(deviceInfoSet);
			}
			if (found == 0)
			{
				// No amplifier among the interfaces: any open handles are closed.
				CloseLink();
			}
			return found;
		}

		/// <summary>Opens fresh handles and asks the device who it is (ping in application mode,
		/// query in bootloader mode).</summary>
		private bool GetTargetInfo()
		{
			// Closing first makes OpenLink open fresh handles on the path the last scan left.
			CloseLink();
			byte[] command = Command((RunMode == 2) ? QUERY_DEVICE : MSG_PING);
			byte[] reply = new byte[PACKET_SIZE];
			if (!SendPacket(command) || !ReceivePacket(reply) || reply[0] != command[0])
			{
				return false;
			}
			if (RunMode == 2)
			{
				fw_version = string.Empty;
				return true;
			}
			// Reply layout: 1 model, 2 revision, 3 customization, 4..6 version parts, from 8 an
			// ASCII id ending at the first zero or the packet end; e.g. 2,1,0 at 4..6 give
			// "2.1.0".
			device_model = reply[1];
			device_revision = reply[2];
			customization = reply[3];
			fw_version = reply[4] + "." + reply[5] + "." + reply[6];
			int end = Array.IndexOf(reply, (byte)0, 8);
			device_id = Encoding.ASCII.GetString(reply, 8, ((end < 0) ? PACKET_SIZE : end) - 8);
			return true;
		}

		private unsafe bool OpenLink()
		{
			if (DetailedInterfaceDataStructure == null)
			{
				return false;
			}
			// The path starts 4 bytes in, right after cbSize, as the struct is packed.
			char* path = (char*)((byte*)DetailedInterfaceDataStructure + 4);
			if (write_handle == (void*)(-1))
			{
				// GENERIC_WRITE and, below, GENERIC_READ handles with read/write sharing and
				// OPEN_EXISTING; a handle already open is kept, so only a missing one is retried.
				write_handle = NativeMethods.CreateFileW(path, 1073741824u, 3u, null, 3u, 0u, null);
			}
			if (read_handle == (void*)(-1))
			{
				read_handle = NativeMethods.CreateFileW(path, 2147483648u, 3u, null, 3u, 0u, null);
			}
			return write_handle != (void*)(-1) && read_handle != (void*)(-1);
		}

		private unsafe void CloseLink()
		{
			// The field is reset before CloseHandle, so no later code sees a closed handle as
			// open.
			void* handle = write_handle;
			write_handle = (void*)(-1);
			if (handle != (void*)(-1))
			{
				NativeMethods.CloseHandle(handle);
			}
			handle = read_handle;
			read_handle = (void*)(-1);
			if (handle != (void*)(-1))
			{
				NativeMethods.CloseHandle(handle);
			}
		}

		/// <summary>Writes one 64-byte packet as a HID output report (report id 0 first).</summary>
		private unsafe bool SendPacket(byte[] packet)
		{
			// Report id 0, then the packet padded with zeros; PACKET_SIZE must stay within the 64
			// bytes after the id.
			byte* report = stackalloc byte[65];
			report[0] = 0;
			for (int i = 0; i < PACKET_SIZE; i++)
			{
				report[i + 1] = (byte)((i < packet.Length) ? packet[i] : 0);
			}
			uint written = 0u;
			return OpenLink() && NativeMethods.WriteFile(write_handle, report, 65u, &written, null) != 0 && written == 65;
		}

		private unsafe bool ReceivePacket(byte[] packet)
		{
			byte* report = stackalloc byte[65];
			uint read = 0u;
			// Blocking read of the next input report; only a full 65-byte report counts, and its
			// id byte is dropped.
			if (!OpenLink() || NativeMethods.ReadFile(read_handle, report, 65u, &read, null) == 0 || read != 65)
			{
				return false;
			}
			for (int i = 0; i < PACKET_SIZE; i++)
			{
				packet[i] = report[i + 1];
			}
			return true;
		}

		private static byte[] Command(byte opcode)
		{
			byte[] packet = new byte[64];
			packet[0] = opcode;
			return packet;
		}

		private static byte[] Command(byte opcode, uint address, byte size)
		{
			byte[] packet = Command(opcode);
			// Address in host byte order (little-endian on Windows) at bytes 1..4, size at byte 5.
			BitConverter.GetBytes(address).CopyTo(packet, 1);
			packet[5] = size;
			return packet;
		}

		private unsafe void QueryThreadStart()
		{
			byte[] reply = new byte[PACKET_SIZE];
			if (!SendPacket(Command(QUERY_DEVICE)))
			{
				QueryThreadResults = 2;
				return;
			}
			if (!ReceivePacket(reply) || reply[0] != QUERY_DEVICE)
			{
				QueryThreadResults = 3;
				return;
			}
			// Reply: byte 1 bytes per packet, byte 2 family, then up to 6 nine-byte records from
			// byte 3 (type, address, size) ended by type 0xFF; e.g. the second record's type is at
			// 12, address at 13..16, size at 17..20.
			bytesPerPacket = reply[1];
			bytesPerAddress = (byte)((reply[2] == 2) ? 2 : 1); // family 2 (PIC24): two bytes per address
			bytesPerAddressInHex = bytesPerAddress;
			bytesPerInstructionWord = (byte)(bytesPerAddress * 2);
			byte n = 0;
			while (n < 6 && reply[3 + n * 9] != REGION_END)
			{
				memoryRegions[n].Type = reply[3 + n * 9];
				memoryRegions[n].Address = BitConverter.ToUInt32(reply, 4 + n * 9);
				memoryRegions[n].Size = BitConverter.ToUInt32(reply, 8 + n * 9);
				n++;
			}
			memoryRegionsDetected = n;
			QueryThreadResults = 1;
		}

		/// <summary>Moves the region buffers to (program) or from (verify, read) the device in
		/// packets; the config region only while unlocked. 1 done, 2 write failed, 3 read failed,
		/// 4 verify mismatch.</summary>
		private unsafe byte TransferRegions(byte command, bool compare)
		{
			byte[] reply = new byte[PACKET_SIZE];
			for (byte r = 0; r < memoryRegionsDetected; r++)
			{
				byte* data = getMemoryRegion(r);
				if (data == null || (memoryRegions[r].Type == REGION_CONFIG && !unlock_status))
				{
					continue;
				}
				// bytesPerPacket must be nonzero for the loop to advance; e.g. 0x40 addresses at 2
				// bytes each is 128 bytes, sent as 56, 56 and 16 bytes at base, base+28 and
				// base+56.
				uint length = bytesPerAddress * memoryRegions[r].Size;
				for (uint offset = 0u; offset < length; offset += bytesPerPacket)
				{
					byte size = (byte)Math.Min(bytesPerPacket, length - offset);
					byte[] packet = Command(command, memoryRegions[r].Address + offset / bytesPerAddress, size);
					// Program data sits right-aligned, ending at the last packet byte.
					for (int i = 0; i < size && command == PROGRAM_DEVICE; i++)
					{
						packet[PACKET_SIZE - size + i] = data[offset + i];
					}
					if (!SendPacket(packet))
					{
						return 2;
					}
					// Programming sends without awaiting a reply; GET_DATA expects one reply per
					// request.
					if (command == PROGRAM_DEVICE)
					{
						continue;
					}
					if (!ReceivePacket(reply) || reply[0] != GET_DATA)
					{
						return 3;
					}
					// Verify stops at the first mismatch; otherwise device bytes are copied into
					// the buffer, so Read fills it.
					for (int i = 0; i < size; i++)
					{
						if (compare && data[offset + i] != reply[PACKET_SIZE - size + i])
						{
							return 4;
						}
						data[offset + i] = reply[PACKET_SIZE - size + i];
					}
				}
			}
			return 1;
		}

		private void ProgramThreadStart()
		{
			byte result = TransferRegions(PROGRAM_DEVICE, false);
			// PROGRAM_COMPLETE goes out only after every packet did; its failure also counts as 2.
			if (result == 1 && !SendPacket(Command(PROGRAM_COMPLETE)))
			{
				result = 2;
			}
			ProgramThreadResults = result;
		}

		private void VerifyThreadStart()
		{
			VerifyThreadResults = TransferRegions(GET_DATA, true);
		}

		private void ReadThreadStart()
		{
			ReadThreadResults = TransferRegions(GET_DATA, false);
		}

		private void EraseThreadStart()
		{
			EraseThreadResults = (byte)(SendPacket(Command(ERASE_DEVICE)) ? 1 : 2);
		}

		private void UnlockConfigThreadStart()
		{
			byte[] packet = Command(UNLOCK_CONFIG);
			// Byte 1 asks for the opposite of unlock_status: 1 while locked, 0 while unlocked;
			// unlock_status itself is not changed here.
			packet[1] = (byte)(unlock_status ? 0 : 1);
			UnlockConfigThreadResults = (byte)(SendPacket(packet) ? 1 : 2);
		}

		private void ResetThreadStart()
		{
			ResetThreadResults = (byte)(SendPacket(Command(RESET_DEVICE)) ? 1 : 2);
		}

		/// <summary>Sends the DSP image, then asks the device for length and byte sum of what it
		/// holds: 1 both match, 2 write failed, 3 no or another answer.</summary>
		private unsafe void FlashThreadStart()
		{
			uint sum = 0u;
			// Same right-aligned packets at byte offsets 0, bytesPerPacket, ..., while a 32-bit
			// byte sum builds up; e.g. 0x10, 0xFF, 0x01 sum to 0x110.
			for (uint offset = 0u; offset < dspDataLen; offset += bytesPerPacket)
			{
				byte size = (byte)Math.Min(bytesPerPacket, dspDataLen - offset);
				byte[] packet = Command(FLASH_DSP, offset, size);
				for (int i = 0; i < size; i++)
				{
					packet[PACKET_SIZE - size + i] = dspData[offset + i];
					sum += dspData[offset + i];
				}
				if (!SendPacket(packet))
				{
					FlashThreadResults = 2;
					return;
				}
			}
			byte[] reply = new byte[PACKET_SIZE];
			if (!SendPacket(Command(FLASH_DSP_STATUS)))
			{
				FlashThreadResults = 2;
				return;
			}
			// Status reply holds the length at bytes 1..4 and the sum at 5..8; both must equal
			// what was sent.
			bool ok = ReceivePacket(reply) && reply[0] == FLASH_DSP_STATUS && BitConverter.ToUInt32(reply, 1) == dspDataLen && BitConverter.ToUInt32(reply, 5) == sum;
			FlashThreadResults = (byte)(ok ? 1 : 3);
		}

		private void WriteRequestThreadStart()
		{
			// Sends whatever the caller left in wr_buffer; the read request blocks until a report
			// fills rd_buffer.
			WriteRequestThreadResults = (byte)(SendPacket(wr_buffer) ? 1 : 2);
		}

		private void ReadRequestThreadStart()
		{
			ReadRequestThreadResults = (byte)(ReceivePacket(rd_buffer) ? 1 : 2);
		}
	}
}
