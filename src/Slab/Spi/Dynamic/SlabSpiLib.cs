/*
 * Loads the SPI bridge native library at run time and binds eight of its exports to static
 * delegates, instead of using DllImport. It also holds the numeric constants and marshaling
 * layouts that callers pass to those functions. LoadLibrary() must run and return true before any
 * delegate is called. It first releases any earlier module, then tries the 32-bit DLL name and
 * then the 64-bit one. CloseLibrary() frees the module and clears SpiLoaded, which stays true only
 * while a full set of exports is bound.
 */
using System;
using System.Runtime.InteropServices;

namespace Slab.Spi.Dynamic
{
    /// <summary>
    /// All members are static, so one loaded library and one set of delegates is shared by the
    /// whole process; two callers loading or closing at once would swap the delegates under each
    /// other.
    /// </summary>
    public class SlabSpiLib
    {
        #region Enum
        private enum SET_STATUS { SET_SUCCESS = 0, SET_FAIL = 1, SET_VERIFY_FAIL = 2 };
        #endregion

        #region Constants
        public const int MAX_PATH = 260;
        public const int BULK_PACKETSIZE = 64;
        public const int EP_BUFSIZE = 64;
        public const int CMD_SIZE = 8;
        public const int CMD_TIMEOUT_MS = 1000;				// Allow at most 1 second for each command.
        public const int STRING_DESCRIPTOR_SIZE = 256;
        public const int SIZE_PIN_CONFIG = 20;
        public const int WRITEREAD_MAX_BLOCKSIZE = 256;
        public const int CP213x_NUM_GPIO = 11;
        public const byte CSMODE_IDLE = 0x00;
        public const byte CSMODE_ACTIVE = 0x01;
        public const byte CSMODE_ACTIVE_OTHERS_IDLE = 0x02;
        public const int GPIO_MODE_INPUT = 0x00;
        public const int GPIO_MODE_OUTPUT_OD = 0x01;
        public const int GPIO_MODE_OUTPUT_PP = 0x02;
        public const int GPIO_MODE_CHIPSELECT = 0x03;
        /// <summary>
        /// Several mode names share 0x04 and 0x05 (RTR, event counter, clock out, SPI activity,
        /// suspend), so the number alone does not say which of them a pin uses.
        /// </summary>
        public const int GPIO_MODE__RTR_ACTLOW = 0x04;
        public const int GPIO_MODE__RTR_ACTHIGH = 0x05;
        public const int GPIO_MODE__EVTCNTR_RISING = 0x04;
        public const int GPIO_MODE__EVTCNTR_FALLING = 0x05;
        public const int GPIO_MODE__EVTCNTR_NEGPULSE = 0x06;
        public const int GPIO_MODE__EVTCNTR_POSPULSE = 0x07;
        public const int GPIO_MODE__CLK_OUT = 0x04;
        public const int GPIO_MODE__SPI_ACTIVITY = 0x04;
        public const int GPIO_MODE__SUSPEND = 0x04;
        public const int GPIO_MODE__SUSPENDBAR = 0x04;
        public const int UInt16_STRING_LEN = 60;
        public const int LONG_STRING_LEN_1 = 61;
        public const int LONG_STRING_LEN_2 = 63;

