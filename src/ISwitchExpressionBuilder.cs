/*
 * Converts one input/output switch pair to and from the short text code used in route commands.
 */
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    public interface ISwitchExpressionBuilder
    {
        string Encode(SwitchPair pair);
        SwitchPair Decode(string code);
    }
}
