using System;
using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;

[module: System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Scope="type", Target="Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.OutputPortSet")]

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    /// <summary>
    /// Represents the object for the output ports of the matrix.
    /// </summary>
    public class OutputPortSet : AutoMarshalByRefObject, IOutputPortSet
    {
        /// <summary>
        /// Port count is the card count times the outputs per board. Example: 2 cards of 12 outputs
        /// give ports 1 to 24.
        /// </summary>
        private int currentCardCount;
        private IMatrixTraits traits;

        /// <summary>
        /// Initializes a new instance of the OutputPortSet class.
        /// </summary>
        /// <param name="traits"></param>
        public OutputPortSet(IMatrixTraits traits)
            : this(traits, traits.MaxCardCount)
        {
            /* void. */
        }

        /// <summary>
        /// Initializes a new instance of the OutputPortSet class.
        /// </summary>
        /// <param name="traits"></param>
        /// <param name="currentCardCount"></param>
        public OutputPortSet(IMatrixTraits traits, int currentCardCount)
        {
            Verify.ThrowForNull(traits);

            // The card count must lie between 1 and traits.MaxCardCount.
            if (currentCardCount <= 0) throw new ArgumentException();
            if (currentCardCount > traits.MaxCardCount) throw new ArgumentException();

            this.traits = traits;
            
            this.currentCardCount = currentCardCount;
        }

        #region IOutputPortSet Members

        public int Count
        {
            get { return GetCurrentCount(); }
        }

        public int CardCount
        {
            get { return currentCardCount; }
        }

        /// <summary>
        /// Output numbers are 1-based; zero is never valid.
        /// </summary>
        public bool IsValidOutput(int number)
        {
            return (0 < number && number <= GetCurrentCount());
        }

        #endregion

        private int GetCurrentCount()
        {
            return  currentCardCount * traits.OutputCountPerBoard;
        }
    }
}
