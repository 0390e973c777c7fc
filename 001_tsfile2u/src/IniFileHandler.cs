/*
 * Reads INI values through the Windows private-profile API and writes INI files by appending plain
 * text to them. A caller first runs CreateIniHeader, which deletes the file and writes one section
 * header, then calls appendIni once per key or note, so keys land under that header in call order.
 * Reads go through GetPrivateProfileString into a fixed 1024-character buffer, or through the ANSI
 * byte-array import when several NUL-separated names come back at once. ini2nud reads an integer
 * and fits it into a NumericUpDown.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;

namespace tsfile2u {
    class IniFileHandler {
        [System.Runtime.InteropServices.DllImport("KERNEL32.DLL")]
        public static extern uint GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, System.Text.StringBuilder lpReturnedString, uint nSize, string lpFileName);
        /// <summary>
        /// Same API bound to its ANSI entry point but filling a byte array, so the NUL separators
        /// inside a multi-name result are kept; only GetPrivateProfileStringList uses it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringA")]
        public static extern uint GetPrivateProfileStringByByteArray(string lpAppName, string lpKeyName, string lpDefault, byte[] lpReturnedString, uint nSize, string lpFileName);
        [DllImport("KERNEL32.DLL")]
        public static extern int GetPrivateProfileInt(string lpAppName, string lpKeyName, int nDefault, string lpFileName);
        [DllImport("KERNEL32.DLL")]
        public static extern uint WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);

        public static void CreateIniHeader(string ini_path, string iniApp) {
            InitializeIni(ini_path);
            AddIniHeader(ini_path, iniApp);
        }

        public static void InitializeIni(string ini_path) {
            // File.Delete does nothing when the file is absent, so this also works for a first
            // write.
            File.Delete(ini_path);
        }
        public static void AddIniHeader(string ini_path, string iniApp) {
            // Writes with Encoding.Default, the system ANSI code page, matching how the ANSI
            // profile functions read the file back.
            File.AppendAllText(ini_path, "[" + iniApp + "]\r\n", Encoding.Default);
        }

        public static string GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, string lpFileName) {
            StringBuilder temp = new StringBuilder(1024);
            // A value longer than the 1024-character buffer comes back truncated.
            GetPrivateProfileString(lpAppName, lpKeyName, lpDefault, temp, (uint)temp.Capacity, lpFileName);
            return temp.ToString();
        }
        public static string[] GetPrivateProfileStringList(string lpAppName, string lpKeyName, string lpDefault, string lpFileName) {
            byte[] buffer = new byte[1024 * 4];
            uint result = GetPrivateProfileStringByByteArray(lpAppName, lpKeyName, "", buffer, (uint)buffer.Length, lpFileName);
            if (result > 0) {
                // The trailing NUL is dropped before splitting, so no empty last entry appears:
                // for keys a and b the copied bytes are a,NUL,b,NUL, and trimming one leaves
                // a,NUL,b, which splits into {a, b}.
                string itemStr = Encoding.Default.GetString(buffer, 0, (int)result - 1);
                return itemStr.Split(new char[] { (char)0x0 });
            }
            else {
                return new String[0];
            }
        }

        internal static void appendIni(string iniPath, string iniApp, string iniKey, object value, string memo) {
            string line = "";
            // With an empty or null key only the memo is written, so a call can add a plain note
            // line.
            if (iniKey != null && iniKey != "") {
                line = iniKey + "=" + value.ToString() + "\r\n";
            }
            if (memo != null && memo != "") memo += "\r\n";
            File.AppendAllText(iniPath, line + memo, Encoding.Default);
        }

        internal static void ini2nud(NumericUpDown nud, string iniPath, string iniApp, string iniKey, int defaultValue) {
            int value = IniFileHandler.GetPrivateProfileInt(iniApp, iniKey, defaultValue, iniPath);
            // The control's Minimum and Maximum are passed along because setting Value outside
            // them throws ArgumentOutOfRangeException.
            nud.Value = CommonMethod.mathRange(value, (int)nud.Minimum, (int)nud.Maximum);
        }

    }
}
