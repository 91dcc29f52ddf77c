// Stand-in for the MindFusion diagramming library, written from the program's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace MindFusion.Diagramming
{
    /// <summary>
    /// The nodes or links of a diagram, in the order they were added. Remove takes the item off
    /// the diagram (a node's links go with it).
    /// </summary>
    public sealed class DiagramItemCollection<T> : IEnumerable<T> where T : DiagramItem
    {
        private readonly Diagram _diagram;
        internal readonly List<T> List = new List<T>();

        internal DiagramItemCollection(Diagram diagram) { _diagram = diagram; }

        public int Count => List.Count;
        public T this[int index] => List[index];
        public void Remove(T item) => _diagram.RemoveItem(item);

        // A copy is enumerated, so callers may change the diagram inside a foreach.
        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)List.ToArray()).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The selected items of a diagram, in the order they were selected.</summary>
    public sealed class Selection
    {
        private readonly List<DiagramItem> _items = new List<DiagramItem>();

        internal Selection() { }

        public ReadOnlyCollection<DiagramItem> Items => _items.ToList().AsReadOnly();
        public ReadOnlyCollection<DiagramNode> Nodes => _items.OfType<DiagramNode>().ToList().AsReadOnly();
        public ReadOnlyCollection<DiagramLink> Links => _items.OfType<DiagramLink>().ToList().AsReadOnly();

        internal bool Contains(DiagramItem item) => _items.Contains(item);
        internal bool Add(DiagramItem item) { if (_items.Contains(item)) return false; _items.Add(item); return true; }
        internal bool Remove(DiagramItem item) => _items.Remove(item);
        internal void Clear() => _items.Clear();
    }
}
