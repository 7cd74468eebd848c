using System;

namespace nstmanager.nstservices
{
    /// <summary>
    /// NST Action to perform
    /// </summary>
    public enum NSTAction
    {
        /// <summary>
        /// Values are ordinal positions; nothing here links them to Windows service control codes.
        /// </summary>
        Start = 0,
        Stop = 1,
        Restart = 2,
        Pauze = 3,
    }
    /// <summary>
    /// Credential type used by the client
    /// </summary>
    public enum NSTClientCredentialType
    {
        Windows = 0,
        UserName = 1,
    }
    /// <summary>
    /// Version of the NAV database
    /// </summary>
    public enum NSTDatabaseVersion
    {
        /// <summary>
        /// Values other than UNKNOWN are kept as they appear, so code comparing stored version
        /// numbers must use these exact numbers.
        /// </summary>
        UNKNOWN = 0,
        NAV2009SP1 = 150,
        NAV2009R2 = 60200,
    }
    /// <summary>
    /// Network type used for the connection
    /// </summary>
    public enum NSTNetType
    {
        Default = 0,
        NamedPipes = 1,
        Sockets = 2,
    }
    /// <summary>
    /// Protection level of the connection
    /// </summary>
    public enum NSTProtectionLevel
    {
        EncryptAndSign = 0,
        Sign = 1,
        None = 2,
    }
    /// <summary>
    /// Enum representing the state of NST-service
    /// </summary>
    public enum ServiceState
    {
        /// <summary>
        /// Negative so the unretrieved state can be told apart from NotFound, which is zero.
        /// </summary>
        Unknown = -1,           // The state cannot be (has not been) retrieved.
        NotFound = 0,           // The service is not known on the host server.
        Stop = 1,               // The service is NOT running.
        Run = 2,                // The service is running.
        Stopping = 3,           // The service is stopping.
        Starting = 4,           // The service is starting.
    }
    /// <summary>
    /// Sets the error control setting of a system service.
    /// </summary>
    public enum ServiceError
    {
        /// <summary>
        /// These values match the error control codes of the Windows service control manager and
        /// must not be renumbered.
        /// </summary>
        Ignore = 0,             // The startup (boot) program logs the error but continues the startup operation.
        Normal = 1,             // The startup (boot) program logs the error and displays a message box pop-up but 
        // continues the startup operation.
        Severe = 2,             // The startup (boot) program logs the error if the service was started using the 
        // LastKnownGood configuration.  If the service was started using the LastKnownGood 
        // configuration, the system is restarted with the last known good configuration.  If the 
        // service was not started using the LastKnownGood configuration, the startup (boot) program ignores 
        // the error and continues the startup operation.
        Critical = 3,           // The startup (boot) program logs the error and, if the service was started with the 
        // LastKnownGood configuration, the startup operation fails.  Otherwise, the system is restarted 
        // with the LastKnownGood configuration.
    }
    /// <summary>
    /// Sets the start up type of the service during boot
    /// </summary>
    public enum ServiceBootFlag
    {
        /// <summary>
        /// These numbers are the Windows service start types; only AutoStart, DemandStart and
        /// Disabled apply to ordinary services.
        /// </summary>
        Start = 0,      // A device driver started by the system loader. This value is valid only for driver services.        
        SystemStart = 1,// A device driver started by the IoInitSystem function. This value is valid only for driver services. 
        AutoStart = 2,  // A service started automatically by the service control manager during system startup.    
        DemandStart = 3,// A service started by the service control manager when a process calls the 
        // StartService function.    
        Disabled = 4,   // A service that cannot be started. Attempts to start the service result in the error code 
        // ERROR_SERVICE_DISABLED. 
    }
    /// <summary>
    /// Rights required to handle Service
    /// </summary>
    [Flags]
    public enum ServiceRights{
        /// <summary>
        /// Bit values match the Windows service access rights so combined flags can be passed
        /// straight to the service control manager.
        /// </summary>
        QueryConfig         = 0x00000001,   // Required to call the QueryServiceConfig and QueryServiceConfig2 functions to query the service configuration. 
        ChangeConfig        = 0x00000002,   // Required to call the ChangeServiceConfig or ChangeServiceConfig2 function to change the service configuration. Because this grants the caller the right to change the executable file that the system runs, it should be granted only to administrators.
        QueryStatus         = 0x00000004,   // Required to call the QueryServiceStatusEx function to ask the service control manager about the status of the service. 
        EnumerateDependants = 0x00000008,   // Required to call the EnumDependentServices function to enumerate all the services dependent on the service. 
        Start               = 0x00000010,   // Required to call the StartService function to start the service. 
        Stop                = 0x00000020,   // Required to call the ControlService function to stop the service. 
        PauseContinue       = 0x00000040,   // Required to call the ControlService function to pause or continue the service. 
        Interrogate         = 0x00000080,   // Required to call the ControlService function to ask the service to report its status immediately. 
        UserDefinedControl  = 0x00000100,   // Required to call the ControlService function to specify a user-defined control code. 
        /// <summary>
        /// Delete is a standard right inside the 0x000F0000 range, so it is already covered by
        /// StandardRightsRequired.
        /// </summary>
        Delete              = 0x00010000,   // Required to call the DeleteService function to delete the service. 

