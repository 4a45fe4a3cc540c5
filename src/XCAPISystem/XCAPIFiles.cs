/*
 * Holds the fixed install lists for the product as static arrays of FileListInfo, grouped by where
 * the files go: program files, the driver, System32, SysWOW64 and SDK files. Each public property
 * returns its array itself rather than a copy, so a change one caller makes to an array slot is
 * seen by every later reader. The private constructor keeps the class from being instantiated, so
 * everything is reached through the static properties.
 */
namespace XCAPISystem
{
    public sealed class XCAPIFiles
    {
        // No one should construct one of these.
        private XCAPIFiles() { }

        #region Properties

        public static FileListInfo[] ProductFiles
        {
            get
            {
                return XCAPIProgramFiles;
            }
        }

        public static FileListInfo[] DriverFiles
        {
            get
            {
                return XCAPIDriverFiles;
            }
        }

        public static string XCAPIDriverName
        {
            get
            {
                // Takes the name of the first driver entry, so the driver file must stay at index
                // 0 of XCAPIDriverFiles; with the single entry listed, this yields xcapi.sys.
                return XCAPIDriverFiles[0].Name;
            }
        }

        public static FileListInfo[] System32Files
        {
            get
            {
                return XCAPISystem32Files;
            }
        }

        public static FileListInfo[] SysWOW64Files
        {
            get
            {
                return XCAPISysWOW64Files;
            }
        }

        public static FileListInfo[] SdkFiles
        {
            get
            {
                return XCAPISDKFiles;
            }
        }

        // Program files
        private static FileListInfo[] XCAPIProgramFiles = new FileListInfo[] {
			new FileListInfo("xconfig.exe", FileListInfo.Attribute.Always),
			new FileListInfo("xmonitor.exe", FileListInfo.Attribute.Always),
			new FileListInfo("xmonservice.exe", FileListInfo.Attribute.Always),
			new FileListInfo("xconfig.exe", FileListInfo.Attribute.Always),
			new FileListInfo("xdiag.exe", FileListInfo.Attribute.Always),
			new FileListInfo("xcapisvc.exe", FileListInfo.Attribute.Always),
			new FileListInfo("XTest.exe", FileListInfo.Attribute.Always),
			new FileListInfo("XTraceAnalyzer.exe", FileListInfo.Attribute.Always),
			new FileListInfo("xfaxtune.exe", FileListInfo.Attribute.Always),
			new FileListInfo("xfinetune.exe", FileListInfo.Attribute.Always),
			new FileListInfo("XSnmp.dll", FileListInfo.Attribute.Always),
			new FileListInfo("XWmi.dll", FileListInfo.Attribute.Always),
			new FileListInfo("xreinit.exe", FileListInfo.Attribute.Always)
		};

        // Driver files
        private static FileListInfo[] XCAPIDriverFiles = new FileListInfo[] {
			new FileListInfo("xcapi.sys", FileListInfo.Attribute.Always)
		};

        /// <summary>
        /// Both the 32-bit and 64-bit CAPI DLLs are listed for System32, and each entry's attribute
        /// marks which bitness it applies to.
        /// </summary>
        private static FileListInfo[] XCAPISystem32Files = new FileListInfo[] {
			new FileListInfo("capi2032.dll", FileListInfo.Attribute.AlwaysOn32Bit),
			new FileListInfo("capi2064.dll", FileListInfo.Attribute.AlwaysOn64Bit)
		};

        /// <summary>
        /// Only the 32-bit DLL is listed for SysWOW64, with no bitness condition attached.
        /// </summary>
        private static FileListInfo[] XCAPISysWOW64Files = new FileListInfo[] {
			new FileListInfo("capi2032.dll", FileListInfo.Attribute.Always)
		};

        /// <summary>
        /// dssdk.dll is the only entry across these lists marked OnlyIfAvailable; every other file
        /// carries an Always-style rule.
        /// </summary>
        private static FileListInfo[] XCAPISDKFiles = new FileListInfo[] {
			new FileListInfo("xcsdk.dll", FileListInfo.Attribute.Always),
			new FileListInfo("dssdk.dll", FileListInfo.Attribute.OnlyIfAvailable),
		};

        #endregion
    }
}