        // CMD PACKET
        public const UInt16 CMD_TRANSFER_DATA = 0x0000;
        /// <summary>
        /// The read, write and write-read sub-commands are distinct small values, while
        /// SUBCMD_MSB_RELEASE_BUS uses only the top bit, so it can be ORed onto any of them.
        /// </summary>
        public const int SUBCMD_READ = 0x00;
        public const int SUBCMD_WRITE = 0x01;
        public const int SUBCMD_WRITEREAD = 0x02;
        public const int SUBCMD_RTREAD = 0x04;
        public const byte SUBCMD_MSB_RELEASE_BUS = 0x80;
        /// <summary>
        /// Each SPICTL field is placed as value &lt;&lt; SHIFT and read back with MASK, then
        /// shifted down. For example, trailing edge (1&lt;&lt;5 = 0x20), active low (1&lt;&lt;4 =
        /// 0x10), push-pull (1&lt;&lt;3 = 0x08) and CLKRATE_1M5 (3) give a control byte of 0x3B.
        /// </summary>
        public const int SPICTL_CPHA_SHIFT = 5;
        public const byte SPICTL_CPHA_MASK = 0x20;
        public const int SPICTL_CPHA_LEADING_EDGE = 0x00;
        public const int SPICTL_CPHA_TRAILING_EDGE = 0x01;
        public const int SPICTL_CPOL_SHIFT = 4;
        public const byte SPICTL_CPOL_MASK = 0x10;
        public const int SPICTL_CPOL_ACTIVE_HIGH = 0x00;
        public const int SPICTL_CPOL_ACTIVE_LOW = 0x01;
        public const int SPICTL_CSMODE_SHIFT = 3;
        public const byte SPICTL_CSMODE_MASK = 0x08;
        public const int SPICTL_CSMODE_OPENDRAIN = 0x00;
        public const int SPICTL_CSMODE_PUSHPULL = 0x01;
        public const int SPICTL_CLKRATE_SHIFT = 0;
        /// <summary>
        /// The clock rate takes the low three bits, so it has exactly eight settings, 0x00 through
        /// 0x07.
        /// </summary>
        public const byte SPICTL_CLKRATE_MASK = 0x07;
        public const int SPICTL_CLKRATE_12M = 0x00;
        public const int SPICTL_CLKRATE_6M = 0x01;
        public const int SPICTL_CLKRATE_3M = 0x02;
        public const int SPICTL_CLKRATE_1M5 = 0x03;
        public const int SPICTL_CLKRATE_750K = 0x04;
        public const int SPICTL_CLKRATE_375K = 0x05;
        public const int SPICTL_CLKRATE_187K5 = 0x06;
        public const int SPICTL_CLKRATE_93K75 = 0x07;
        public const int bRESULT_PASS = 0x01;
        public const int bRESULT_FAIL = 0x00;

        #region USB SPI BRIDGE API ERROR CODE DEFINITIONS
        /// <summary>
        /// The system and unknown error codes are 32-bit values near UInt32.MaxValue, while every
        /// other code fits in a byte, so compare results against them as unsigned 32-bit numbers.
        /// </summary>
        public const UInt32 USB_SPI_ERRCODE_SYSTEM_ERROR = 0xFFFFFFFE;
        public const byte USB_SPI_ERRCODE_SUCCESS = 0x00;
        public const byte USB_SPI_ERRCODE_ALLOC_FAILURE = 0x01;
        public const byte USB_SPI_ERRCODE_INVALID_ENUM_VALUE = 0x02;
        public const byte USB_SPI_ERRCODE_NULL_POINTER = 0x03;
        public const byte USB_SPI_ERRCODE_INVALID_CHANNEL_INDEX = 0x04;
        public const byte USB_SPI_ERRCODE_INVALID_GPIO_MODE = 0x05;
        public const UInt32 USB_SPI_ERRCODE_UNKNOWN_ERROR = 0xFFFFFFFF;
        public const byte USB_SPI_ERRCODE_INVALID_PARAMETER = 0x10;
        public const byte USB_SPI_ERRCODE_INVALID_DEVICE_OBJECT = 0x11;
        public const byte USB_SPI_ERRCODE_DEVICE_NOT_FOUND = 0x20;
        public const byte USB_SPI_ERRCODE_USB_DEVICE_NOT_OPENED = 0x21;
        public const byte USB_SPI_ERRCODE_INVALID_HANDLE = 0x22;
        public const byte USB_SPI_ERRCODE_HWIF_DEVICE_ERROR = 0x30;
        public const byte USB_SPI_ERRCODE_HWIF_TRANSFER_TIMEOUT = 0x31;
        public const byte USB_SPI_ERRCODE_CONTROL_TRANSFER_ERROR = 0x50;
        public const byte USB_SPI_ERRCODE_INVALID_TRANSFER_SIZE = 0x51;
        public const byte USB_SPI_ERRCODE_PIPE_INIT_FAIL = 0x60;
        public const byte USB_SPI_ERRCODE_PIPE_QUERY_FAIL = 0x61;
        public const byte USB_SPI_ERRCODE_PIPE_WRITE_FAIL = 0x62;
        public const byte USB_SPI_ERRCODE_PIPE_READ_FAIL = 0x63;
        public const byte USB_SPI_ERRCODE_PIPE_ABORT_FAIL = 0x64;
        public const byte USB_SPI_ERRCODE_PIPE_FLUSH_FAIL = 0x65;
        public const byte USB_SPI_ERRCODE_PIPE_INVALID_ID = 0x66;
        public const byte USB_SPI_ERRCODE_READ_THREAD_CREATE_FAILURE = 0x70;
        public const byte USB_SPI_ERRCODE_READ_THREAD_NOT_RUNNING = 0x71;
        public const byte USB_SPI_ERRCODE_READ_THREAD_START_FAILURE = 0x72;
        public const byte USB_SPI_ERRCODE_DEVICE_RETURNED_TOO_MUCH_DATA = 0x80;
        #endregion

