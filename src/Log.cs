/*
 * Appends timestamped lines to Log.txt in the user's application-data folder, writing a module
 * header line only when the module differs from the previous call's. Each call opens and closes
 * the file, so an entry is on disk when the call returns.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace SUP
{
	public static class Log
	{
		private static string LogFile = Application.UserAppDataPath + "\\Log.txt";
		static string lastModule = "";

        /// <summary>
        /// 
        /// </summary>
		public static void ClearLogFile()
		{
			// Deletes the file and starts it again with a creation stamp; lastModule is not reset,
			// so the next entry for the same module gets no header.
			FileInfo fd = new FileInfo(LogFile);
			if (fd.Exists)
				fd.Delete();

			StreamWriter sw = new StreamWriter(LogFile,true);
			try
			{
				sw.WriteLine("Log File Created: " + DateTime.Now.ToShortDateString() + " : " + DateTime.Now.ToLongTimeString());
				sw.WriteLine();
				sw.Flush();
			}
			finally
			{
				sw.Close();
			}
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="module"></param>
        /// <param name="message"></param>
		public static void WriteToLog(string module, string message)
		{
			StreamWriter sw = new StreamWriter(LogFile, true);
			try
			{
				if(module != lastModule)
				{
					sw.WriteLine(module + ":");
					lastModule = module;
				}
				sw.Write("\t"+ DateTime.Now.ToLongTimeString() + ": ");
				sw.WriteLine(message);
				sw.Flush();
			}
			finally
			{
				sw.Close();
			}
		}
	}
}
