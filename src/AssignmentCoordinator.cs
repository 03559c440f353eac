/*
 * Keeps a table from switching-matrix input ports to resource names. Assign checks a name and
 * stores it. Release and Reset remove entries. GetAssignedResource and SwmToModule read entries
 * back, and SwmToModule also resolves the name to one of the system resource descriptors given at
 * construction. A name equal to a system resource name is accepted as it is, while any other name
 * must contain no colon. No name may equal an input port's own name or the name already held by
 * another port.
 */
namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;
    using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;
    using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;

    public class AssignmentCoordinator
    {
        private readonly IMatrixTraits traits;
        private readonly IResourceDescriptorSet systemResources;
        /// <summary>
        /// Keys are SwmInputDescriptor objects and values are name strings, so lookup and removal
        /// depend on the descriptor's Equals and GetHashCode. Reset swaps in a new table instead of
        /// clearing this one.
        /// </summary>
        private System.Collections.Hashtable assignment;
        
        public AssignmentCoordinator(IMatrixTraits traits, IResourceDescriptorSet resources)
        {
            this.traits = Verify.NotNull(traits);
            systemResources = Verify.NotNull(resources);
            assignment = new System.Collections.Hashtable();
        }
        
        /// <summary>
        /// Builds a new set on every read. The first entry is a descriptor with an empty name,
        /// which matches what GetAssignedResource returns for a port with no entry. Every system
        /// resource follows in index order.
        /// </summary>
        public Agilent.B1500.DataModels.IDescriptorSet GetResourceCandidates
        {
            get
            {
                Agilent.B1500.DataModels.DescriptorSet candidates = new Agilent.B1500.DataModels.DescriptorSet();
                candidates.Add(new Agilent.B1500.DataModels.Descriptor(string.Empty));
                for (int i = 0; i < systemResources.Count; i += 1)
                {
                    candidates.Add(systemResources[i]);
                }
                return candidates;
            }
        }
        
        public void Assign(SwmInputDescriptor port, string name)
        {
            Verify.ThrowForNull(port);
            name = Verify.NotEmptyString(name);
            AssignResource(port, name);
        }
        
        public void Release(SwmInputDescriptor port)
        {
            Verify.ThrowForNull(port);
            ReleaseResource(port);
        }
        
        public Agilent.B1500.DataModels.IDescriptor GetAssignedResource(SwmInputDescriptor port)
        {
            Verify.ThrowForNull(port);
            // A port with no entry yields a descriptor with an empty name rather than null.
            return new Agilent.B1500.DataModels.Descriptor(GetResourceName(port));
        }
        
        public void Reset()
        {
            assignment = new System.Collections.Hashtable();
        }
        
        public IResourceDescriptor SwmToModule(SwmInputDescriptor port)
        {
            // A name that matches no system resource, such as a user-defined one, makes
            // GetSystemResourceDescriptorFromName throw ArgumentException. That exception is
            // turned here into SwmToModuleMethodFailException, which carries the port number.
            try
            {
                string resourceName = this.GetResourceName(port);
                return GetSystemResourceDescriptorFromName(resourceName);
            }
            catch (System.ArgumentException)
            {
                throw new SwmToModuleMethodFailException(port.PortNumber);
            }
        }

        private void AssignResource(SwmInputDescriptor port, string name)
        {
            // Only names not found among the system resources get the format check. For example,
            // "A:1" is accepted if a system resource has exactly that name, and is refused for its
            // colon otherwise.
            if (IsPredefinedResource(name) == false)
            {
                AssertValidNameForUserdefinedResource(name);
            }

            // The uniqueness check passes over the port's own entry, so assigning a port the name
            // it already holds succeeds, and a refused reassignment keeps the previous name.
            AssertUniqueName(port, name);
            // The old entry is removed first because Hashtable.Add throws when the key is already
            // present.
            if (assignment.Contains(port) == true)
            {
                assignment.Remove(port);
            }
            assignment.Add(port, name);
        }
        
        private void ReleaseResource(SwmInputDescriptor port)
        {
            // Releasing a port that has no entry is silently ignored.
            if (assignment.ContainsKey(port) == false)
            {
                return;
            }
            assignment.Remove(port);
        }
        
        private void AssertUniqueName(SwmInputDescriptor target, string name)
        {
            // First pass: the name may not equal the Name of any input port numbered 1 through
            // InputPortCount, so a resource cannot take a port's own name.
            for (int port = 1; port <= traits.InputPortCount; port += 1)
            {
                SwmInputDescriptor inDscr = new SwmInputDescriptor(port);
                if (inDscr.Name == name)
                {
                    throw new DuplicateAssignmentException(name);
                }
            }
            // Second pass: the name may not be held by any other port already in the table.
            foreach (SwmInputDescriptor inDscr in assignment.Keys)
            {
                if (inDscr.Equals(target) == false && (string)assignment[inDscr] == name)
                {
                    throw new DuplicateAssignmentException(name);
                }
            }
        }
        
        /// <summary>
        /// An empty string stands for "no entry". GetAssignedResource turns it into an empty-named
        /// descriptor, and SwmToModule treats it as a name to look up.
        /// </summary>
        private string GetResourceName(SwmInputDescriptor port)
        {
            if (assignment.ContainsKey(port))
            {
                return (string)assignment[port];
            }
            return string.Empty;
        }
        
        private IResourceDescriptor GetSystemResourceDescriptorFromName(string name)
        {
            // Linear search that returns the first descriptor whose Name matches exactly. The
            // ArgumentException thrown when nothing matches is caught by SwmToModule.
            for (int i = 0; i < systemResources.Count; i += 1)
            {
                if (systemResources[i].Name == name)
                {
                    return systemResources[i];
                }
            }
            throw new System.ArgumentException();
        }
        
        private bool IsPredefinedResource(string name)
        {
            // Uses the same exact-match search, but returns a flag that decides whether the name
            // format check applies.
            for (int i = 0; i < systemResources.Count; i += 1)
            {
                if (systemResources[i].Name == name)
                {
                    return true;
                }
            }
            return false;
        }
        
        private void AssertValidNameForUserdefinedResource(string name)
        {
            // A colon anywhere in the name refuses it. For example, "Vdd" passes and "X:Vdd"
            // throws.
            if (name.IndexOf(":", 0) != -1)
            {
                throw new InvalidNameForUserdefinedResourceException(name);
            }
        }
    }
}
