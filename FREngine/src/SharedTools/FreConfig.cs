using System.Configuration;

namespace SharedTools
{
    /// <summary>
    /// The engine's licence values, read from the program's appSettings (empty when not set).
    /// </summary>
    public static class FreConfig
    {
        public static string GetCustomerProjectId()
        {
            return ConfigurationManager.AppSettings["CustomerProjectId"] ?? "";
        }

        public static string GetLicensePath()
        {
            return ConfigurationManager.AppSettings["LicensePath"] ?? "";
        }

        public static string GetLicensePassword()
        {
            return ConfigurationManager.AppSettings["LicensePassword"] ?? "";
        }
    }
}
