/*
 * Walks the files of one folder in order of last write time (UTC), oldest first, keeping a cursor
 * that the navigation methods move. The constructor fills a sorted dictionary keyed by write time
 * and puts the cursor on the first entry. It returns early when the folder does not exist, leaving
 * the dictionary empty and the cursor unset. Previous, Last and Navigate rebuild the enumerator
 * from the start and step forward, since a dictionary enumerator only moves forward.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace AuxControls
{
    public class FileEnumerator
    {
        private readonly SortedDictionary<DateTime, string> _dictionary = new SortedDictionary<DateTime, string>();
        private SortedDictionary<DateTime, string>.Enumerator _currentFile;

        public FileEnumerator(string folder)
        {
            if (!Directory.Exists(folder))
            {
                return;
            }

            var fileInfos = (Directory.GetFiles(folder)).Select(file => new FileInfo(file));

            // The write time is the key, so when two files share one, only the first returned by
            // GetFiles is kept.
            foreach (var fileInfo in fileInfos.Where(fileInfo => !_dictionary.ContainsKey(fileInfo.LastWriteTimeUtc)))
            {
                _dictionary.Add(fileInfo.LastWriteTimeUtc, fileInfo.FullName);
            }

            Reset();
        }

        /// <summary>
        /// Moves the cursor to zero-based position number; negative values are ignored and values
        /// at or past Count land on the last file. For example, number 2 resets to the first file
        /// and calls Next twice, reaching the third.
        /// </summary>
        public void Navigate(int number)
        {
            if (number < 0)
            {
                return;
            }

            if (number == 0)
            {
                First();
            }
            else if (number >= Count())
            {
                Last();
            }
            else
            {
                Reset();
                for (var i = 0; i < number; i++)
                {
                    Next();
                }
            }
        }

        public string Current()
        {
            return _currentFile.Current.Value;
        }

        public string First()
        {
            Reset();

            return _currentFile.Current.Value;
        }

        public string Last()
        {
            Reset();
            // Count - 1 steps from the first entry reach the last one.
            for (var i = 0; i < _dictionary.Count - 1; i++)
            {
                _currentFile.MoveNext();
            }
            return _currentFile.Current.Value;
        }

        public string Next()
        {
            _currentFile.MoveNext();
            return _currentFile.Current.Value;
        }

        private void Reset()
        {
            _currentFile = _dictionary.GetEnumerator();
            _currentFile.MoveNext();
        }

        /// <summary>
        /// With the cursor at index k, k entries precede it, so k MoveNext calls on a fresh
        /// enumerator land on index k - 1.
        /// </summary>
        public string Previous()
        {
            var currentKey = _currentFile.Current.Key;
            _currentFile = _dictionary.GetEnumerator();
            foreach (var val in _dictionary.TakeWhile(val => val.Key != currentKey))
            {
                _currentFile.MoveNext();
            }

            return _currentFile.Current.Value;
        }

        public bool IsFirst()
        {
            // An empty folder counts as both first and last.
            return IsEmpty() ||  _currentFile.Current.Key == _dictionary.FirstOrDefault().Key;
        }

        public bool IsLast()
        {
            return IsEmpty() || _currentFile.Current.Key == _dictionary.LastOrDefault().Key;
        }

        private bool IsEmpty()
        {
            return _dictionary.Count == 0;
        }

        public int Count()
        {
            return _dictionary.Count;
        }

        public int CurrentNumber()
        {
            // Counts the paths before the current one to give a zero-based position, or -1 when
            // empty.
            return IsEmpty() ? -1 : _dictionary.Values.TakeWhile(val => val != Current()).Count();
        }
    }
}
