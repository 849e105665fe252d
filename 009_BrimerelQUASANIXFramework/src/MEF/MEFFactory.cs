using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Configuration;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;

using Brimerel.QUASANIX.Framework.Configuration;
using Brimerel.QUASANIX.Framework.Exceptions;

namespace Brimerel.QUASANIX.Framework.MEF
{
	public static class MEFFactory
	{
		/// <summary>
		/// MEF Parts Gathered When Util Created.
		/// </summary>
		internal static MEFParts  MEFParts { get; private set; }

		/// <summary>
		/// Runs only once per container. Later calls with a different family or config are ignored
		/// until Dispose clears the container.
		/// </summary>
		public static void Initialize(string instrumentFamilyName, System.Configuration.Configuration config = null)
		{
			if (_container == null)
            {
				_instrumentFamilyName = instrumentFamilyName;

				CreateParts(config);
			}
		}

		public static CompositionContainer Container
		{
			get { return _container; }
		}

		/// <summary>
		/// Gather MEF Message Handlers.
		/// </summary>
		private static void CreateParts(System.Configuration.Configuration config)
		{
			// MEFParts is reset by Dispose, so the parts are gathered again for a new container.
			if (MEFParts == null)
			{
				try
				{
					//Create MEF Container
					CreateContainer(config);

					// Gather MEF Message Handlers.
					MEFParts = new MEFParts();

					// If Message Handlers Are Enabled..
					if (_isEnabled)
					{
						// Inject MEF Message Handlers & Data Providers Into MessageHandler.Utils.MessageHandlerAccess<TData> MEFParts.
						if (_container != null)
						{
							// When handlers are disabled, MEFParts is still created but left with
							// empty lists, so lookups return no handlers.
							_container.ComposeParts(MEFParts);
						}
					}
				}
				catch (CompositionException)
				{
					throw;
				}
			}
		}

		private static void CreateContainer(System.Configuration.Configuration config)
		{
			if (_container == null)
			{
				if (config != null)
				{
					var milaSect = config.Sections["FrameworkSettings"];
					if (milaSect != null)
					{
						var frameworkConfigSection = milaSect as FrameworkConfigurationSection;
						if (frameworkConfigSection != null && frameworkConfigSection.MessageHandlerCollection != null)
						{
							if (frameworkConfigSection.MessageHandlerCollection.IsEnabled == false)
							{
								//Currently MessageHandler.Util Is Not Enabled.
								_isEnabled = false;
								// Returns without building any container, and the default
								// container is skipped too, so Container stays null.
								return;
							}

							//Cycle Through Specified Assemblies From FrameworkSettings.config
							if (frameworkConfigSection.MessageHandlerCollection.Count > 0)
							{
								var catalog = new AggregateCatalog();
								foreach (var o in frameworkConfigSection.MessageHandlerCollection)
								{
									MessageHandlerElement msgHandlerElem = (MessageHandlerElement)o;

									//If .Config Has A Specific InstrumentFamily
									if (!string.IsNullOrWhiteSpace(msgHandlerElem.InstrumentFamily))
									{
										if (!string.IsNullOrWhiteSpace(_instrumentFamilyName))
										{
											// The comparison ignores case. Entries with no family,
											// or any entry when no family name was given, are
											// always loaded.
											if (msgHandlerElem.InstrumentFamily.ToLower() != _instrumentFamilyName.ToLower())
											{
												//MsgHandlerElem Doesn't Match The Specified InstrumentFamily, So Skip.
												continue;
											}
										}
									}

									//Can Load  Assemblies From Current Folder.
									AssemblyCatalog assemblyCatalog = null;
									var fileNotFoundException = false;

									try
									{
										// First attempt resolves AssemblyName relative to the
										// current working directory.
										assemblyCatalog = new AssemblyCatalog(msgHandlerElem.AssemblyName);
									}
									catch (FileNotFoundException)
									{
										fileNotFoundException = true;
									}

									//Something Wrong With Current Folder, Load Assembly From Current Executing Directory.
									if (fileNotFoundException)
									{
										fileNotFoundException = false;

										// Second attempt loads from the folder of this framework
										// assembly. That covers processes started from another
										// working directory.
										var executingDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
										var fullPath = Path.Combine(executingDirectory, msgHandlerElem.AssemblyName);
										try
										{
											var assembly = Assembly.LoadFrom(fullPath);
											assemblyCatalog = new AssemblyCatalog(assembly);
										}
										catch (FileNotFoundException)
										{
											fileNotFoundException = true;
										}
									}

									if (fileNotFoundException)
									{
										// Only a missing file counts as optional. Other load
										// errors still propagate.
										if (msgHandlerElem.Optional)
										{
											continue;
										}
										else
										{
											throw new QUASANIXFrameworkException("File " + msgHandlerElem.AssemblyName + " not found while loading in MEF.");
										}
									}

									catalog.Catalogs.Add(LoadableParts(assemblyCatalog));
								}
								// If every entry was skipped, this is an empty catalog. It still
								// blocks the default directory scan below.
								_container = new CompositionContainer(catalog);
							}
						}
					}
				}

				// Falls back to scanning the working directory when no config was given, the
				// config has no usable section, or it lists no assemblies.
				CreateDefaultContainer();
			}
		}

		/// <summary>
		/// An assembly that also holds types this process cannot load (WPF views where the desktop
		/// runtime is absent) contributes the parts among the types it can load.
		/// </summary>
		private static ComposablePartCatalog LoadableParts(AssemblyCatalog assemblyCatalog)
		{
			try
			{
				assemblyCatalog.Assembly.GetTypes();
				return assemblyCatalog;
			}
			catch (ReflectionTypeLoadException e)
			{
				return new TypeCatalog(e.Types.Where(o => o != null));
			}
		}

		private static void CreateDefaultContainer()
		{
			if (_container == null)
			{
				var catalog = new AggregateCatalog();
				// The "*.*" pattern makes the scan try every file in the folder, not only .dll
				// files.
				catalog.Catalogs.Add(new DirectoryCatalog(Directory.GetCurrentDirectory(), "*.*"));
				_container = new CompositionContainer(catalog);
			}
		}

		public static void Dispose()
		{
			if (_container != null)
			{
				_container.Dispose();
				_container = null;
			}
			MEFParts = null;
		}
		/// <summary>
		/// Static state for the whole process. Every caller of MEFFactory shares this container.
		/// </summary>
		private static CompositionContainer _container = null;
		/// <summary>
		/// Once set to false, nothing resets it, so handlers stay disabled for the process
		/// lifetime.
		/// </summary>
		private static bool _isEnabled = true;
		private static string _instrumentFamilyName = string.Empty;
	}
}
