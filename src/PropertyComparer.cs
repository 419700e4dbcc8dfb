/*
 * Compares two items of T by the value of one public property, found by name through reflection,
 * in ascending or descending order, for use in list sorting.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace BelteTia
{
    public class PropertyComparer<T> : IComparer<T>
    {
        private PropertyInfo _propertyInfo;
        private ListSortDirection _sortDirection;

        internal PropertyComparer(string sortProperty, ListSortDirection sortDirection)
        {
            this._propertyInfo = typeof(T).GetProperty(sortProperty);
            this._sortDirection = sortDirection;
        }

        internal int Compare(T x, T y)
        {
            if (this._sortDirection == ListSortDirection.Ascending)
            {
                return Comparer.Default.Compare(this._propertyInfo.GetValue(x, null), this._propertyInfo.GetValue(y, null));
            }
            // Descending order swaps the arguments rather than negating the result;
            // Comparer.Default puts null before any other value and needs the values to implement
            // IComparable.
            return Comparer.Default.Compare(this._propertyInfo.GetValue(y, null), this._propertyInfo.GetValue(x, null));
        }

        int IComparer<T>.Compare(T x, T y)
        {
            return this.Compare(x, y);
        }
    }
}
