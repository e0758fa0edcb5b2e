/*
 * An ObservableCollection that can hold back CollectionChanged while many items are added or
 * removed, then raises a single Reset. Each bulk method sets the suspend flag and changes items
 * one by one. In finally it clears the flag and raises Reset, so listeners get one notification
 * even when the loop fails. Exceptions in the loop are written to the console and not rethrown,
 * and items changed before the failure stay changed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace BraleTra.ServiceTypes
{
    public class SmartCollection<T> : ObservableCollection<T>
    {
        private bool _suspendCollectionChangeNotification;

        public SmartCollection()
        {
            _suspendCollectionChangeNotification = false; 
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Only raise event if we are not suspending
            if (false == _suspendCollectionChangeNotification)
                base.OnCollectionChanged(e);
        }

        public void SuspendCollectionChangeNotification()
        {
            _suspendCollectionChangeNotification = true;
        }

        public void ResumeCollectionChangeNotification()
        {
            _suspendCollectionChangeNotification = false;
        }

        /// <summary>
        /// Items are appended by inserting at Count. The base InsertItem still raises
        /// PropertyChanged for Count and the indexer for each item; only CollectionChanged is held
        /// back.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            SuspendCollectionChangeNotification();

            try
            {
                foreach (var item in items)
                {
                    InsertItem(Count, item);
                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine(e);
            }
            finally
            {
                ResumeCollectionChangeNotification();
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        /// <summary>
        /// Each item goes through Remove, so only its first equal occurrence is removed, and an
        /// item that is not present is passed over.
        /// </summary>
        public void RemoveRange(IEnumerable<T> items)
        {
            SuspendCollectionChangeNotification();

            try
            {
                foreach (var item in items)
                {
                    Remove(item);
                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine(e);
            }
            finally
            {
                ResumeCollectionChangeNotification();

                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        /// <summary>
        /// Removes positions start through end inclusive, cut off at the end of the list. With four
        /// items, RemoveRange(2, 5) collects indices 2 and 3, then removes 3 and then 2.
        /// </summary>
        public void RemoveRange(int start, int end)
        {
            var itemsToDelete = new List<T>();
            for (var index = start; index <= end; index++)
            {
                if (Items.Count <= index)
                    break;
                // Items are counted first; they are then removed from the last one back, so that
                // no removal shifts a position still to be removed.
                itemsToDelete.Add(Items[index]);
            }
            SuspendCollectionChangeNotification();
            try
            {
                for (var offset = itemsToDelete.Count - 1; offset >= 0; offset--)
                    RemoveItem(start + offset);
            }
            catch (System.Exception e)
            {
                Console.WriteLine(e);
            }
            finally
            {
                ResumeCollectionChangeNotification();
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }
    }
}
