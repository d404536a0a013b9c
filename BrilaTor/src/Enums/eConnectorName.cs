using System;

namespace BrilaTor.Enums
{
    /// <summary>
    /// Name of a decoder connector. Physical, logical and servo connectors derive from it, so that
    /// one list or array of connector names holds all three kinds. Each value keeps its kind and
    /// its number; two names are equal when both match.
    /// </summary>
    [Newtonsoft.Json.JsonConverter(typeof(eConnectorNameJsonConverter))]
    public abstract class eConnectorName : IEquatable<eConnectorName>
    {
        private readonly string name;

        protected eConnectorName(int value, string name)
        {
            Value = value;
            this.name = name;
        }

        public int Value { get; }

        public override string ToString()
        {
            return name ?? Value.ToString();
        }

        public bool Equals(eConnectorName other)
        {
            return other is not null && other.GetType() == GetType() && other.Value == Value;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as eConnectorName);
        }

        public override int GetHashCode()
        {
            return GetType().GetHashCode() ^ Value;
        }

        public static bool operator ==(eConnectorName a, eConnectorName b)
        {
            return a is null ? b is null : a.Equals(b);
        }

        public static bool operator !=(eConnectorName a, eConnectorName b)
        {
            return !(a == b);
        }
    }
}
