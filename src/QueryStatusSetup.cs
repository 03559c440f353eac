using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    /// <summary>
    /// Represents the primitive command for querying the current status.
    /// </summary>
    public class QueryStatusSetup : PrimitiveSetup
    {
        private SwitchPairCollection collection;

        /// <summary>
        /// Initializes a new instance of the QueryStatusSetup class.
        /// </summary>
        public QueryStatusSetup(IMatrixControlIO io)
            : base(io)
        {
            collection = new SwitchPairCollection();
        }

        public SwitchPairCollection Result
        {
            get { return collection; }
        }

        /// <summary>
        /// Result stays empty until dispatch, and each dispatch replaces it with a fresh
        /// collection.
        /// </summary>
        protected override void Invoke()
        {
            io.Write(new RouteCloseCardQ(Card.All));

            // The reply must be read straight after the query is written; any write in between
            // would lose it.
            RouteCloseCardQR response = RouteCloseCardQR.Parse(io.ReadAsString());
            collection = SwitchPairCollection.Parse(response.Closed);
        }
    }
}
