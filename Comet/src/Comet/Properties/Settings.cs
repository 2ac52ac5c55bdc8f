namespace comet.Properties
{
    /// <summary>
    /// The app's settings: the Pro user last logged in, and where the user store (MySQL) is.
    /// An App.config section comet.Properties.Settings may override the defaults.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastUsedUsername
        {
            get { return ((string)(this["LastUsedUsername"])); }
            set { this["LastUsedUsername"] = value; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("server=127.0.0.1;port=3306;database=comet;user id=comet;password=comet")]
        public string CometConnectionString
        {
            get { return ((string)(this["CometConnectionString"])); }
        }
    }
}
