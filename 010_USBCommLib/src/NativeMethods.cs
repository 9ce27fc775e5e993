/*
 * Declares the Win32 structures and P/Invoke entry points that the USB link uses to find the HID
 * device, open it and exchange reports, plus a C-runtime heap for blocks that must outlive a call.
 * CreateFileW wraps the raw import and stores its failure code at once in a per-thread field,
 * which GetLastError() reads back. Memory from malloc goes back through free or Delete, both from
 * the same C runtime.
 */
using System;
using System.Runtime.InteropServices;

namespace USBCommLib
{
	/// <summary>One memory region reported by the bootloader query: 9 bytes, Size in device addresses.</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct _MEMORY_REGION
	{
		public byte Type;

		/// <summary>
		/// Start in device addresses, not bytes: LoadHexFile multiplies it by bytesPerAddressInHex,
		/// so address 0x400 at 2 bytes per address begins at hex byte 0x800.
		/// </summary>
		public uint Address;

		public uint Size;
	}

	/// <summary>SetupAPI interface detail block; the UTF-16 DevicePath starts at offset 4.</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct _SP_DEVICE_INTERFACE_DETAIL_DATA_W
	{
		/// <summary>
		/// Size of the fixed header, not of the whole block: the caller sets 8 in a 64-bit process
		/// and 6 in a 32-bit one, as SetupAPI requires.
		/// </summary>
		public uint cbSize;

		/// <summary>
		/// Only the first character of the null-terminated path; the rest follows in the block
		/// allocated to the size SetupAPI reports.
		/// </summary>
		public char DevicePath;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct _SP_DEVICE_INTERFACE_DATA
	{
		/// <summary>
		/// Must hold sizeof this struct before SetupDiEnumDeviceInterfaces fills it.
		/// </summary>
		public uint cbSize;

		public Guid InterfaceClassGuid;

		public uint Flags;

		public UIntPtr Reserved;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct _DEV_BROADCAST_DEVICEINTERFACE_W
	{
		public uint dbcc_size;

		public uint dbcc_devicetype;

		public uint dbcc_reserved;

		public Guid dbcc_classguid;

		public char dbcc_name;
	}

	/// <summary>The native half of the library: the Windows calls it makes (kernel32, setupapi, hid,
	/// user32, the C runtime) and its own helpers.</summary>
	internal static unsafe class NativeMethods
	{
		public const uint DIGCF_PRESENT = 2u;

		public const uint DIGCF_DEVICEINTERFACE = 16u;

		/// <summary>
		/// Per thread, so a CreateFileW failure on one thread is not overwritten by a call on
		/// another before GetLastError reads it.
		/// </summary>
		[ThreadStatic]
		private static uint last_error;

		[DllImport("kernel32.dll", EntryPoint = "CreateFileW", SetLastError = true)]
		private static extern void* CreateFileNative(char* lpFileName, uint dwDesiredAccess, uint dwShareMode, void* lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, void* hTemplateFile);

		/// <summary>CreateFileW whose error GetLastError() reads afterwards (0 on success).</summary>
		public static void* CreateFileW(char* lpFileName, uint dwDesiredAccess, uint dwShareMode, void* lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, void* hTemplateFile)
		{
			void* handle = CreateFileNative(lpFileName, dwDesiredAccess, dwShareMode, lpSecurityAttributes, dwCreationDisposition, dwFlagsAndAttributes, hTemplateFile);
			// The error is taken right after the call, because later interop can replace the saved
			// value; -1 is INVALID_HANDLE_VALUE, and any other handle stores 0.
			last_error = (handle == (void*)(-1)) ? (uint)Marshal.GetLastWin32Error() : 0u;
			return handle;
		}

		public static uint GetLastError()
		{
			return last_error;
		}

		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern int ReadFile(void* hFile, void* lpBuffer, uint nNumberOfBytesToRead, uint* lpNumberOfBytesRead, void* lpOverlapped);

		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern int WriteFile(void* hFile, void* lpBuffer, uint nNumberOfBytesToWrite, uint* lpNumberOfBytesWritten, void* lpOverlapped);

		[DllImport("kernel32.dll")]
		public static extern int CloseHandle(void* hObject);

		[DllImport("kernel32.dll")]
		public static extern void Sleep(uint dwMilliseconds);

		[DllImport("setupapi.dll", SetLastError = true)]
		public static extern void* SetupDiGetClassDevsW(Guid* ClassGuid, char* Enumerator, void* hwndParent, uint Flags);

		[DllImport("setupapi.dll", SetLastError = true)]
		public static extern int SetupDiEnumDeviceInterfaces(void* DeviceInfoSet, void* DeviceInfoData, Guid* InterfaceClassGuid, uint MemberIndex, _SP_DEVICE_INTERFACE_DATA* DeviceInterfaceData);

		[DllImport("setupapi.dll", SetLastError = true)]
		public static extern int SetupDiGetDeviceInterfaceDetailW(void* DeviceInfoSet, _SP_DEVICE_INTERFACE_DATA* DeviceInterfaceData, _SP_DEVICE_INTERFACE_DETAIL_DATA_W* DeviceInterfaceDetailData, uint DeviceInterfaceDetailDataSize, uint* RequiredSize, void* DeviceInfoData);

		[DllImport("setupapi.dll")]
		public static extern int SetupDiDestroyDeviceInfoList(void* DeviceInfoSet);

		[DllImport("hid.dll")]
		public static extern void HidD_GetHidGuid(Guid* HidGuid);

		[DllImport("user32.dll", SetLastError = true)]
		public static extern void* RegisterDeviceNotificationW(IntPtr hRecipient, void* NotificationFilter, uint Flags);

		[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void* malloc(nuint size);

		[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void free(void* ptr);

		/// <summary>Deletes a block from malloc (the memory-region table).</summary>
		public static void Delete(void* ptr)
		{
			free(ptr);
		}
	}
}
