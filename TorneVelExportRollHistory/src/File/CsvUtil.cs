/*
 * Saves one day's roll history as a Shift-JIS CSV under the user's data folder, checks whether
 * that day's file exists, and opens the folder of one base. save and exist build the same path
 * from the same arguments, so both must change together.
 */
using TorneVel.ExportRollHistory.Common;

using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System;

namespace TorneVel.ExportRollHistory.File {
    /// <summary>
    /// Layout is TalvoBex\login_id\RollHistory\base_name_base_id\yyyyMM\yyyyMMdd.csv.
    /// </summary>
    internal class CsvUtil {

        private const string DIR = "RollHistory";
        private const string FILE_NAME = "{0}.csv";

        public static void save (string login_id, DateTime date, string base_name, int base_id, List<string> lines) {

            // Invariant culture keeps Gregorian digits whatever the user's culture; yyyyMMdd names
            // the file and yyyyMM the month folder.
            var file_name = string.Format (FILE_NAME, date.ToString ("yyyyMMdd", CultureInfo.InvariantCulture));
            var dir = date.ToString ("yyyyMM", CultureInfo.InvariantCulture);
            // base_name and base_id are joined by an underscore, so "A" and 3 give the folder
            // "A_3".
            var path = FileUtil.combinePathUser (new string[] { login_id, DIR, string.Format ("{0}_{1}", base_name, base_id), dir, file_name });

            FileUtil.createFileDirs (path);

            // Overwrites any earlier file for the same day.
            using (var sw = new StreamWriter (path, false, System.Text.Encoding.GetEncoding ("shift-jis"))) {

                for (int i = 0; i < lines.Count; i++) {

                    // The last line gets no line break, so the file has no trailing newline; an
                    // empty list leaves an empty file.
                    if (i == lines.Count - 1) {
                        sw.Write (lines[i]);
                    } else {
                        sw.WriteLine (lines[i]);
                    }
                }
            }
        }

        public static bool exist (string login_id, DateTime date, string base_name, int base_id) {

            var file_name = string.Format (FILE_NAME, date.ToString ("yyyyMMdd", CultureInfo.InvariantCulture));
            var dir = date.ToString ("yyyyMM", CultureInfo.InvariantCulture);
            return FileUtil.exist (FileUtil.combinePathUser (new string[] { login_id, DIR, string.Format ("{0}_{1}", base_name, base_id), dir, file_name }));
        }

        public static void openDir (string login_id, string base_name, int base_id) {

            var path = FileUtil.combinePathUser (new string[] { login_id, DIR, string.Format ("{0}_{1}", base_name, base_id) });
            // Created first so the folder exists for the shell even before any day has been saved.
            FileUtil.createDirs (path);
            FileUtil.openDir (path);
        }
    }
}
