/*
 * Adds forward and backward searches to LinkedList<T> that start beside a given node instead of at
 * an end, so repeated calls can step through matches one at a time. Both methods check the list
 * and fall back to the built-in whole-list search when no start node is given. They reject a node
 * from another list and return null when nothing matches.
 */
#pragma warning disable 1591,0162,0219

using System ;
using System.Collections.Generic ;

namespace App.LinkedListExtensions
{
    public static class LinkedListNodeExtensions
    {
        /// <summary>
        /// The search starts strictly after node, so the start node is never returned. In A-B-A,
        /// starting at the first A yields the third node; starting there yields null.
        /// </summary>
        public static LinkedListNode<T> FindNext<T>(
            this LinkedList<T> list,
            LinkedListNode<T> node,
            T value
        )
        {
            if (list == null)
            {
                throw new ArgumentNullException(ResourceStrings.StringTable.dlkG5CVw4QA(34410)) ;
            }

            if (node == null)
            {
                return list.Find(value) ;
            }

            if (list != node.List)
            {
                throw new
                    ArgumentException(ResourceStrings.StringTable.dlkG5CVw4QA(34422)) ;
            }

            var comparer =
                EqualityComparer<T>.Default ;
            for (node = node.Next ; node != null ;
                 node = node.Next)
            {
                // A null value is matched with a null check, so the comparer only sees non-null
                // values; for value types this branch is always taken.
                if (value != null)
                {
                    if (comparer.Equals(node.Value, value))
                    {
                        return node ;
                    }
                }
                else if (node.Value == null)
                {
                    return node ;
                }
            }

            return null ;
        }

        /// <summary>
        /// Mirror of FindNext that walks toward the head; a null node searches from the tail with
        /// FindLast.
        /// </summary>
        public static LinkedListNode<T> FindPrevious<T>(
            this LinkedList<T> list,
            LinkedListNode<T> node,
            T value
        )
        {
            if (list == null)
            {
                throw new ArgumentNullException(ResourceStrings.StringTable.dlkG5CVw4QA(34410)) ;
            }

            if (node == null)
            {
                return list.FindLast(value) ;
            }

            if (list != node.List)
            {
                throw new
                    ArgumentException(ResourceStrings.StringTable.dlkG5CVw4QA(34422)) ;
            }

            var comparer =
                EqualityComparer<T>.Default ;
            for (node = node.Previous ; node != null ;
                 node = node.Previous)
            {
                if (value != null)
                {
                    if (comparer.Equals(node.Value, value))
                    {
                        return node ;
                    }
                }
                else if (node.Value == null)
                {
                    return node ;
                }
            }

            return null ;
        }
    }
}
