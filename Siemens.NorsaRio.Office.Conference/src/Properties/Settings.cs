/*
 * Keeps where the add-in's conference command bar sits, per user, through ApplicationSettingsBase.
 * Each property reads and writes the base indexer under its own name. When the user has no stored
 * value, the default from its DefaultSettingValue attribute is returned. Changes are written to
 * the user's settings file only when Save is called.
 */
using System.Configuration;

namespace Siemens.NorsaRio.Office.Conference.Properties
{
    /// <summary>
    /// Per-user settings of the add-in: where the conference command bar sits in the appointment window.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the one shared instance so that every caller using Default goes
        /// through a thread-safe settings object.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public int CommandBarPosition
        {
            // The indexer key must equal the property name, because the base class looks the
            // setting up by that name; a different key fails at runtime.
            get { return (int)this["CommandBarPosition"]; }
            set { this["CommandBarPosition"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int CommandBarRowIndex
        {
            get { return (int)this["CommandBarRowIndex"]; }
            set { this["CommandBarRowIndex"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int CommandBarTop
        {
            get { return (int)this["CommandBarTop"]; }
            set { this["CommandBarTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int CommandBarLeft
        {
            get { return (int)this["CommandBarLeft"]; }
            set { this["CommandBarLeft"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool CommandBarVisible
        {
            get { return (bool)this["CommandBarVisible"]; }
            set { this["CommandBarVisible"] = value; }
        }
    }
}
