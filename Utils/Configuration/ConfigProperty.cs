/*
 * Wraps a configuration key as a typed property: ConfigProperty<T> loads every value of the key
 * through Config, parsed to T, and exposes the first one as Value. InitConfigProperties uses
 * reflection to fill each public ConfigProperty<> property that is still null on an object. It
 * uses the property's own name as the key, so property names must match configuration keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Utils.Text;

namespace Utils.Configuration
{
    public class ConfigProperty<T>
    {
        public ConfigProperty(string configurationKey)
        {
            // Config.HasValue runs Init(null) if Config is not yet initialised, so constructing
            // this early loads only the sources Init(null) reaches.
            if (Config.HasValue(configurationKey))
                Values = Config.GetAllLevels<T>(configurationKey);
            else
                Values = new List<T>();
        }

        public T Value
        {
            get
            {
                // A key with no values yields default(T), for example 0 for int or null for
                // string.
                if (Values.Count == 0)
                    return default(T);
                return Values[0];
            }
            set
            {
                // Setting inserts at the front, so the new value becomes Value while the
                // configured values stay as lower levels in Values.
                Values.Insert(0, value);
            }
        }

        public List<T> Values { get; set; }
    }

    /// <summary>
    /// Marks a configuration property; ConfigPropertyInit still keys it by the property name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ConfigPropertyAttribute : Attribute
    {
        public ConfigPropertyAttribute()
        {
        }

        public ConfigPropertyAttribute(string configName)
        {
            ConfigName = configName;
        }

        public string ConfigName { get; set; }

        public bool Required { get; set; }
    }

    public static class ConfigPropertyInit
    {
        public static void InitConfigProperties(this object owner)
        {
            IEnumerable<PropertyInfo> configProperties = from p in owner.GetType().GetProperties()
                                                      where p.PropertyType.IsGenericType &&
                                                      p.PropertyType.GetGenericTypeDefinition() == typeof(ConfigProperty<>)
                                                      select p;

            foreach (PropertyInfo property in configProperties)
            {
                // Only null properties are filled, so values assigned before the call are kept.
                if (property.GetValue(owner, null) == null)
                {
                    string propertyName = property.Name;
                    Type propertyGenericType = property.PropertyType.GetGenericArguments().First();
                    // This rebuilds the same closed type as the property's own type.
                    Type configPropertyType = property.PropertyType.GetGenericTypeDefinition().MakeGenericType(new Type[] { propertyGenericType });
                    object initializedConfigPropertyInstance = Activator.CreateInstance(configPropertyType, new object[] { propertyName });
                    property.SetValue(owner, initializedConfigPropertyInstance, null);
                }
            }
        }
    }
}
