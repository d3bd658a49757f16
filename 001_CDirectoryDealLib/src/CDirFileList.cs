/*
 * Maps each file name directly inside a folder to its full path; when listing fails it logs the
 * exception's message and stack trace and returns false.
 */
using ILoggerLib;
using System;
using System.Collections.Generic;
using System.IO;

namespace CDirectoryDealLib
{
    public class CDirFileList
    {
        static readonly Type LOG_TAG = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType;

        public static bool fngetFileList(string sourceDirectory,out Dictionary<string,string> dicFile)
        {
            // Created before the try, so the out argument is never null; after a failure it keeps
            // any entries added before the exception.
            dicFile = new Dictionary<string, string>();
            try
            {
                string[] FileArray = System.IO.Directory.GetFiles(sourceDirectory);
                foreach (string file in FileArray)
                {
                    string sFileName = System.IO.Path.GetFileName(file);
                    dicFile.Add(sFileName, file);
                }
            }
            catch (Exception ex)
            {
                if (CILogger.Logger != null)
                    CILogger.Logger.LogError(LOG_TAG, ex.Message + ex.StackTrace);
                return false;
            }

            return true;
        }
    }
}
