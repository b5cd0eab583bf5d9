/*
 * Exposes the app's settings as static properties. Each one reads ConfigurationManager.AppSettings
 * again on every access and parses the value, with a built-in default where the key may be
 * missing. MgmtSoftware, LocalCompanyId and IntegrationAppUpdaterApp throw when their key is
 * absent, while the plain string properties return null. LocalCompanyId also writes back through
 * ipAppConfig.ConfigSave, and two helpers wrap Json.NET.
 */
using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using IntegrationCommon.Classes;
using Newtonsoft.Json;

namespace IntegrationCommon.Common
{
	public class ipGlobal
	{
		public static string WCFService
		{
			get
			{
				return ConfigurationManager.AppSettings["WCFService"];
			}
		}

		public static string IntegrationAppUpdaterApp
		{
			get
			{
				// Path.Combine returns the setting alone when it is already a rooted path.
				return Path.Combine(Application.StartupPath, ConfigurationManager.AppSettings["IntegrationAppUpdater"]);
			}
		}

		public static string FirmId
		{
			get
			{
				return ConfigurationManager.AppSettings["FirmId"];
			}
		}

		public static string AuthCode
		{
			get
			{
				return ConfigurationManager.AppSettings["AuthCode"];
			}
		}

		public static MgmtSoftwareType MgmtSoftware
		{
			get
			{
				// Any integer is cast, whether or not MgmtSoftwareType names it.
				return (MgmtSoftwareType)int.Parse(ConfigurationManager.AppSettings["MgmtSoftwareId"]);
			}
		}

		public static int MainTimerInterval
		{
			get
			{
				// The setting is in minutes; the default 5 gives 5 × 60000 = 300000 ms.
				return 60000 * int.Parse(ConfigurationManager.AppSettings["MainTimerInterval"] ?? "5");
			}
		}

		public static DateTime LastDeleteLogFileDate
		{
			get
			{
				// DateTime.Parse uses the current culture. A missing key yields 1 January 1900 as
				// a floor value, as in the other date settings below.
				return DateTime.Parse(ConfigurationManager.AppSettings["LastDeleteLogFileDate"] ?? "1900/01/01");
			}
		}

		public static DateTime LastImportDate
		{
			get
			{
				return DateTime.Parse(ConfigurationManager.AppSettings["LastImportDate"] ?? "1900/01/01");
			}
		}

		public static DateTime LastSendLogDate
		{
			get
			{
				return DateTime.Parse(ConfigurationManager.AppSettings["LastSendLogDate"] ?? "1900/01/01");
			}
		}

		public static DateTime LastRequestDate
		{
			get
			{
				return DateTime.Parse(ConfigurationManager.AppSettings["LastRequestDate"] ?? "1900/01/01");
			}
		}

		public static DateTime LastUpdateDate
		{
			get
			{
				return DateTime.Parse(ConfigurationManager.AppSettings["LastUpdateDate"] ?? "1900/01/01");
			}
		}

		public static TimeSpan StarIntegrationTime
		{
			get
			{
				// A missing key gives 01:00, a one-hour TimeSpan.
				return TimeSpan.Parse(ConfigurationManager.AppSettings["StarIntegrationTime"] ?? "01:00");
			}
		}

		public static DateTime LastIntegrationDate
		{
			get
			{
				return DateTime.Parse(ConfigurationManager.AppSettings["LastIntegrationDate"] ?? "1900/01/01");
			}
		}

		public static DateTime LastPaymentDate
		{
			get
			{
				return DateTime.Parse(ConfigurationManager.AppSettings["LastPaymentDate"] ?? "1900/01/01");
			}
		}

		public static int LocalCompanyId
		{
			get
			{
				// increment LocalCompanyId
				int LocalCompanyId = int.Parse(ConfigurationManager.AppSettings["LocalCompanyId"]);
				ipAppConfig.ConfigSave("LocalCompanyId", (LocalCompanyId + 1).ToString());
				return LocalCompanyId;
			}
			set
			{
				// The setter stores value + 1, so setting 10 saves 11 as the next id to hand out.
				ipAppConfig.ConfigSave("LocalCompanyId", (value + 1).ToString());
			}
		}

		public static bool isDoPayment
		{
			get
			{
				// bool.Parse accepts true or false in any letter case and throws FormatException
				// on other text; the same holds for the flags below.
				return bool.Parse(ConfigurationManager.AppSettings["isDoPayment"] ?? "false");
			}
		}

		public static string SageAppKeyId
		{
			get
			{
				return ConfigurationManager.AppSettings["SageAppKeyId"] ?? "";
			}
		}

		public static bool isAutoStart
		{
			get
			{
				return bool.Parse(ConfigurationManager.AppSettings["isAutoStart"] ?? "false");
			}
		}

		public static bool isEnableIntegration
		{
			get
			{
				return bool.Parse(ConfigurationManager.AppSettings["isEnableIntegration"] ?? "true");
			}
		}

		public static bool isEnablePayments
		{
			get
			{
				return bool.Parse(ConfigurationManager.AppSettings["isEnablePayments"] ?? "true");
			}
		}

		public static bool isEnableAutoPayments
		{
			get
			{
				return bool.Parse(ConfigurationManager.AppSettings["isEnableAutoPayments"] ?? "false");
			}
		}

		public static int RequestTimeOut
		{
			get
			{
				// Fixed at 600000 ms, which is ten minutes, with no setting behind it.
				return 600000;
			}
		}

		public static int WaitCloseQBFile
		{
			get
			{
				// Converts seconds to milliseconds; the default 3 gives 3000 ms.
				return 1000 * int.Parse(ConfigurationManager.AppSettings["WaitCloseQBFile"] ?? "3");
			}
		}

		/// <summary>
		/// JSON text of a file record, as the service's GetFile call takes it.
		/// </summary>
		public static string Serialize(ipFile file)
		{
			return JsonConvert.SerializeObject(file);
		}

		/// <summary>
		/// Uses Json.NET default settings and is the counterpart of Serialize for any target type.
		/// </summary>
		public static T Deserialize<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(json);
		}
	}
}
