using System;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;

namespace SUP
{
   /// <summary>
   /// Starts the main window with the file named on the command line, or defaults.dat beside the
   /// executable.
   /// </summary>
   static class Program
   {
      /// <summary>
      /// The main entry point for the application.
      /// </summary>
      [STAThread]
      static void Main(string[] args)
      {
         // Makes the application single-instance
         string appGuid = string.Format("Local\\{0}", Assembly.GetExecutingAssembly().GetName().Name);

         using (Mutex m = new Mutex(false, appGuid))
         {
            // A zero timeout tests without waiting; if another instance owns the mutex, this one
            // exits at once.
            if (!m.WaitOne(0, false))
            {
               System.Windows.Forms.MessageBox.Show("An instance of this application is already running.", "Belridor GRAFIK Eye® QS Single Unit Programmer", System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Hand);
               return;
            }

            // This is left here because of the gcAllowVeryLargeObjects,
            // runtime switch specified in the App.Config file alone does
            // not allow the application to create a defaults.dat file large
            // enough with all CCI addresses occupied.  May require some-
            // thing similar to  MemoryFailPoint, ProcessQueueContainer,
            // or RegisteredWaitHandle to resolve the issue.
            GC.Collect();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Clear the log file
            Log.ClearLogFile();
            Log.WriteToLog(typeof(Program).ToString(),
               "Belridor GRAFIK Eye® QS Single Unit Programmer started");

            Log.WriteToLog(typeof(Program).ToString(),
               "Creating the main window class");
            MainForm mainForm = new MainForm();
            string file = "";

            if (args.Length > 0 && args[0] != null)
            {
               file = args[0];
            }
            else
            {
               // Without an argument, the defaults file next to the executable is opened.
               file = Application.StartupPath + "\\defaults.dat";
            }

            mainForm.OpenFile(file);

            // Application.Run blocks until the main window closes, so the mutex is held for the
            // application's lifetime.
            Log.WriteToLog(typeof(Program).ToString(),
               "Displaying the main window");
            Application.Run(mainForm);

            //This is not normal Application code, but required to make
            //sure the single instance works. GC can collect the mutex before
            //the application is exited. This statement will keep the mutex alive
            GC.KeepAlive(m);
         }
      }
   }
}
