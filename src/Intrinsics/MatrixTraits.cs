/*
 * Holds one main frame's traits as given to the constructor and returns them through
 * IMatrixTraits. Nothing is checked or copied, so each array property returns the very array that
 * was passed in.
 */
namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// The traits of one main frame.
    /// </summary>
    public class MatrixTraits : IMatrixTraits
    {
        private readonly int inputPortCount;
        /// <summary>
        /// Masters of the Kelvin pairs: the B2200A passes 1, 3, 5, 7, giving pairs 1-2 through 7-8;
        /// the E5250A passes an empty array.
        /// </summary>
        private readonly int[] kelvinPorts;
        private readonly int cmuPort;
        /// <summary>
        /// The B2200A has one group, ports 11 and 12; the E5250A passes none.
        /// </summary>
        private readonly SharedInputPath[] sharedPaths;
        private readonly int[] triaxialInputPorts;
        private readonly int[] coaxialInputPorts;
        /// <summary>
        /// With outputCountPerBoard, the B2200A arguments give four cards of twelve outputs each.
        /// </summary>
        private readonly int maxCardCount;
        private readonly int outputCountPerBoard;
        private readonly bool displayCapability;

        /// <summary>
        /// Arguments are stored in this order; swapping two int arrays, such as the triaxial and
        /// coaxial ports, would compile without error.
        /// </summary>
        public MatrixTraits(int inputPortCount, int[] kelvinPorts, int cmuPort, SharedInputPath[] sharedPaths,
            int[] triaxialInputPorts, int[] coaxialInputPorts, int maxCardCount, int outputCountPerBoard, bool displayCapability)
        {
            this.inputPortCount = inputPortCount;
            this.kelvinPorts = kelvinPorts;
            this.cmuPort = cmuPort;
            this.sharedPaths = sharedPaths;
            this.triaxialInputPorts = triaxialInputPorts;
            this.coaxialInputPorts = coaxialInputPorts;
            this.maxCardCount = maxCardCount;
            this.outputCountPerBoard = outputCountPerBoard;
            this.displayCapability = displayCapability;
        }

        public int InputPortCount { get { return inputPortCount; } }
        public int[] KelvinPorts { get { return kelvinPorts; } }
        public int CmuPort { get { return cmuPort; } }
        public SharedInputPath[] SharedPaths { get { return sharedPaths; } }
        public int[] TriaxialInputPorts { get { return triaxialInputPorts; } }
        public int[] CoaxialInputPorts { get { return coaxialInputPorts; } }
        public int MaxCardCount { get { return maxCardCount; } }
        public int OutputCountPerBoard { get { return outputCountPerBoard; } }
        public bool DisplayCapability { get { return displayCapability; } }
    }
}
