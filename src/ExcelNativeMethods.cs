using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Functions required to solve the mysterious disappearing Excel report type
    /// </summary>
    class ExcelNativeMethods
    {
        /// <summary>
        /// Opens an existing compound storage object with read-write access.
        /// </summary>
        /// <param name="pwcsName">An Oem string that contains the name for the storage object to be opened.</param>
        /// <param name="pstgPriority">Pointer to the IStorage interface for a previous opening of the same file. If this member is null, a new IStorage object is produced.</param>
        /// <param name="grfMode">Creates the access modes for an object; created by the passing one or more STGM constants using a bitwise-OR operation.</param>
        /// <param name="snbExclude">SNB array of names to be excludes from a snapshot.</param>
        /// <param name="reserved">Expansion member reserved for future use that must be set to zero.</param>
        /// <param name="ppstgOpen">Address of an IStorage* variable that recieves the interface pointer to the open storage object.</param>
        /// <returns>If the function succeeds, the return value is S_OK. Otherwise, it is a COM Error.</returns>
        // http://msdn.microsoft.com/en-us/library/aa380002%28v=vs.85%29.aspx
        [DllImport("ole32.dll", CharSet = CharSet.Unicode)]
        public static extern int StgOpenStorage([In] string pwcsName,
                                                [In] IStorage pstgPriority,
                                                [In] STGM grfMode,
                                                [In] IntPtr snbExclude,
                                                uint reserved,
                                                out IStorage ppstgOpen);

        /// <summary>
        /// Determines whether the specified file is a storage object file.
        /// </summary>
        /// <param name="fileName">Array of characters containing the fully qualified path name of the file.</param>
        /// <returns>If the function succeeds, the return value is S_OK. Otherwise, it is an ole compund storage error code.</returns>
        // https://msdn.microsoft.com/en-us/library/windows/desktop/aa380005.aspx
        [DllImport("ole32.dll", CharSet = CharSet.Unicode)]
        public static extern int StgIsStorageFile([In] string fileName);






        /// <summary>
        /// Retrieve the specified user-defined property from a file.
        /// </summary>
        /// <param name="filePath">File to inspect.</param>
        /// <returns>The report type for the file or null.</returns>
        public static string GetStorageProperty(string filePath)
        {
            // Any nonzero result, including errors for a missing file, means the file is not an
            // OLE compound document, so there is no property set to read and null is returned.
            // Without the OLE library the file cannot be read as a compound document either.
            try
            {
                if (StgIsStorageFile(filePath) != 0)
                    return null;
            }
            catch (DllNotFoundException)
            {
                return null;
            }
            IStorage pnameStorage;
            // The storage is opened with share-exclusive mode only, and READ and DIRECT are both
            // zero, so this is a direct read-only open; it fails if another process holds the file
            // open.
            if (StgOpenStorage(filePath, null, STGM.SHARE_EXCLUSIVE, IntPtr.Zero, 0, out pnameStorage) != 0)
                return null;
            // The storage object also implements IPropertySetStorage; if the cast fails there is
            // no way to reach the document properties.
            IPropertySetStorage setStorage = pnameStorage as IPropertySetStorage;
            if (setStorage == null)
            {
                Marshal.ReleaseComObject(pnameStorage);
                return null;
            }

            try
            {
                // Open takes the format id by ref, so a local copy keeps the static readonly field
                // from being passed by reference.
                Guid fmtid = FMTID_UserDefinedProperties;
                IPropertyStorage propertyStorage;
                // A failed Open, such as when the user-defined section is absent, means there is
                // no property to read, so null is returned.
                if (setStorage.Open(ref fmtid, STGM.SHARE_EXCLUSIVE, out propertyStorage) != 0 || propertyStorage == null)
                    return null;
                PropertySpec[] rgpspec = new PropertySpec[1];
                PropertyVariant[] rgpvar = new PropertyVariant[1];
                try
                {
                    // Lpwstr selects lookup by property name, so the name pointer in the union is
                    // used rather than a numeric property id.
                    rgpspec[0].kind = PropertySpecKind.Lpwstr;
                    // The name is copied to unmanaged memory because the spec carries a raw
                    // pointer; the finally block frees it on every path.
                    rgpspec[0].data.name = Marshal.StringToHGlobalAuto("Agilent Report Type");
                    propertyStorage.ReadMultiple(1, rgpspec, rgpvar);
                    // Only an ANSI string value is accepted; any other type, or an empty variant
                    // when the property is missing, falls through and returns null.
                    if (rgpvar[0].vt == VarEnum.VT_LPSTR)
                    {
                        // The string is copied out of the variant's buffer and the variant itself
                        // is never cleared.
                        string ret = Marshal.PtrToStringAnsi(rgpvar[0].pointerValue);
                        return ret;
                    }
                }
                finally
                {
                    Marshal.FreeHGlobal(rgpspec[0].data.name);
                    Marshal.ReleaseComObject(propertyStorage);
                }
            }
            catch (COMException ce)
            {
                // A COMException is traced and swallowed, so callers see the same null as for any
                // file without the tag.
                Trace.WriteLineIf(ts.TraceError, String.Format("GetStorageProperty can't find report type for {0}: {1}", filePath, ce.Message));
            }
            finally
            {
                Marshal.ReleaseComObject(pnameStorage);
            }
            return null;
        }

        public static readonly Guid FMTID_UserDefinedProperties = new Guid("D5CDD505-2E9C-101B-9397-08002B2CF9AE");
        static private readonly TraceSwitch ts = new TraceSwitch("ExcelNativeMethods", "ExcelNativeMethods debug");


        /// <summary>
        /// Only ReadMultiple is declared. A vtable call binds by slot order, so adding members
        /// means declaring every earlier interface method in its exact order.
        /// </summary>
        [ComImport, Guid("00000138-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IPropertyStorage
        {
            [PreserveSig]
            int ReadMultiple(uint count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 0)]PropertySpec[] properties, [MarshalAs(UnmanagedType.LPArray, SizeConst = 0), Out]PropertyVariant[] values);
        }

        [ComImport, Guid("0000013A-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IPropertySetStorage
        {
            [PreserveSig]
            uint Create([In]ref Guid rfmtid, [In]IntPtr pclsid, [In]Int32 grfFlags, [In]STGM grfMode, ref IPropertyStorage propertyStorage);

            [PreserveSig]
            int Open([In]ref Guid rfmtid, [In]STGM grfMode, out IPropertyStorage propertyStorage);
        }

        /// <summary>
        /// Only the first method slot is declared; the storage is used here only as a source for
        /// the cast to IPropertySetStorage.
        /// </summary>
        [ComImport, Guid("0000000b-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IStorage
        {
            void CreateStream(string pwcsName, uint grfMode, uint reserved1, uint reserved2, out System.Runtime.InteropServices.ComTypes.IStream ppstm);
        }

        public enum PropertySpecKind : uint
        {
            Lpwstr = 0,
            PropId = 1
        }

        /// <summary>
        /// Both fields overlay offset zero to mirror the native union of a numeric id and a string
        /// pointer.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct PropertySpecData
        {
            [FieldOffset(0)]
            public UInt32 propertyId;

            [FieldOffset(0)]
            public IntPtr name;
        }

        public struct PropertySpec
        {
            public PropertySpecKind kind;
            public PropertySpecData data;
        }

        [StructLayout(LayoutKind.Explicit)]
        public struct PropertyVariant
        {
            [FieldOffset(0)]
            public System.Runtime.InteropServices.VarEnum vt;

            /// <summary>
            /// Offset 8 places the value after the type tag and its three reserved words, the
            /// native variant layout.
            /// </summary>
            [FieldOffset(8)]
            public IntPtr pointerValue;
        }

        /// <summary>
        /// Several members share the value zero (DIRECT, READ, FAILIFTHERE), so testing for them
        /// with a bitwise AND always gives false.
        /// </summary>
        [Flags]
        public enum STGM
        {
            DIRECT = 0,
            TRANSACTED = 0x00010000,
            SIMPLE = 0x08000000,
            READ = 0x00000000,
            WRITE = 0x00000001,
            READWRITE = 0x00000002,
            SHARE_DENY_NONE = 0x00000040,
            SHARE_DENY_READ = 0x00000030,
            SHARE_DENY_WRITE = 0x00000020,
            SHARE_EXCLUSIVE = 0x00000010,
            PRIORITY = 0x00040000,
            DELETEONRELEASE = 0x04000000,
            NOSCRATCH = 0x00100000,
            CREATE = 0x00001000,
            CONVERT = 0x00020000,
            FAILIFTHERE = 0x00000000,
            NOSNAPSHOT = 0x00200000,
            DIRECT_SWMR = 0x00400000
        }
    }
}
