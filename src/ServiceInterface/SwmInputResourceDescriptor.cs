using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// An input port offered as a resource, with the kind of its connector.
    /// </summary>
    public class SwmInputResourceDescriptor : ResourceDescriptor
    {
        private readonly SwmInputResourceQualifier qualifier;

        public SwmInputResourceDescriptor(SwmInputResourceQualifier qualifier, string name)
            : base(name)
        {
            this.qualifier = qualifier;
        }

        public SwmInputResourceQualifier Qualifier
        {
            get { return qualifier; }
        }
    }
}
