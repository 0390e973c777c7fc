/*
 * Registers, looks up and removes a per-user association between a file extension and the running
 * executable in the Windows registry. Registration writes the extension's Explorer FileExts entry
 * (Application and UserChoice Progid), then writes the same class data (description, shell verb
 * command, default icon) both under HKEY_CLASSES_ROOT and under the per-user
 * Software\Classes\Applications key. Both sets of keys are named after the executable's file name.
 * Lookups follow the FileExts Application value into the Applications key to read a verb's command
 * line, and then pull the executable or ini path out of it. Removal clears the FileExts entry only
 * while it still points at this executable, then deletes both class trees.
 */
using System;
using Microsoft.Win32;

namespace tsfile2u {
    class ExtensionControl {
        /// <summary>
        /// Returns false for a null or empty extension without touching the registry. Example: with
        /// the executable at C:\app\x.exe, option "-p" and verb "open", FileExts\.ts gets
        /// Application and Progid "x.exe", and each class key gets the command "\"C:\app\x.exe\" -p
        /// \"%1\"".
        /// </summary>
        public static bool EntryExtension(string extension, string option, string description, string verb, string verb_description, int iconIndex) {
            if (extension == null || extension == "") {
                return false;
            }

            // The file name alone is the Progid and class key name, so copies of the program in
            // different folders share the same keys.
            string filetype = getFileType();
            
            try {
                RegistryKey BaseKey;
                RegistryKey OpenMethod;
                RegistryKey Shell;
                // CreateSubKey opens the key if it exists, so registering again overwrites values
                // instead of failing.
                BaseKey = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\FileExts");
                Shell = BaseKey.CreateSubKey(extension);
                Shell.SetValue("Application", filetype);
                OpenMethod = Shell.CreateSubKey("UserChoice");
                OpenMethod.SetValue("Progid", filetype);
                OpenMethod.Close();
                Shell.Close();
                BaseKey.Close();

                RegistryKey appRootKey = getAppRootKey();
                // entryClassesKey closes the key it is handed, so each call gets its own freshly
                // created key. The Applications copy is the one FindAssociatedExecutableFile reads
                // back.
                entryClassesKey(Registry.ClassesRoot.CreateSubKey(filetype), option, description, verb, verb_description, iconIndex);
                entryClassesKey(appRootKey.CreateSubKey(filetype), option, description, verb, verb_description, iconIndex);

                return true;
            }
            catch (Exception ex) {
                CommonLog.show_error("関連付け登録に失敗しました。", ex);
                return false;
            }
        }

