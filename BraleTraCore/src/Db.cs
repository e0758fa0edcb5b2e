using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using Microsoft.Data.Sqlite;

namespace BraleTra.Core
{
    /// <summary>
    /// The hub's database: an SQLite file beside the hub's log, in which its stores keep their
    /// records. Until it is opened nothing is written to it. One connection serves every thread,
    /// one command at a time.
    /// </summary>
    public static class Db
    {
        private static readonly object Locker = new object();
        private static SqliteConnection _connection;

        public static string FileName
        {
            get { return Path.Combine(Config.AppDataPath, "BraleTra.db3"); }
        }

        /// <summary>
        /// Opens the program's database file; an empty one is made when there is none.
        /// </summary>
        public static void Open()
        {
            lock (Locker)
            {
                if (_connection != null) _connection.Dispose();
                Directory.CreateDirectory(Config.AppDataPath);
                _connection = Connect(FileName, SqliteOpenMode.ReadWriteCreate);
            }
        }

        /// <summary>
        /// Runs the SQL, the values given as its parameters $0, $1, ...; the first column of the
        /// first row it gives, if any.
        /// </summary>
        public static object Execute(string sql, params object[] values)
        {
            lock (Locker)
            {
                if (_connection == null) return null;
                using (var command = Command(_connection, sql, values)) return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// The rows of the query, the values given as its parameters $0, $1, ...
        /// </summary>
        public static List<object[]> Query(string sql, params object[] values)
        {
            lock (Locker) return _connection == null ? new List<object[]>() : Read(_connection, sql, values);
        }

        /// <summary>
        /// The rows of a query on another database file, opened for reading only.
        /// </summary>
        public static List<object[]> ReadFile(string file, string sql)
        {
            using (var connection = Connect(file, SqliteOpenMode.ReadOnly)) return Read(connection, sql, new object[0]);
        }

        private static SqliteConnection Connect(string file, SqliteOpenMode mode)
        {
            var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Mode = mode }.ToString());
            connection.Open();
            return connection;
        }

        private static List<object[]> Read(SqliteConnection connection, string sql, object[] values)
        {
            var rows = new List<object[]>();
            using (var command = Command(connection, sql, values))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    rows.Add(row);
                }
            }
            return rows;
        }

        private static SqliteCommand Command(SqliteConnection connection, string sql, object[] values)
        {
            var command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("$" + i, values[i] ?? DBNull.Value);
            return command;
        }

        /// <summary>
        /// The name of the record's type, as Deserialize takes it.
        /// </summary>
        public static string TypeName(object record)
        {
            return record.GetType().AssemblyQualifiedName;
        }

        /// <summary>
        /// A record as text, by its data contract.
        /// </summary>
        public static string Serialize(object record)
        {
            var text = new StringWriter();
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true })) new DataContractSerializer(record.GetType()).WriteObject(writer, record);
            return text.ToString();
        }

        public static object Deserialize(string type, string data)
        {
            using (var reader = XmlReader.Create(new StringReader(data))) return new DataContractSerializer(Type.GetType(type, true)).ReadObject(reader);
        }
    }
}
