/*
 * Base for setups that open switches. Subclasses fill a shared pair collection in their
 * constructor or in Prepare, and Invoke sends one open command for the whole collection. Nothing
 * is sent when the collection ends up empty.
 */
namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    public abstract class OpenSetupBase : MatrixSetup
    {
        private SwitchPairCollection collection;

        public OpenSetupBase(IMatrixSetupContext context)
            : base(context)
        {
            collection = new SwitchPairCollection();
        }

        protected override void Invoke()
        {
            // Prepare for sub class.
            Prepare();

            // Prepare runs before this check, so pairs gathered from live status are included.
            if (collection.Count != 0)
            {
                new PrimitiveOpenSetup(context.Configuration.Mcio, collection)
                    .Dispatch();
            }
        }

        protected virtual void Prepare()
        {
            // To be overloaded.
        }

        protected void Add(SwitchPair pair)
        {
            // Check with MatrixTraits.
            if (IsValidSwitchPair(pair))
            {
                // The collection itself ignores duplicate pairs, so adding a pair twice has no
                // effect.
                collection.Add(pair);
            }
        }
    }
}
