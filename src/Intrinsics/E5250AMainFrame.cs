namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// The E5250A frame: 10 inputs with a CMU pair, E5252A cards and no display.
    /// </summary>
    public class E5250AMainFrame : MainFrame
    {
        internal E5250AMainFrame()
            : base("E5250A", "E5250A Switching Matrix Mainframe",
                new MatrixTraits(10, new int[0], 9, new SharedInputPath[0],
                    new int[] { 1, 2, 3, 4, 5, 6, 7, 8 }, new int[] { 9, 10 }, 4, 12, false),
                Module.E5252A)
        {
        }
    }
}
