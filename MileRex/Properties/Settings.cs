/*
 * Typed user settings over ApplicationSettingsBase. Each property reads and writes the base
 * indexer under its own name. Values persist only after Save, as LoginViewModel calls it.
 */
using System.Configuration;

namespace MileRex.Properties
{
    /// <summary>
    /// User settings kept between starts: language, theme and the saved login.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the one shared instance so it can be used from several threads.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Language
        {
            get => (string)this[nameof(Language)];
            set => this[nameof(Language)] = value;
        }

        /// <summary>
        /// The settings provider converts the default string "False" to bool.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool BlackTheme
        {
            get => (bool)this[nameof(BlackTheme)];
            set => this[nameof(BlackTheme)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Login
        {
            get => (string)this[nameof(Login)];
            set => this[nameof(Login)] = value;
        }

        /// <summary>
        /// A non-empty value makes App log in automatically at the next start.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Password
        {
            get => (string)this[nameof(Password)];
            set => this[nameof(Password)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LoginToken
        {
            // The access token from the last successful login, saved alongside Login and Password.
            get => (string)this[nameof(LoginToken)];
            set => this[nameof(LoginToken)] = value;
        }
    }
}
