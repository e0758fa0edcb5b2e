using System;
using System.Collections.Generic;
using System.Linq;

namespace BraleTra.Core
{
    /// <summary>
    /// A list of the hub's settings records, each known by its key; an unknown key on edit or
    /// delete is refused with notFound.
    /// </summary>
    public class Store<T>
    {
        private readonly List<T> _items = new List<T>();
        private readonly Func<T, object> _key;
        private readonly string _notFound;

        public Store(Func<T, object> key, string notFound)
        {
            _key = key;
            _notFound = notFound;
        }

        public T[] List()
        {
            lock (_items) return _items.ToArray();
        }

        public void Add(T item)
        {
            lock (_items) _items.Add(item);
        }

        public void Edit(T item)
        {
            lock (_items)
            {
                var index = _items.FindIndex(i => Equals(_key(i), _key(item)));
                if (index < 0) throw new ClientPointException(_notFound);
                _items[index] = item;
            }
        }

        public void Delete(object key)
        {
            lock (_items)
                if (_items.RemoveAll(i => Equals(_key(i), key)) == 0)
                    throw new ClientPointException(_notFound);
        }

        public bool Any(Func<T, bool> predicate)
        {
            lock (_items) return _items.Any(predicate);
        }

        public void Clear()
        {
            lock (_items) _items.Clear();
        }
    }
}
