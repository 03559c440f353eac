/*
 * An empty subclass of SwmInputResourceQualifier that marks an input port's connector as coaxial.
 */
namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    public class SwmCoaxialInputResourceQualifier : SwmInputResourceQualifier
    {
    }
}