        #region Lock Byte Definitions
        /// <summary>
        /// Each lock flag is a single bit of a 16-bit word, so several can be combined with OR and
        /// tested with AND.
        /// </summary>
        public const UInt16 CP213x_LOCK_PRODUCT_STR_1 = 0x0001;
        public const UInt16 CP213x_LOCK_PRODUCT_STR_2 = 0x0002;
        public const UInt16 CP213x_LOCK_SERIAL_STR = 0x0004;
        public const UInt16 CP213x_LOCK_PIN_CONFIG = 0x0008;
        public const UInt16 CP213x_LOCK_VID = 0x0100;
        public const UInt16 CP213x_LOCK_PID = 0x0200;
        public const UInt16 CP213x_LOCK_POWER = 0x0400;
        public const UInt16 CP213x_LOCK_POWER_MODE = 0x0800;
        public const UInt16 CP213x_LOCK_RELEASE_VERSION = 0x1000;
        public const UInt16 CP213x_LOCK_MFG_STR_1 = 0x2000;
        public const UInt16 CP213x_LOCK_MFG_STR_2 = 0x4000;
        public const UInt16 CP213x_LOCK_TRANSFER_PRIORITY = 0x8000;
        #endregion

        #region Set Lock Byte Definitions
        /// <summary>
        /// These set flags are single bits of a byte and are a separate set from the 16-bit lock
        /// word above, so the two sets are not interchangeable.
        /// </summary>
        public const byte CP213x_SET_VID = 0x01;
        public const byte CP213x_SET_PID = 0x02;
        public const byte CP213x_SET_POWER = 0x04;
        public const byte CP213x_SET_POWER_MODE = 0x08;
        public const byte CP213x_SET_RELEASE_VERSION = 0x10;
        public const byte CP213x_SET_TRANSFER_PRIORITY = 0x80;
        #endregion

        #region String Length Definitions
        public const int MFG_STRLEN = 62;
        public const int PRODUCT_STRLEN = 62;
        public const int SERIAL_STRLEN = 30;
        #endregion

        #region GPIO Pin Definitions
        /// <summary>
        /// The pin indexes run 0 to 10, which gives the CP213x_NUM_GPIO count of 11.
        /// </summary>
        public const int CP213x_INDEX_GPIO_0 = 0x00;
        public const int CP213x_INDEX_GPIO_1 = 0x01;
        public const int CP213x_INDEX_GPIO_2 = 0x02;
        public const int CP213x_INDEX_GPIO_3 = 0x03;
        public const int CP213x_INDEX_GPIO_4 = 0x04;
        public const int CP213x_INDEX_GPIO_5 = 0x05;
        public const int CP213x_INDEX_GPIO_6 = 0x06;
        public const int CP213x_INDEX_GPIO_7 = 0x07;
        public const int CP213x_INDEX_GPIO_8 = 0x08;
        public const int CP213x_INDEX_GPIO_9 = 0x09;
        public const int CP213x_INDEX_GPIO_10 = 0x0A;

