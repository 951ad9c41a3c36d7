/*
 * Exposes licensing settings as static string properties. Most are backed by appSettings entries
 * in the running executable's configuration file, and the rest by values under the current user's
 * registry. Each configuration setter writes the file to disk as soon as it runs. Registry values
 * are named by a fixed prefix plus familia and produto, which are cut from ParameterFamiliaProduto
 * during static initialization. That setting must therefore exist and be at least 31 characters
 * long before any member of the class is touched.
 */
using System.Configuration;
using Microsoft.Win32;

namespace VB_license.Infra
{
    public static class Configuracao
    {
        /// <summary>
        /// The executable's own configuration is opened once, and every config-backed property
        /// reads and writes through this one shared object.
        /// </summary>
        private static Configuration _config
            = System.Configuration.ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

        /// <summary>
        /// Static field initializers run in text order, so _config is already open here. If the
        /// setting is missing, .Value throws and the type initializer fails.
        /// </summary>
        public static string sequencia = Configuracao.ParameterFamiliaProduto.ToString();
        /// <summary>
        /// A value shorter than 31 characters makes one of these Substring calls throw during
        /// initialization.
        /// </summary>
        public static string familia = sequencia.Substring(9, 3); //sequencia da familia dentro da palavra
        public static string produto = sequencia.Substring(28, 3); //sequencia do produto dentro da palavra
        public static string Cnpj
        {
            get
            {
                // The settings indexer returns null for a missing key, so every config-backed
                // getter throws NullReferenceException for an absent setting instead of returning
                // null.
                return _config.AppSettings.Settings["cN9J#"].Value;
            }

            set
            {
                // Remove followed by Add replaces the value whether or not the key already
                // existed. Save then writes the whole configuration file at once, and the other
                // config-backed setters follow the same pattern.
                _config.AppSettings.Settings.Remove("cN9J#");
                _config.AppSettings.Settings.Add("cN9J#", value);
                _config.Save();
            }
        }

        public static string AccessKey
        {
            get
            {
                return _config.AppSettings.Settings["aCCSSK3y"].Value;
            }

            set
            {
                _config.AppSettings.Settings.Remove("aCCSSK3y");
                _config.AppSettings.Settings.Add("aCCSSK3y", value);
                _config.Save();
            }
        }

        public static string LicenseEndpoint
        {
            get
            {
                return _config.AppSettings.Settings["lIC3#e3ND"].Value;
            }

            set
            {
                _config.AppSettings.Settings.Remove("lIC3#e3ND");
                _config.AppSettings.Settings.Add("lIC3#e3ND", value);
                _config.Save();
            }
        }

        public static string DataValidade
        {
            get
            {
                return _config.AppSettings.Settings["dA#dER#vAL"].Value;
            }

            set
            {
                _config.AppSettings.Settings.Remove("dA#dER#vAL");
                _config.AppSettings.Settings.Add("dA#dER#vAL", value);
                _config.Save();
            }
        }

        public static string PathPrintLite
        {
            get
            {
                return _config.AppSettings.Settings["P@th#aPP#sHFF"].Value;
            }

            set
            {
                _config.AppSettings.Settings.Remove("P@th#aPP#sHFF");
                _config.AppSettings.Settings.Add("P@th#aPP#sHFF", value);
                _config.Save();
            }
        }

        public static string ParameterFamiliaProduto
        {
            get
            {
                return _config.AppSettings.Settings["pAR#fA#E#pR"].Value;
            }

            set
            {
                _config.AppSettings.Settings.Remove("pAR#fA#E#pR");
                _config.AppSettings.Settings.Add("pAR#fA#E#pR", value);
                _config.Save();
            }
        }

        public static string ParameterAppConfig
        {
            get
            {
                return _config.AppSettings.Settings["aPP#SHFF#pARA"].Value;
            }

            set
            {
                _config.AppSettings.Settings.Remove("aPP#SHFF#pARA");
                _config.AppSettings.Settings.Add("aPP#SHFF#pARA", value);
                _config.Save();
            }
        }

