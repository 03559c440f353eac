namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// The B220xA frame: 14 inputs with four Kelvin pairs and a CMU pair, B2210A cards and a
    /// display.
    /// </summary>
    public class B220xAMainFrame : MainFrame
    {
        internal B220xAMainFrame()
            : base("B2200A", "B220xA Switching Matrix Mainframe",
                new MatrixTraits(14, new int[] { 1, 3, 5, 7 }, 13, new SharedInputPath[] { new SharedInputPath(11, 12) },
                    new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 }, new int[] { 13, 14 }, 4, 12, true),
                Module.B2210A)
        {
        }
    }
}