        #region Pin config masks
        /// <summary>
        /// The pin config masks are one bit per pin in a 16-bit word. SCK, MISO and MOSI take the
        /// lowest three bits, and the GPIO bits follow above them.
        /// </summary>
        public const UInt16 CP213x_MASK_SCK = 0x0001;
        public const UInt16 CP213x_MASK_MISO = 0x0002;
        public const UInt16 CP213x_MASK_MOSI = 0x0004;
        public const UInt16 CP213x_MASK_GPIO_0 = 0x0008;
        public const UInt16 CP213x_MASK_GPIO_1 = 0x0010;
        public const UInt16 CP213x_MASK_GPIO_2 = 0x0020;
        public const UInt16 CP213x_MASK_GPIO_3 = 0x0040;
        public const UInt16 CP213x_MASK_GPIO_4 = 0x0080;
        public const UInt16 CP213x_MASK_GPIO_5 = 0x0100;
        public const UInt16 CP213x_MASK_GPIO_6 = 0x0400;
        public const UInt16 CP213x_MASK_GPIO_7 = 0x0800;
        public const UInt16 CP213x_MASK_GPIO_8 = 0x1000;
        public const UInt16 CP213x_MASK_GPIO_9 = 0x2000;
        public const UInt16 CP213x_MASK_GPIO_10 = 0x4000;
        #endregion
        #endregion

        #region Delay Constants
        /// <summary>
        /// The four delay flags are separate bits, ORed together into SPI_DELAY.delay_mode or the
        /// delayMode argument of SetSpiDelay.
        /// </summary>
        public const byte SPI_INTERBYTE_DELAY_MASK = 0x01;
        public const byte SPI_CS_POSTASSERT_DELAY_MASK = 0x02;
        public const byte SPI_CS_PREDEASSERT_DELAY_MASK = 0x04;
        public const byte SPI_CS_TOGGLE_MASK = 0x08;
        #endregion
        #endregion

        #region Structs
        /// <summary>
        /// These are classes, not structs, so they are reference types; sequential layout keeps the
        /// declared field order when they are marshaled. With default packing the fields fill 8
        /// bytes (1+1+2+2+2) with no padding.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class SETUP_PACKET
        {
            public byte RequestType;
            public byte Request;
            public UInt16 Value;
            public UInt16 Index;
            public UInt16 Length;
        }

        /// <summary>
        /// Sequential layout gives 18 bytes with no padding: each UInt16 lands on an even offset
        /// (2, 8, 10, 12). That matches the size of a standard USB device descriptor.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class DEVICE_DESCRIPTOR
        {
            public byte bLength;
            public byte bDescriptorType;
            public UInt16 bcdUSB;
            public byte bDeviceClass;
            public byte bDeviceSubClass;
            public byte bDeviceProtocol;
            public byte bMaxPacketSize0;
            public UInt16 idVendor;
            public UInt16 idProduct;
            public UInt16 bcdDevice;
            public byte iManufacturer;
            public byte iProduct;
            public byte iSerialNumber;
            public byte bNumConfigurations;
        }

        // For writes or writes followed by reads.
        [StructLayout(LayoutKind.Sequential)]
        public class SPI_CMD
        {
            /// <summary>
            /// Sequential layout puts Cmd at 0, SubCmd at 2 and Len at 4, then the three UInt32
            /// fields at 8, 12 and 16, for 20 bytes in all.
            /// </summary>
            public UInt16 Cmd;
            public UInt16 SubCmd;
            public UInt32 Len;
            // First, this tells the DLL how fast to attempt USB transfers.
            //   If "Len" is bigger than this number, the DLL will split it up
            //   into multiple calls.  So, a value of 0 (or any value larger than
            //   the maximum packet size) will cause the DLL to try and transfer
            //   more than 64 bytes at a time, so 64 seems like a good number to use
            //   when coding using this C# HID class.  This number must be a multiple
            //   of 4 and should be <= BULK_PACKETSIZE.
            // Second, if a read is needed after this packet is written, the DLL will 
            //   split the reads up into blocks of this size.
            public UInt32 blockSize; // Used for both reading and writing,
                                     // min(length or blockSize) is a packet size.

            //  Packets will continue to get sent until "Len" number of bytes are written.
            //  At least 250ms is needed for this timeout.
            public UInt32 timeoutMs;
            // How many bytes were actually written or read.
            public UInt32 res;
        }

