/*
 * Static helpers for temporary file names, waiting until a file can be opened, and reading boolean
 * environment variables. Both GetTempFilename overloads take a name from Path.GetTempFileName,
 * delete that file, apply the requested extension, and recurse while a file of that name exists;
 * the two-argument form moves the name into the given folder.
 */
using System;
using System.IO;
using System.Threading;

namespace Intuit.Engine.FormRecognition.OCRShared
{
    public class OCRUtil
    {
        private OCRUtil()
        {}

        #region static methods
        public static string GetTempFilename(string ext)
        {
            if (ext == string.Empty)
            {
                ext = ".ocr";
            }

            string tempFilename = Path.GetTempFileName();
            File.Delete(tempFilename);

            // If the requested extension equals the temp file's own, for example .tmp, doubling it
            // to .tmp.tmp keeps the result from being the name just deleted.
            if (Path.GetExtension(tempFilename).ToLower() == ext.ToLower())
            {
                ext = ext + ext;
            }

            string fileResult = Path.ChangeExtension(tempFilename, ext);
            if (File.Exists(fileResult))
            {
                return GetTempFilename(ext);
            }
            else
            {
                return fileResult;
            }
        }

        public static string GetTempFilename(string path, string ext)
        {
            if (ext == string.Empty)
            {
                ext = ".ocr";
            }

            string tempFilename = Path.GetTempFileName();
            File.Delete(tempFilename);

            if (Path.GetExtension(tempFilename).ToLower() == ext.ToLower())
            {
                ext = ext + ext;
            }

            string fileResult = Path.ChangeExtension(tempFilename, ext);
            fileResult = Path.GetFileName(fileResult);
            fileResult = Path.Combine(Path.GetFullPath(path), fileResult);

            if (File.Exists(fileResult))
            {
                return GetTempFilename(path, ext);
            }
            else
            {
                return fileResult;
            }
        }

        public static void SafetyOpen(string fileName, int timeoutInMilliseconds)
        {
            if (fileName == string.Empty)
            {
                throw new ArgumentNullException("fileName");
            }

            bool bSuccess = false;
            // One try per 250 ms plus one: a 1000 ms timeout gives tries 4, so up to five opens
            // with a sleep after each failure; it returns silently if all fail.
            int tries = timeoutInMilliseconds / 250;

            while (!bSuccess && tries >= 0)
            {
                tries--;
                try
                {
                    FileStream tmpFile = File.Open(fileName, FileMode.Open);
                    tmpFile.Close();
                    bSuccess = true;
                }
                catch
                {
                    Thread.Sleep(250);
                }
            }
        }

		public static bool EnvironmentVariableAsBool(string envVar)
		{
			string result = (Environment.GetEnvironmentVariable(envVar));
			if (result == null)
			{
				return false;
			}
			// Case-insensitive match on TRUE only; any other value, or an unset variable, reads as
			// false.
			return result.ToUpper() == "TRUE";
		}

        #endregion

        #region Public Properties
        public static bool DebugMode
        {
            get
            {
                // Read on every access, so it follows changes to OCRDebug within the process.
                return EnvironmentVariableAsBool("OCRDebug");
            }
        }
        #endregion

	}
}
