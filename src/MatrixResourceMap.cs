/*
 * Holds a GPIB address, zero by default, and a list of input port entries that XmlSerializer
 * writes as typed elements.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
	/// <remarks>The file format of each hardware and private profile.</remarks>
	[Serializable]
	public class MatrixResourceMap
	{
		int gpibAddress;
		ArrayList map;

		public MatrixResourceMap()
		{
			gpibAddress = 0;
			map = new ArrayList();
		}

		public int GpibAddress
		{
			get { return gpibAddress; }
			set { gpibAddress = value; }
		}

		/// <summary>
		/// Each entry is written under its own type, so both master and single port data survive a
		/// save and load.
		/// </summary>
		[XmlElement(Type=typeof(MasterInputPortData))]
		[XmlElement(Type=typeof(SingleInputPortData))]
		public ArrayList Map
		{
			get { return map; }
			set { map = value; }
		}
	}

}
