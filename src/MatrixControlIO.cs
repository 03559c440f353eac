/*
 * Wraps an IDeviceIO so that command writes and typed reads to the matrix are serialized by one
 * mutex. Commands are turned into text through IAsciiCommand, and a preset list of commands is
 * replayed after each reset. Overloads that take a timeout or read a list set the device's timeout
 * or separator for that call only. They restore the previous value in finally, so later callers
 * see the settings unchanged.
 */
using System;
using System.Threading;
using Agilent.B1500.Instrumentation.Bus;
using Cd = Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;
using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
	/// <summary>各種デバイスからの読み込みを一元管理する。<seealso cref="ICommandWriter" /></summary>
	// Comment : 同期を実施する
	public class MatrixControlIO : IMatrixControlIO, ICommandWriter, IResponseReader
	{
		private readonly IDeviceIO io;
		private Cd.IPreset preset;
		/// <summary>
		/// A Mutex is reentrant for its owning thread, so Reset can hold it while Preset calls
		/// Write(ICommand), which acquires it again.
		/// </summary>
		private readonly Mutex ioMutex;

		/// <summary>
		/// Without an explicit preset, NullPreset is used until SetPreset replaces it.
		/// </summary>
		public MatrixControlIO(IDeviceIO io) : this(io, new NullPreset())
		{
		}

		public MatrixControlIO(IDeviceIO io, Cd.IPreset preset)
		{
			this.io = Verify.NotNull(io);
			this.preset = Verify.NotNull(preset);
			ioMutex = new Mutex();
		}

		public void Close()
		{
			io.Close();
		}

		public void AssertOnline()
		{
		}

		public void Reset()
		{
			ioMutex.WaitOne();
			try
			{
				try
				{
					// Preset runs in finally, so the preset commands are sent even when the reset
					// write fails; the error still propagates.
					Write( new Cd.Rst().ToCommandString() );
				}
				finally //not catch.
				{
					Preset();
				}
			}
			finally
			{
				ioMutex.ReleaseMutex();
			}
		}

		/// <summary>
		/// Reads the error queue until an entry has code 0. The mutex is taken for each write and
		/// read, not across the loop, so other callers may interleave.
		/// </summary>
		public void ClearError()
		{
			Cd.SystemErrorQR error;
			 do 
                 { 
                    Write( new Cd.SystemErrorQ() );
                    error = Cd.SystemErrorQR.Parse( this.ReadCsvAsStringArray() );
			 }while(error.Code != 0);
		}

		public void Preset()
		{
			foreach(Cd.ICommand command in preset.Commands)
			{
				Write(command);
			}
		}

		public void SetPreset(Cd.IPreset preset)
		{
			this.preset = Verify.NotNull(preset);
		}

		///<summary>ICommandWriter のダウンキャストが簡潔に書けないので、1 つモジュール内部で
		/// 取り繕ってやる必要がある。</summary>
		public void Write(Cd.ICommand command)
		{
			ioMutex.WaitOne();
			try
			{
				try
				{
					// A command that is not an IAsciiCommand raises InvalidCastException; a null
					// command surfaces as ArgumentNullException.
					Write( ((IAsciiCommand)command).ToCommandString() );
				}
				catch(NullReferenceException)
				{
					throw new ArgumentNullException();
				}
			}
			finally
			{
				ioMutex.ReleaseMutex();
			}
		}
		
		public void Write(Cd.ICommand command, int timeout)
		{
			ioMutex.WaitOne();
			try
			{
				try
				{
					Write( ((IAsciiCommand)command).ToCommandString(), timeout );
				}
				catch(NullReferenceException)
				{
					throw new ArgumentNullException();
				}
			}
			finally
			{
				ioMutex.ReleaseMutex();
			}
		}

		public int ReadAsInt()
		{
			ioMutex.WaitOne();
			try
			{
				return io.ReadAsInt();
			}
			finally
			{
				ioMutex.ReleaseMutex();
			}
		}

		public int ReadAsInt(int timeout)
		{
			ioMutex.WaitOne();
			try
			{
				// The previous timeout is restored in finally, e.g. passing 5000 for one read
				// leaves the earlier value in force afterwards.
				int originalTimeout = io.Timeout;
				try
				{
					io.Timeout = timeout;
					return io.ReadAsInt();
				}
				finally
				{
					io.Timeout = originalTimeout;
				}
			}
			finally
			{
				ioMutex.ReleaseMutex();
			}
		}
		
		public string ReadAsString()
		{
			ioMutex.WaitOne();
			try
			{
				return io.ReadAsString();
			}
			finally
			{
				ioMutex.ReleaseMutex();
			}
		}

		public string ReadAsString(int timeout)
		{
			ioMutex.WaitOne();
			try
			{
				int originalTimeout = io.Timeout;
				try
				{
					io.Timeout = timeout;
					return io.ReadAsString();
				}
				finally
				{
					io.Timeout = originalTimeout;
				}
			}
			finally
			{
				ioMutex.ReleaseMutex();
			}
		}

		public string[] ReadCsvAsStringArray()
		{
			ioMutex.WaitOne();
			try
			{
				string listSeparator = io.ListSeparator;
				try
				{
					// Comma separator for this read only; the caller's separator is restored in
					// finally.
					io.ListSeparator = ",";
					return io.ReadListAsStringArray();
				}
				finally
				{
					io.ListSeparator = listSeparator;
				}
			}
			finally
			{
				ioMutex.ReleaseMutex();
			}
		}

		public string[] ReadCsvAsStringArray(int timeout)
		{
			ioMutex.WaitOne();
			try
			{
				int originalTimeout = io.Timeout;
				string originalListSeparator = io.ListSeparator;
				try
				{
					io.Timeout = timeout;
					io.ListSeparator = ",";
					return io.ReadListAsStringArray();
				}
				finally
				{
					io.ListSeparator = originalListSeparator;
					io.Timeout = originalTimeout;
				}
			}
			finally
			{
				ioMutex.ReleaseMutex();
			}
		}

		public string[] ReadSsvAsStringArray()
		{
			ioMutex.WaitOne();
			try
			{
				string listSeparator = io.ListSeparator;
				try
				{
					// Semicolon-separated counterpart of ReadCsvAsStringArray, with the same
					// restore of the separator.
					io.ListSeparator = ";";
					return io.ReadListAsStringArray();
				}
				finally
				{
					io.ListSeparator = listSeparator;
				}
			}
			finally
			{
				ioMutex.ReleaseMutex();
			}
		}

		public string[] ReadSsvAsStringArray(int timeout)
		{
			ioMutex.WaitOne();
			try
			{
				int originalTimeout = io.Timeout;
				string originalListSeparator = io.ListSeparator;
				try
				{
					io.Timeout = timeout;
					io.ListSeparator = ";";
					return io.ReadListAsStringArray();
				}
				finally
				{
					io.ListSeparator = originalListSeparator;
					io.Timeout = originalTimeout;
				}
			}
			finally
			{
				ioMutex.ReleaseMutex();
			}
		}

		public byte[] ReadAsByteArray(int count)
		{
			ioMutex.WaitOne();
			try
			{
				return io.ReadAsByteArray(count);
			}
			finally
			{
				ioMutex.ReleaseMutex();
			}
		}
		
		public byte[] ReadAsByteArray(int count, int timeout)
		{
			ioMutex.WaitOne();
			try
			{
				int originalTimeout = io.Timeout;
				try
				{
					io.Timeout = timeout;
					return io.ReadAsByteArray(count);
				}
				finally
				{
					io.Timeout = originalTimeout;
				}
			}
			finally
			{
				ioMutex.ReleaseMutex();
			}
		}

		/// <summary>
		/// Callers already hold ioMutex; this method does not take it itself.
		/// </summary>
		private void Write(string value)
		{
			WaitForSetReady();
			try
			{
				io.Write(value);
			}
			catch
			{
				AssertSetReady();
				throw;
			}
		}
		
		private void Write(string value, int timeout)
		{
			// The original timeout is captured before the write and restored in finally, whether
			// the write succeeds or throws.
			int originalTimeout = io.Timeout;
			WaitForSetReady();
			try
			{
				io.Timeout = timeout;
				io.Write(value);
			}
			catch
			{
				AssertSetReady();
				throw;
			}
			finally
			{
				io.Timeout = originalTimeout;
			}
		}

		private void WaitForSetReady()
		{
		}

		private void AssertSetReady()
		{
		}
	}
}
