// Stand-in for the outside licence client license_library.standard (see Main.cs).
using System;

namespace license_library.standard.Models.License
{
    public class LicenseValidationResult
    {
        public bool Success { get; set; }
        public string Descricao { get; set; }
        public int EmergencyDays { get; set; }
        public int OfflineDays { get; set; }
        public DateTime DataValidade { get; set; }
    }

    public class LicenseValidationParamter
    {
        public string Familia { get; set; }
        public string Produto { get; set; }
    }

    public class SessionParameter
    {
        public string Hostname { get; set; }
        public string Ip { get; set; }
        public string Mac { get; set; }
        public string keyLicense { get; set; }
        public bool Status { get; set; }
    }
}
