/*
 * Static helpers that create, delete, copy, move and list files and folders, each built on
 * System.IO calls. Most methods catch every exception, log it through CILogger.Logger when that
 * logger is set, and return false instead of throwing. GetFiles, GetFileList and GetDirectoryList
 * have no try block, so their exceptions reach the caller. copyDirectory works with the private
 * copyFile: it copies one level of files, then recurses into each subfolder. The create and delete
 * methods count an already-satisfied state, such as a folder that already exists, as success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ILoggerLib;
using Evrenor.ClassLib;

namespace CDirectoryDealLib
{
    public class CDirDeal
    {
        /// <summary>
        /// Evaluated in the static initializer, so it resolves to CDirDeal; every log call passes
        /// it as the source type.
        /// </summary>
        static readonly Type LOG_TAG = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType;

        /// <summary>
        /// Returns true both when the folder already existed and when it was created; only an
        /// exception from the existence check or the creation yields false, after it is logged.
        /// </summary>
        public static bool CreateFolder(string sFolderPath)
        {
            try
            {
                if (!System.IO.Directory.Exists(sFolderPath))
                {
                    System.IO.Directory.CreateDirectory(sFolderPath);
                    // The logger may be unset, so each log call is guarded and logging is skipped
                    // rather than failing.
                    if (CILogger.Logger != null)
                        CILogger.Logger.LogInfo(LOG_TAG, "CreateFolder Pass");
                }
                return true;
            }
            catch (System.Exception ex)
            {
                if (CILogger.Logger != null)
                    CILogger.Logger.LogError(LOG_TAG, ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Delete is called with recursive true, so the folder and everything under it is removed;
        /// a missing folder counts as success.
        /// </summary>
        public static bool DelFolder(string sFolderPath)
        {
            try
            {
                if (System.IO.Directory.Exists(sFolderPath))
                {
                    System.IO.Directory.Delete(sFolderPath, true);
                    if (CILogger.Logger != null)
                        CILogger.Logger.LogInfo(LOG_TAG, "DelFolder Pass");
                }
                return true;
            }
            catch (System.Exception ex)
            {
                if (CILogger.Logger != null)
                    CILogger.Logger.LogError(LOG_TAG, ex.ToString());
                return false;
            }
        }

        public static bool CreateFile(string sFilePath)
        {
            try
            {
                if (!System.IO.File.Exists(sFilePath))
                {
                    // The stream that Create returns is disposed at once, leaving an empty file
                    // with no open handle for later callers.
                    using (System.IO.File.Create(sFilePath)) { }
                    if (CILogger.Logger != null)
                        CILogger.Logger.LogInfo(LOG_TAG, "CreateFile Pass");
                }
                return true;
            }
            catch (System.Exception ex)
            {
                if (CILogger.Logger != null)
                    CILogger.Logger.LogError(LOG_TAG, ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Deletes files directly inside sFolderPath, not in subfolders, whose extension equals
        /// sSuffix and whose base name contains sNameContain. Both tests are case-sensitive, and
        /// Path.GetExtension keeps the dot, so sSuffix must include it: with ".log" and "run",
        /// "run_01.log" is deleted but "RUN.log" and "run.LOG" are not. An empty sNameContain
        /// matches every name, and a missing folder returns true.
        /// </summary>
        public static bool DeleteFileInForderPathByName(string sFolderPath, string sNameContain, string sSuffix)
        {
            try
            {
                bool bAllDeleted = true;
                if (System.IO.Directory.Exists(sFolderPath))
                {
                    string[] filearrays = System.IO.Directory.GetFiles(sFolderPath);

                    foreach (string sfilePath in filearrays)
                    {
                        string fileextensionName = System.IO.Path.GetExtension(sfilePath);
                        string sFilename = System.IO.Path.GetFileNameWithoutExtension(sfilePath);

                        if (sSuffix.Equals(fileextensionName) && sFilename.Contains(sNameContain))
                        {
                            // A failed delete is remembered but does not stop the loop, so the
                            // remaining matches are still tried and the method returns false at
                            // the end.
                            if (!DeleteFile(sfilePath))
                                bAllDeleted = false;
                        }
                    }
                }
                return bAllDeleted;
            }
            catch (System.Exception ex)
            {
                if (CILogger.Logger != null)
                    CILogger.Logger.LogError(LOG_TAG, ex.ToString());
                return false;
            }
        }

        public static bool DeleteFile(string sFilePath)
        {
            try
            {
                if (System.IO.File.Exists(sFilePath))
                {
                    System.IO.File.Delete(sFilePath);
                    if (CILogger.Logger != null)
                        CILogger.Logger.LogInfo(LOG_TAG, "DeleteFile Pass");
                }
                return true;
            }
            catch (System.Exception ex)
            {
                if (CILogger.Logger != null)
                    CILogger.Logger.LogError(LOG_TAG, ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Copies the tree under sourceDirectory into destDirectory and overwrites files with the
        /// same name. The files at each level are copied before its subfolders are visited, and the
        /// first failure returns false at once, leaving whatever was already copied in place.
        /// </summary>
        public static  bool copyDirectory(string sourceDirectory, string destDirectory)
        {
            try
            {
                if (!System.IO.Directory.Exists(sourceDirectory))
                {
                    if (CILogger.Logger != null)
                        CILogger.Logger.LogError(LOG_TAG, "InputPathNotExist Error");
                    return false;
                }

                if (!System.IO.Directory.Exists(destDirectory))
                {
                    System.IO.Directory.CreateDirectory(destDirectory);
                }

                if (!copyFile(sourceDirectory, destDirectory))
                {
                    return false;
                }

                String[] directoryArray = System.IO.Directory.GetDirectories(sourceDirectory);
                foreach (String directoryName in directoryArray)
                {
                    // The destination subfolder keeps the source subfolder's name, joined with
                    // CSeparator.sPathDiv; the recursive call creates it if it is missing.
                    string directoryNameTemp = destDirectory + CSeparator.sPathDiv + System.IO.Path.GetFileName(directoryName);

                    if (!copyDirectory(directoryName, directoryNameTemp))
                    {
                        return false;
                    }
                }
            }
            catch (System.Exception ex)
            {
                if (CILogger.Logger != null)
                    CILogger.Logger.LogError(LOG_TAG, ex.ToString());
                return false;

            }

            return true;
        }

        /// <summary>
        /// Copies only the files directly inside sourceDirectory into destDirectory, which must
        /// already exist; copyDirectory creates it first. An exception stops the loop, so files
        /// copied before it stay copied.
        /// </summary>
        private static bool copyFile(string sourceDirectory, string destDirectory)
        {
            try
            {
                string[] FileArray = System.IO.Directory.GetFiles(sourceDirectory);
                foreach (string file in FileArray)
                {
                    string fileTemp = destDirectory + CSeparator.sPathDiv + System.IO.Path.GetFileName(file);

                    if (System.IO.File.Exists(fileTemp))
                    {
                        System.IO.File.Copy(file, fileTemp, true);
                    }
                    else
                    {
                        System.IO.File.Copy(file, fileTemp);
                    }
                }
            }
            catch (System.Exception ex)
            {
                if (CILogger.Logger != null)
                    CILogger.Logger.LogError(LOG_TAG, ex.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies one file to an exact destination path, creating the destination folder if needed
        /// and overwriting any existing file. A missing source folder or a missing source file logs
        /// the same message and returns false.
        /// </summary>
        public static bool copyOneFile(string sSrcFilePath, string destFilePath)
        {
            try
            {
                if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(sSrcFilePath)))
                {
                    if (CILogger.Logger != null)
                        CILogger.Logger.LogError(LOG_TAG, "copyOneFile(): sSrcFilePath Error");
                    return false;
                }

                if (!System.IO.File.Exists(sSrcFilePath))
                {
                    if (CILogger.Logger != null)
                        CILogger.Logger.LogError(LOG_TAG, "copyOneFile(): sSrcFilePath Error");
                    return false;
                }

                if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(destFilePath)))
                {
                    if (CILogger.Logger != null)
                        CILogger.Logger.LogInfo(LOG_TAG, "copyOneFile(): destFilePath Not Exists");
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(destFilePath));
                }

                if (System.IO.File.Exists(destFilePath))
                {
                    System.IO.File.Copy(sSrcFilePath, destFilePath, true);
                }
                else
                {
                    System.IO.File.Copy(sSrcFilePath, destFilePath);
                }

                return true;
            }
            catch (System.Exception ex)
            {
                if (CILogger.Logger != null)
                    CILogger.Logger.LogError(LOG_TAG, ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Moves the file and replaces any file already at destFilePath; the source no longer
        /// exists afterwards.
        /// </summary>
        public static bool moveOneFile(string sSrcFilePath, string destFilePath)
        {
            try
            {
                if (!System.IO.File.Exists(sSrcFilePath))
                {
                    if (CILogger.Logger != null)
                        CILogger.Logger.LogError(LOG_TAG, "moveOneFile(): sSrcFilePath Error");
                    return false;
                }

                // File.Move with two arguments throws when the destination exists, so the old file
                // is removed first; if the move then fails, that old destination file is already
                // gone.
                if (System.IO.File.Exists(destFilePath))
                {
                    System.IO.File.Delete(destFilePath);
                }

                System.IO.File.Move(sSrcFilePath, destFilePath);

                return true;
            }
            catch (Exception ex)
            {
                if (CILogger.Logger != null)
                    CILogger.Logger.LogError(LOG_TAG, ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Copies rather than moves, so the source file is kept; the destination is deleted first
        /// and then written with overwrite enabled.
        /// </summary>
        public static bool replaceFile(string sSrcFilePath, string destFilePath)
        {
            try
            {
                if (!System.IO.File.Exists(sSrcFilePath))
                {
                    if (CILogger.Logger != null)
                        CILogger.Logger.LogError(LOG_TAG, "replaceFile(): sSrcFilePath Error");
                    return false;
                }

                if (System.IO.File.Exists(destFilePath))
                {
                    System.IO.File.Delete(destFilePath);
                }

                System.IO.File.Copy(sSrcFilePath, destFilePath, true);

                return true;
            }
            catch (System.Exception ex)
            {
                if (CILogger.Logger != null)
                    CILogger.Logger.LogError(LOG_TAG, ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Returns the full paths of files directly in the folder. A missing folder is created
        /// first, so a new path yields an empty array, and exceptions are not caught here.
        /// </summary>
        public static string[] GetFiles(string sSrcFilePath)
        {
            if (!System.IO.Directory.Exists(sSrcFilePath))
            {
                System.IO.Directory.CreateDirectory(sSrcFilePath);
            }

            return System.IO.Directory.GetFiles(sSrcFilePath);
        }

        /// <summary>
        /// Each path from GetFiles is passed through FileExtend.GetFileNameWithoutExtension, and
        /// the results keep the order GetFiles returns; a missing folder is created and gives an
        /// empty list.
        /// </summary>
        public static List<string> GetFileList(string sSrcFilePath)
        {
            string[] filePathArr = GetFiles(sSrcFilePath);
            List<string> sList = new List<string>();

            if (filePathArr.Length > 0)
            {
                for (int i = 0; i < filePathArr.Length; i++)
                {
                    sList.Add(FileExtend.GetFileNameWithoutExtension(filePathArr[i]));
                }
            }

            return sList;
        }

        /// <summary>
        /// Appends the folder and all folders below it to the caller's list in depth-first
        /// pre-order, without clearing the list first: for A containing B, which contains C, the
        /// list gains A, B, C. A missing path adds nothing, and exceptions reach the caller.
        /// </summary>
        public static void GetDirectoryList(string filePath, List<System.IO.DirectoryInfo> directoryList)
        {
            if (!System.IO.Directory.Exists(filePath))
                return;

            System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(filePath);
            directoryList.Add(dir);

            System.IO.DirectoryInfo[] directoryInfo1 = dir.GetDirectories();
            foreach (System.IO.DirectoryInfo directory in directoryInfo1)
            {
                GetDirectoryList(directory.FullName, directoryList);
            }
        }
    }
}
