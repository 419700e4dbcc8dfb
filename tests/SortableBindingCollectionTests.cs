/*
 * Tests SortableBindingCollection through IBindingList. ApplySort reorders the items themselves,
 * raises one Reset and records the sort property and direction, while RemoveSort clears only
 * IsSorted. A bound MyDataGridView sorts the same list, and a collection built over an array keeps
 * its order. Property looks up Person's PropertyDescriptors by name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BelteTia.Tests
{
    public class SortableBindingCollectionTests
    {
        public class Person
        {
            public string Name { get; set; }
            public int Age { get; set; }
        }

        private static SortableBindingCollection<Person> People()
        {
            return new SortableBindingCollection<Person>
            {
                new Person { Name = "bob", Age = 40 },
                new Person { Name = "anna", Age = 7 },
                new Person { Name = "carl", Age = 25 }
            };
        }

        private static PropertyDescriptor Property(string name)
        {
            // The indexer of the returned collection yields null for an unknown name.
            return TypeDescriptor.GetProperties(typeof(Person))[name];
        }

        [Fact]
        public void ApplySortOrdersByThePropertyAndRaisesReset()
        {
            var people = People();
            IBindingList list = people;
            var changes = new List<ListChangedType>();
            people.ListChanged += (sender, e) => changes.Add(e.ListChangedType);

            list.ApplySort(Property("Age"), ListSortDirection.Ascending);
            Assert.Equal(new[] { 7, 25, 40 }, people.Select(p => p.Age));
            Assert.True(list.IsSorted);
            // Assert.Single shows that the sort raised exactly one ListChanged event, a Reset,
            // rather than one event per moved item.
            Assert.Equal(ListChangedType.Reset, Assert.Single(changes));

            list.ApplySort(Property("Name"), ListSortDirection.Descending);
            Assert.Equal(new[] { "carl", "bob", "anna" }, people.Select(p => p.Name));
            Assert.Equal(ListSortDirection.Descending, list.SortDirection);
            Assert.Equal("Name", list.SortProperty.Name);

            // RemoveSort leaves the items in their sorted order and keeps Name as SortProperty;
            // only IsSorted goes back to false.
            list.RemoveSort();
            Assert.False(list.IsSorted);
            Assert.Equal(new[] { "carl", "bob", "anna" }, people.Select(p => p.Name));
            Assert.Equal("Name", list.SortProperty.Name);
        }

        [Fact]
        public void BoundGridSortsTheList()
        {
            var people = People();
            var grid = new MyDataGridView { AllowUserToAddRows = false };
            using (Shown.Show(grid))
            {
                grid.DataSource = people;
                // Sorting from the grid reorders the bound collection itself, and row 0 shows the
                // collection's new first item.
                grid.Sort(grid.Columns["Name"], ListSortDirection.Ascending);
                Assert.Equal(new[] { "anna", "bob", "carl" }, people.Select(p => p.Name));
                Assert.Equal("anna", grid.Rows[0].Cells["Name"].Value);

                grid.Sort(grid.Columns["Age"], ListSortDirection.Descending);
                Assert.Equal(new[] { 40, 25, 7 }, people.Select(p => p.Age));
                Assert.Equal(40, grid.Rows[0].Cells["Age"].Value);
            }
        }

        [Fact]
        public void AWrappedArrayStaysUnsortedButStillRaisesReset()
        {
            var array = People().ToArray();
            var people = new SortableBindingCollection<Person>(array);
            IBindingList list = people;
            bool reset = false;
            people.ListChanged += (sender, e) => reset = e.ListChangedType == ListChangedType.Reset;

            // Over the array, ApplySort leaves the order at 40, 7, 25 and IsSorted stays false,
            // yet the Reset event is still raised.
            list.ApplySort(Property("Age"), ListSortDirection.Ascending);
            Assert.False(list.IsSorted);
            Assert.True(reset);
            Assert.Equal(new[] { 40, 7, 25 }, people.Select(p => p.Age));
        }
    }
}
