/*
 * Declares the callback signatures and the DeviceResult codes that the transfer dialog and the
 * device layer share. Success is 0xFF rather than zero, so default(DeviceResult) matches no named
 * member.
 */
using System;


namespace SUP
{
    #region Delegates

    public delegate void AddEventCallback(string type, DateTime time, int action, bool local);

    public enum DeviceResult
    {
        CouldNotConnect = 0x01,
        Success = 0xFF,
        TimedOut = 0x02,
        RequestedSizeTooLarge = 0x03,
        AddressOutOfRange = 0x04,
        DllThreadLockup = 0xC4,
        DllMutlithreadError = 0xC5,
        DllLogFileError = 0xC6,
        ConectionLost = 0xC7
    };

    public delegate void ReadFromDeviceCallback(Database newDb);

    public delegate void SavePasswordCallback(bool enabled, string password);

    public delegate void WriteToDeviceCallback();

    #endregion

} // == namespace ==
