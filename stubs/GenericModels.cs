// Stand-in for the host program's generic instrument models: the text form of a command and the
// resource descriptors that name the host's measurement resources.
using System.Collections;
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Instrumentation.Models.Generic.Intrinsics
{
    /// <summary>
    /// A command that is sent to an instrument as text.
    /// </summary>
    public interface IAsciiCommand
    {
        /// <summary>The whole command text.</summary>
        string ToCommandString();

        /// <summary>The command header, the text before the first space.</summary>
        string PeekMnemonic();
    }
}

namespace Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface
{
    public interface IResourceDescriptor : IDescriptor
    {
    }

    /// <summary>
    /// A resource of the host; two resource descriptors of the same name stand for one resource.
    /// </summary>
    public class ResourceDescriptor : Descriptor, IResourceDescriptor
    {
        public ResourceDescriptor(string name) : base(name)
        {
        }

        public override bool Equals(object obj)
        {
            IResourceDescriptor that = obj as IResourceDescriptor;
            return that != null && that.Name == Name;
        }

        public override int GetHashCode()
        {
            return Name == null ? 0 : Name.GetHashCode();
        }
    }

    /// <summary>
    /// Stands for no resource at all.
    /// </summary>
    public class VoidResourceDescriptor : ResourceDescriptor
    {
        public VoidResourceDescriptor() : base(string.Empty)
        {
        }
    }

    public interface IResourceDescriptorSet
    {
        int Count { get; }
        IResourceDescriptor this[int index] { get; }
    }

    public class ResourceDescriptorSet : IResourceDescriptorSet
    {
        private readonly ArrayList items = new ArrayList();

        public int Count
        {
            get { return items.Count; }
        }

        public IResourceDescriptor this[int index]
        {
            get { return (IResourceDescriptor)items[index]; }
        }

        public void Add(IResourceDescriptor item)
        {
            items.Add(item);
        }
    }
}
