/*
 * Corrects CMU impedance and admittance readings through the native compensation library, using
 * three cable lengths and an optional compensation file. Setting Path first has the library load
 * and validate the file, then resets the library and keeps the file's bytes in memory. Setup later
 * writes those bytes to a temporary file and loads it into the library, or resets the library when
 * no path is set. The Compensate methods then pass the stored lengths with every call. The
 * XmlIgnore'd interface properties and the Len*, PathData and ByteContent properties read and
 * write the same fields; only the latter are left to XmlSerializer.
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
	[XmlRootAttribute("CmuE5250ACompensator",Namespace="Agilent.B1500.Instrumentation.Models.DalroVik.Primitives")]
	public class CmuE5250ACompensator : CmuCompensator, ICmuE5250ACompensator
	{
		// candidates
		private	static readonly	QualifiedDouble[] triaxialLengthCandidates = { new QualifiedDouble(1.5), new QualifiedDouble(3.0) };
		/// <summary>
		/// Both user length lists share this one array; the *Lengths getters return these static
		/// arrays as they are, so every caller gets the same instances.
		/// </summary>
		private	static readonly	QualifiedDouble[] userLengthCandidates = { new	QualifiedDouble(0.0), new QualifiedDouble(1.5), new QualifiedDouble(3.0),	new QualifiedDouble(4.0) };

		// properties
		private	double triaxialLength = 1.0;
		/// <summary>
		/// The lengths are passed unchanged on each compensation call. Interface setters clamp
		/// negative values to 0.0, while the Len* setters store any value.
		/// </summary>
		private	double userTriaxialLength = 0.0;
		private	double userCoaxialLength = 0.0;
		private	string path	= string.Empty;
		/// <summary>
		/// Holds the bytes of the file named by path, or an empty array when there is no path;
		/// Setup hands these bytes to the library, not the file on disk.
		/// </summary>
		private	byte[] byteContent = new byte[0];

		// constructor
		public CmuE5250ACompensator() : base() { }

		// ICmuCompensator members

		[XmlIgnore]
		public string Path
		{
			get	{ return path; }
			set
			{
				string val = (value == null) ? string.Empty	: value;
				// A non-empty path is read and validated first. ReadFile throws before either
				// field is assigned, so a failed set leaves the old path and bytes in place. An
				// empty or null path clears both.
				if (val != string.Empty)
				{
					// configuration file contents copy	to byte	content
					byteContent	= ReadFile(val);
				}
				else
					byteContent	= new byte[0];

				this.path = val;
			}
		}
		
		
		[XmlIgnore]
		public IQualifiedDouble TriaxialLength
		{
			get	{ return new QualifiedDouble(this.triaxialLength); }
			// Clamped through VerifyLength, so -1.5 is stored as 0.0 while 2.0 is kept as 2.0.
			set	{ this.triaxialLength = VerifyLength(value.Value); }
		}

		[XmlIgnore]
		public IQualifiedDouble[] TriaxialLengths
		{
			get	{ return triaxialLengthCandidates; }
		}

		[XmlIgnore]
		public IQualifiedDouble UserTriaxialLength
		{
			get	{ return new QualifiedDouble(this.userTriaxialLength); }
			set	{ this.userTriaxialLength = VerifyLength(value.Value); }
		}
		
		[XmlIgnore]
		public IQualifiedDouble[] UserTriaxialLengths
		{
			get	{ return userLengthCandidates; }
		}
		
		[XmlIgnore]
		public IQualifiedDouble UserCoaxialLength
		{
			get	{ return new QualifiedDouble(this.userCoaxialLength); }
			set	{ this.userCoaxialLength = VerifyLength(value.Value); }
		}

		[XmlIgnore]
		public IQualifiedDouble[] UserCoaxialLengths
		{
			get	{ return userLengthCandidates; }
		}


		// ICmuE5250ACompensator members

		public double LenHpTrxIO
		{
			// Raw access with no clamping, unlike TriaxialLength.
			get	{ return triaxialLength; }
			set	{ triaxialLength = value; }
		}

		public double LenUserTrxIO
		{
			get	{ return userTriaxialLength; }
			set	{ userTriaxialLength = value; }
		}
		
		public double LenUserCoaxIO
		{
			get	{ return userCoaxialLength; }
			set	{ userCoaxialLength = value; }
		}

		public string PathData
		{
			get	{ return path; }
			// Unlike Path, this sets only the name and reads no file, so path and byteContent are
			// restored as two separate values.
			set	{ path = (value == null) ?	string.Empty : value; }
		}

		public byte[] ByteContent
		{
			get	{ return byteContent; }
			set	{ byteContent = (value == null)	? new byte[0] : value; }
		}

		// CmuCompensator override members

		public override void Setup()
		{
			// No file configured: the library is reset and Setup uses no file contents.
			if	(path ==	string.Empty)
			{
				CompensationLibraryWrapper.AgE5250A_Reset();
			}
			else
			{
				string tempFileName	= string.Empty;

				try
				{
					// GetTempFileName creates an empty file, so WriteFile's append mode writes the
					// stored bytes from its start.
					tempFileName	= System.IO.Path.GetTempFileName();

					// byte content copy to temp file
					WriteFile(tempFileName,	byteContent);
					if (CompensationLibraryWrapper.AgE5250A_SetCompenCFile(tempFileName) == false)
					{
						// The error names the user's path, not the temporary file.
						throw new FailToReadCompensationFileException(path);
					}
				}
				finally
				{
					// The temporary file is removed whether loading succeeded or threw.
					File.Delete(tempFileName);
				}
			}
		}

		public override void CompensateImpedance(double freq, double raw_r, double raw_i, out double compen_r,	out double compen_i)
		{
			CompensationLibraryWrapper.AgE5250A_CompenImpedance(freq,	triaxialLength, userTriaxialLength, userCoaxialLength, raw_r,	raw_i, out compen_r, out compen_i);
		}

		public override void CompensateAdmittance(double freq, double raw_r, double raw_i, out double compen_r,	out double compen_i)
		{
			CompensationLibraryWrapper.AgE5250A_CompenAdmittance(freq, triaxialLength, userTriaxialLength, userCoaxialLength,  raw_r,raw_i,out compen_r, out compen_i);
		}

		// Utilities
		private	static byte[] ReadFile(string	path)
		{
			// Validates the file with Test, then collects it one byte at a time. Any failure,
			// including Test's own exception, is rethrown as FailToReadCompensationFileException
			// for this path.
			ArrayList content = new	ArrayList();
			
			try
			{
				Test(path);
				using (FileStream	f =	new	FileStream(path, FileMode.Open, FileAccess.Read))
				{
					try
					{
						// The loop ends only when ReadByte raises EndOfStreamException at end of
						// file; an empty file yields an empty array.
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
				// Loads the file only to check that the library accepts it; the finally block
				// resets the library whether or not it was accepted.
				if (CompensationLibraryWrapper.AgE5250A_SetCompenCFile(path) == false)
				{
					throw new	FailToReadCompensationFileException(path);
				}
			}
			finally
			{
				CompensationLibraryWrapper.AgE5250A_Reset();
			}
		}
		
		private static void	WriteFile(string path, byte[] content)
		{
			using (FileStream f = new FileStream(path,	FileMode.Append))
			{
				BinaryWriter writer = new BinaryWriter(f);
				writer.Write(content);
			}
		}

		private	static double VerifyLength(double	length)
		{
			// Negative lengths become 0.0. Zero, positive values and NaN are returned as given.
			if (length < 0.0)
			{
				return 0.0;
			}
			return length;
		}
	}
}
