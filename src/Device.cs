/*
 * Wraps a native USB library that reads and writes device memory, restarts the device and reports
 * its versions and serial number. Each wrapper casts the library's byte status to DeviceResult,
 * which GetErrorString turns into text. Item addresses come from Config items: start address plus
 * occurrence times separation. Connect stores the serial number that GetSerial later returns.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace SUP
{
 	public class Device
	{
		#region Declarations

		/// <summary>
		/// Filled by Connect through the native ref parameter; 0 before any connection attempt.
		/// </summary>
		private int serialNumber = 0;
		
        #endregion
        #region DLL Definitions
        /// <summary>
        /// Each import returns a byte status that the wrappers cast to DeviceResult; byte arrays
        /// are passed as pointers to their first element, so they must be at least as long as the
        /// byte count requested.
        /// </summary>
        internal static class NativeMethods
        {
            [DllImport("QSG_PC_App_DLL.dll")]
            internal static extern byte USB_DLL_GetDllVersion();
            [DllImport("QSG_PC_App_DLL.dll")]
            internal static extern byte USB_DLL_TestConnection( ref int sSerial );
            [DllImport("QSG_PC_App_DLL.dll")]
            internal static extern byte USB_DLL_ReadFromEEPROM( int sEEaddress, int nBytes, [MarshalAs( UnmanagedType.LPArray )] Byte[] saveHere );
            [DllImport("QSG_PC_App_DLL.dll")]
            internal static extern byte USB_DLL_WriteToEEPROM( int sEEaddress, int nBytes, [MarshalAs( UnmanagedType.LPArray )] Byte[] copyFromHere );
            [DllImport("QSG_PC_App_DLL.dll")]
            internal static extern byte USB_DLL_SoftRestart();
            [DllImport("QSG_PC_App_DLL.dll")]
            internal static extern byte USB_DLL_AssignDateAndTime(char c24Hr);
            [DllImport("QSG_PC_App_DLL.dll")]
            internal static extern byte USB_DLL_GetGrafikEyeCodeVer( [MarshalAs( UnmanagedType.LPArray )] Byte[] copyFromHere );
        }

        #endregion

        #region Methods

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
		public DeviceResult Connect()
		{
			return (DeviceResult)NativeMethods.USB_DLL_TestConnection( ref serialNumber );
		}

		/// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        /// <param name="occurance"></param>
        /// <param name="data"></param>
        /// <returns></returns>
		public DeviceResult ReadItemOccurance(Item item, int occurance, ref byte[] data)
		{
			DeviceResult result = DeviceResult.Success;
			// Address 100 with separation 8 and occurrence 3 gives 124. Here item.Size is a byte
			// count, and data must hold at least that many bytes.
			int realAddress = item.Address + occurance * item.Separation;

			result = (DeviceResult)NativeMethods.USB_DLL_ReadFromEEPROM(realAddress, item.Size, data);

			return result;
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        /// <param name="occurance"></param>
        /// <param name="data"></param>
        /// <returns></returns>
		public DeviceResult WriteItemOccurance(Item item, int occurance, byte[] data, bool oneByteAtATime)
		{
			DeviceResult result = DeviceResult.Success;
			int realAddress = item.Address + occurance * item.Separation;

			// In byte-at-a-time mode each byte goes to the next address in its own call, and the
			// loop stops at the first failure, returning that status; bytes already written stay
			// written.
			if(!oneByteAtATime)
			{
				result = (DeviceResult)NativeMethods.USB_DLL_WriteToEEPROM(realAddress, item.Size, data);
			}
			else
			{
				for(int i = 0; i < item.Size; i++)
				{
					byte[] b = new byte[1];
					b[0] = data[i];
					result = (DeviceResult)NativeMethods.USB_DLL_WriteToEEPROM( realAddress+i, 1, b );

					if(result != DeviceResult.Success)
					{
						break;
					}
				}
			}

			return result;
		}

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public int GetSerial()
        {
            return this.serialNumber;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public DeviceResult GetCodeRev(ref string version)
        {
			// The five bytes are decoded with code page 1252 whatever the result, so after a
			// failure version holds the untouched buffer as NUL characters.
			byte[] data = new byte[5];
			DeviceResult result = (DeviceResult)NativeMethods.USB_DLL_GetGrafikEyeCodeVer(data);
			version = Encoding.GetEncoding( 1252 ).GetString( data );
			return result;
        }

		/// <summary>
		/// Retreive database rev from device, determine address based on Code Version
        /// Code must return Success (else this method's return value should be checked)
		/// </summary>
		/// <param name="codeRev">Code Version of device</param>
		/// <param name="databaseRev">Device's current database rev - only valid if return is Success</param>
		/// <returns>Result value of the read operation (should be Success)</returns>
		/// <see cref="DeviceResult"/>
		public DeviceResult GetDatabaseRev(string codeRev, ref int databaseRev)
		{
			DeviceResult result = DeviceResult.AddressOutOfRange;
			byte[] data = new byte[2];

            // The second character of codeRev must be a digit or int.Parse throws; a major version
            // below 5 is read at address 0, any other at 32768.
            codeRev = codeRev.Substring(1, 1);
            int majorVersion = int.Parse(codeRev);

            if(majorVersion < 5)
            {
                result = (DeviceResult)NativeMethods.USB_DLL_ReadFromEEPROM(0, data.Length, data);
            }
            else
            {
                result = (DeviceResult)NativeMethods.USB_DLL_ReadFromEEPROM(32768, data.Length, data);
            }

			if(result == DeviceResult.Success)
			{
				// The first byte is the high byte, so {0x01, 0x02} gives 258; on failure
				// databaseRev is set to 0.
				databaseRev = ((data[0] << 8) + (data[1]));
			}
			else
			{
				databaseRev = 0;
			}

			return result;
		}

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
		public DeviceResult ResetDevice()
		{
			return (DeviceResult)NativeMethods.USB_DLL_SoftRestart();
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
		public static string GetErrorString(DeviceResult error)
		{
			// Any value not listed, including ones the native library might return outside the
			// named cases, maps to "Unknown Error".
			string result = "";
			switch(error)
			{
				case DeviceResult.CouldNotConnect:
					result = "No device attached to USB";
					break;

				case DeviceResult.TimedOut:
					result = "Timed Out";
					break;

				case DeviceResult.RequestedSizeTooLarge:
					result = "Requested Size Too Large";
					break;

				case DeviceResult.AddressOutOfRange:
					result = "Requested Address Out of Range";
					break;

				case DeviceResult.DllThreadLockup:
					result = "DLL Thread Lockup";
					break;
	        
				case DeviceResult.DllMutlithreadError:
					result = "DLL Multi-Threading Error";
					break;

				case DeviceResult.DllLogFileError:
					result = "DLL Log File Error";
					break;
	        
				case DeviceResult.ConectionLost:
					result = "USB Connection Lost";
					break;

				case DeviceResult.Success:
					result = "Success";
					break;
        
				default:
					result = "Unknown Error";
					break;
			}

			return result;
		}

		#endregion Methods
	}
}
