/*
 * Tracks paths to delete later. CreateTemporaryDirectory makes a uniquely named folder and
 * registers it with the shared static instance, AddToCleanupList registers any other path, and
 * Cleanup deletes what it can. Paths that fail to delete stay listed for the next Cleanup, which
 * the finalizer also runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Dorvolor.DataTypes {
    public class TempFileManager {
        public static TempFileManager TempFileManagerInstance = new TempFileManager();

        private List<string> _cleanupList = new List<string>();
        public void AddToCleanupList(string filepath) {
            // Duplicates are ignored by exact string comparison, so the same path written two
            // different ways is listed twice.
            if (!_cleanupList.Contains(filepath))
                _cleanupList.Add(filepath);
        }

        public static string CreateTemporaryDirectory(string basePath = null) {
            if (string.IsNullOrEmpty(basePath))
                basePath = Path.GetTempPath();
            var temporaryDirectoryPathBase = basePath;
            // The random name, minus its extension, is appended straight to basePath, so basePath
            // must end with a separator. The trailing backslash marks the result as a folder path.
            var temporaryDirectoryPath = temporaryDirectoryPathBase + Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + "\\";

            while (Directory.Exists(temporaryDirectoryPath)) {
                temporaryDirectoryPath = temporaryDirectoryPathBase + Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + "\\";
            }

            Directory.CreateDirectory(temporaryDirectoryPath);
            TempFileManagerInstance.AddToCleanupList(temporaryDirectoryPath);
            return temporaryDirectoryPath;
        }

        public void Cleanup() {
            //Delete all files
            for (int i = _cleanupList.Count - 1; i >= 0; i--) {
                var fileName = _cleanupList[i];
                if (File.Exists(fileName)) {
                    try {
                        File.Delete(fileName);
                        _cleanupList.RemoveAt(i);
                    } catch {
                        //Exception occurs if file is locked
                    }
                }
            }

            //Delete all directories
            for (int i = _cleanupList.Count - 1; i >= 0; i--) {
                var folder = _cleanupList[i];
                if (Directory.Exists(folder)) {
                    try {
                        Directory.Delete(folder);
                        _cleanupList.RemoveAt(i);
                    } catch {
                        //Exception occurs if directory is not empty
                    }
                }
            }
        }

        ~TempFileManager() {
            Cleanup();
        }
    }
}
