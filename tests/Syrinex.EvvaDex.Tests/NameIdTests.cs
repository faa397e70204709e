/*
 * Checks NameIdCollection lookup by name and by id, name-based equality and ordering, the
 * read-only wrapper, and the rejection of derived types with its resource message.
 */
using System;
using Xunit;

namespace Syrinex.EvvaDex.Tests
{
    public class NameIdTests
    {
        /// <summary>
        /// This subclass exists only to show that the collection rejects anything other than an
        /// exact NameId.
        /// </summary>
        private class DerivedNameId : NameId { }

        [Fact]
        public void CollectionsFindItemsByNameAndId()
        {
            var bob = new NameId("Bob", Guid.NewGuid());
            var ann = new NameId("Ann", Guid.NewGuid());
            var list = new NameIdCollection();
            list.Add(bob);
            list.Add(ann);
            Assert.Same(ann, list["Ann"]);
            Assert.Same(bob, list[bob.Id]);
            // Name lookup is case-sensitive, so "ann" is not found.
            Assert.Null(list["ann"]);
            // Contains matches on the name alone, even with an empty Guid.
            Assert.True(list.Contains(new NameId("Bob", Guid.Empty)));

            var readOnly = new ReadOnlyNameIdCollection(list);
            list.Remove(ann);
            // The wrapper still finds Ann at index 1 after she is removed from the source list, so
            // it holds its own copy of the items.
            Assert.Equal(1, readOnly.IndexOf(ann.Id));
            var copy = new NameIdCollection();
            copy.AddRange(readOnly);
            Assert.Equal(2, copy.Count);
            // Ordering follows the names, so Ann sorts before Bob.
            Assert.True(ann < bob);
            Assert.True(bob != null);
        }

        [Fact]
        public void CollectionRejectsOtherTypesWithTheResourceMessage()
        {
            var error = Assert.Throws<ArgumentException>(() => new NameIdCollection().Add(new DerivedNameId()));
            Assert.StartsWith("The argument 'value' must be of type NameId.", error.Message);
        }
    }
}
