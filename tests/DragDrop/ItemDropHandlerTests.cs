using System;
using System.Collections;
using System.Collections.Generic;
using App.DragDrop;
using Xunit;

namespace Tests.DragDrop
{
    public class ItemDropHandlerTests
    {
        private class Handler : ItemDropHandler
        {
            public static bool Accepts(IEnumerable target, object data) => IsCompatibleCollection(target, data);
        }

        public static IEnumerable<object[]> Drops => new[]
        {
            // A typed list takes items of a derived type, also several of different derived types.
            new object[] { new List<Exception>(), new ArgumentException(), true },
            new object[] { new List<Exception>(), new List<object> { new ArgumentException(), new InvalidOperationException() }, true },
            // A string is one item, not its chars.
            new object[] { new List<Exception>(), "text", false },
            new object[] { new List<char>(), "text", false },
            // Untyped targets must be lists.
            new object[] { new ArrayList(), "text", true },
            new object[] { new Hashtable(), "text", false },
        };

        [Theory]
        [MemberData(nameof(Drops))]
        public void TargetCollectionMustHoldTheDraggedItems(IEnumerable target, object data, bool accepted)
        {
            Assert.Equal(accepted, Handler.Accepts(target, data));
        }
    }
}
