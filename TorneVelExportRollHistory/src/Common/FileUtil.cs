/*
 * Builds filesystem paths rooted at the working directory, the launched executable's folder or a
 * per-user folder under local application data, and wraps file checks, directory creation and
 * shell opening. Each single-string combinePath overload wraps its argument in a one-element
 * array. The array overloads put their root segments first and pass everything to Path.Combine.
 */
using System;
using System.IO;
using System.Reflection;

namespace TorneVel.ExportRollHistory.Common {

    internal static class FileUtil {

        /// <summary>
        /// Resolved once when the class is first used, so later changes to the environment are not
        /// seen.
        /// </summary>
        private static readonly string LOCAL_APPLICATION_DATA = Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData);
        private const string APPLICATION_NAME = "TalvoBex";

        private static string getExeDir () {
            // Uses the entry assembly, so the folder is that of the launched executable, not of
            // the assembly holding this class.
            return getDirectoryName (Assembly.GetEntryAssembly ().Location);
        }

        public static string getFileName (string path) {
            return Path.GetFileName (path);
        }

        public static string getDirectoryName (string path) {
            return Path.GetDirectoryName (path);
        }

        public static bool exist (string path) {
            // FileInfo.Exists is true only for an existing file, so a directory path yields false.
            var f = new FileInfo (path);
            return f.Exists;
        }

        public static void createFileDirs (string path) {

            // An existing file needs nothing; otherwise its whole parent folder chain is created.
            if (exist (path)) {
                return;
            }

            createDirs (getDirectoryName (path));
        }

        public static void createDirs (string path) {

            // Since exist checks only files, an existing directory still reaches CreateDirectory,
            // which leaves it as is and builds any missing parents.
            if (exist (path)) {
                return;
            }

            Directory.CreateDirectory (path);
        }

        ///////////////////////////////////////////////////////////////////
        // パス操作
        ///////////////////////////////////////////////////////////////////

        public static string combinePathCur (string path) {
            return combinePathCur (new string[] { path });
        }
        public static string combinePathCur (string[] path) {
            var paths = new System.Collections.Generic.List<string> { Environment.CurrentDirectory };
            paths.AddRange (path);
            return combinePath (paths.ToArray ());
        }

        public static string combinePathExe (string path) {
            return combinePathExe (new string[] { path });
        }
        public static string combinePathExe (string[] path) {
            var paths = new System.Collections.Generic.List<string> { getExeDir () };
            paths.AddRange (path);
            return combinePath (paths.ToArray ());
        }

        public static string combinePathUser (string path) {
            return combinePathUser (new string[] { path });
        }
        public static string combinePathUser (string[] path) {
            // All per-user data lives under LocalApplicationData\TalvoBex, followed by the given
            // segments.
            var paths = new System.Collections.Generic.List<string> { LOCAL_APPLICATION_DATA, APPLICATION_NAME };
            paths.AddRange (path);
            return combinePath (paths.ToArray ());
        }

        public static string combinePath (string parent_path, string path) {
            return combinePath (new string[] { parent_path, path });
        }
        public static string combinePath (string[] paths) {
            // Path.Combine restarts at any rooted segment, so an absolute segment in the input
            // drops the root that was put before it.
            return Path.Combine (paths);
        }

        ///////////////////////////////////////////////////////////////////
        // 操作
        ///////////////////////////////////////////////////////////////////

        public static void openDir (string path) {
            // The path is handed unchanged to Process.Start.
            System.Diagnostics.Process.Start (path);
        }

        public static void openUrl (string path) {
            System.Diagnostics.Process.Start (path);
        }
    }
}
