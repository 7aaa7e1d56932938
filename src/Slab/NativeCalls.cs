using System;
using System.Runtime.InteropServices;

namespace Slab
{
    /// <summary>
    /// The kernel32 calls that load the bridge libraries at run time.
    /// </summary>
    static class NativeCalls
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr LoadLibrary(string dllToLoad);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool FreeLibrary(IntPtr hModule);
    }
}
