using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace IntegrationCommon.Common
{
    /// <summary>
    /// Maps the columns of one reader row onto the writable public properties of one class. When a
    /// property attribute type is given, only properties carrying that attribute are mapped.
    /// </summary>
    public class RecordMapperInstance
    {
        private Dictionary<string, PropertyInfo> properties = new Dictionary<string, PropertyInfo>(StringComparer.OrdinalIgnoreCase);

        public RecordMapperInstance(Type classType, Type propertyAttributeType)
        {
            foreach (PropertyInfo property in classType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanWrite || property.GetSetMethod() == null || property.GetIndexParameters().Length > 0)
                    continue;
                if (propertyAttributeType != null && !property.IsDefined(propertyAttributeType, true))
                    continue;
                properties[property.Name] = property;
            }
        }

        /// <summary>
        /// Sets each property whose name matches a column of the current row. DBNull gives null,
        /// or the default of a value type; columns without a property are skipped.
        /// </summary>
        public void ReadObject(object objToFill, IDataRecord reader)
        {
            for (int i = 0; i < reader.FieldCount; i++)
            {
                PropertyInfo property;
                if (!properties.TryGetValue(reader.GetName(i), out property))
                    continue;

                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                object value = reader.IsDBNull(i) ? null : reader.GetValue(i);

                if (value == null)
                    value = type == property.PropertyType && type.IsValueType ? Activator.CreateInstance(type) : null;
                else if (type.IsEnum)
                    value = Enum.ToObject(type, value);
                else if (!type.IsInstanceOfType(value))
                    value = Convert.ChangeType(value, type);

                property.SetValue(objToFill, value, null);
            }
        }
    }
}
