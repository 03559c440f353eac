namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// What a main frame offers: its ports, their pairs and connectors, its cards and its display.
    /// Port numbers start at 1; a pair's slave is the port after its master.
    /// </summary>
    public interface IMatrixTraits
    {
        int InputPortCount { get; }
        int[] KelvinPorts { get; }
        int CmuPort { get; }
        SharedInputPath[] SharedPaths { get; }
        int[] TriaxialInputPorts { get; }
        int[] CoaxialInputPorts { get; }
        int MaxCardCount { get; }
        int OutputCountPerBoard { get; }
        bool DisplayCapability { get; }
    }
}