        /* also used on Read/Write followed by read
         * note: all values are constrained to > 0 except for
         * postAssertDelay, this can be 0.
           delayMode dictates which delays are applied per transaction.
           For example to get a 5ms preassert delay and a 7ms postassert delay.
           delay_mode = delay_mode | SPI_CS_PREASSERT_DELAY_MASK;
           delay_mode = delay_mode | SPI_CS_POSTASSERT_DELAY_MASK;
           gCP213xDevice.preassertDelay = 5;
           gCP213xDevice.postassertDelay = 7;
           CP213x_SetSpiDelay(handle, channel, delay_mode
                             , 0, postassertDelay, preassertDelay);
         */
        [StructLayout(LayoutKind.Sequential)]
        public class SPI_DELAY
        {
            /// <summary>
            /// Default packing inserts one padding byte after delay_mode, so interByteDelay sits at
            /// offset 2 and the class marshals as 8 bytes.
            /// </summary>
            public byte delay_mode;
            public UInt16 interByteDelay;
            public UInt16 postAssertDelay;
            public UInt16 preDeassertDelay;
        }

        #endregion

        #region Delegates
        /// <summary>
        /// CallingConvention.Winapi means stdcall on 32-bit Windows. Each delegate's signature must
        /// match the export it is bound to, or the stack and arguments will be corrupted when it is
        /// called.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate int CP213x_GetNumDevices(ref UInt32 numDevices);

        /// <summary>
        /// The handle written into phDevice is the hDevice value that the other delegates take, and
        /// it is released with Close.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate int CP213x_OpenByIndex(UInt32 deviceIndex, ref IntPtr phDevice);

        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate int CP213x_Close(IntPtr hDevice);

        /// <summary>
        /// With [Out], the marshaler copies the native writes back into the managed array. The
        /// caller must therefore allocate the array at least as large as the native side fills.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate int CP213x_GetSpiControlBytes(IntPtr hDevice, [Out] byte[] controlBytes);

        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate int CP213x_SetSpiControlByte(IntPtr hDevice, byte channel, byte controlByte);

        /// <summary>
        /// [In] copies the buffer to native code only, and pBytesActuallyWritten returns the count
        /// that was really sent, which can be less than length after a timeout.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate int CP213x_TransferWrite(IntPtr hDevice, [In] byte[] pWriteBuf, UInt32 length, bool releaseBusAfterTransfer, UInt32 timeoutMs, ref UInt32 pBytesActuallyWritten);

        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate int CP213x_SetSpiDelay(IntPtr hDevice, byte channel, byte delayMode, UInt16 interByteDelay, UInt16 postAssertDelay, UInt16 preDeassertDelay);

        /// <summary>
        /// The caller must allocate pReadBuf with at least length bytes before the call.
        /// pBytesActuallyRead reports how many of those bytes were filled.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate int CP213x_TransferReadSync(IntPtr hDevice, [Out] byte[] pReadBuf, UInt32 length, bool releaseBusAfterTransfer, UInt32 timeoutMs, ref UInt32 pBytesActuallyRead);
        #endregion

        #region DllImports

        // "SLAB_USB_SPI" is called from 32-bit system only with SLAB_USB_SPI.dll name, 
        // "SLAB_USB_SPI_64bit" is called from 64-bit system only with SLAB_USB_SPI_64bit.dll name, and
        // "SLAB_USB_SPI_32bit" is called from 32-bit system only with SLAB_USB_SPI_32bit.dll name.
        // Async parallel call use LoadLibrary() instead, which is able to load SLAB_USB_SPI 64bit dll or SLAB_USB_SPI 32bit dll
        //   automatically with no need to recompile for both platform.
        // Function prototype is dynamically loaded by GetProcAddress() instead of DLLImport function.
        private const string dllPath = "SLAB_USB_SPI";

        /// <summary>
        /// These stay null until LoadLibrary() succeeds. Calling one then throws
        /// NullReferenceException, and after CloseLibrary() they refer into a module that has been
        /// freed, so call them only while SpiLoaded is true.
        /// </summary>
        public static CP213x_GetNumDevices GetNumDevices;
        public static CP213x_OpenByIndex OpenByIndex;
        public static CP213x_Close Close;
        public static CP213x_GetSpiControlBytes GetSpiControlBytes;
        public static CP213x_SetSpiControlByte SetSpiControlByte;
        public static CP213x_SetSpiDelay SetSpiDelay;
        public static CP213x_TransferWrite TransferWrite;
        public static CP213x_TransferReadSync TransferReadSync;
        #endregion

