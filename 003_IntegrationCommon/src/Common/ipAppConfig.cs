using System;
using System.Configuration;
using System.Reflection;
using System.Windows.Forms;

namespace IntegrationCommon.Common
{
    /// <summary>
    /// Writes appSettings entries to the executable's own .config file. Errors are logged and
    /// mailed but never reach the caller, so a failed save looks the same as a successful one.
    /// </summary>
    public class ipAppConfig
    {
        private static object ConfigLock = new object();

        public static void ConfigSave(string name, string value)
        {
            try
            {
                ipLog.WriteMessageToLogFile("start ConfigSave");
                // Open, edit and save run under one lock so two threads cannot overwrite each
                // other's change to the same file.
                lock (ConfigLock)
                {
                    // Open App.Config of executable
                    System.Configuration.Configuration config =
                        ConfigurationManager.OpenExeConfiguration(
                        ConfigurationUserLevel.None);

                    // Add an Application Setting.
                    config.AppSettings.Settings.Remove(name);
                    // Remove comes before Add so this replaces the value: Add on an existing key
                    // appends the new value to the old one with a comma.
                    config.AppSettings.Settings.Add(name, value);

                    // Save the changes in App.config file.
                    config.Save(ConfigurationSaveMode.Modified);

                    // Force a reload of a changed section.
                    ConfigurationManager.RefreshSection("appSettings");
                    ReloadUnderMono();
                }
            }
            catch (Exception ex)
            {
                ipLog.WriteExeptionToLogFile(ex);
            }
            finally
            {
                ipLog.WriteMessageToLogFile("end ConfigSave", false, true);
            }
        }

        /// <summary>
        /// Removing a key that is not present is not an error; the file is then left as it is.
        /// </summary>
        public static void ConfigRemove(string name)
        {
            try
            {
                ipLog.WriteMessageToLogFile("start ConfigRemove");
                lock (ConfigLock)
                {
                    // Open App.Config of executable
                    System.Configuration.Configuration config =
                        ConfigurationManager.OpenExeConfiguration(
                        ConfigurationUserLevel.None);

                    // Nothing to remove: saving an unchanged file under Mono drops its appSettings.
                    if (config.AppSettings.Settings[name] == null)
                        return;

                    // Remove the Application Setting.
                    config.AppSettings.Settings.Remove(name);

                    // Save the changes in App.config file.
                    config.Save(ConfigurationSaveMode.Modified);

                    // Force a reload of a changed section.
                    ConfigurationManager.RefreshSection("appSettings");
                    ReloadUnderMono();
                }
            }
            catch (Exception ex)
            {
                ipLog.WriteExeptionToLogFile(ex);
            }
            finally
            {
                ipLog.WriteMessageToLogFile("end ConfigRemove", false, true);
            }
        }

        /// <summary>
        /// Mono's configuration system ignores RefreshSection and keeps the settings it loaded
        /// first; dropping its loaded configuration makes the next read load the saved file. Under
        /// .NET Framework the field is not there and nothing happens.
        /// </summary>
        private static void ReloadUnderMono()
        {
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null);
            system?.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(system, null);
        }
    }
}
