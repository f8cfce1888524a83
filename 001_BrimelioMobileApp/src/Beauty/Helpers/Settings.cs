/*
 * Static wrapper over the Settings plugin's persisted key-value store, exposing five string
 * values. Each property reads its key through CrossSettings.Current, falling back to a fixed
 * default, and each setter writes with add-or-update. Flags, dates and versions are all kept as
 * text, so callers must convert them themselves.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using System.Collections.Generic;

namespace Brimelio.MobileApp.Beauty.Helpers
{
	public static class Settings
	{
		private const string keyCodeKey = "keyCode_key";
		/// <summary>
		/// Until a key code is stored, reads return an empty string rather than null.
		/// </summary>
		private static readonly string keyCodeDefault = string.Empty;

		private const string contactKeyKey = "contactKey_key";
		private static readonly string contactKeyKeyDefault = string.Empty;

		private const string isFirstRunKey = "isFirstRunK_key";
		/// <summary>
		/// The first-run flag is text, not a bool, and reads "1" until something else is stored.
		/// </summary>
		private static readonly string isFirstRunDefault = "1";

		private const string lastSmsRequestDateKey = "lastSmsRequestDate_key";
		/// <summary>
		/// The date is kept as ISO 8601 text without a time zone; a value never set reads as this
		/// fixed moment.
		/// </summary>
		private static readonly string lastSmsRequestDateDefault = "2000-01-01T00:00:00";

		private const string currentVersionKey = "currentVersion_key";
		private static readonly string currentVersionDefault = "0.0.0";

		/// <summary>
		/// The store is fetched anew on every access instead of being cached in a field.
		/// </summary>
		private static ISettings AppSettings
		{
			get { return CrossSettings.Current; }
		}

		public static string KeyCode
		{
			get { return AppSettings.GetValueOrDefault(keyCodeKey, keyCodeDefault); }
			set { AppSettings.AddOrUpdateValue(keyCodeKey, value); }
		}

		public static string ContactKey
		{
			get { return AppSettings.GetValueOrDefault(contactKeyKey, contactKeyKeyDefault); }
			set { AppSettings.AddOrUpdateValue(contactKeyKey, value); }
		}

		public static string IsFirstRun
		{
			get { return AppSettings.GetValueOrDefault(isFirstRunKey, isFirstRunDefault); }
			set { AppSettings.AddOrUpdateValue(isFirstRunKey, value); }
		}

		public static string LastSmsRequestDate
		{
			get { return AppSettings.GetValueOrDefault(lastSmsRequestDateKey, lastSmsRequestDateDefault); }
			set { AppSettings.AddOrUpdateValue(lastSmsRequestDateKey, value); }
		}

		public static string CurrentVersion
		{
			get { return AppSettings.GetValueOrDefault(currentVersionKey, currentVersionDefault); }
			set { AppSettings.AddOrUpdateValue(currentVersionKey, value); }
		}
	}
}
