/*
 * Adds sorting to BindingList: ApplySortCore sorts the backing list in place by one property and
 * raises a Reset, and the Core properties report that sort to bound controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Launcher
{
    /// <summary>
    /// A BindingList that a DataGridView sorts when a column header is clicked.
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool isSorted;
        private PropertyDescriptor sortProperty;
        private ListSortDirection sortDirection;

        protected override bool SupportsSortingCore { get { return true; } }
        protected override bool IsSortedCore { get { return isSorted; } }
        protected override PropertyDescriptor SortPropertyCore { get { return sortProperty; } }
        protected override ListSortDirection SortDirectionCore { get { return sortDirection; } }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            // The cast holds for a list built with the parameterless constructor, whose backing
            // store is a List<T>.
            List<T> items = (List<T>)Items;
            items.Sort((a, b) =>
            {
                int result = Compare(prop.GetValue(a), prop.GetValue(b));
                return direction == ListSortDirection.Ascending ? result : -result;
            });
            sortProperty = prop;
            sortDirection = direction;
            isSorted = true;
            // A single Reset tells bound controls to redraw everything, since any position may
            // have changed.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            isSorted = false;
            sortProperty = null;
        }

        private static int Compare(object a, object b)
        {
            // Same-type comparable values compare natively, so 2 sorts before 10. Otherwise the
            // strings are compared ordinally, so "10" comes before "2", and a null becomes an
            // empty string and sorts first.
            if (a is IComparable comparable && b != null && a.GetType() == b.GetType())
                return comparable.CompareTo(b);
            return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.Ordinal);
        }
    }
}
