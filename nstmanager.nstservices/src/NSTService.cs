/*
 * Wraps one Windows service tier, either already installed or still being defined, so it can be
 * shown in a WinForms property grid and controlled. With a ServiceController, the constructor
 * reads the service's name, executable path, boot flag, dependencies and configuration, then
 * queries the database version. Without one, it starts an empty definition that can still be
 * edited. The setters accept changes only while _existingService is false: a definition is filled
 * in, checked with ValidateForInstall, and handed to the installer, which takes its dependency
 * string from GetDependecies. Start, Stop and Restart all go through InternalNSTServiceAction,
 * which needs a controller from the constructor or from AssociatedService.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.ServiceProcess;
using System.Windows.Forms;
using nstmanager.ui;

namespace nstmanager.nstservices
{
    public class NSTService
    {
        /// <summary>
        /// Category name that groups the browsable properties under one heading in a property grid,
        /// through the Category attributes below.
        /// </summary>
        private const String _category_servicetier = "Service Tier";

        /// <summary>
        /// Variable holding the configuration settings
        /// </summary>
        private NSTProperties _properties;

        /// <summary>
        /// Live handle to the Windows service. It is null for a definition that has not been
        /// installed or associated; then Status reports Stopped and every action fails with a
        /// message.
        /// </summary>
        private ServiceController _servicecontroler;
        private String _displayName;
        private String _name;
        private String _executablePath;
        /// <summary>
        /// These flags come from the installed service's dependencies or from the setters of a new
        /// definition. Both decide the dependency string, and _http also decides the name prefix.
        /// </summary>
        private bool _portSharing;
        private bool _http;
        /// <summary>
        /// Name of a dependency that NSTFunctions.IsNSTService accepts, filled in by
        /// InternalTranslateDependecies.
        /// </summary>
        private String _parentServiceName;
        /// <summary>
        /// Once this is true, every guarded setter below throws, and the ExistingService setter can
        /// no longer change it.
        /// </summary>
        private bool _existingService;
        private ServiceBootFlag _bootFlag;
        /// <summary>
        /// Cached database version; while it is UNKNOWN, the DatabaseVersion getter queries the
        /// database again.
        /// </summary>
        private NSTDatabaseVersion _databaseVersionNo;

        /// <summary>
        /// New service constructor
        /// </summary>
        public NSTService()
            : this(null)
        {

        }

        /// <summary>
        /// Service constuctor
        /// </summary>
        /// <param name="sourceService">Original service controler</param>
        public NSTService(ServiceController sourceService)
        {
            // For an existing service the fields are written directly rather than through the
            // public setters, which reject changes once _existingService is set.
            if (sourceService != null)
            {
                _name = sourceService.ServiceName;
                _displayName = sourceService.DisplayName;
                _executablePath = NSTFunctions.GetExecutablePathService(_name);
                _bootFlag = NSTFunctions.GetBootFlag(_name);
                // The controller must be stored before InternalTranslateDependecies runs, because
                // that method reads its ServicesDependedOn.
                _servicecontroler = sourceService;
                _existingService = true;

                _properties = new NSTProperties();
                _properties.Parent = this;
                // Configuration is loaded before the database version query, which takes its
                // server and database name from _properties.
                _properties.Load(String.Empty);

                InternalTranslateDependecies();

                // An unreachable database only slows construction here, since the query catches
                // every exception and yields UNKNOWN.
                _databaseVersionNo = InternalDatabaseVersionNo();
            }
            else
            {
                // A new definition starts empty and disabled; the name, path and flags are then
                // filled in through the setters before validation.
                _name = String.Empty;
                _displayName = String.Empty;
                _executablePath = String.Empty;
                _properties = new NSTProperties();
                _properties.Parent = this;
                _portSharing = false;
                _http = false;
                _existingService = false;
                _bootFlag = ServiceBootFlag.Disabled;
            }
        }

        /* PROPERTIES */

        /*
         * PROPERTY Name
         * */

        /// <summary>
        /// Name of the service tier
        /// </summary>
        [Description("Name of the Service Tier")]
        [Category(_category_servicetier)]
        public String Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (!_existingService)
                {
                    // The value is normalised by InternalSetServiceName, so a non-empty stored
                    // name carries the prefix that matches the current HTTP flag: "Foo" becomes
                    // the server prefix, a '$' and "Foo".
                    _name = InternalSetServiceName(value);
                }
                else
                {
                    // Renaming an installed service is refused with an exception rather than
                    // ignored.
                    throw new Exception(NSTTextConst.NameSetError);
                }
            }
        }

        /*
         * PROPERTY DISPLAYNAME
         * */

        /// <summary>
        /// Display name of the service tier
        /// </summary>
        [Description("DisplayName of the Service Tier")]
        [Category(_category_servicetier)]
        public String DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                if (!_existingService)
                {
                    _displayName = value;
                }
                else
                {
                    throw new Exception(NSTTextConst.DisplayNameSetError);
                }
            }
        } // DISPLAYNAME

        /*
         * PROPERTY EXECUTABLEPATH    
         * */

        /// <summary>
        /// ExecutablePath of the service tier
        /// </summary>
        [Description("ExecutablePath of the Service Tier")]
        [Category(_category_servicetier)]
        public String ExecutablePath
        {
            get
            {
                return _executablePath;
            }
            set
            {
                if (!_existingService)
                {
                    _executablePath = value;
                    // The value may be just a folder; the executable file name is appended when
                    // absent, so "C:\X" becomes "C:\X\" followed by the executable name.
                    if (!_executablePath.Contains(NSTTextConst.NSTServiceExecutableName))
                    {
                        _executablePath = String.Format("{0}\\{1}", _executablePath, NSTTextConst.NSTServiceExecutableName);
                    }
                    // Without a '$', the instance argument is appended: the part of _name after
                    // its first '$', which means Name must be set before this path. With _name
                    // "P$Foo" the path ends in " $Foo". With an empty name, IndexOf gives -1,
                    // Substring(0) yields the empty string, and only " $" is added. A null value
                    // throws at the first Contains call.
                    if (!_executablePath.Contains("$"))
                    {
                        _executablePath = String.Format("{0} ${1}", _executablePath, _name.Substring(_name.IndexOf('$') + 1));
                    }

                }
                else
                {
                    throw new Exception(NSTTextConst.ExecutablePathSetError);
                }
            }
        } // EXECUTABLEPATH

        [Browsable(false)]
        public String ExecutablePathFolder
        {
            get
            {
                // GetDirectoryName cuts at the last separator, so the trailing instance argument
                // is dropped: "C:\X\exe $Foo" gives "C:\X".
                return Path.GetDirectoryName(_executablePath);
            }
        }

        [Browsable(false)]
        public ServiceBootFlag BootFlag
        {
            get
            {
                return _bootFlag;
            }
            set
            {
                if (!_existingService)
                {
                    _bootFlag = value;
                }
                else
                {
                    throw new Exception(NSTErrors.NSTCannotSetBootFlagExistingServ);
                }
            }
        }

        /*
         * PROPERTY BootFlagDescription
         * */

        /// <summary>
        /// Startup type of the service tier
        /// </summary>
        [Description("Startup type of the service")]
        [Category(_category_servicetier)]
        [DisplayName("Startup Type")]
        public String BootFlagDescription
        {
            get
            {
                // Maps the boot flag to a display text; any value not listed, including numbers
                // outside the enum, is shown with the disabled text.
                switch (_bootFlag)
                {
                    case ServiceBootFlag.AutoStart:
                        return NSTTextConst.BootFlagAut;
                    case ServiceBootFlag.Disabled:
                        return NSTTextConst.BootFlagDisabled;
                    case ServiceBootFlag.DemandStart:
                        return NSTTextConst.BootFlagManual;
                    case ServiceBootFlag.SystemStart:
                        return NSTTextConst.BootFlagAutDelayed;
                    default:
                        return NSTTextConst.BootFlagDisabled;
                }
            }
        } // BOOTFLAGDESCRIPTION

        [Description("Is NetTcpPortSharing enabled for this service tier")]
        [Category(_category_servicetier)]
        public bool NetTcpPortSharing
        {
            get
            {
                return _portSharing;
            }
            set
            {
                if (!_existingService)
                {
                    _portSharing = value;
                }
                else
                {
                    throw new Exception(NSTTextConst.PortForwardingSetError);
                }
            }
        } // NETTCPPORTSHARING

        /*
            * PROPERTY HTTP
            * */

        [Description("Is this a webservice service tier")]
        [Category(_category_servicetier)]
        public bool HTTP
        {
            get
            {
                return _http;
            }
            set
            {
                if (!_existingService)
                {
                    // Changing HTTP re-derives the name, swapping its prefix between the web
                    // service and server constants while keeping the part after '$'. Name and HTTP
                    // can therefore be set in either order.
                    _http = value;
                    _name = InternalSetServiceName(_name);
                }
                else
                {
                    throw new Exception(NSTTextConst.HTTPSetError);
                }
            }
        } // HTTP

        /*
         * PROPERTY Status
         * */

        /// <summary>
        /// Status of the service tier
        /// </summary>
        [Description("Status of the service tier")]
        [Category(_category_servicetier)]
        public ServiceControllerStatus Status
        {
            get
            {
                if (_servicecontroler != null)
                {
                    // Refresh drops the controller's cached status, so each read reflects the
                    // service's current state.
                    _servicecontroler.Refresh();
                    return _servicecontroler.Status;
                }
                else
                {
                    // A new or unassociated definition has no controller and reports Stopped.
                    return ServiceControllerStatus.Stopped;
                }
            }
        } // STATUS

        /*
         * PROPERTY DAtaBaseVersionNo
         * */

        [Description("Version of the database")]
        [Category(_category_servicetier)]
        [DisplayName("Database Version")]
        public NSTDatabaseVersion DatabaseVersion
        {
            get
            {
                //IF NONE SET TRY TO READ FROM DATABASE
                if (_databaseVersionNo == NSTDatabaseVersion.UNKNOWN)
                {
                    _databaseVersionNo = InternalDatabaseVersionNo();
                }

                return _databaseVersionNo;
            }
        }

        [Browsable(false)]
        public NSTProperties Properties
        {
            get
            {
                return _properties;
            }
            set
            {
                _properties = value;
            }
        }

        /// <summary>
        /// In used to check if service has previously been installed or not
        /// </summary>
        [Browsable(false)]
        public bool ExistingService
        {
            get
            {
                return _existingService;
            }
            set
            {
                // The flag can only move from false to true; assigning to an installed service is
                // silently ignored.
                if (!_existingService)
                {
                    _existingService = value;
                }
            }
        }

        /// <summary>
        /// Start the service
        /// </summary>
        /// <param name="ErrorMessage">potential error message</param>
        /// <returns></returns>
        public bool Start(out String ErrorMessage)
        {
            // Start, Stop and Restart differ only in the action passed to
            // InternalNSTServiceAction; each returns false with ErrorMessage set instead of
            // throwing.
            return InternalNSTServiceAction(NSTAction.Start, out ErrorMessage);
        }

        /// <summary>
        /// Stop the service
        /// </summary>
        /// <param name="ErrorMessage">potential error message</param>
        /// <returns></returns>
        public bool Stop(out String ErrorMessage)
        {
            return InternalNSTServiceAction(NSTAction.Stop, out ErrorMessage);
        }

        /// <summary>
        /// Restart the service
        /// </summary>
        /// <param name="ErrorMessage">potential error message</param>
        /// <returns></returns>
        public bool Restart(out String ErrorMessage)
        {
            return InternalNSTServiceAction(NSTAction.Restart, out ErrorMessage);
        }

        /// <summary>
        /// Is service defined properly for installing
        /// </summary>
        /// <param name="ErrorMessages"></param>
        /// <returns></returns>
        public bool ValidateForInstall(out String[] ErrorMessages)
        {
            return InternalValidateForInstall(out ErrorMessages);
        }

        /// <summary>
        /// Returns a string bresenting dependecies
        /// </summary>
        /// <returns></returns>
        public String GetDependecies()
        {
            return InternalGetDependecies();
        }

        public void AssociatedService()
        {
            // Looks the service up by name, ignoring case, so a freshly installed definition gains
            // a controller for Start, Stop and Status. The controller stays null if no such
            // service exists.
            _servicecontroler = NSTServiceController.GetAssociatedServiceControler(_name);
        }

        public void RunRtcClient(String Folder, String Company, bool UseCompanySelectionDialog)
        {
            InternalRunRtcClient(Folder, Company, UseCompanySelectionDialog);
        }

        /// <summary>
        /// Returns UNKNOWN on any failure: connection errors, a null or non-int scalar that breaks
        /// the cast, and numbers not defined in NSTDatabaseVersion.
        /// </summary>
        private NSTDatabaseVersion InternalDatabaseVersionNo()
        {
            try
            {
                var cnctStringBuilder = new SqlConnectionStringBuilder();
                cnctStringBuilder.DataSource = _properties.DatabaseServer;
                cnctStringBuilder.InitialCatalog = _properties.DatabaseName;
                // Connects with the current Windows account, so no user name or password is kept
                // in the connection string.
                cnctStringBuilder.IntegratedSecurity = true;

                using (var cnct = new SqlConnection(cnctStringBuilder.ConnectionString))
                {
                    cnct.Open();
                    var cmd = new SqlCommand();
                    cmd.Connection = cnct;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = NSTTextConst.DatabaseVersionNoSQL;
                    // The cast requires the query's first column to be an int; a null or any other
                    // type throws and is caught below.
                    var version = (int)cmd.ExecuteScalar();

                    // IsDefined keeps arbitrary numbers out of the enum: a value with no matching
                    // member becomes UNKNOWN instead of an unnamed enum value.
                    if (Enum.IsDefined(typeof(NSTDatabaseVersion), version))
                    {
                        return (NSTDatabaseVersion)Enum.ToObject(typeof(NSTDatabaseVersion), version);
                    }
                    else
                    {
                        return NSTDatabaseVersion.UNKNOWN;
                    }
                }
            }
            catch
            {
                return NSTDatabaseVersion.UNKNOWN;
            }
        }

        private void InternalRunRtcClient(String Folder, String Company, bool UseCompanySelectionDialog)
        {
            String[] companies = null;

            var urlFormatter = new NSTClientURLFormatter(this, Folder, Company);
            try
            {
                // Checks run in order: client folder, installed service, then companies. The first
                // failure throws with its formatted message, and the catch below rethrows it to
                // the caller unchanged.
                if (!urlFormatter.IsValidRtcFolder(Folder))
                {
                    throw new Exception(String.Format(NSTErrors.NSTCouldNotLocateRtcClient, Folder));
                }

                if (!this._existingService)
                {
                    throw new Exception(String.Format(NSTErrors.NSTNotExistingService, _displayName));
                }

                // An empty Company means every company is fetched through the URL formatter, and a
                // non-empty one is used alone. A null Company leaves the list null and ends in the
                // no-companies error.
                if (Company == String.Empty)
                {
                    companies = urlFormatter.GetCompanies();
                }
                else if (Company != null)
                {
                    companies = new String[] { Company };
                }

                if (companies == null || companies.Length == 0)
                {
                    throw new Exception(String.Format(NSTErrors.NSTNoCompaniesFound, _displayName));
                }

                // With one company, or with the dialog turned off, the first company is launched.
                // Otherwise the user picks one, and cancelling the dialog launches nothing.
                if (companies.Length == 1 || !UseCompanySelectionDialog)
                {
                    urlFormatter.Company = companies[0];
                    NSTFunctions.ExecuteCommandSync(urlFormatter.GetRtcFilename(), urlFormatter.GetRtcArguments());
                }
                else
                {
                    using (frmCompanySelect dialog = new frmCompanySelect())
                    {
                        dialog.Companies = companies;
                        dialog.ShowDialog();
                        if (dialog.DialogResult == DialogResult.OK)
                        {
                            urlFormatter.Company = dialog.SelectedCompany;
                            NSTFunctions.ExecuteCommandSync(urlFormatter.GetRtcFilename(), urlFormatter.GetRtcArguments());
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Builds the dependency list from the two flags, ending each name with a null character.
        /// Both flags give the port sharing name, \0, the HTTP name, \0; no flags give an empty
        /// string.
        /// </summary>
        private String InternalGetDependecies()
        {
            String Dependecies = String.Empty;
            if (_portSharing)
            {
                Dependecies = String.Format("{0}{1}", NSTTextConst.NetTcpPortSharing, "\0");
            }

            if (_http)
            {
                if (Dependecies != String.Empty)
                {
                    Dependecies = String.Format("{0}{1}{2}", Dependecies, NSTTextConst.HTTP, "\0");
                }
                else
                {
                    Dependecies = String.Format("{0}{1}", NSTTextConst.HTTP, "\0");
                }
            }

            return Dependecies;
        }

        /// <summary>
        /// Collects every failed check instead of stopping at the first, so the caller can show all
        /// problems at once; ErrorMessages stays null when validation passes.
        /// </summary>
        private bool InternalValidateForInstall(out String[] ErrorMessages)
        {
            ArrayList Errors = new ArrayList();
            bool Result = true;
            ErrorMessages = null;

            if (_displayName == String.Empty)
            {
                Errors.Add(NSTErrors.NSTErrorDisplayNameEmpty);
                Result = false;
            }

            if (_name == String.Empty)
            {
                Errors.Add(NSTErrors.NSTErrorServiceNameEmpty);
                Result = false;
            }

            if (!NSTFunctions.IsNSTService(_executablePath))
            {
                Errors.Add(String.Format(NSTErrors.NSTNotValidExecutablePath, _executablePath));
                Result = false;
            }

            // An already installed service always fails validation, whatever its other fields
            // hold.
            if (_existingService)
            {
                Errors.Add(NSTErrors.NSTCannotInstallExisting);
                Result = false;
            }

            if (!Result)
            {
                // ToArray with typeof(String) yields a typed array, which is what allows the cast
                // to String[].
                ErrorMessages = (String[])(Errors.ToArray(typeof(String)));
            }

            return Result;
        }

        private String InternalSetServiceName(String Value)
        {
            // Empty names are returned unchanged, so a cleared name gets no prefix.
            if (Value != String.Empty)
            {
                //INITIALLY CHECK IF THE NAME HAS ALREADY BEEN SET
                int i = Value.IndexOf('$');
                // Everything up to and including the first '$' is removed first, so re-applying
                // the method only swaps the prefix. "A$Foo" becomes "Foo", then the prefix chosen
                // by _http, a '$' and "Foo".
                if (i > -1)
                {
                    Value = Value.Substring(i + 1);
                }

                if (_http)
                {
                    Value = String.Format("{0}${1}", NSTTextConst.MicrosoftDynamicsNavWS, Value);
                }
                else
                {
                    Value = String.Format("{0}${1}", NSTTextConst.MicrosoftDynamicsNavServer, Value);
                }
            }
            return Value;
        }

        private bool InternalNSTServiceAction(NSTAction Action, out String ErrorMessage)
        {
            // Returns true with an empty message on success; every failure returns false with a
            // message instead of throwing.
            ErrorMessage = String.Empty;

            if (_servicecontroler != null)
            {
                try
                {
                    switch (Action)
                    {
                        case NSTAction.Start:
                            // Starting a running service is reported as an error, not treated as
                            // success. WaitForStatus blocks for up to one minute, and its timeout
                            // exception lands in the catch below.
                            if (_servicecontroler.Status != ServiceControllerStatus.Running)
                            {
                                _servicecontroler.Start();
                                _servicecontroler.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 1, 0));
                            }
                            else
                            {
                                ErrorMessage = NSTTextConst.NSTAlreadyStarted;
                                return false;
                            }
                            break;
                        case NSTAction.Stop:
                            if (_servicecontroler.Status != ServiceControllerStatus.Stopped)
                            {
                                _servicecontroler.Stop();
                                _servicecontroler.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 1, 0));
                            }
                            else
                            {
                                ErrorMessage = NSTTextConst.NSTAlreadyStopped;
                                return false;
                            }
                            break;
                        case NSTAction.Restart:
                            // Stop runs only from Running or Paused; from any other state, Restart
                            // goes straight to Start. The nested calls set ErrorMessage
                            // themselves, and their own catch blocks name the Stop or Start
                            // action, not Restart.
                            if (_servicecontroler.Status == ServiceControllerStatus.Running ||
                                _servicecontroler.Status == ServiceControllerStatus.Paused)
                            {
                                if (!InternalNSTServiceAction(NSTAction.Stop, out ErrorMessage))
                                {
                                    return false;
                                }
                            }

                            if (!InternalNSTServiceAction(NSTAction.Start, out ErrorMessage))
                            {
                                return false;
                            }

                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from the controller, including the wait timeout, become a message
                    // naming the action, the display name and the exception text.
                    ErrorMessage = String.Format(NSTTextConst.NSTFailedAction, NSTFunctions.GetNSTActionText(Action), _displayName, ex.Message);
                    return false;
                }
                return true;
            }
            else
            {
                // Without a controller no action is attempted, and the message names the requested
                // action.
                ErrorMessage = String.Format(NSTTextConst.NoServiceAssociated, NSTFunctions.GetNSTActionText(Action));
                return false;
            }
        }

        private void InternalTranslateDependecies()
        {
            // Dependency names are compared in upper case, so their casing does not matter. When
            // several dependencies pass IsNSTService, the last one visited is kept.
            if ((_servicecontroler != null) && (_servicecontroler.ServicesDependedOn != null))
            {
                foreach (ServiceController dependentService in _servicecontroler.ServicesDependedOn)
                {
                    if (dependentService.ServiceName.ToUpper() == "NETTCPPORTSHARING")
                    {
                        _portSharing = true;
                    }
                    else if (dependentService.ServiceName.ToUpper() == "HTTP")
                    {
                        _http = true;
                    }
                    else if (NSTFunctions.IsNSTService(dependentService.ServiceName))
                    {
                        _parentServiceName = dependentService.ServiceName;
                    }
                }
            }
        } // TranslateDependecies

        /// <summary>
        /// DO NO SHOW - WINFORM PROPERTIESGRID HACK
        /// Indicates whether the property is set
        /// </summary>
        /// <returns></returns>
        public Boolean ShouldSerializeName()
        {
            // A property grid calls ShouldSerializeX to decide whether a value is shown as changed
            // from its default. Returning false keeps the Name property in normal type.
            return false;
        }

        /// <summary>
        /// DO NO SHOW - WINFORM PROPERTIESGRID HACK
        /// Indicates whether the property is set
        /// </summary>
        /// <returns></returns>
        public Boolean ShouldSerializeDisplayName()
        {
            // Same property grid convention as ShouldSerializeName, for DisplayName.
            return false;
        }

        /// <summary>
        /// DO NO SHOW - WINFORM PROPERTIESGRID HACK
        /// Indicates whether the property is set
        /// </summary>
        /// <returns></returns>
        public Boolean ShouldSerializeExecutablePath()
        {
            // Same convention, for ExecutablePath.
            return false;
        }

        /// <summary>
        /// DO NO SHOW - WINFORM PROPERTIESGRID HACK
        /// Indicates whether the property is set
        /// </summary>
        /// <returns></returns>
        public Boolean ShouldSerializeBootFlagDescription()
        {
            // Same convention, for BootFlagDescription.
            return false;
        }

        /// <summary>
        /// DO NO SHOW - WINFORM PROPERTIESGRID HACK
        /// Indicates whether the property is set
        /// </summary>
        /// <returns></returns>
        public Boolean ShouldSerializeNetTcpPortSharing()
        {
            // Same convention, for NetTcpPortSharing.
            return false;
        }

        /// <summary>
        /// DO NO SHOW - WINFORM PROPERTIESGRID HACK
        /// Indicates whether the property is set
        /// </summary>
        /// <returns></returns>
        public Boolean ShouldSerializeHTTP()
        {
            // Same convention, for HTTP.
            return false;
        }

        /// <summary>
        /// DO NO SHOW - WINFORM PROPERTIESGRID HACK
        /// Indicates whether the property is set
        /// </summary>
        /// <returns></returns>
        public Boolean ShouldSerializeStatus()
        {
            // Same convention, for Status.
            return false;
        }
    } // CLASS NSTService
} // NAMESPACE nstmanager.nstservices
