/*
 * Holds four per-user string settings, each defaulting to an empty string and reached through the
 * single Default instance. ApplicationSettingsBase keeps the values, and they persist across runs
 * only after Save is called.
 */
using System.Configuration;

namespace CO2Sig_Service_Tool.Properties
{
	// Benutzereinstellungen, die über einen Neustart hinweg erhalten bleiben
	internal sealed class Settings : ApplicationSettingsBase
	{
		/// <summary>
		/// Synchronized wraps the instance so its indexer can be used from several threads.
		/// </summary>
		private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

		// ===========================================================================================================
		public static Settings Default
		{
			get { return defaultInstance; }
		}

		// ===========================================================================================================
		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string Logdatei
		{
			// The key must equal the property name, because ApplicationSettingsBase looks settings
			// up by property name.
			get { return (string)this["Logdatei"]; }
			set { this["Logdatei"] = value; }
		}

		// ===========================================================================================================
		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string Updatedatei
		{
			get { return (string)this["Updatedatei"]; }
			set { this["Updatedatei"] = value; }
		}

		// ===========================================================================================================
		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string Downloadpfad
		{
			get { return (string)this["Downloadpfad"]; }
			set { this["Downloadpfad"] = value; }
		}

		// ===========================================================================================================
		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string RecentFolder
		{
			get { return (string)this["RecentFolder"]; }
			set { this["RecentFolder"] = value; }
		}
	}
}
