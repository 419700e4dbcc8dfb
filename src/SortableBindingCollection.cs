/*
 * A BindingList that supports sorting by one property. ApplySortCore sorts the backing list in
 * place with a PropertyComparer, records the sort, and raises a Reset notice so that bound
 * controls reread every item. RemoveSortCore only clears the sorted flag and leaves the current
 * order as it is.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace BelteTia
{
    public class SortableBindingCollection<T> : BindingList<T>
    {
        private bool _isSorted;
        private ListSortDirection _sortDirection;
        private PropertyDescriptor _sortProperty;

        public SortableBindingCollection()
        {
        }
        public SortableBindingCollection(IList<T> list) : base(list)
        {
        }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            if (prop == null)
            {
                throw new ArgumentNullException("prop");
            }

            // Sorting needs List<T>.Sort. The parameterless constructor gives a List<T> backing,
            // but a list passed to the other constructor may be some other IList<T>; in that case
            // nothing is sorted and IsSorted stays false.
            List<T> items = this.Items as List<T>;

            if (items == null)
            {
                this._isSorted = false;
            }
            else
            {
                // Only the descriptor's Name is used, and the values themselves are read by
                // reflection on T.
                PropertyComparer<T> comparer = new PropertyComparer<T>(prop.Name, direction);
                items.Sort(comparer);
                this._isSorted = true;
                this._sortDirection = direction;
                this._sortProperty = prop;
            }

            base.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            this._isSorted = false;
        }

        protected override bool SupportsSortingCore
        {
            get
            {
                return true;
            }
        }
        protected override ListSortDirection SortDirectionCore
        {
            get
            {
                return this._sortDirection;
            }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get
            {
                return this._sortProperty;
            }
        }

        protected override bool IsSortedCore
        {
            get
            {
                return this._isSorted;
            }
        }
    }
}
