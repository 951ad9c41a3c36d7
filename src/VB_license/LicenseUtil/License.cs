/*
 * Gathers the machine identity values sent with a license validation. These are a key built from
 * the volume serial of the drive holding the running assembly plus the machine name, the address
 * of the first network interface that has a physical address, and an IPv4 address resolved for the
 * host name.
 */
using System;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using Microsoft.Win32;

namespace VB_license.LicenseUtil
{
    public static class License
    {
        public static string MachineKey()
        {
            try
            {
                // With serial 1A2B3C4D on machine PC01 this gives "1A2B3C4D(PC01)". Any exception
                // returns the fixed fallback text instead.
                return DiskUtils.GetVolumeSerialNumber(Path.GetPathRoot(System.Reflection.Assembly.GetExecutingAssembly().Location)) + "(" + Environment.MachineName + ")";
            }
            catch
            {
                return "errorgetHdserial";
            }
        }


        public static string GetMacAddress()
        {
            try
            {
                // Interfaces are checked in the order the system reports them. The first non-empty
                // address wins and is returned without separators, such as 001A2B3C4D5E.
                foreach (var n in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (!n.GetPhysicalAddress().Equals(PhysicalAddress.None))
                    {
                        return n.GetPhysicalAddress().ToString();
                    }
                }

                return "Não identificado";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static string GetIpAddress()
        {
            var host = Dns.GetHostEntry(Environment.MachineName);
            var Ip = "";
            // Each IPv4 match overwrites Ip, so the last one in the list is returned, and an empty
            // string when there are none.
            foreach (var ip in host.AddressList)
            {
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    Ip = Convert.ToString(ip);
                }
            }
            return Ip;
        }
    }
}