        public static string NomeAplicativo
        {
            get
            {
                return _config.AppSettings.Settings["aPPnAM3"].Value;
            }

            set
            {
                _config.AppSettings.Settings.Remove("aPPnAM3");
                _config.AppSettings.Settings.Add("aPPnAM3", value);
                _config.Save();
            }
        }

        public static string DiasOffline
        {
            get
            {
                return _config.AppSettings.Settings["m@XtR1"].Value;
            }

            set
            {
                _config.AppSettings.Settings.Remove("m@XtR1");
                _config.AppSettings.Settings.Add("m@XtR1", value);
                _config.Save();
            }
        }

        /// <summary>
        /// This registry copy of DiasOffline is compared with the configuration copy by
        /// OfflineConfig, which stops when the two differ.
        /// </summary>
        public static string DiasOfflineOther
        {
            get
            {
                using (var appKey = Registry.CurrentUser.OpenSubKey(@"Software\RegisteredApplications\PackagedApps", true))
                {
                    // Returns an empty string when the subkey or the value is absent, unlike the
                    // config-backed getters, which throw.
                    return appKey?.GetValue("m@XtR1" + familia + produto)?.ToString() ?? string.Empty;
                }
            }

            set
            {
                // CreateSubKey opens the subkey or creates it when absent, so this setter also
                // works on a profile that has never stored it.
                using (var appKey = Registry.CurrentUser.CreateSubKey(@"Software\RegisteredApplications\PackagedApps"))
                {
                    appKey.SetValue("m@XtR1" + familia + produto, value);
                }
            }
        }

        public static string ExecutionCount
        {
            get
            {
                return _config.AppSettings.Settings["3XCVT10Nc0VNT"].Value;
            }

            set
            {
                _config.AppSettings.Settings.Remove("3XCVT10Nc0VNT");
                _config.AppSettings.Settings.Add("3XCVT10Nc0VNT", value);
                _config.Save();
            }
        }

        /// <summary>
        /// Registry copy of ExecutionCount. OfflineConfig reads both copies at characters 160-162,
        /// and Program writes the same text to each.
        /// </summary>
        public static string ExecutionCountOther
        {
            get
            {
                using (var appKey = Registry.CurrentUser.OpenSubKey(@"Software\RegisteredApplications\PackagedApps", true))
                {
                    return appKey?.GetValue("Uex&CVT10NC" + familia + produto)?.ToString() ?? string.Empty;
                }
            }

            set
            {
                using (var appKey = Registry.CurrentUser.CreateSubKey(@"Software\RegisteredApplications\PackagedApps"))
                {
                    appKey.SetValue("Uex&CVT10NC" + familia + produto, value);
                }
            }
        }

        /// <summary>
        /// Both daily counters live only in the registry. Program writes each with a dd/MM/yyyy
        /// date embedded and later reads characters 81-90 of each as that date.
        /// </summary>
        public static string DailyCounter
        {
            get
            {
                using (var appKey = Registry.CurrentUser.OpenSubKey(@"Software\RegisteredApplications\PackagedApps", true))
                {
                    return appKey?.GetValue("T@30m312@n1000" + familia + produto)?.ToString() ?? string.Empty;
                }
            }

            set
            {
                using (var appKey = Registry.CurrentUser.CreateSubKey(@"Software\RegisteredApplications\PackagedApps"))
                {
                    appKey.SetValue("T@30m312@n1000" + familia + produto, value);
                }
            }
        }

        public static string DailyCounterOther
        {
            get
            {
                // This value sits in a different subkey from the other registry values, and its
                // getter also uses CreateSubKey, so reading creates the subkey when it is absent.
                using (var appKey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\RegisteredApplications", true))
                {
                    return appKey?.GetValue("AppXzaslvkjdfg56564dfg6is" + familia + produto)?.ToString() ?? string.Empty;
                }
            }

            set
            {
                using (var appKey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\RegisteredApplications"))
                {
                    appKey.SetValue("AppXzaslvkjdfg56564dfg6is" + familia + produto, value);
                }
            }
        }
    }
}
