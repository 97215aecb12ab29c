/*
 * Filters three fixed entries with Where(operation) and returns the Count of each match. The
 * counts 3, 7 and 12 are unique, so each one identifies a single entry. Fields are described as
 * property paths on Entry, and dotted paths reach into Origin. The tests cover numeric, text,
 * date-only and field-to-field comparisons, And/Or groups, a null operation, a value that can't be
 * converted, and a round trip through DataContractSerializer.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Telvimex.LabCore.Filter;
using Xunit;

namespace Telvimex.LabCore.Tests
{
    /// <summary>
    /// Filter operations (comparisons joined by And/Or) evaluated over objects.
    /// </summary>
    public class FilterTests
    {
        public class Entry
        {
            public string Name { get; set; }

            public int Count { get; set; }

            public DateTime Created { get; set; }

            public Entry Origin { get; set; }
        }

        /// <summary>
        /// Only the third entry has a null Name and an Origin, which the missing-text and
        /// nested-field tests rely on.
        /// </summary>
        private static readonly Entry[] Entries =
        {
            new Entry { Name = "Plasma run", Count = 3, Created = new DateTime(2020, 5, 1, 10, 30, 0) },
            new Entry { Name = "Serum check", Count = 7, Created = new DateTime(2020, 5, 2, 8, 0, 0) },
            new Entry { Name = null, Count = 12, Created = new DateTime(2020, 5, 3, 23, 59, 0), Origin = new Entry { Name = "Plasma run" } },
        };

        private static readonly FieldMetadata Name = Field(typeof(string), "Name");
        private static readonly FieldMetadata Count = Field(typeof(int), "Count");

        private static FieldMetadata Field(Type type, string name)
        {
            return new FieldMetadata(new FieldDescription(typeof(Entry), type, name, name));
        }

        /// <summary>
        /// Keeps array order, and with a null operation it returns all three counts.
        /// </summary>
        private static int[] Counts(Operation operation)
        {
            return Entries.Where(operation).Select(e => e.Count).ToArray();
        }

        [Fact]
        public void ComparisonsSelectTheMatchingObjects()
        {
            Assert.Equal(new[] { 7 }, Counts(new BinaryOperation(Count, 7, BinaryOperator.Equal)));
            Assert.Equal(new[] { 3, 12 }, Counts(new BinaryOperation(Count, 7, BinaryOperator.NotEqual)));
            Assert.Equal(new[] { 3 }, Counts(new BinaryOperation(Count, 7, BinaryOperator.Less)));
            Assert.Equal(new[] { 12 }, Counts(new BinaryOperation(Count, 7, BinaryOperator.Greater)));
            // The string "7" is converted to the int field's type, so 7 and 12 both pass.
            Assert.Equal(new[] { 7, 12 }, Counts(new BinaryOperation(Count, "7", BinaryOperator.GreaterOrEqual)));
        }

        [Fact]
        public void TextComparisonsIgnoreCaseAndSkipMissingText()
        {
            // Case is ignored, so "plasma RUN" matches "Plasma run".
            Assert.Equal(new[] { 3 }, Counts(new BinaryOperation(Name, "plasma RUN", BinaryOperator.Equal)));
            Assert.Equal(new[] { 7 }, Counts(new BinaryOperation(Name, "UM CH", BinaryOperator.Contains)));
            Assert.Equal(new[] { 3 }, Counts(new BinaryOperation(Name, "plas", BinaryOperator.StartsWith)));
            Assert.Equal(new[] { 7 }, Counts(new BinaryOperation(Name, "CHECK", BinaryOperator.EndsWith)));
            // An empty string matches only the entry whose Name is null, not the ones with text.
            Assert.Equal(new[] { 12 }, Counts(new BinaryOperation(Name, string.Empty, BinaryOperator.Equal)));
        }

        [Fact]
        public void GroupsJoinComparisons()
        {
            // Entry 3 passes by its name and entry 12 by Count over 10; entry 7 passes neither.
            var plasmaOrMany = new GroupOperation(
                new BinaryOperation(Name, "plasma", BinaryOperator.StartsWith),
                new BinaryOperation(Count, 10, BinaryOperator.Greater),
                GroupOperator.Or);
            // Adding Count under 5 keeps only 3 of {3, 12}.
            var plasmaAndFew = new GroupOperation(
                plasmaOrMany,
                new BinaryOperation(Count, 5, BinaryOperator.Less),
                GroupOperator.And);

            Assert.Equal(new[] { 3, 12 }, Counts(plasmaOrMany));
            Assert.Equal(new[] { 3 }, Counts(plasmaAndFew));
            Assert.Equal(new[] { 3, 7, 12 }, Counts(null));
        }

        [Fact]
        public void NestedFieldsSkipObjectsWithoutTheNestedObject()
        {
            var originName = Field(typeof(string), "Origin.Name");

            // Entries without an Origin neither match nor throw; only the third entry's
            // Origin.Name starts with "plasma".
            Assert.Equal(new[] { 12 }, Counts(new BinaryOperation(originName, "plasma", BinaryOperator.StartsWith)));
        }

        [Fact]
        public void TextFieldComparedWithAnotherField()
        {
            var entries = new[]
            {
                new Entry { Name = "Plasma run", Count = 1, Origin = new Entry { Name = "plasma RUN" } },
                new Entry { Name = "Serum check", Count = 2, Origin = new Entry { Name = "Plasma run" } },
            };
            // Each entry is compared with its own Origin.Name, ignoring case: entry 1 ("Plasma
            // run" against "plasma RUN") matches, while entry 2 ("Serum check" against "Plasma
            // run") doesn't.
            var operation = new BinaryOperation(Name, Field(typeof(string), "Origin.Name"), BinaryOperator.Equal);

            Assert.Equal(new[] { 1 }, entries.Where(operation).Select(e => e.Count).ToArray());
        }

        [Fact]
        public void DateOnlyFieldsMatchTheWholeDay()
        {
            var created = Field(typeof(DateTime), "Created");
            // With IsDateOnly set, the time of day is dropped before comparing.
            created.IsDateOnly = true;

            // The entry created at 23:59 on 3 May still equals 3 May.
            Assert.Equal(new[] { 12 }, Counts(new BinaryOperation(created, new DateTime(2020, 5, 3), BinaryOperator.Equal)));
            // The 2 May 08:00 entry counts as the same day as 2 May 18:00, not earlier, so only
            // the 1 May entry passes.
            Assert.Equal(new[] { 3 }, Counts(new BinaryOperation(created, new DateTime(2020, 5, 2, 18, 0, 0), BinaryOperator.Less)));
        }

        [Fact]
        public void ValueThatDoesNotFitTheFieldIsRefused()
        {
            // Text that can't be converted to the int field raises FormatException instead of
            // matching nothing.
            Assert.Throws<FormatException>(() => Counts(new BinaryOperation(Count, "many", BinaryOperator.Equal)));
        }

        [Fact]
        public void CriteriaTravelAsDataContract()
        {
            var criteria = new FilterCriteria(new GroupOperation(
                new BinaryOperation(Name, "serum", BinaryOperator.Contains),
                new BinaryOperation(Count, 5, BinaryOperator.Greater),
                GroupOperator.And));
            var serializer = new DataContractSerializer(typeof(FilterCriteria));
            var stream = new System.IO.MemoryStream();

            serializer.WriteObject(stream, criteria);
            stream.Position = 0;
            var copy = (FilterCriteria)serializer.ReadObject(stream);

            // The copy keeps the And operator and its fields well enough to be evaluated again;
            // only "Serum check" contains "serum" and has Count over 5.
            Assert.Equal("And", copy.Operation.Operator.DisplayText);
            Assert.Equal(new[] { 7 }, Counts(copy.Operation));
        }
    }
}
