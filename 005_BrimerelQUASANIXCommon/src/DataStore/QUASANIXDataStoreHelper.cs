using System.Collections.Generic;
using System.Linq;
using Brimerel.QUASANIX.Common.Commands;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Common.EvtData;
using Brimerel.QUASANIX.Framework;
using Brimerel.QUASANIX.Framework.WCF;

namespace Brimerel.QUASANIX.Common.DataStore
{
	/// <summary>
	/// Commonly used static utility methods for accessing the QUASANIX Data Store objects.
	/// </summary>
	public static class QUASANIXDataStoreHelper
	{
		/// <summary>
		/// Returns the list of data store objects with the type InstParamListEventData, IF AVAILABLE.
		/// </summary>
		/// <returns>The class containing the Operating data store data or null if it is not available.</returns>
		private static List<InstParam> GetInstParamList()
		{
			// The cast with as gives null when the store returns another type, and the ?. below
			// then turns that into a null list.
			var getValEvt = QUASANIXClient.Instance.QUASANIXCommClient.GetDataStoreData(DataType.GetDataType<InstParamListEventData>()) as InstParamListEventData;
			return getValEvt?.ParamList;
		}
	
		/// <summary>
		/// Get the InstParam Parameter in the IList
		/// </summary>
		/// <param name="commandID">Command Id to get from the list</param>
		/// <returns>InstParam event data</returns>
		private static InstParam GetInstParam( string commandID )
		{
			return GetInstParam( GetInstParamList(), commandID );
		}

		/// <summary>
		/// Get the InstParam Parameter in the IList
		/// </summary>
		/// <param name="instParams">list of InstParams</param>
		/// <param name="commandID">Command Id to get from the list</param>
		/// <returns>InstParam event data</returns>
		private static InstParam GetInstParam( List<InstParam> instParams, string commandID )
		{
			if( instParams != null )
			{
				// The first match by exact, case-sensitive ParamId wins; duplicates after it are
				// ignored.
				return (from o in instParams
							where o.ParamId == commandID
							select o).FirstOrDefault();
			}
			return null;
		}

		/// <summary>
		/// Retrieve the Application mode from the PPC data store, if it is available.
		/// </summary>
		/// <returns>The application mode, or null if it is not valid.</returns>
		public static ApplicationMode? GetDataStoreApplicationMode()
		{
			var applicationModeParam = GetInstParam(InstParamCommandID.ApplicationModeCommandID);

			return GetDataStoreApplicationMode(applicationModeParam);
		}

		/// <summary>
		/// Retrieve the Application mode from the PPC data store, if it is available.
		/// </summary>
		/// <param name="instParams">The set of parameters read from the datastore at an earlier stage.</param>
		/// <returns>The application mode, or null if it is not valid.</returns>
		public static ApplicationMode? GetDataStoreApplicationMode(List<InstParam> instParams)
		{
			var applicationModeParam = GetInstParam(instParams, InstParamCommandID.ApplicationModeCommandID);

			return GetDataStoreApplicationMode(applicationModeParam);
		}

		/// <summary>
		/// Retrieve the Application mode from the PPC data store, if it is available.
		/// </summary>
		/// <param name="applicationModeParam">The Application mode param set from the datastore.</param>
		/// <returns>The application mode, or null if it is not valid.</returns>
		public static ApplicationMode? GetDataStoreApplicationMode(InstParam applicationModeParam)
		{
			ApplicationMode? appMode = null;
			double state;
			// The ParamId check rejects a param for another command even when one is passed in
			// directly.
			if (applicationModeParam != null &&
				applicationModeParam.ParamId == InstParamCommandID.ApplicationModeCommandID &&
				applicationModeParam.FindParamValue("result", out state))
			{
				// Any fraction is truncated before the enum cast, and a number with no matching
				// member still gives a value.
				appMode = (ApplicationMode)(int)state;
			}
			
			return appMode;
		}

		/// <summary>
		/// Retrieve the Pressure mode from the PPC data store, if it is available.
		/// </summary>
		/// <returns>The pressure mode, or null if it is not valid.</returns>
		public static PressureMode? GetDataStorePressureMode()
		{
			var pressureModeParam = GetInstParam(InstParamCommandID.PressureModeCommandID);

			return GetDataStorePressureMode(pressureModeParam);
		}

		/// <summary>
		/// Retrieve the Pressure mode from the PPC data store, if it is available.
		/// </summary>
		/// <param name="instParams">The set of parameters read from the datastore at an earlier stage.</param>
		/// <returns>The pressure mode, or null if it is not valid.</returns>
		public static PressureMode? GetDataStorePressureMode(List<InstParam> instParams)
		{
			var pressureModeParam = GetInstParam(instParams, InstParamCommandID.PressureModeCommandID);

			return GetDataStorePressureMode(pressureModeParam);
		}

		/// <summary>
		/// Retrieve the pressure mode from the PPC data store, if it is available.
		/// </summary>
		/// <param name="pressureModeParam">The pressure mode param set from the datastore.</param>
		/// <returns>The pressure mode, or null if it is not valid.</returns>
		public static PressureMode? GetDataStorePressureMode(InstParam pressureModeParam)
		{
			PressureMode? pressMode = null;
			double state;
			if (pressureModeParam != null &&
				pressureModeParam.ParamId == InstParamCommandID.PressureModeCommandID &&
				pressureModeParam.FindParamValue("result", out state))
			{
				// A tolerance of 0.001 treats near-zero as off, but sleep needs an exact 2 or -2;
				// every other value, e.g. 1.5, is on.
				if (System.Math.Abs(state) <= 0.001) 
				{
					pressMode = PressureMode.Off;
				}
				else if (System.Math.Abs(state) == 2) 
				{
					pressMode = PressureMode.Sleep;
				}
				else 
				{
					pressMode = PressureMode.On;
				}
			}
			
			return pressMode;
		}
	}
}
