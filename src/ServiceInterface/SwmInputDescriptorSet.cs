/*
 * Keeps input descriptors in insertion order in an untyped list, indexed from 0. Add accepts
 * duplicates, and the indexer casts each stored item back to SwmInputDescriptor.
 */
using System.Collections;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    public class SwmInputDescriptorSet : ISwmInputDescriptorSet
    {
        private readonly ArrayList items = new ArrayList();

        public int Count
        {
            get { return items.Count; }
        }

        public SwmInputDescriptor this[int index]
        {
            get { return (SwmInputDescriptor)items[index]; }
        }

        public void Add(SwmInputDescriptor item)
        {
            items.Add(item);
        }
    }
}
