/*
 * Checks the machine identity helpers against values the test gathers itself: the volume serial of
 * the drive holding the assembly, the machine name, the first physical address and an IPv4 address
 * of the host.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using VB_license.LicenseUtil;
using Xunit;
using sett = VB_license.Infra.Configuracao;

namespace VB_license.Tests
{
    public class MaquinaTests
    {
        [Fact]
        public void DiskUtils_SerialEmHexDaRaiz_VazioSemRaiz_ErroSemLetra()
        {
            Assert.Matches("^[0-9A-F]+$", DiskUtils.GetVolumeSerialNumber(Path.GetPathRoot(typeof(sett).Assembly.Location)));
            // A path whose root does not exist gives an empty string, while a null or empty
            // argument throws.
            Assert.Equal("", DiskUtils.GetVolumeSerialNumber("/nao/existe"));
            Assert.Throws<ArgumentNullException>(() => DiskUtils.GetVolumeSerialNumber(null));
            Assert.Throws<ArgumentNullException>(() => DiskUtils.GetVolumeSerialNumber(""));
        }

        [Fact]
        public void IdentidadeDaMaquina_ComoProgramAReune()
        {
            string serial = DiskUtils.GetVolumeSerialNumber(Path.GetPathRoot(typeof(sett).Assembly.Location));
            // The key is the serial followed by the machine name in parentheses; the serial is hex
            // only, so only the name needs escaping.
            Assert.Matches("^" + serial + @"\(" + Regex.Escape(Environment.MachineName) + @"\)$", License.MachineKey());

            // Interfaces with no address give PhysicalAddress.None and are skipped.
            var primeiro = NetworkInterface.GetAllNetworkInterfaces().Select(n => n.GetPhysicalAddress()).First(a => !a.Equals(PhysicalAddress.None));
            Assert.Equal(primeiro.ToString(), License.GetMacAddress());

            var ip = IPAddress.Parse(License.GetIpAddress());
            Assert.Equal(AddressFamily.InterNetwork, ip.AddressFamily);
            Assert.Contains(ip, Dns.GetHostAddresses(Environment.MachineName));
        }
    }
}