        StandardRightsRequired= 0x000F0000, //Includes STANDARD_RIGHTS_REQUIRED in addition to all access rights in this table.
        /// <summary>
        /// Combined value: 0x000F0000 plus 0x1FF for the nine specific rights gives 0x000F01FF.
        /// </summary>
        AllAccess           = (StandardRightsRequired | QueryConfig | ChangeConfig | QueryStatus | EnumerateDependants | Start | Stop | PauseContinue | Interrogate | UserDefinedControl),    // Combines all possible access rights
    }
    /// <summary>
    /// Service Control Codes
    /// </summary>
    public enum ServiceControl { 
        /// <summary>
        /// Codes match the Windows service control codes; values from 1 to 10 are the only ones
        /// defined here.
        /// </summary>
        Stop                = 0x00000001, 
        Pause               = 0x00000002, 
        Continue            = 0x00000003, 
        Interrogate         = 0x00000004, 
        Shutdown            = 0x00000005, 
        ParamChange         = 0x00000006, 
        NetBindAdd          = 0x00000007, 
        NetBindRemove       = 0x00000008, 
        NetBindEnable       = 0x00000009,
        NetBindDisable      = 0x0000000A,
    }
    /// <summary>
    /// Service Manager Rights
    /// </summary>
    [Flags]
    public enum ServiceManagerRights {
        /// <summary>
        /// Bit values match the Windows service control manager access rights and may be combined.
        /// </summary>
        Connect                 = 0x0001,// Required to connect to the service control manager.
        CreateService           = 0x0002,// Required to call the CreateService function to create a service object and add it to the database.
        EnumerateService        = 0x0004,// Required to call the EnumServicesStatusEx function to list the services that are in the database.
        Lock                    = 0x0008,// Required to call the LockServiceDatabase function to acquire a lock on the database.
        QueryLockStatus         = 0x0010,// Required to call the QueryServiceLockStatus function to retrieve the lock status information for the database.
        ModifyBootConfig        = 0x0020,// Required to call the NotifyBootConfigStatus function.   

        StandardRightsRequired  = 0x000F0000,    // Combines STANDARD_RIGHTS_REQUIRED,  in addition to all access rights in this table. 
        /// <summary>
        /// Combined value: 0x000F0000 plus 0x3F for the six specific rights gives 0x000F003F.
        /// </summary>
        AllAccess               = (StandardRightsRequired | Connect         | CreateService     | 
                                EnumerateService    | Lock          | QueryLockStatus   |
                                ModifyBootConfig),  
                                // Includes STANDARD_RIGHTS_REQUIRED and all access rights in this table.  
    }
}
