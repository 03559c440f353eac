/*
 * Pass-through compensator: Setup does nothing, and both compensate methods copy the raw real and
 * imaginary parts to the outputs unchanged.
 */
using System.Xml.Serialization;

using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
	[XmlRootAttribute("CmuNullCompensator",Namespace="Agilent.B1500.Instrumentation.Models.DalroVik.Primitives")]
	public class CmuNullCompensator : CmuCompensator, ICmuNullCompensator
	{
		// constructor
		public CmuNullCompensator() : base() { }

		// CmuCompensator override members

		public override void Setup()
		{
			// nothing to do
		}

		/// <summary>
		/// The frequency is ignored; for example, raw (10, -3) is returned as (10, -3).
		/// </summary>
		public override void CompensateImpedance(double freq, double raw_r, double raw_i, out double compen_r,	out double compen_i)
		{
			compen_r = raw_r;
			compen_i = raw_i;
		}

		public override void CompensateAdmittance(double freq, double raw_r, double raw_i, out double compen_r,	out double compen_i)
		{
			compen_r = raw_r;
			compen_i = raw_i;
		}
	}
}
