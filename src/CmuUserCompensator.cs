/*
 * Corrects CMU impedance and admittance readings through the library's DalroVik functions, using a
 * compensation file and no cable lengths. Setting Path has the library validate the file, then
 * resets the library and keeps the file's bytes. Setup writes those bytes to a temporary file and
 * loads it into the library. PathData and ByteContent store the same fields directly, for
 * XmlSerializer.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;

using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
	[XmlRootAttribute("CmuUserCompensator",Namespace="Agilent.B1500.Instrumentation.Models.DalroVik.Primitives")]
	public class CmuUserCompensator : CmuCompensator, ICmuUserCompensator
	{
		// properties
		private	string path	= string.Empty;
		private	byte[] byteContent = new byte[0];

		// constructor
		public CmuUserCompensator() : base() { }

		// ICmuUserCompensator members

		[XmlIgnore]
		public string Path
		{
			get	{ return path; }
			set
			{
				string val = (value == null) ? string.Empty	: value;
				// A null or empty value is ignored, keeping the previous path and bytes. A path is
				// stored only after ReadFile succeeds, so a failed read also keeps the old values.
				if (val == string.Empty)
				{
					return;
				}

				// configuration file contents copy	to byte	content
				byteContent	= ReadFile(val);
				this.path = val;
			}
		}

		public string PathData
		{
			get	{ return path; }
			set	{ path = ((value == null) ? string.Empty : value); }
		}

		public byte[] ByteContent
		{
			get	{ return byteContent; }
			set	{ byteContent = (value == null)	? new byte[0] : value; }
		}

		// CmuCompensator override members

		public override void Setup()
		{
			// There is no empty-path branch. With no file set, a zero-length temporary file goes
			// to the library, and a rejection throws with an empty path.
			string tempFileName	= string.Empty;

			try
			{
				tempFileName = System.IO.Path.GetTempFileName();

				// byte content copy to temp file
				WriteFile(tempFileName,	byteContent);

				if (CompensationLibraryWrapper.DalroVik_SetCompenCFile(tempFileName) == false)
				{
					throw new FailToReadCompensationFileException(path);
				}
			}
			finally
			{
				// The temporary file is deleted whether loading succeeded or threw.
				File.Delete(tempFileName);
			}
		}

		public override void CompensateImpedance(double freq, double raw_r, double raw_i, out double compen_r,	out double compen_i)
		{
			// Only the frequency and raw parts are passed; the correction comes from the file
			// loaded in Setup.
			CompensationLibraryWrapper.DalroVik_CompenImpedance(freq, raw_r, raw_i, out compen_r, out compen_i);
		}

		public override void CompensateAdmittance(double freq, double raw_r, double raw_i, out double compen_r,	out double compen_i)
		{
			CompensationLibraryWrapper.DalroVik_CompenAdmittance(freq, raw_r, raw_i, out compen_r, out compen_i);
		}

		// Utilities
		private	static byte[] ReadFile(string path)
		{
			// Test validates the file first, then the bytes are collected until
			// EndOfStreamException. Any failure is rethrown as FailToReadCompensationFileException
			// for this path.
			ArrayList content = new	ArrayList();
			
			try
			{
				Test(path);

				using (FileStream	f =	new	FileStream(path, FileMode.Open,FileAccess.Read))
				{
					try
					{
						while (true)
						{
							BinaryReader reader = new BinaryReader(f);
							content.Add(reader.ReadByte());
						}
					}
					catch (EndOfStreamException)
					{
						;	// end of file
					}
				}
			}
			catch (Exception)
			{
				throw new FailToReadCompensationFileException(path);
			}
			return (byte[]) content.ToArray(typeof(byte));
		}

		private	static void	Test(string	path)
		{
			try
			{
				// Loads the file only as a check; the finally block resets the library whether it
				// was accepted or not.
				if (CompensationLibraryWrapper.DalroVik_SetCompenCFile(path) == false)
				{
					throw new	FailToReadCompensationFileException(path);
				}
			}
			finally
			{
				CompensationLibraryWrapper.DalroVik_Reset();
			}
		}
		
		private static void	WriteFile(string path, byte[] content)
		{
			// The temporary file starts empty, so appending writes the content from its first
			// byte.
			using (FileStream f = new FileStream(path, FileMode.Append))
			{
				BinaryWriter writer = new BinaryWriter(f);
				writer.Write(content);
			}
		}
	}
}
