// Stand-in for the host program's data models: named descriptors, their sets and qualified
// values.
using System.Collections;

namespace Agilent.B1500.DataModels
{
    public interface IDescriptor
    {
        string Name { get; }
    }

    public class Descriptor : IDescriptor
    {
        private readonly string name;

        public Descriptor(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return name; }
        }
    }

    public interface IDescriptorSet
    {
        int Count { get; }
        IDescriptor this[int index] { get; }
    }

    public class DescriptorSet : IDescriptorSet
    {
        private readonly ArrayList items = new ArrayList();

        public int Count
        {
            get { return items.Count; }
        }

        public IDescriptor this[int index]
        {
            get { return (IDescriptor)items[index]; }
        }

        public void Add(IDescriptor item)
        {
            items.Add(item);
        }
    }

    public interface IQualifiedDouble
    {
        double Value { get; }
    }

    public class QualifiedDouble : IQualifiedDouble
    {
        private readonly double value;

        public QualifiedDouble(double value)
        {
            this.value = value;
        }

        public double Value
        {
            get { return value; }
        }
    }
}
