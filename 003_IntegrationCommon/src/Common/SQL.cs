/*
 * Looks up named connection strings in the application configuration on every read. A name missing
 * from the config makes the indexer return null, so the getter throws.
 */
using System.Configuration;

namespace IntegrationCommon.Common
{
    public abstract class SQL
    {
        public static string zalleDorDB
        {
            get { return ConfigurationManager.ConnectionStrings["zalleDorDB"].ConnectionString; }
        }

        public static string IntegrationDB
        {
            get { return ConfigurationManager.ConnectionStrings["IntegrationDB"].ConnectionString; }
        }

        public static string PMIntegration
        {
            get { return ConfigurationManager.ConnectionStrings["PMIntegration"].ConnectionString; }
        }
    }
}
