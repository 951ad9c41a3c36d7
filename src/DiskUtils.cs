/*
 * Reads the serial number of the volume at a root path through the Win32 GetVolumeInformation
 * call. It returns the number as uppercase hexadecimal text, or an empty string when the call
 * fails.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

public static class DiskUtils
{
    [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
    private static extern bool GetVolumeInformation(string rootPathName, StringBuilder volumeNameBuffer, int volumeNameSize, out uint volumeSerialNumber, out uint maximumComponentLength, out uint fileSystemFlags, StringBuilder fileSystemNameBuffer, int fileSystemNameSize);

    public static string GetVolumeSerialNumber(string driveLetter)
    {
        // Null or empty input throws ArgumentNullException.
        if (string.IsNullOrEmpty(driveLetter))
        {
            throw new ArgumentNullException(nameof(driveLetter));
        }

        // The API expects a root path ending in a backslash, so "C:" becomes "C:\" before the
        // call.
        if (!driveLetter.EndsWith(@"\"))
        {
            driveLetter += @"\";
        }

        StringBuilder volumeName = new StringBuilder(256);
        StringBuilder fileSystemName = new StringBuilder(256);
        uint serialNumber, maxComponentLength, fileSystemFlags;

        if (GetVolumeInformation(driveLetter, volumeName, volumeName.Capacity, out serialNumber, out maxComponentLength, out fileSystemFlags, fileSystemName, fileSystemName.Capacity))
        {
            // Format "X" gives uppercase hex without leading zeros, so 305419896 becomes
            // "12345678".
            return serialNumber.ToString("X");
        }
        
        return string.Empty;
    }
}
