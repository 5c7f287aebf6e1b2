using System.Diagnostics;

namespace VPProv {
    /// <summary>
    /// Opens files through the system shell (the product update starts its installer with it).
    /// </summary>
    public static class ProvAccess {
        /// <summary>
        /// Starts the file with the given arguments; true when a process was started.
        /// </summary>
        public static bool ShellOpenFile(string path, string args) {
            using (Process process = Process.Start(new ProcessStartInfo(path, args) { UseShellExecute = true }))
                return process != null;
        }
    }
}