        private static string getFileType() {
            return System.IO.Path.GetFileName(System.Windows.Forms.Application.ExecutablePath);
        }
        private static RegistryKey getAppRootKey() {
            return Registry.CurrentUser.CreateSubKey("Software\\Classes\\Applications");
        }
        /// <summary>
        /// Writes the description as the default value, an optional shell\&lt;verb&gt; key, its
        /// command, and an optional DefaultIcon. When verb_description is null or empty, verb is
        /// ignored and "command" is created directly under the root key.
        /// </summary>
        private static void entryClassesKey(RegistryKey shellkey, string option, string description, string verb, string verb_description, int iconIndex) {
            string command = "\"" + System.Windows.Forms.Application.ExecutablePath + "\" " + option + " \"%1\"";
            
            string filetype = getFileType();
            string iconstr = System.Windows.Forms.Application.ExecutablePath;
            RegistryKey rootkey = shellkey;

            if(description != null && description.Length > 0){
                shellkey.SetValue("", description);
            }

            if(verb_description != null && verb_description.Length > 0){
                shellkey = shellkey.CreateSubKey((@"shell\" + verb));
                shellkey.SetValue("", verb_description);
            }

            RegistryKey verbkey = shellkey;
            shellkey = shellkey.CreateSubKey("command");
            shellkey.SetValue("", command);
            shellkey.Close();
            // The verb key is closed only when it is a subkey created here. The root stays open
            // because DefaultIcon is created under it below.
            if (verbkey != rootkey) verbkey.Close();

            // A negative index skips the icon; index 0 gives "C:\app\x.exe,0".
            if(iconIndex >= 0){
                RegistryKey iconkey = rootkey.CreateSubKey("DefaultIcon");
                iconkey.SetValue("", iconstr + "," + iconIndex.ToString());
                iconkey.Close();
            }
            rootkey.Close();
        }

        /// <summary>
        /// Returns true even when nothing was registered. An extension now opened by another
        /// program keeps its FileExts entry.
        /// </summary>
        public static bool DeleteExtension(string extension)
        {
            if (extension == null || extension == "") {
                return false;
            }
            string filetype = getFileType();
            try
            {
                if (IsAssociatedExecutable(extension, System.Windows.Forms.Application.ExecutablePath))
                {
                    RegistryKey BaseKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\FileExts", true);
                    if (BaseKey != null)
                    {
                        RegistryKey OpenMethod = BaseKey.CreateSubKey(extension);
                        // The false arguments make a missing value or subkey a no-op instead of an
                        // exception.
                        OpenMethod.DeleteValue("Application", false);
                        OpenMethod.DeleteSubKeyTree("UserChoice", false);
                        OpenMethod.Close();
                    }
                }

                // Probes with OpenSubKey first because DeleteSubKeyTree throws when the key is
                // absent.
                RegistryKey rkey = Registry.ClassesRoot.OpenSubKey(filetype);
                if (rkey != null)
                {
                    rkey.Close();
                    Registry.ClassesRoot.DeleteSubKeyTree(filetype);
                }

                RegistryKey appRootKey = getAppRootKey();
                rkey = appRootKey.OpenSubKey(filetype);
                if (rkey != null)
                {
                    rkey.Close();
                    appRootKey.DeleteSubKeyTree(filetype);
                }
                return true;
            }
            catch (Exception ex)
            {
                CommonLog.show_error("関連付け削除に失敗しました。", ex);
                return false;
            }
        }

        /// <summary>
        /// Returns null when the extension has no FileExts entry, no Application value, or no
        /// command for verb extra. Otherwise it returns the raw command string stored by
        /// entryClassesKey.
        /// </summary>
        public static string FindAssociatedExecutableFile(string extName, string extra) {
            RegistryKey BaseKey = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\FileExts");
            RegistryKey OpenMethod = BaseKey.OpenSubKey(extName);
            BaseKey.Close();
            if (OpenMethod == null) {
                return null;
            }
            string appName = (string)OpenMethod.GetValue("Application");
            OpenMethod.Close();
            // No application: Windows finds no key "\shell\...", where Mono throws.
            if (appName == null) {
                return null;
            }

            // Only the per-user Applications key is searched, not HKEY_CLASSES_ROOT.
            RegistryKey classesRoot = getAppRootKey();
            RegistryKey Shell = classesRoot.OpenSubKey(String.Format(@"{0}\shell\{1}\command", appName, extra));
            classesRoot.Close();
            if (Shell == null) {
                return null;
            }
            string command = (string)Shell.GetValue("");
            Shell.Close();
            return command;
        }

        public static string FindAssociatedExecutableFile(string extName) {
            return FindAssociatedExecutableFile(extName, "open");
        }

        /// <summary>
        /// A command starting with a quote is split on quotes, so "\"C:\app\x.exe\" -p \"%1\""
        /// yields "", "C:\app\x.exe", " -p ", "%1", "". Other commands are split on spaces. Returns
        /// "" rather than null when no command is found.
        /// </summary>
        public static string FindAssociatedExecutableFileName(string extName) {
            string command = FindAssociatedExecutableFile(extName, "open");
            if (command != null) {
                if (command.IndexOf("\"") == 0) {
                    return CommonMethod.getFilePathFromArgs(command.Split("\"".ToCharArray()), ".exe");
                }
                return CommonMethod.getFilePathFromArgs(command.Split(" ".ToCharArray()), ".exe");
            }
            return "";
        }

        public static bool IsAssociatedExecutable(string extName, string exePath) {
            string exeFile = FindAssociatedExecutableFileName(extName);
            if (exeFile == null || exeFile == "") {
                return false;
            }
            // FileInfo turns both paths into full paths before the ordinal string comparison, so a
            // relative and an absolute form of one path compare equal.
            System.IO.FileInfo fia = new System.IO.FileInfo(exeFile);
            System.IO.FileInfo fib = new System.IO.FileInfo(exePath);
            return fia.FullName == fib.FullName;
        }

        public static string FindAssociatedExecutableIni(string extName) {
            string command = FindAssociatedExecutableFile(extName, "open");
            if (command != null) {
                // Unlike FindAssociatedExecutableFileName, this always splits on spaces, even for
                // quoted commands.
                return CommonMethod.getFilePathFromArgs(command.Split(" ".ToCharArray()), ".ini");
            }
            return "";
        }

    }
}
