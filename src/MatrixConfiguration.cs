/*
 * Manages the configuration of a switching matrix. Configure reads a GPIB address through a
 * pluggable delegate. With an address it queries the instrument on a worker thread for its
 * mainframe and cards; otherwise, or when that fails, it builds an offline layout from a saved XML
 * file. Input ports, output ports and CMU compensation are rebuilt from the resulting mainframe,
 * and LoadProfile then overlays a stored resource map. Loading and saving go through replaceable
 * delegates with static defaults, and saveProfile switches between machine and private profiles on
 * workspace entry and exit. Setup errors are logged and kept for AssertNoException rather than
 * thrown.
 */
using System;
using System.Collections;
using System.IO;
using Msg = Agilent.B1500.Nls.NlsMessage;
using System.Threading;
using System.Xml.Serialization;

using Agilent.B1500.InterOpModels;
using Agilent.B1500.DataModels;
using I = Agilent.B1500.Instrumentation.Bus;
using Cd = Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;
using Agilent.B1500.Instrumentation.Bus;
using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
	public class MatrixConfiguration :
		AutoMarshalByRefObject, 
		ServiceInterface.IMatrixConfiguration
	{
		/// <summary>
		/// Read timeout used only for the self-test reply in PerformSelfTest; other reads keep the
		/// device's current timeout.
		/// </summary>
		private const int TimeoutForSelfTest = 20000;

		/// <summary>
		/// Set only by Configure, and CreateDeviceIO reads its GPIB interface, so online setup
		/// needs Configure to have run first.
		/// </summary>
		private I.BusConfiguration bus = null;
		/// <summary>
		/// Zero means no address is known: Configure takes the mockup path for it, and the
		/// GpibAddress getter replaces it with 22.
		/// </summary>
		private int gpibAddress = 0;

		/// <summary>
		/// Starts as NullMatrixControlIO; ModelName and SwmToModule test for that type to detect
		/// offline mode, and only QueryMatrixControlIO replaces it with a live MatrixControlIO.
		/// </summary>
		private IMatrixControlIO mcio = new NullMatrixControlIO();
		private MainFrameConfiguration mainFrame = new MainFrameConfiguration();
		private InputPortSet inputPorts;
		private OutputPortSet outputPorts;
		private CmuCompensation cmuCompensation;
        
		private ConfigDirectory configDirectory = new ConfigDirectory();

		/// <summary>
		/// Starting with a no-op handler keeps the field non-null, which the locks in the event
		/// accessor and NotifyMainFrameChanged rely on.
		/// </summary>
		private event EventHandler mainFrameChanged =
			new EventHandler(MainFrameChangedFallback);

		// AutoMarshalByRef 用　委譲オブジェクト

		private delegate void PollDevice();
		// Marked public for .NET Remoting.
		public delegate Generic.Primitives.ServiceInterface.IResourceDescriptorSet QueryResourceSet();
		// Marked public for .NET Remoting.
		public delegate MatrixResourceMap QueryResourceMap();
		// Marked public for .NET Remoting.
		public delegate CmuCompensation QueryCmuCompensation();
		// Marked public for .NET Remoting.
		public delegate int QueryGpibAddress();
		// Marked public for .NET Remoting.
		public delegate void SaveAsPrivateProfile(MatrixResourceMap map, CmuCompensation cmu);
		// Marked public for .NET Remoting.
		public delegate void SaveAsMachineProfile(MatrixResourceMap map, CmuCompensation cmu);
		// Marked public for .NET Remoting.
		public delegate void SaveGpibAddress(int address);
        private delegate void SaveProfile();

		/// <summary>
		/// Every query and save delegate starts at a static fallback, and each Set method restores
		/// it on null, so the delegates can be invoked without null checks.
		/// </summary>
		private QueryResourceSet queryResourceSet = new QueryResourceSet(FallbackQueryResourceSet);
		private QueryResourceMap queryResourceMap = new QueryResourceMap(FallbackGetResourceMap);
		private QueryCmuCompensation queryCmuCompensation =
			new QueryCmuCompensation(FallbackQueryCmuCompensation);
		private SaveAsPrivateProfile saveAsPrivateProfile = 
			new SaveAsPrivateProfile(FallbackForSaveAsPrivateProfile);
		private SaveAsMachineProfile saveAsMachineProfile = 
			new SaveAsMachineProfile(FallbackForSaveAsMachineProfile);
		private QueryGpibAddress queryGpibAddress = 
			new QueryGpibAddress(FallbackForGetGpibAddress);
		private SaveGpibAddress saveGpibAddress = 
			new SaveGpibAddress(FallbackForSaveGpibAddress);

		//変更を検出されたエラーは保持
		//Poll()時、メソッド切替時に使用
		private Exception queryException = null;
		/// <summary>
		/// Holds the last error caught by Configure, Mockup, EnterWorkspace or ExitWorkspace until
		/// AssertNoException rethrows and clears it.
		/// </summary>
		private Exception warningException = null;

		/// <summary>
		/// The step Poll runs: MockupPollDevice, which always throws, until Configure switches it
		/// to SetupOnlineConfiguration.
		/// </summary>
		private PollDevice pollDevice;

		/// <summary>
		/// Which profile Poll and Setup write: nothing at first, the machine profile after
		/// Configure, Mockup or ExitWorkspace, and the private profile after EnterWorkspace.
		/// </summary>
		private event SaveProfile saveProfile = 
		new SaveProfile(FallbackForSaveProfile);

		/// <summary>
		/// Builds ports and CMU compensation from a default mainframe in offline mode, so the
		/// object is usable before Configure or Mockup.
		/// </summary>
		public MatrixConfiguration()
		{
			inputPorts = new InputPortSet(mainFrame.Frame.Traits);
			outputPorts = new OutputPortSet(mainFrame.Frame.Traits);
			cmuCompensation = new CmuCompensation();
			cmuCompensation.Setup(mainFrame.Frame);
			pollDevice = new PollDevice(MockupPollDevice);
		}

		public event EventHandler MainFrameChanged
		{
			// Declared Synchronous as thread-safe wrapper.
			add
			{
				lock (mainFrameChanged) { mainFrameChanged += value; }
			}
			remove
			{
				lock (mainFrameChanged) { mainFrameChanged -= value; }
			}
		}

		public IDescriptor ModelName
		{
			get 
			{
				// Offline mode is read from the type of mcio, not from a separate flag.
				if (mcio is NullMatrixControlIO)
				{
					return new Descriptor("No Swtching Matrix");
				}
				else
				{
					return new Descriptor(mainFrame.Frame.FullName);
				}
			}
		}

		public string Model
		{
			get { return mainFrame.Frame.ModelName; }
		}

		public IQualifiedDouble GpibAddress
		{
			get
			{
				// A zero address is replaced by 22 and stored, so reading the property changes the
				// field that Poll later saves.
				if (gpibAddress == 0) gpibAddress = 22;
				return new QualifiedDouble( gpibAddress );
			}
			set
			{
				// Null sets zero; otherwise the double is truncated to int, e.g. 5.9 becomes 5.
				gpibAddress = (value == null ? 0 : (int)value.Value);
			}
		}

		public IQualifiedDouble[] GpibAddressCandidates
		{
			// Marked public for unit test.
			get
			{
				// Offers addresses 1 through 30, one QualifiedDouble per entry.
				IQualifiedDouble[] candidates = new IQualifiedDouble[30];
					for(int i = 0; i < candidates.Length; ++i)
					{
						candidates[i] = new QualifiedDouble(i + 1);
					}
				return candidates;
			}
		}

		ServiceInterface.IInputPortSet ServiceInterface.IMatrixConfiguration.InputPorts
		{
			get { return inputPorts; }
		}

		public InputPortSet InputPorts { get { return inputPorts; } }

		ServiceInterface.IOutputPortSet ServiceInterface.IMatrixConfiguration.OutputPorts
		{
			get { return outputPorts; }
		}

		public OutputPortSet OutputPorts { get { return outputPorts; } }

		ServiceInterface.ICmuCompensation ServiceInterface.IMatrixConfiguration.CmuCompensation
		{
			get { return cmuCompensation; }
		}

		public CmuCompensation CmuCompensation { get { return cmuCompensation; } }

		public Cd.IMatrixTraits Traits { get { return mainFrame.Frame.Traits; } }

		/// <summary>
		/// Saves the current profile and address first, then re-queries the device. On failure it
		/// falls back to mockup and rethrows, and in every case it notifies listeners and reloads
		/// the profile. In mockup mode pollDevice always throws, so Poll ends with
		/// MatrixOfflineOperationException.
		/// </summary>
		public void Poll()
		{
			// Declared Synchronous.

			saveProfile();
			saveGpibAddress(gpibAddress);
			try
			{
				pollDevice();
			}
			catch
			{
				SetupMockupConfiguration();
				throw;
			}
			finally
			{
				NotifyMainFrameChanged();
				LoadProfile();
			}
		}

		/// <summary>
		/// Reads port assignments from mcio, binds CMU compensation to the resource on the CMU
		/// port, then persists through the current saveProfile target.
		/// </summary>
		public void Setup()
		{
			inputPorts.Setup(mcio);
			cmuCompensation.SetResource( inputPorts.GetResourceAssignedToCmuPort() );
			saveProfile();
		}

		public void StoreAsHwProfile()
		{
			SaveHardwareProfile();
		}

		/// <summary>
		/// Throws the stored warning once; because the field is cleared before the throw, a second
		/// call returns normally.
		/// </summary>
		public void AssertNoException()
		{
			if (warningException != null)
			{
				Exception e = warningException;
				warningException = null;
				throw e;
			}
		}

		public void PerformSelfTest()
		{
			PerformSelfTest(mcio);
		}

		/// <summary>
		/// With NullMatrixControlIO the call throws SwmToModuleMethodFailException instead of
		/// consulting the port coordinator.
		/// </summary>
		public IResourceDescriptor SwmToModule(int input)
		{
			if (mcio is NullMatrixControlIO)
			{
				throw new ServiceInterface.SwmToModuleMethodFailException(input);
			}
			
			return inputPorts.Coordinator.SwmToModule(new ServiceInterface.SwmInputDescriptor(input));
		}
		
		/// <summary>
		/// Switches to online polling and machine-profile saving, then sets up from the queried
		/// address. Zero goes straight to mockup; otherwise online setup is tried, and on failure
		/// mockup is built before the error is rethrown. The inner catches log that error and store
		/// it in warningException, LoadProfile still runs, and the outer catches treat failures of
		/// queryGpibAddress or LoadProfile the same way. Errors therefore reach the caller through
		/// AssertNoException rather than from Configure.
		/// </summary>
		public void Configure(BusConfiguration bus, ConfigDirectory configDirectory)
		{
			this.bus = Verify.NotNull(bus);
			this.configDirectory = Verify.NotNull(configDirectory);
			pollDevice = new PollDevice(SetupOnlineConfiguration);
			saveProfile = new SaveProfile(SaveHardwareProfile);
            try
            {
                this.gpibAddress = queryGpibAddress();
                try
                {
                    if (gpibAddress == 0)
                    {
                        SetupMockupConfiguration();
			        }
			        else
			        {
				        try
				        {
					        SetupOnlineConfiguration();
				        }
				        catch
				        {
					        SetupMockupConfiguration();
					        // Rethrown so the inner handlers still record the failure even though
					        // the mockup setup succeeded.
					        throw;
				        }
			        }
                }
                catch (Nls.NlsException e)
                {
                    Log(e.NlsMessage);
                    warningException = e;
                }
                catch (Exception e)
                {
					Log(e.ToString());
					warningException = e;
                }
                finally
                {
                    // Runs on success and on failure, so the stored resource map and CMU data are
                    // applied over whichever configuration was built.
                    LoadProfile();
                }
            }
            catch (Nls.NlsException e)
            {
                Log(e.NlsMessage);
                warningException = e;
            }
            catch (Exception e)
            {
				Log(e.ToString());
				warningException = e;
            }
        }

		/// <summary>
		/// Works like Configure but always builds the mockup configuration and keeps
		/// MockupPollDevice, so later Poll calls stay offline. The address is still queried, and
		/// errors are logged and stored the same way.
		/// </summary>
		public void Mockup(ConfigDirectory configDirectory)
		{
			//ＰベンチでＳＷＭを利用する場合と
			//スタンドアロンでＳＷＭを利用する場合の違いは，
			//IMatrixControlIO型のフィールドとしてmcioにMatrixControlIO、こちらはNullMatrixControlIO
			//がセットもしくはデフォルト値が使われることだけである．
			//したがって，pollDevice (delegate型の変数)　で
			//稼動時のdeviceの状態による例外を補足する必要はない．

			this.configDirectory = Verify.NotNull( configDirectory );
			pollDevice = new PollDevice( MockupPollDevice );
			saveProfile = new SaveProfile( SaveHardwareProfile );
			try
			{
				this.gpibAddress = queryGpibAddress();
				try
				{
					SetupMockupConfiguration();
				}
				catch( Nls.NlsException e )
				{
					Log(e.NlsMessage);
					warningException = e;
				}
				catch(Exception e)
				{
					Log(e.ToString());
					warningException = e;
				}
				finally
				{
					LoadProfile();
				}
			}
			catch( Nls.NlsException ex )
			{
                Log(ex.NlsMessage);
                warningException = ex;
			}
			catch (Exception e)
			{
                Log( e.ToString() );
                warningException = e ;
			}
		}

		/// <summary>
		/// Routes later saves to the private profile and reloads through the query delegates; only
		/// NlsException is caught and stored, and other errors propagate to the caller.
		/// </summary>
		public void EnterWorkspace()
		{
			saveProfile = new SaveProfile(SavePrivateProfile);
			try
			{
				LoadProfile();
			}
			catch(Nls.NlsException e)
			{
				warningException = e;
                Log( e.NlsMessage );
			}
		}

		/// <summary>
		/// Reverses EnterWorkspace: saves go back to the machine profile, and the profile is
		/// reloaded with the same error handling.
		/// </summary>
		public void ExitWorkspace()
		{
			saveProfile = new SaveProfile(SaveHardwareProfile);
			try
			{
				LoadProfile();
			}
			catch(Nls.NlsException e)
			{
				warningException = e;
                Log( e.NlsMessage );
			}
		}


		/// <summary>
		/// Null restores the fallback, which yields an empty resource set.
		/// </summary>
		public void SetQueryResourceSet(QueryResourceSet value)
		{
			this.queryResourceSet = (value != null ? 
				value : 
				new QueryResourceSet(FallbackQueryResourceSet) );
		}

		/// <summary>
		/// Null restores the fallback, which returns no map, so LoadProfile leaves the input ports
		/// as they were built.
		/// </summary>
		public void SetQueryResourceMap(QueryResourceMap value)
		{
			this.queryResourceMap = (value != null ? 
				value : 
				new QueryResourceMap(FallbackGetResourceMap) );
		}
		
		public void SetQueryCmuCompensation(QueryCmuCompensation value)
		{
			this.queryCmuCompensation = (value != null ? 
				value : 
				new QueryCmuCompensation(FallbackQueryCmuCompensation) );
		}
		
		public void SetSaveAsPrivateProfile(SaveAsPrivateProfile value)
		{
			this.saveAsPrivateProfile = (value != null ? 
				value : 
				new SaveAsPrivateProfile(FallbackForSaveAsPrivateProfile) );
		}
		
		public void SetSaveAsMachineProfile(SaveAsMachineProfile value)
		{
			this.saveAsMachineProfile = (value != null ? 
				value : 
				new SaveAsMachineProfile(FallbackForSaveAsMachineProfile) );
		}
	
		/// <summary>
		/// Null restores the fallback that returns zero, which makes Configure and Poll behave as
		/// if no address were set.
		/// </summary>
		public void SetQueryGpibAddress(QueryGpibAddress value)
		{
			this.queryGpibAddress = (value != null ? 
				value : 
				new QueryGpibAddress(FallbackForGetGpibAddress) );
		}
		
		public void SetSaveGpibAddress(SaveGpibAddress value)
		{
			this.saveGpibAddress = (value != null ? 
				value : 
				new SaveGpibAddress(FallbackForSaveGpibAddress) ); 
		}



		// Marked public for unit test.
		public IMatrixControlIO Mcio { get { return mcio; } }




		/// <summary>
		/// Applies a stored resource map if one is returned, and replaces CMU compensation with the
		/// stored one or a new default. It then binds the compensation to the current mainframe and
		/// to the resource on the CMU port. The ports must be set up before
		/// GetResourceAssignedToCmuPort is read.
		/// </summary>
		private void LoadProfile()
		{
			MatrixResourceMap resourceMap = queryResourceMap();
			if (resourceMap != null) inputPorts.Setup(mcio, resourceMap);
			cmuCompensation = queryCmuCompensation();
			if (cmuCompensation == null) cmuCompensation = new CmuCompensation();
			cmuCompensation.Setup( mainFrame.Frame );
			cmuCompensation.SetResource( inputPorts.GetResourceAssignedToCmuPort() );
		}

		private void MockupPollDevice()
		{
			throw new ServiceInterface.MatrixOfflineOperationException();
		}

		/// <summary>
		/// Drops the device connection, takes the mainframe layout from a saved file (or the
		/// default when none loads) and rebuilds the ports from it.
		/// </summary>
		private void SetupMockupConfiguration()
		{
			mcio = new NullMatrixControlIO();
			mainFrame = AlterFromFile( new MainFrameConfiguration(), configDirectory );
			SetupConfiguration();
		}

		/// <summary>
		/// The query runs on a separate MTA thread and this method waits for it. Exceptions do not
		/// cross threads, so the worker stores any failure in queryException and it is rethrown
		/// here before anything is rebuilt. On success the detected layout is written to the common
		/// file, which AlterFromFile reads for later mockup setups, and the address is saved.
		/// </summary>
		private void SetupOnlineConfiguration()
		{
			Thread thread = new Thread(QueryMatrixControlIO);
			thread.SetApartmentState( ApartmentState.MTA );
			thread.Start();
			// A ThreadStateException from Join is ignored; queryException alone decides the
			// outcome.
			try{ thread.Join(); }catch(ThreadStateException){}
			if (queryException != null)
			{
				throw queryException;
			}

			SetupConfiguration();
			CreateCommonFile( mainFrame, configDirectory );
			saveGpibAddress(gpibAddress);
		}

		/// <summary>
		/// Ports come from the mainframe traits, the queried resource set and the module count; CMU
		/// compensation is reset here and filled in later by LoadProfile.
		/// </summary>
		private void SetupConfiguration()
		{
			inputPorts = new InputPortSet( mainFrame.Frame.Traits, queryResourceSet() );
			outputPorts = new OutputPortSet( mainFrame.Frame.Traits, mainFrame.ModuleCount );
			cmuCompensation = new CmuCompensation();
		}

		/// <summary>
		/// Clears any earlier error first so a stale failure is not rethrown. mcio is assigned only
		/// after identity inspection, verification and preset have succeeded.
		/// </summary>
		private void QueryMatrixControlIO()
		{
		    queryException = null;
			try
			{
				MatrixControlIO qmcio = new MatrixControlIO( CreateDeviceIO(bus, gpibAddress) );
				mainFrame = VerifyMainFrame( InspectMainFrame( qmcio ) );
				qmcio.SetPreset(mainFrame.Frame.Preset);
				mcio = qmcio;
				qmcio.Reset();
			}
			catch(Exception e)
			{       
				queryException = e;
			}
		}

		/// <summary>
		/// Both savers snapshot the current port assignments as a MatrixResourceMap and pass it,
		/// with the live CMU compensation, to the matching delegate.
		/// </summary>
		private void SavePrivateProfile()
		{
			saveAsPrivateProfile( inputPorts.CreateMatrixResourceMap(), cmuCompensation );
		}
		private void SaveHardwareProfile()
		{
			saveAsMachineProfile( inputPorts.CreateMatrixResourceMap(), cmuCompensation );
		}

		/// <summary>
		/// Calls each handler separately and swallows its exceptions, so one failing subscriber
		/// cannot stop the others or break the finally block in Poll.
		/// </summary>
		private void NotifyMainFrameChanged()
		{
            lock (this.mainFrameChanged)
            {
                EventArgs args = new EventArgs();
                Delegate[] handlers = this.mainFrameChanged.GetInvocationList();
                foreach (Delegate del in handlers)
                {
                    EventHandler handler = (EventHandler)del;
                    try
                    {
                        handler(this, args);
                    }
                    catch { }
                }
            }
		}

		/// <summary>
		/// Static defaults for the query and save delegates: empty or null results and saves that
		/// do nothing.
		/// </summary>
		private static Generic.Primitives.ServiceInterface.IResourceDescriptorSet FallbackQueryResourceSet()
		{
			return new Generic.Primitives.ServiceInterface.ResourceDescriptorSet();
		}

		private static void FallbackForSaveAsPrivateProfile(MatrixResourceMap map, CmuCompensation cmu)
		{}

		private static void FallbackForSaveAsMachineProfile(MatrixResourceMap map, CmuCompensation cmu)
		{}

		private static MatrixResourceMap FallbackGetResourceMap()
		{ return null; }

		private static CmuCompensation FallbackQueryCmuCompensation()
		{ return new CmuCompensation(); }

		private static int FallbackForGetGpibAddress()
		{ return 0; }

		private static void FallbackForSaveGpibAddress(int address)
		{} 

        private static void FallbackForSaveProfile()
        {}


		private static void MainFrameChangedFallback(object obj, EventArgs args )
		{}

		// 全場合にて必要
		private static MainFrameConfiguration InspectMainFrame(MatrixControlIO io)
		{
			// Asks for the identity and maps its model to a MainFrame; an unknown model becomes
			// InvalidMatrixIdnException listing the valid names. Each slot in Card.AllCards is
			// then queried in order, and a card whose model does not parse is recorded as
			// Module.NoModule, so the result has one entry per slot.
			io.Write(new IdnQ());
			IdnQR idn = IdnQR.Parse( io.ReadCsvAsStringArray() );
			MainFrame main;
			try
			{
				main = MainFrame.Parse( idn.Model );
			}
			catch(ArgumentException)
			{
				throw new ServiceInterface.InvalidMatrixIdnException( String.Join(", ", MainFrame.GetValidModelNames()), idn.Model);
			}
			ArrayList modules = new ArrayList();
			// Sent once before the loop, so every card-type query runs under the DMIO route
			// function.
			io.Write( new RouteFunction(RouteFunction.FuctionMode.DMIO) );
			foreach(Card card in Card.AllCards)
			{
				io.Write( new SystemCTypeQ(card) );
				SystemCTypeQR ctype = SystemCTypeQR.Parse( io.ReadCsvAsStringArray() );
				try
				{
					modules.Add( Module.Parse(ctype.Model) );
				}
				catch(ArgumentException)
				{
					modules.Add( Module.NoModule );
				}
			}
			return new MainFrameConfiguration( main, (Module[])modules.ToArray(typeof(Module)) );
		}

		// for common
		private static MainFrameConfiguration VerifyMainFrame(MainFrameConfiguration config)
		{
			// Only slots holding a module are passed to the frame's IsValidModule; empty slots are
			// skipped.
			foreach(Module module in config.Modules)
			{
				if(module != Module.NoModule)
				{
					config.Frame.IsValidModule(module);
				}
				else
				{
					continue;
				}
			}
			return config;
		}

		// for common
		private static void PerformSelfTest(IMatrixControlIO io)
		{
			// Sends the self-test query and reads the reply with TimeoutForSelfTest; a reply that
			// does not pass becomes SelfTestFailedException.
			io.Write( new TstQ() );
			TstQR tst = TstQR.Parse( io.ReadAsString( TimeoutForSelfTest ) );
			if (!tst.Passed)
			{
				throw new ServiceInterface.SelfTestFailedException();
			}
		}

		// for common
		private static I.IDeviceIO CreateDeviceIO(BusConfiguration bus, int gpibAddress)
		{
			// Opens a GPIB session at the given address, using the SICL name of the bus's GPIB
			// interface.
			return new GpibSiclWrapper( bus.Gpib.GpibInterface.RetrieveSiclName(), gpibAddress );
		}

		// for common
		private static void Log(Nls.NlsMessage msg)
		{   
			// Each call creates its own writer and closes it in finally, so a failed write does
			// not leave the writer open.
			Logging.ServiceInterface.ILogWriter writer
				= ( new Logging.LoggingServiceProvider() ).CreateLogWriter();
			try
			{
				writer.Write( new Logging.ServiceInterface.LogRecord(msg) );
			}
			finally
			{
				writer.Close();
			}
		}

		// for common
		private static void Log(string msg)
		{   
			Logging.ServiceInterface.ILogWriter writer
				= ( new Logging.LoggingServiceProvider() ).CreateLogWriter();
			try
			{
				writer.Write( new Logging.ServiceInterface.LogRecord(msg) );
			}
			finally
			{
				writer.Close();
			}
		}

		// for common
		private static bool CreateCommonFile(MainFrameConfiguration frame, ConfigDirectory configDirectory)
		{
			// Writes the detected mainframe layout as XML into the common directory, creating the
			// directory if needed and overwriting any earlier file. Failures are logged and
			// reported as false instead of thrown.
			try
			{
				string filename = GetFileName( frame );
				string path = configDirectory.CommonPath;
				Directory.CreateDirectory( path );
				path = System.IO.Path.Combine( path, filename );
				using( FileStream fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.Read ) )
				{
					XmlSerializer xs = new XmlSerializer( frame.GetType() );
					try
					{
						xs.Serialize( fs, frame );
					}
					catch(Exception e)
					{
                        Log( "Failed in XML serialization to " + path + " : " + e.ToString() );
                        return false;
					}
				}
				return true;
			}
			catch (Exception e)
			{ 
				Log( e.ToString() );
				return false;
			}
		}

		// for common
		private static MainFrameConfiguration AlterFromFile(MainFrameConfiguration frame, ConfigDirectory configDirectory)
		{
			// Looks for the file in the user directory first, then in the common one, so a user
			// copy takes precedence over the file written by CreateCommonFile. If neither exists,
			// or reading fails, the frame passed in is returned unchanged. The user directory is
			// created even when it is only read.
			try
			{
				string filename = GetFileName( frame );
				string path = configDirectory.UserPath;
				Directory.CreateDirectory( path );
				path = System.IO.Path.Combine( path, filename );
				if ( !File.Exists(path) )
				{
					path = System.IO.Path.Combine( configDirectory.CommonPath, filename );
					if ( !File.Exists(path) )
					{
						return frame;
					}
				}
				using( FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read ) )
				{
					XmlSerializer xs = new XmlSerializer( frame.GetType() );
					try
					{
						return (MainFrameConfiguration)xs.Deserialize( fs );
					}
					catch(Exception e)
					{
                        Log( "Failed in XML deserialization from " + path + " : " + e.ToString() );
                        return frame;
					}
				}
			}
			catch (Exception e)
			{ 
				Log( e.ToString() );
				return frame;
			}
		}

		// for common
		private static string GetFileName( MainFrameConfiguration frame )
		{
			// The name does not depend on the frame, so the user and common copies share one file
			// name.
			return "MatrixMainFrameConfig.xml"; 
		}
	}
}
