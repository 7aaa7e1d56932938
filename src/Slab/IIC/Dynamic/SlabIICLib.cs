/*
 * Wraps the SLABHIDtoSMBus native library. It defines the library's return codes, status values,
 * limits and bit masks as constants, binds nine functions at run time to public delegate fields,
 * and declares the lock, USB configuration and string functions through DllImport. LoadLibrary()
 * first calls CloseLibrary, then tries the 32-bit and then the 64-bit file pair. For each pair it
 * copies the helper library to SLABHIDDevice.dll before loading the matching SMBus library and
 * resolving every delegate from the shared dllHandle. Callers must check its result or
 * SlabIICLibLoaded before using the delegates, which stay null until a load has resolved them.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Slab.IIC.Dynamic
{
    public class SlabIICLib
    {
        /// <summary>
        /// True only after LoadLibrary() has loaded one variant and resolved all nine delegates.
        /// CloseLibrary resets it to false.
        /// </summary>
        public static bool SlabIICLibLoaded = false;

        /// <summary>
        /// Handle of the currently loaded SMBus library, or IntPtr.Zero when none is loaded.
        /// LoadFunction resolves every delegate against it, so it must be set first.
        /// </summary>
        static IntPtr dllHandle = IntPtr.Zero;

        /// <summary>
        /// Plain library names. LoadLibrary() loads the file names with the _32bit and _64bit
        /// suffixes instead.
        /// </summary>
        private const string dllPath = "SLABHIDtoSMBus"; // Variable for Dll Name
        private const string dllHelperPath = "SLABHIDDevice"; //  Variable for Dll Name       
        
        // *********************************
        // SlabIICLib - SLABHIDtoSMBus.h
        // *********************************

        #region *** Defines ***

        // ******************
        // HID return values
        // ******************
        public const byte HID_SMBUS_SUCCESS                     = 0x00;
        /// <summary>
        /// The delegates and imports return int while these codes are bytes. The codes fall in 0x00
        /// to 0x05, 0x10 to 0x16 and 0xFF, so they do not form one contiguous range.
        /// </summary>
        public const byte HID_SMBUS_DEVICE_NOT_FOUND            = 0x01; // Device must have been disconnected.
        public const byte HID_SMBUS_INVALID_HANDLE              = 0x02; // Attempted to call a function() which requires an open device handle with a closed device
        public const byte HID_SMBUS_INVALID_DEVICE_OBJECT       = 0x03; // Usually due to insufficient memory on the host.
        public const byte HID_SMBUS_INVALID_PARAMETER           = 0x04; // An invalid function() parameter was specified.
        public const byte HID_SMBUS_INVALID_REQUEST_LENGTH      = 0x05; // The requested value is too large for the dewvice.
        public const byte HID_SMBUS_READ_ERROR                  = 0x10;
        public const byte HID_SMBUS_WRITE_ERROR                 = 0x11;
        public const byte HID_SMBUS_READ_TIMED_OUT              = 0x12;
        public const byte HID_SMBUS_WRITE_TIMED_OUT             = 0x13;
        public const byte HID_SMBUS_DEVICE_IO_FAILED            = 0x14; // Attempted Write/Read or Read/Write but failed on one or the other or both.
        public const byte HID_SMBUS_DEVICE_ACCESS_ERROR         = 0x15;
        public const byte HID_SMBUS_DEVICE_NOT_SUPPORTED        = 0x16;
        public const byte HID_SMBUS_UNKNOWN_ERROR               = 0xFF;


        // ******************
        // Status0 Values
        // ******************
        public const byte HID_SMBUS_S0_IDLE                     = 0x00;
        /// <summary>
        /// A status1 value has to be read against the status0 value, because the busy and error
        /// groups below reuse the same numbers. For example, 0x00 means address acked in the busy
        /// group but timeout nack in the error group.
        /// </summary>
        public const byte HID_SMBUS_S0_BUSY                     = 0x01;
        public const byte HID_SMBUS_S0_COMPLETE                 = 0x02;
        public const byte HID_SMBUS_S0_ERROR                    = 0x03;
        // Busy Status1
        public const byte HID_SMBUS_S1_BUSY_ADDRESS_ACKED       = 0x00;
        public const byte HID_SMBUS_S1_BUSY_ADDRESS_NACKED      = 0x01;
        public const byte HID_SMBUS_S1_BUSY_READING             = 0x02;
        public const byte HID_SMBUS_S1_BUSY_WRITING             = 0x03;
        // Error Status1    
        public const byte HID_SMBUS_S1_ERROR_TIMEOUT_NACK       = 0x00;
        public const byte HID_SMBUS_S1_ERROR_TIMEOUT_BUS_NOT_FREE = 0x01;
        public const byte HID_SMBUS_S1_ERROR_ARB_LOST           = 0x02;
        public const byte HID_SMBUS_S1_ERROR_READ_INCOMPLETE    = 0x03;
        public const byte HID_SMBUS_S1_ERROR_WRITE_INCOMPLETE   = 0x04;
        public const byte HID_SMBUS_S1_ERROR_SUCCESS_AFTER_RETRY = 0x05;

        
        // ***************
        // Strings
        // ***************
        public const uint HID_SMBUS_GET_VID_STR                 = 0x01;
        /// <summary>
        /// HID_SMBUS_DEVICE_STRLEN is 260, above the 255 a byte can hold, so it cannot be passed as
        /// the byte strlen of the string imports below. Those strings have their own 30-byte limits
        /// at the end of the defines.
        /// </summary>
        public const uint HID_SMBUS_GET_PID_STR                 = 0x02;
        public const uint HID_SMBUS_GET_PATH_STR                = 0x03;
        public const uint HID_SMBUS_GET_SERIAL_STR              = 0x04;
        public const uint HID_SMBUS_GET_MANUFACTURER_STR        = 0x05;
        public const uint HID_SMBUS_GET_PRODUCT_STR             = 0x06;
        public const uint HID_SMBUS_DEVICE_STRLEN               = 260;
        

        // ***************
        // SMBus limits
        // ***************
        public const uint HID_SMBUS_MIN_BIT_RATE                = 1;
        // max determined by the SMBUS clock circuits' highest count **MAX_SCLK_HIGH = 0xFFFF (circa 2012) and **SMB_MAX_FREQUENCY = 0xffffd4;
        public const UInt16 HID_SMBUS_MIN_TIMEOUT               = 0;
        /// <summary>
        /// Timeout and retry limits are UInt16, matching the UInt16 timeout and retry parameters of
        /// SetSmbusConfig. Both maxima are 1000.
        /// </summary>
        public const UInt16 HID_SMBUS_MAX_TIMEOUT               = 1000;
        public const UInt16 HID_SMBUS_MAX_RETRIES               = 1000;
        /*
        uint32       maxBitRate;           1 - 2^32-1           Recommended value of 200khz or lower, but it is technically only limited by the SMBus clock generator.
        uint8        address;        2 - 254              Device Address (Last bit is ignored)
        uint16       timeout;        0 - 1000             ms
        uint16       retries;        0 - 1000 
        */
        public const byte HID_SMBUS_MIN_ADDRESS                 = 0x02;
        public const byte HID_SMBUS_MAX_ADDRESS                 = 0xFE;

        // ***************
        // ReadRequest
        // ***************
        // note:  we give a uint16 from a DLLImport of a uint for our managed application
        // the uint you give could exceed your byteArray's size.  Below are what the
        // application allocates and what it should request for each read request type
        public const UInt16 HID_SMBUS_MIN_READ_REQUEST_SIZE     = 1;
        /// <summary>
        /// The request limit is a UInt16 (up to 512) while the response limit is a byte (61). These
        /// match the UInt16 numBytesToRead of ReadRequest and the byte bufferSize of
        /// GetReadResponse.
        /// </summary>
        public const UInt16 HID_SMBUS_MAX_READ_REQUEST_SIZE     = 512;
        public const byte HID_SMBUS_MIN_TARGET_ADDRESS_SIZE     = 1;
        public const byte HID_SMBUS_MAX_TARGET_ADDRESS_SIZE     = 16;
        public const byte HID_SMBUS_MAX_READ_RESPONSE_SIZE      = 61;
        
        public const byte HID_SMBUS_MIN_WRITE_REQUEST_SIZE      = 0x01;
        /// <summary>
        /// 0x3D is 61, the same as the read-response limit, and it fits the byte numBytesToWrite of
        /// WriteRequest.
        /// </summary>
        public const byte HID_SMBUS_MAX_WRITE_REQUEST_SIZE      = 0x3D;

        
        // ***************
        // Direction
        // ***************
        public const byte HID_SMBUS_DIRECTION_INPUT             = 0;
        public const byte HID_SMBUS_DIRECTION_OUTPUT            = 1;

        // ***************
        // PinMode
        // ***************
        public const byte HID_SMBUS_MODE_OPEN_DRAIN             = 0;
        public const byte HID_SMBUS_MODE_PUSH_PULL              = 1;

        // ***************
        // GPIO and Special Function
        // ***************
        public const byte HID_SMBUS_MASK_FUNCTION_GPIO_7_CLK    = 0x01;
        /// <summary>
        /// Each special-function mask is a single bit, so they can be ORed together, e.g. all three
        /// give 0x07. HID_SMBUS_GPIO_FUNCTION and HID_SMBUS_SPECIAL_FUNCTION are the values 0 and
        /// 1, not masks.
        /// </summary>
        public const byte HID_SMBUS_MASK_FUNCTION_GPIO_0_TXT    = 0x02;
        public const byte HID_SMBUS_MASK_FUNCTION_GPIO_1_RXT    = 0x04;
        public const byte HID_SMBUS_GPIO_FUNCTION               = 0;
        public const byte HID_SMBUS_SPECIAL_FUNCTION            = 1;
        // HID_SMB_MASK gpio_special_mask
        public const byte HID_SMBUS_MASK_GPIO_0                 = 0x01;
        /// <summary>
        /// One bit per pin: HID_SMBUS_MASK_GPIO_n is 1 shifted left by n. For example, GPIO_5 is
        /// 0x20, and GPIO_0 together with GPIO_7 is 0x81.
        /// </summary>
        public const byte HID_SMBUS_MASK_GPIO_1                 = 0x02;
        public const byte HID_SMBUS_MASK_GPIO_2                 = 0x04;
        public const byte HID_SMBUS_MASK_GPIO_3                 = 0x08;
        public const byte HID_SMBUS_MASK_GPIO_4                 = 0x10;
        public const byte HID_SMBUS_MASK_GPIO_5                 = 0x20;
        public const byte HID_SMBUS_MASK_GPIO_6                 = 0x40;
        public const byte HID_SMBUS_MASK_GPIO_7                 = 0x80;

        // Parts and Versions
        public const byte HID_SMBUS_PART_CP2112                 = 0x0C;

        // Locking usb Configuration 
        public const byte HID_SMBUS_LOCK_VID                        = 0x01;
        /// <summary>
        /// The lock masks are the single bits 0x01 to 0x80. HID_SMBUS_LOCK_UNLOCKED (0x01) has the
        /// same value as HID_SMBUS_LOCK_VID, so the two cannot be told apart by value alone.
        /// </summary>
        public const byte HID_SMBUS_LOCK_PID                        = 0x02;
        public const byte HID_SMBUS_LOCK_POWER                      = 0x04;
        public const byte HID_SMBUS_LOCK_POWER_MODE                 = 0x08;
        public const byte HID_SMBUS_LOCK_RELEASE_VERSION            = 0x10;
        public const byte HID_SMBUS_LOCK_MFG_STR                    = 0x20;
        public const byte HID_SMBUS_LOCK_PRODUCT_STR                = 0x40;
        public const byte HID_SMBUS_LOCK_SERIAL_STR                 = 0x80;
        public const byte HID_SMBUS_LOCK_UNLOCKED                   = 0x01;
        public const byte HID_SMBUS_LOCK_LOCKED                     = 0x00;

        // Setting this value to non-zero causes the transaction with the host to fail. 
        // Any value in the range is an error.                                      
        public const byte HID_SMBUS_BUS_POWER_MAX               = 0xFA;
        public const byte HID_SMBUS_BUS_POWER                       = 0x00;

        // Select values for setting the Host Self Powered configuration
        public const byte HID_SMBUS_SELF_POWER_VREG_DIS             = 0x01;
        public const byte HID_SMBUS_SELF_POWER_VREG_EN              = 0x02;

        public const byte HID_SMBUS_SET_VID                         = 0x01;
        /// <summary>
        /// The SET masks are distinct single bits from 0x01 to 0x10 and can be ORed, e.g. VID with
        /// PID gives 0x03. HID_SMBUS_SET_IGNORE and HID_SMBUS_SET_PROGRAM are the values 0 and 1,
        /// and the 1 overlaps HID_SMBUS_SET_VID.
        /// </summary>
        public const byte HID_SMBUS_SET_PID                         = 0x02;
        public const byte HID_SMBUS_SET_POWER                       = 0x04;
        public const byte HID_SMBUS_SET_POWER_MODE                  = 0x08;
        public const byte HID_SMBUS_SET_RELEASE_VERSION             = 0x10;
        public const byte HID_SMBUS_SET_IGNORE                      = 0x00;
        public const byte HID_SMBUS_SET_PROGRAM                     = 0x01;

        // Max length of the manufacturing, product, and serial strings.
        public const byte HID_SMBUS_CP2112_MFG_STRLEN           = 30;
        public const byte HID_SMBUS_CP2112_PRODUCT_STRLEN       = 30;
        public const byte HID_SMBUS_CP2112_SERIAL_STRLEN        = 30;
        #endregion

        #region *** Delegates ***
        // HidSmbus.h constants and wrapper functions
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate int HidSmbus_GetNumDevices(ref uint numDevices, UInt16 vid, UInt16 pid);

        /// <summary>
        /// Every delegate uses CallingConvention.Winapi and returns int. The ref parameters let
        /// native code write results back, such as the device handle from Open that the other calls
        /// then take.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate int HidSmbus_Open(ref System.IntPtr device, uint deviceNum, UInt16 vid, UInt16 pid);

        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate int HidSmbus_Close(IntPtr device);

        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate int HidSmbus_ReadRequest(IntPtr device, byte slaveAddress, UInt16 numBytesToRead);

        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate int HidSmbus_ForceReadResponse(IntPtr device, UInt16 numBytesToRead);

        /// <summary>
        /// bufferSize and numBytesRead are bytes, so a single call can describe at most 255 bytes.
        /// The managed buffer array is marshalled as a pointer to its data.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate int HidSmbus_GetReadResponse(IntPtr device, ref byte status, byte[] buffer, byte bufferSize, ref byte numBytesRead);

        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate int HidSmbus_WriteRequest(IntPtr device, byte slaveAddress, byte[] buffer, byte numBytesToWrite);

        /// <summary>
        /// The UInt32 bitRate and the UInt16 timeouts and retries match the types of the limits in
        /// the defines. autoReadRespond and sclLowTimeout are passed as int.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate int HidSmbus_SetSmbusConfig(IntPtr device, UInt32 bitRate, byte address, int autoReadRespond, UInt16 writeTimeout, UInt16 readTimeout, int sclLowTimeout, UInt16 transferRetries);

        [UnmanagedFunctionPointer(CallingConvention.Winapi)]
        public delegate int HidSmbus_Reset(IntPtr device);

        /// <summary>
        /// Null until LoadLibrary(path) assigns them. CloseLibrary leaves them set, so
        /// SlabIICLibLoaded, not a null check, tells whether the library is still loaded.
        /// </summary>
        public static HidSmbus_GetNumDevices GetNumDevices;
        public static HidSmbus_Open Open;
        public static HidSmbus_Close Close;
        public static HidSmbus_ReadRequest ReadRequest;
        public static HidSmbus_ForceReadResponse ForceReadResponse;
        public static HidSmbus_GetReadResponse GetReadResponse;
        public static HidSmbus_WriteRequest WriteRequest;
        public static HidSmbus_SetSmbusConfig SetSmbusConfig;
        public static HidSmbus_Reset Reset;
        #endregion        
        
        #region *** DLL Delegate Functions ***
        /// <summary>
        /// Unlike the delegates, these imports are resolved by the runtime on first call from a
        /// file named SLABHIDtoSMBus.dll. This happens independently of dllHandle and of which
        /// variant LoadLibrary() loaded.
        /// </summary>
        [DllImport("SLABHIDtoSMBus.dll")]
        public static extern int HidSmbus_SetLock(System.IntPtr device, byte lockValue);

        [DllImport("SLABHIDtoSMBus.dll")]
        public static extern int HidSmbus_GetLock(System.IntPtr device, ref byte lockValue);

        [DllImport("SLABHIDtoSMBus.dll")]
        public static extern int HidSmbus_SetUsbConfig(System.IntPtr device, UInt16 vid, UInt16 pid, byte power, byte powerMode, UInt16 releaseVersion, byte mask);

        [DllImport("SLABHIDtoSMBus.dll")]
        public static extern int HidSmbus_GetUsbConfig(System.IntPtr device, ref UInt16 vid, ref UInt16 pid, ref byte power, ref byte powerMode, ref UInt16 releaseVersion);

        [DllImport("SLABHIDtoSMBus.dll")]
        public static extern int HidSmbus_SetManufacturingString(System.IntPtr device, byte[] manufacturingString, byte strlen);

        /// <summary>
        /// The Get string calls fill a caller-supplied StringBuilder and report the length through
        /// ref strlen. The Set string calls take raw bytes and a byte length.
        /// </summary>
        [DllImport("SLABHIDtoSMBus.dll")]
        public static extern int HidSmbus_GetManufacturingString(System.IntPtr device, StringBuilder manufacturingString, ref byte strlen);

        [DllImport("SLABHIDtoSMBus.dll")]
        public static extern int HidSmbus_SetProductString(System.IntPtr device, byte[] productString, byte strlen);

        [DllImport("SLABHIDtoSMBus.dll")]
        public static extern int HidSmbus_GetProductString(System.IntPtr device, StringBuilder productString, ref byte strlen);

        [DllImport("SLABHIDtoSMBus.dll")]
        public static extern int HidSmbus_SetSerialString(System.IntPtr device, byte[] serialString, byte strlen);

        [DllImport("SLABHIDtoSMBus.dll")]
        public static extern int HidSmbus_GetSerialString(System.IntPtr device, StringBuilder serialString, ref byte strlen);

        #endregion

        #region *** DLL Load Library ***
        // loadLibrary/Wrapper
        private static T LoadFunction<T>(string name) where T : class
        {
           // Resolves the export by name in the library held in dllHandle, so LoadLibrary(path)
           // must have set the handle before this runs.
           IntPtr ptr = NativeCalls.GetProcAddress(dllHandle, name); 
           // Wraps the native pointer in a delegate of type T, so each call uses the calling
           // convention declared on that delegate type.
           Delegate function = Marshal.GetDelegateForFunctionPointer(ptr,typeof(T));
           return function as T;
        }

        // Compile for "Any CPU"
        private static bool LoadLibrary(string path)
        {
            // Any exception while loading or binding is caught below, which frees the library and
            // reports false.
            try
            {
                // LoadLibrary used to free from memory
                dllHandle = NativeCalls.LoadLibrary(path);
                // A failed load returns false with dllHandle still zero, so there is nothing to
                // free.
                if (dllHandle == IntPtr.Zero)
                    return false;

                // ********
                // DLL
                // ********
                SetSmbusConfig = LoadFunction<HidSmbus_SetSmbusConfig>("HidSmbus_SetSmbusConfig");
                WriteRequest = LoadFunction<HidSmbus_WriteRequest>("HidSmbus_WriteRequest");
                GetReadResponse = LoadFunction<HidSmbus_GetReadResponse>("HidSmbus_GetReadResponse");
                ForceReadResponse = LoadFunction<HidSmbus_ForceReadResponse>("HidSmbus_ForceReadResponse");
                ReadRequest =  LoadFunction<HidSmbus_ReadRequest>("HidSmbus_ReadRequest");
                Close = LoadFunction<HidSmbus_Close>("HidSmbus_Close");
                Open = LoadFunction<HidSmbus_Open>("HidSmbus_Open");
                Reset = LoadFunction<HidSmbus_Reset>("HidSmbus_Reset");
                GetNumDevices = LoadFunction<HidSmbus_GetNumDevices>("HidSmbus_GetNumDevices");

                // All nine functions are required. If any of them is null, the load counts as
                // failed.
                if (SetSmbusConfig == null || WriteRequest == null || GetReadResponse == null ||
                    ForceReadResponse == null || ReadRequest == null || Close == null ||
                    Open == null || Reset == null || GetNumDevices == null)
                    return false;
                else
                    return true;
            }
            catch (Exception)
            {
                // Free the library
                CloseLibrary();
                return false;
            }
        }

        public static bool LoadLibrary()
        {
            // Starts from a clean state by freeing any earlier handle and clearing
            // SlabIICLibLoaded. As a result, the 32-bit branch always runs when its file exists.
            CloseLibrary();

            try
            {
                // 32 Bit specific dll
                if (!SlabIICLibLoaded && System.IO.File.Exists("SLABHIDDevice_32bit.dll"))
                {
                    // The helper of this bitness is copied under the fixed name SLABHIDDevice.dll,
                    // overwriting any earlier copy, before the matching SMBus library is loaded.
                    System.IO.File.Copy("SLABHIDDevice_32bit.dll", "SLABHIDDevice.dll", true);
                    // Check internal .dll
                    if (LoadLibrary("SLABHIDtoSMBus_32bit.dll"))
                        SlabIICLibLoaded = true;
                }

                // 64 Bit specific dll
                if (!SlabIICLibLoaded && System.IO.File.Exists("SLABHIDDevice_64bit.dll"))
                {
                    // Reached when no 32-bit file exists or its load failed, e.g. in a 64-bit
                    // process. The copy then replaces the 32-bit SLABHIDDevice.dll written just
                    // above.
                    System.IO.File.Copy("SLABHIDDevice_64bit.dll", "SLABHIDDevice.dll", true);
                    // Check internal .dll
                    if (LoadLibrary("SLABHIDtoSMBus_64bit.dll"))
                        SlabIICLibLoaded = true;

                }
            }
            catch (Exception) { }

            // Exceptions from either copy or load are swallowed. The result is false unless one
            // variant loaded completely.
            return SlabIICLibLoaded;
        }

        public static void CloseLibrary()
        {
            // Free the library
            if (dllHandle != IntPtr.Zero)
                NativeCalls.FreeLibrary(dllHandle);

            // Reset even when the handle was already zero, so repeated calls are harmless and the
            // flag always ends false.
            dllHandle = IntPtr.Zero;
            SlabIICLibLoaded = false;
        }
        #endregion
    }
}
