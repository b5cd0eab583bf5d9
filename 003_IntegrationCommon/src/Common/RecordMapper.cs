using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace IntegrationCommon.Common
{
    /// <summary>
    /// Maps SqlDataReader rows onto objects, using one mapper per registered type.
    /// </summary>
    public class RecordMapper
    {
        private static Dictionary<Type, RecordMapperInstance> recordMappers = new Dictionary<Type, RecordMapperInstance>();

        public static void Register(Type classType)
        {
            Register(classType, null);
        }

        /// <summary>
        /// A repeated registration for the same type is ignored, and the first mapper stays.
        /// </summary>
        public static void Register(Type classType, Type propertyAttributeType = null)
        {
            try
            {
                lock (recordMappers)
                {
                    recordMappers.Add(classType, new RecordMapperInstance(classType, propertyAttributeType));
                }
            }
            catch (ArgumentException)
            {
                // Ignore multiple registration requests for the same type...registration should only occur at class load time anyway
            }
        }

        /// <summary>
        /// Read the values from a SQL data reader and fill an object from those values
        /// </summary>
        /// <param name="objToFill">The object that will contain the values</param>
        /// <param name="reader">The reader containing the values</param>
        public static void ReadObject(object objToFill, SqlDataReader reader)
        {
            // The lookup uses the exact runtime type, so a subclass of a registered type is not
            // found. A missing type throws KeyNotFoundException naming the class.
            Type classType = objToFill.GetType();
            RecordMapperInstance mapper;
            try
            {
                lock (recordMappers)
                {
                    mapper = recordMappers[classType];
                }
            }
            catch (KeyNotFoundException ex)
            {
                throw new KeyNotFoundException("RecordMapper for class " + classType.Name + " not found", ex);
            }
            mapper.ReadObject(objToFill, reader);
        }
    }
}
