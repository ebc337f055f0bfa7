using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Npgsql;

namespace Common
{
    /// <summary>
    /// Values kept in memory by key and stored one row each (as JSON) in the key_value_repository table of the
    /// program's database, under the repository's name. A value's key is its field or property of the key type.
    /// </summary>
    public class KeyValueRepository<TKey, TValue> where TValue : class
    {
        const string TableName = "key_value_repository";

        static readonly Func<TValue, TKey> KeyOf = FindKey();

        readonly Dictionary<TKey, TValue> values = new Dictionary<TKey, TValue>();

        protected virtual string Name => GetType().Name;

        public Dictionary<TKey, TValue> Values
        {
            get
            {
                lock (values)
                {
                    return new Dictionary<TKey, TValue>(values);
                }
            }
        }

        public void LoadAll()
        {
            using (var conn = ConnectionProvider.GetOpened())
            {
                CreateTableIfNotExists(conn);

                using (var command = new NpgsqlCommand($"SELECT value FROM {TableName} WHERE repository = @repository", conn))
                {
                    command.Parameters.AddWithValue("repository", Name);

                    using (var dr = command.ExecuteReader())
                    {
                        lock (values)
                        {
                            values.Clear();
                            while (dr.Read())
                            {
                                TValue value = JsonConvert.DeserializeObject<TValue>(dr.GetString(0));
                                values[KeyOf(value)] = value;
                            }
                        }
                    }
                }
            }
        }

        public TValue Get(TKey key)
        {
            lock (values)
            {
                return key != null && values.TryGetValue(key, out TValue value) ? value : null;
            }
        }

        public void Save(TValue value)
        {
            TKey key = KeyOf(value);

            lock (values)
            {
                values[key] = value;
            }

            using (var conn = ConnectionProvider.GetOpened())
            {
                CreateTableIfNotExists(conn);

                using (var command = new NpgsqlCommand(
                           $"INSERT INTO {TableName} (repository, key, value) VALUES (@repository, @key, @value) " +
                           "ON CONFLICT (repository, key) DO UPDATE SET value = excluded.value", conn))
                {
                    command.Parameters.AddWithValue("repository", Name);
                    command.Parameters.AddWithValue("key", JsonConvert.SerializeObject(key));
                    command.Parameters.AddWithValue("value", JsonConvert.SerializeObject(value));
                    command.ExecuteNonQuery();
                }
            }
        }

        static void CreateTableIfNotExists(NpgsqlConnection conn)
        {
            using (var command = new NpgsqlCommand(
                       $"CREATE TABLE IF NOT EXISTS {TableName} (repository text, key text, value text, PRIMARY KEY (repository, key))", conn))
            {
                command.ExecuteNonQuery();
            }
        }

        static Func<TValue, TKey> FindKey()
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;

            FieldInfo field = typeof(TValue).GetFields(flags).FirstOrDefault(x => x.FieldType == typeof(TKey));
            if (field != null)
                return value => (TKey)field.GetValue(value);

            PropertyInfo property = typeof(TValue).GetProperties(flags).FirstOrDefault(x => x.PropertyType == typeof(TKey) && x.CanRead);
            if (property != null)
                return value => (TKey)property.GetValue(value);

            return value => throw new InvalidOperationException($"{typeof(TValue).Name} has no member of type {typeof(TKey).Name} to key it by");
        }
    }
}