        /// <summary>
        /// SpiLoaded is set only by the public LoadLibrary() and cleared by CloseLibrary(), so it
        /// reflects whether the last load attempt bound all eight functions.
        /// </summary>
        public static bool SpiLoaded = false;
        static IntPtr dllHandle = IntPtr.Zero;
        // Use GetProcAddress() with CallingConvention.Winapi to import a function prototype
        // from SLAB_USB_SPI_64bit.dll or SLAB_USB_SPI_32bit.dll dynamically.
        private static T LoadFunction<T>(string name) where T : class
        {
            // GetProcAddress returns zero for a missing export. GetDelegateForFunctionPointer
            // throws on a zero pointer, and the catch in LoadLibrary(string) then turns that into
            // a false result.
            IntPtr address = NativeCalls.GetProcAddress(dllHandle, name);
            // The delegate type T supplies the signature and calling convention, and the returned
            // delegate calls straight into the native address.
            System.Delegate function = Marshal.GetDelegateForFunctionPointer(address, typeof(T));
            return function as T;
        }

        /// <summary>
        /// Returns true only when the module loads and all eight exports resolve to non-null
        /// delegates. Any exception frees the module through CloseLibrary() and returns false.
        /// </summary>
        private static bool LoadLibrary(string path)
        {
            try
            {
                // import SLAB_USB_SPI_64bit or SLAB_USB_SPI_32bit
                dllHandle = NativeCalls.LoadLibrary(path);

                // A zero handle means the DLL could not be found or could not be loaded into this
                // process, for example because its bitness is wrong.
                if (dllHandle == IntPtr.Zero)
                    return false;

                // get entry function prototype
                GetNumDevices = LoadFunction<CP213x_GetNumDevices>("CP213x_GetNumDevices");
                OpenByIndex = LoadFunction<CP213x_OpenByIndex>("CP213x_OpenByIndex");
                Close = LoadFunction<CP213x_Close>("CP213x_Close");
                GetSpiControlBytes = LoadFunction<CP213x_GetSpiControlBytes>("CP213x_GetSpiControlBytes");
                SetSpiControlByte = LoadFunction<CP213x_SetSpiControlByte>("CP213x_SetSpiControlByte");
                TransferWrite = LoadFunction<CP213x_TransferWrite>("CP213x_TransferWrite");
                SetSpiDelay = LoadFunction<CP213x_SetSpiDelay>("CP213x_SetSpiDelay");
                TransferReadSync = LoadFunction<CP213x_TransferReadSync>("CP213x_TransferReadSync");
                // The delegate fields are assigned one at a time, so on failure some of them may
                // already hold delegates from this attempt.
                return (GetNumDevices != null &&
                        OpenByIndex != null &&
                        Close != null &&
                        GetSpiControlBytes != null &&
                        SetSpiControlByte != null &&
                        TransferWrite != null &&
                        SetSpiDelay != null &&
                        TransferReadSync != null
                         );
            }
            catch (Exception)
            {
                // CloseLibrary also clears SpiLoaded, so a failed attempt never leaves the flag
                // set.
                CloseLibrary();
                return false;
            }
        }
        public static bool LoadLibrary()
        {
            // Freeing any earlier module first means a reload starts from a zero handle and a
            // false SpiLoaded flag.
            CloseLibrary();
            // The 32-bit name is tried first. In a 64-bit process Windows will not load a 32-bit
            // image, so that load fails and the 64-bit name is tried next; in a 32-bit process the
            // first name loads.
            if (LoadLibrary("SLAB_USB_SPI_32bit.dll"))
            {
                SpiLoaded = true;
            }
            else
            {
                // Reached only when the 32-bit attempt returned false, whether from a load
                // failure, a missing export or an exception.
                if (LoadLibrary("SLAB_USB_SPI_64bit.dll"))
                    SpiLoaded = true;
            }
            // False here means neither DLL gave a complete set of exports, and every delegate
            // field should be treated as unusable.
            return SpiLoaded;
        }
        public static void CloseLibrary()
        {
            // Guarding on a zero handle makes repeated calls harmless: FreeLibrary runs only once
            // for each successful load.
            if (dllHandle != IntPtr.Zero)
                NativeCalls.FreeLibrary(dllHandle);
            // The handle is reset even when it was already zero, so the next load always starts
            // clean.
            dllHandle = IntPtr.Zero;
            SpiLoaded = false;
        }

    }
}
