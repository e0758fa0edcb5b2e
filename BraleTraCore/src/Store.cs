using System;
using System.Collections.Generic;
using System.Linq;

namespace BraleTra.Core
{
    /// <summary>
    /// A list of the hub's settings records, each known by its key; an unknown key on edit or
    /// delete is refused with notFound. A store given a table keeps its records there too, one a
    /// row in the order they came, and reads them back with Load.
    /// </summary>
    public class Store<T>
    {
        private readonly List<T> _items = new List<T>();
        private readonly List<object> _rows = new List<object>();
        private readonly Func<T, object> _key;
        private readonly string _notFound;
        private readonly string _table;

        public Store(Func<T, object> key, string notFound) : this(key, notFound, null)
        {
        }

        public Store(Func<T, object> key, string notFound, string table)
        {
            _key = key;
            _notFound = notFound;
            _table = table;
        }

        /// <summary>
        /// Takes the records anew from the table, made when there is none.
        /// </summary>
        public void Load()
        {
            lock (_items)
            {
                _items.Clear();
                _rows.Clear();
                Db.Execute(Sql("CREATE TABLE IF NOT EXISTS {0} (Id INTEGER PRIMARY KEY AUTOINCREMENT, Type TEXT NOT NULL, Data TEXT NOT NULL)"));
                foreach (var row in Db.Query(Sql("SELECT Id, Type, Data FROM {0} ORDER BY Id")))
                {
                    _rows.Add(row[0]);
                    _items.Add((T)Db.Deserialize((string)row[1], (string)row[2]));
                }
            }
        }

        public T[] List()
        {
            lock (_items) return _items.ToArray();
        }

        public void Add(T item)
        {
            lock (_items)
            {
                _rows.Add(Write("INSERT INTO {0} (Type, Data) VALUES ($1, $2); SELECT last_insert_rowid()", null, item));
                _items.Add(item);
            }
        }

        public void Edit(T item)
        {
            if (!Replace(item)) throw new ClientPointException(_notFound);
        }

        /// <summary>
        /// Writes a record that was changed in place again; one no longer kept is left alone.
        /// </summary>
        public void Update(T item)
        {
            Replace(item);
        }

        private bool Replace(T item)
        {
            lock (_items)
            {
                var index = _items.FindIndex(i => Equals(_key(i), _key(item)));
                if (index < 0) return false;
                Write("UPDATE {0} SET Type = $1, Data = $2 WHERE Id = $0", _rows[index], item);
                _items[index] = item;
                return true;
            }
        }

        public void Delete(object key)
        {
            lock (_items)
            {
                var found = false;
                for (int i = _items.Count - 1; i >= 0; i--)
                {
                    if (!Equals(_key(_items[i]), key)) continue;
                    if (_table != null) Db.Execute(Sql("DELETE FROM {0} WHERE Id = $0"), _rows[i]);
                    _items.RemoveAt(i);
                    _rows.RemoveAt(i);
                    found = true;
                }
                if (!found) throw new ClientPointException(_notFound);
            }
        }

        public bool Any(Func<T, bool> predicate)
        {
            lock (_items) return _items.Any(predicate);
        }

        public void Clear()
        {
            lock (_items)
            {
                if (_table != null) Db.Execute(Sql("DELETE FROM {0}"));
                _items.Clear();
                _rows.Clear();
            }
        }

        /// <summary>
        /// Writes the record into its row (row $0, type $1, data $2); the row's id on insert.
        /// </summary>
        private object Write(string sql, object row, T item)
        {
            return _table == null ? null : Db.Execute(Sql(sql), row, Db.TypeName(item), Db.Serialize(item));
        }

        private string Sql(string sql)
        {
            return string.Format(sql, _table);
        }
    }
}
