// Stand-in for Unity's serializer (part of the Unity engine, the host program): what loading an asset file
// or editing a field in the Inspector does to serialized fields.
using System;
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable SYSLIB0050 // Unity's own serialization flags, not .NET's formatters

namespace UnityEngine
{
    public static class Serializer
    {
        private const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>
        /// Sets a serialized field by name, as an asset file or the Inspector does; returns the target.
        /// </summary>
        public static T SetField<T>(this T target, string field, object value) where T : class
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, InstanceFields);
                if (info == null) continue;
                info.SetValue(target, value);
                return target;
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        /// <summary>
        /// Fills the null serialized fields as Unity does: a string is empty, a list is empty, a [Serializable]
        /// plain class is a new instance (filled the same way, ten levels deep), a reference to an Object stays null.
        /// </summary>
        internal static void FillDefaults(object target, int depth = 0)
        {
            for (var type = target.GetType(); type != null && type != typeof(Object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(InstanceFields))
                {
                    if (field.IsNotSerialized || !(field.IsPublic || field.IsDefined(typeof(SerializeField))) || field.GetValue(target) != null)
                        continue;

                    var fieldType = field.FieldType;
                    if (fieldType == typeof(string))
                        field.SetValue(target, string.Empty);
                    else if (fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>))
                        field.SetValue(target, Activator.CreateInstance(fieldType));
                    else if (depth < 10 && fieldType.IsClass && !fieldType.IsAbstract && !typeof(Object).IsAssignableFrom(fieldType)
                             && (fieldType.Attributes & TypeAttributes.Serializable) != 0 && fieldType.Assembly != typeof(object).Assembly)
                    {
                        var value = fieldType.GetConstructor(InstanceFields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
                            ? Activator.CreateInstance(fieldType, true)
                            : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(fieldType);
                        FillDefaults(value, depth + 1);
                        field.SetValue(target, value);
                    }
                }
            }
        }
    }
}
