using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;
using PriteDor.Interfaces.Project;

namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// The settings of a project, or of one of its outputs or function keys, by the name of the
    /// interface property they stand for. Once the project's decoder is built, a setting is read
    /// from and written to the decoder's twin object where it implements that interface; values
    /// written are kept in the file too. While InitDecoder copies the project onto the decoder,
    /// the file's value is read, or the decoder's own where the file holds none.
    /// </summary>
    internal class ProjectSettings
    {
        private readonly Dictionary<string, PropertyInfo> properties;
        private readonly Dictionary<string, JToken> values;
        private readonly ProjectFile project;
        private readonly Func<object> twin;
        private readonly Action<string> changed;

        public ProjectSettings(IEnumerable<Type> interfaces, Dictionary<string, JToken> values, ProjectFile project, Func<object> twin, Action<string> changed)
        {
            properties = interfaces.SelectMany(i => i.GetProperties()).GroupBy(p => p.Name).ToDictionary(g => g.Key, g => g.First());
            this.values = values;
            this.project = project;
            this.twin = twin;
            this.changed = changed;
        }

        public T Get<T>(T fallback = default(T), [CallerMemberName] string name = null)
        {
            var property = properties[name];
            var target = Twin(property);
            if (target != null && !project.IsInitDecoder)
                return (T)property.GetValue(target);

            if (values.TryGetValue(name, out JToken token))
            {
                if (token.Type == JTokenType.Null)
                    return default(T);
                if (typeof(T) == typeof(IFunctionKey))
                    return (T)project.AddFunctionKey(token.ToObject<byte>());
                return token.ToObject<T>();
            }

            return target != null ? (T)property.GetValue(target) : fallback;
        }

        public void Set<T>(T value, [CallerMemberName] string name = null)
        {
            // A function key is kept by its number.
            values[name] = value is IFunctionKey key ? new JValue(key.Number) : value == null ? JValue.CreateNull() : JToken.FromObject(value);

            var property = properties[name];
            var target = Twin(property);
            if (target != null && !project.IsInitDecoder)
                property.SetValue(target, value);

            project.FileSaveState = false;
            changed(name);
        }

        /// <summary>
        /// Forgets the file's value, so that the decoder's value shows again.
        /// </summary>
        public void Remove(string name)
        {
            values.Remove(name);
            project.FileSaveState = false;
            changed(name);
        }

        private object Twin(PropertyInfo property)
        {
            var target = twin();
            return property.DeclaringType.IsInstanceOfType(target) ? target : null;
        }
    }
}
