/*
 * Checks that XmlHelpers serializes an object graph to an XmlDocument and reads it back while
 * keeping a derived type stored in a base-typed property, and that deserializing an empty element
 * array gives null.
 */
using System;
using System.Xml;
using Telvimex.LC120.Core;
using Xunit;

namespace Telvimex.LC120.Core.Tests
{
    public class Shape
    {
        public string Name { get; set; }
    }

    public class Circle : Shape
    {
        public double Radius { get; set; }
    }

    public class Drawing
    {
        public Shape Main { get; set; }
    }

    public class XmlHelpersTests
    {
        [Fact]
        public void SerializeThenDeserializeKeepsDerivedTypes()
        {
            var drawing = new Drawing { Main = new Circle { Name = "c1", Radius = 2.5 } };
            XmlDocument doc = XmlHelpers.Serialize(drawing, new[] { typeof(Circle) });

            // Circle is passed as an extra type again when reading. Only the document's root
            // element is handed over, as a one-element array.
            Drawing back = XmlHelpers.Deserialize<Drawing>(new[] { doc.DocumentElement }, new[] { typeof(Circle) });

            var circle = Assert.IsType<Circle>(back.Main);
            Assert.Equal("c1", circle.Name);
            Assert.Equal(2.5, circle.Radius);
        }

        [Fact]
        public void DeserializeOfNothingIsNull()
        {
            // With no elements and no extra types, the expected result is null rather than an
            // empty Drawing.
            Assert.Null(XmlHelpers.Deserialize<Drawing>(new XmlElement[0], new Type[0]));
        }
    }
}
