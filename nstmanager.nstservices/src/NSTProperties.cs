/*
 * Holds the settings of one server instance, shows them in a property grid, and reads and writes
 * them as an XML appSettings file. Each setting is a private field with a public property; some
 * setters check the new value and replace a bad one with a fixed fallback. Save walks the
 * browsable public properties by reflection and writes each as an add element with key and value
 * attributes. Load deserializes such a file and pushes each matching key back through its property
 * setter, so the same checks apply. The converter classes at the end check text typed into the
 * grid before it reaches those setters.
 */
using System;
using System.Reflection;
using System.Xml;
using System.ComponentModel;
using System.IO;
using System.Globalization;

namespace nstmanager.nstservices {
    public class NSTProperties {
        /// <summary>
        /// Category names group the properties in a property grid; properties with no Category
        /// attribute fall into the grid's default group.
        /// </summary>
        private const string _category_server = "Server";
        private const string _category_database = "Database";
        private const string _category_R2 = "R2";

        private NSTNetType _NetType;
        private string _DatabaseServer;
        private string _DatabaseInstance;
        private string _DatabaseName;
        private string _ServerInstance;
        private int _ServerPort;
        private int _WebServicePort;
        private bool _WebServiceSSLEnabled;
        private int _WebServicesMaxMsgSize;
        private bool _WebServicesUseNTLMAuthentication;
        private string _WebServicesDefaultTimeZone;
        private string _OperationTimeout;
        private NSTProtectionLevel _ProtectionLevel;
        private string _MaxConcurrentCalls;
        private string _MaxConcurrentConnections;
        private string _ClientReconnectPeriod;
        private int _MaxNumberOfOrphanedConnections;
        private int _CompressionThreshold;
        private int _MetadataProviderCacheSize;
        private int _MaxUploadSize;
        private bool _EnableDebugging;
        private int _MaxItemsInObjectGraph;
        private int _ChunkSize;
        private NSTClientCredentialType _ClientCredentialType;
        private string _CertificateThumbprint;
        /// <summary>
        /// Used only to build the default file path when Save or Load gets an empty file name; it
        /// is never written to the file because its property is not browsable.
        /// </summary>
        private NSTService _Parent;
        /// <summary>
        /// Starts false in the constructor and is reset to false at the start of both Save and
        /// Load.
        /// </summary>
        private bool _changed;

        public NSTProperties() : this(string.Empty) { }

        /// <summary>
        /// The built-in defaults are set whether or not the file exists. The file is read only by
        /// Load, where each key it holds replaces its default.
        /// </summary>
        public NSTProperties(string CustomConfigFilename) {
            // Defaults are written straight to the fields, so the setter checks do not run here.
            // For ServerPort, WebServerPort, ChunkSize, MaxConcurrentCalls and
            // MaxConcurrentConnections, the default is also the value that setter falls back to.
            _NetType = NSTNetType.Default;
            _DatabaseServer = string.Empty;
            _DatabaseInstance = string.Empty;
            _DatabaseName = string.Empty;
            _ServerInstance = string.Empty;
            _ServerPort = 7046;
            _WebServicePort = 7047;
            _WebServiceSSLEnabled = false;
            _WebServicesMaxMsgSize = 512;
            _WebServicesUseNTLMAuthentication = false;
            _WebServicesDefaultTimeZone = "UTC";
            _OperationTimeout = "MaxValue";
            _ProtectionLevel = NSTProtectionLevel.EncryptAndSign;
            _MaxConcurrentCalls = "40";
            _MaxConcurrentConnections = "150";
            // TimeSpan.ToString gives "00:10:00" here, so this default is a ten-minute period in
            // the same text form that the grid converter produces.
            _ClientReconnectPeriod = new TimeSpan(0, 10, 0).ToString();
            _MaxNumberOfOrphanedConnections = 20;
            _CompressionThreshold = 64;
            _MetadataProviderCacheSize = 150;
            _MaxUploadSize = 5;
            _EnableDebugging = false;
            _MaxItemsInObjectGraph = 128;
            _ChunkSize = 28;
            _ClientCredentialType = NSTClientCredentialType.Windows;
            _CertificateThumbprint = string.Empty;
            _changed = false;
        }

        [Browsable(false)]
        public NSTService Parent { get { return _Parent; } set { _Parent = value; } }

        [
            Description("The network protocol used to access the database. Valid options: Default, NamedPipes, Sockets"),
            Category(_category_server)
        ]
        public NSTNetType NetType { get { return _NetType; } set { _NetType = value; } }

        [
            Description("Name of the database server to connect to."),
            Category(_category_database)
        ]
        public string DatabaseServer { get { return _DatabaseServer; } set { _DatabaseServer = value; } }

        [
            Description("Name of the database instance to connect to."),
            Category(_category_database)
        ]
        public string DatabaseInstance { get { return _DatabaseInstance; } set { _DatabaseInstance = value; } }

        [
            Description("Name of the database to connect to."),
            Category(_category_database)
        ]
        public string DatabaseName { get { return _DatabaseName; } set { _DatabaseName = value; } }

        [
            Description("Name of the Microsoft Dynamics NAV Server instance to connect to (for client) or listen on (for server)."),
            Category(_category_server)
        ]
        public string ServerInstance { get { return _ServerInstance; } set { _ServerInstance = value; } }

        /// <summary>
        /// A value outside 1 to 65535 is quietly replaced by 7046, so 0 or 70000 from a loaded file
        /// ends up as 7046. The grid path fails earlier, in PortConverter.
        /// </summary>
        [
            Description("The listening TCP port for the Microsoft Dynamics NAV Server. This is part of the server's URL. Valid range: 1-65535"),
            Category(_category_server),
            TypeConverter(typeof(PortConverter))
        ]
        public int ServerPort { get { return _ServerPort; } set { if (value < 1 || value > 65535) { value = 7046; } _ServerPort = value; } }

        /// <summary>
        /// Same range rule as ServerPort, but the fallback is 7047; the property name differs from
        /// its field and description, and Save writes this property name as the key.
        /// </summary>
        [
            Description("The listening HTTP port for the Microsoft Dynamics NAV Business Web Services. This is part of the web service's URL. Valid range: 1-65535"),
            Category(_category_server),
            TypeConverter(typeof(PortConverter))
        ]
        public int WebServerPort { get { return _WebServicePort; } set { if (value < 1 || value > 65535) { value = 7047; } _WebServicePort = value; } }

        [
            Description("Turns on or off the https for Web Services"),
            Category(_category_server)
        ]
        public bool WebServiceSSLEnabled { get { return _WebServiceSSLEnabled; } set { _WebServiceSSLEnabled = value; } }

        [
            Description("Turns on or off NTLM authentication protocol for Web Services false: Use SPNEGO (recommended) true: Use NTLM only")
        ]
        public bool WebServicesUseNTLMAuthentication { get { return _WebServicesUseNTLMAuthentication; } set { _WebServicesUseNTLMAuthentication = value; } }

        [
            Description("Maximum permitted size of a Web Services request, in kilobytes")
        ]
        public int WebServicesMaxMsgSize { get { return _WebServicesMaxMsgSize; } set { _WebServicesMaxMsgSize = value; } }

        /// <summary>
        /// "Server Time Zone" is kept as literal text. Any other value must be an ID the system
        /// time zone lookup finds; otherwise it becomes "UTC", for example "Nowhere Time" gives
        /// "UTC".
        /// </summary>
        [
            Description("The default time zone in which web service calls are run. Supported values \"UTC\" (the default), \"Server Time Zone\" (the time zone of the server), or the ID of a Windows time zone defined in the system registry under HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Time Zones, for example \"Romance Standard Time\""),
            TypeConverter(typeof(System.TimeZone)),
            Category(_category_R2)
        ]
        public string WebServicesDefaultTimeZone { get { return _WebServicesDefaultTimeZone; } set { if (value != "Server Time Zone" && !InternalIsValidTimeZone(value)) { value = "UTC"; }  _WebServicesDefaultTimeZone = value; } }


        [
             Description("The security services used to protect the client/server data stream. Valid options: EncryptAndSign, Sign, None")
        ]
        public NSTProtectionLevel ProtectionLevel { get { return _ProtectionLevel; } set { _ProtectionLevel = value; } }

        /// <summary>
        /// The value is kept as text so it can hold "MaxValue". "40" and "MaxValue" are accepted;
        /// "maxvalue", "ten" or null become "40".
        /// </summary>
        [
            Description("The maximum number of concurrent client connection that the service will accept. To disable this setting set the value to \"MaxValue\"."),
            TypeConverter(typeof(MaxValueIntConverter))
        ]
        public string MaxConcurrentCalls { get { return _MaxConcurrentCalls; } set { if (!IsValidIntegerOrMaxValue(value)) { value = "40"; } _MaxConcurrentCalls = value; } }


        /// <summary>
        /// "MaxValue" or any text TimeSpan.TryParse accepts is stored as given; note that a bare
        /// number such as "5" parses as five days, not seconds. Anything else becomes "MaxValue".
        /// </summary>
        [
            Description(" Maximum time in seconds a call from the client to the server may take to return. Time span format: [dd.]hh:mm:ss[.ff] dd: days hh: hours mm: minutes ss: seconds ff: fractions of a second Or \"MaxValue\" to indicate there is no timeout."),
            TypeConverter(typeof(MaxValueTimeSpanConverter))
        ]
        public string OperationTimeout { get { return _OperationTimeout; } set { if (!IsValidTimeSpanOrMaxValue(value)) { value = "MaxValue"; } _OperationTimeout = value; } }



        /// <summary>
        /// Uses the same check as OperationTimeout, so bad input becomes "MaxValue", not the
        /// ten-minute default set in the constructor.
        /// </summary>
        [
            Description("Sets the grace period within which the client can reconnect to a running session. Time span format: [dd.]hh:mm:ss[.ff] dd: days hh: hours mm: minutes ss: seconds ff: fractions of a second Or \"MaxValue\" to indicate there is no timeout."),
            TypeConverter(typeof(MaxValueTimeSpanConverter))
        ]
        public string ClientReconnectPeriod { get { return _ClientReconnectPeriod; } set { if (!IsValidTimeSpanOrMaxValue(value)) { value = "MaxValue"; } _ClientReconnectPeriod = value; } }

        [
            Description("Sets the maximum number of orphaned connections to be kept alive simultaneouly for a maximum time specified by the ClientReconnectPeriod setting. A connection becomes an orphan when the client becomes involuntarily disconnected from the server.")
        ]
        public int MaxNumberOfOrphanedConnections { get { return _MaxNumberOfOrphanedConnections; } set { _MaxNumberOfOrphanedConnections = value; } }

        [
            Description("Threshold for when to start compressing data sets to avoid that they consume prohibitive amounts of memory.")
        ]
        public int CompressionThreshold { get { return _CompressionThreshold; } set { _CompressionThreshold = value; } }

        [
            Description("Limits the size of files that can be uploaded in order to avoid out of memory errors. This value is in megabytes.")
        ]
        public int MaxUploadSize { get { return _MaxUploadSize; } set { _MaxUploadSize = value; } }

        [
            Description("With the EnableDebugging flag set to true the Microsoft Dynamics NAV Server will start with debugging mode enabled.  This mode has three main functions: 1) Upon first connection by a RoleTailored Client all C# for that application will be generated. 2) C# files will be persisted between server restarts. 3) Application Objects will be compiled with debug information.")
        ]
        public bool EnableDebugging { get { return _EnableDebugging; } set { _EnableDebugging = value; } }

        [
            Description("Sets the maximum number of items to serialize or deserialize, in KB")
        ]
        public int MaxItemsInObjectGraph { get { return _MaxItemsInObjectGraph; } set { _MaxItemsInObjectGraph = value; } }


        /// <summary>
        /// Only 4 to 80 inclusive is kept; 3 or 81 becomes 28, while 80 stays 80.
        /// </summary>
        [
            Description("Sets the default size of a chunk, in KB. Should be a value between 4 and 80")
        ]
        public int ChunkSize { get { return _ChunkSize; } set { if (value < 4 || value > 80) { value = 28; } _ChunkSize = value; } }

        [
            Description("The type of client credential used for authentication. (Values are Windows/UserName)")
        ]
        public NSTClientCredentialType ClientCredentialType { get { return _ClientCredentialType; } set { _ClientCredentialType = value; } }

        [
            Description("he CertificateThumbprint, for the x509 certificate that is going to be used for authentication ")
        ]
        public string CertificateThumbprint { get { return _CertificateThumbprint; } set { _CertificateThumbprint = value; } }


        [
            Description("Sets the Metadata Provider cache size (in number in objects cached). Set to 0 to disable cache.")
        ]
        public int MetadataProviderCacheSize { get { return _MetadataProviderCacheSize; } set { _MetadataProviderCacheSize = value; } }

        /// <summary>
        /// Same rule as MaxConcurrentCalls, with "150" as the fallback.
        /// </summary>
        [
            Description("The maximum number of concurrent client connection that the service will accept. To disable this setting set the value to \"MaxValue\"."),
            TypeConverter(typeof(MaxValueIntConverter))
        ]
        public string MaxConcurrentConnections { get { return _MaxConcurrentConnections; } set { if (!IsValidIntegerOrMaxValue(value)) { value = "150"; } _MaxConcurrentConnections = value; } }

        /// <summary>
        /// The flag is read-only here. Nothing sets it to true; the constructor, Save and Load set
        /// it to false.
        /// </summary>
        [Browsable(false)]
        public bool Changed { get { return _changed; } }

        /// <summary>
        /// The overloads without a file name pass an empty string, which the internal methods turn
        /// into the default path under the parent's executable folder.
        /// </summary>
        public void Save() { InternalSave(string.Empty); }
        public void Save(string CustomConfigFilename) { InternalSave(CustomConfigFilename); }
        public void Load() { InteralLoad(string.Empty); }
        public void Load(string CustomConfigFilename) { InteralLoad(CustomConfigFilename); }

        private void InternalSave(string CustomConfigFilename) {
            _changed = false;
            // With no name and a parent, the path is folder, backslash, default file name. With no
            // name and no parent, the path stays empty and the save fails inside the try block.
            if (CustomConfigFilename == string.Empty && _Parent != null) {
                CustomConfigFilename = string.Format(@"{0}\{1}", _Parent.ExecutablePathFolder, NSTTextConst.CustomConfigDefaultFilename);
            }

            try {
                XmlDocument _xmlDocument = new XmlDocument();
                XmlDeclaration _xmlDeclaration = _xmlDocument.CreateXmlDeclaration("1.0", "utf-8", null);
                XmlElement _appSettingsELement = _xmlDocument.CreateElement(NSTTextConst.appSettings);
                // At this point the document has no root, so the declaration becomes its first
                // child. The appSettings element is appended only after the loop, so it lands
                // after the declaration.
                _xmlDocument.InsertBefore(_xmlDeclaration, _xmlDocument.DocumentElement);

                // GetProperties returns the public instance properties, so every browsable setting
                // is written and Parent and Changed are skipped.
                System.Reflection.PropertyInfo[] _properties = typeof(NSTProperties).GetProperties();
                foreach (PropertyInfo _p in _properties) {
                    if (IsBrowsable(_p)) {
                        XmlElement _addElement = _xmlDocument.CreateElement(NSTTextConst.add);
                        XmlAttribute _keyAttribute = _xmlDocument.CreateAttribute("key");
                        XmlAttribute _valueAttribute = _xmlDocument.CreateAttribute("value");

                        _keyAttribute.Value = _p.Name;
                        // Values are written as ToString text: enums as their names, booleans as
                        // "True" or "False", and strings as stored, so Load can parse them back. A
                        // property holding null makes ToString throw, and that is reported as a
                        // save failure.
                        _valueAttribute.Value = _p.GetValue(this, null).ToString();

                        _addElement.Attributes.Append(_keyAttribute);
                        _addElement.Attributes.Append(_valueAttribute);
                        _appSettingsELement.AppendChild(_addElement);
                    }
                }
                _xmlDocument.AppendChild(_appSettingsELement);
                _xmlDocument.Save(CustomConfigFilename);
            } catch (Exception e) {
                // Every error, including file access errors, is rethrown as a plain Exception that
                // carries the file name and the original message, but not the original exception.
                throw new Exception(string.Format("Could not save CustomConfig file {0} for the following reason {1}", CustomConfigFilename, e.Message));
            }
        }

        /// <summary>
        /// Returns true for a property with no BrowsableAttribute, and false as soon as any such
        /// attribute says Browsable(false).
        /// </summary>
        private bool IsBrowsable(PropertyInfo p) {
            bool _r = true;

            foreach (object _oa in p.GetCustomAttributes(true)) {
                if (_oa is BrowsableAttribute) {
                    BrowsableAttribute _ba = (BrowsableAttribute)_oa;
                    if (!_ba.Browsable) { _r = false; }
                }
            }
            return _r;
        }

        private void InteralLoad(string CustomConfigFilename) {
            _changed = false;
            if (CustomConfigFilename == string.Empty && _Parent != null) {
                CustomConfigFilename = string.Format(@"{0}\{1}", _Parent.ExecutablePathFolder, NSTTextConst.CustomConfigDefaultFilename);
            }
            try {
                appSettings _as;
                // The file must match the appSettings type that XmlSerializer maps; a missing file
                // or a mismatched layout throws here and is reported as a load failure.
                using (StreamReader _reader = new StreamReader(CustomConfigFilename)) {
                    _as = (appSettings)new System.Xml.Serialization.XmlSerializer(typeof(appSettings)).Deserialize(_reader);
                }

                System.Reflection.PropertyInfo[] _properties = typeof(NSTProperties).GetProperties();

                // Each item is matched against every property name, exactly and case-sensitively.
                // Unknown keys are ignored, keys missing from the file leave the current values in
                // place, and a repeated key is applied again, so its last value wins.
                foreach (appSettingsAdd _ar in _as.Items) {
                    foreach (PropertyInfo _p in _properties) {
                        if (_p.Name == _ar.key.ToString()) {
                            // The type checks run in order: the three enums, then int, then bool,
                            // and everything else is assigned as text. Each value goes through the
                            // property setter, so out-of-range numbers and invalid texts get the
                            // setter fallbacks.
                            if (_p.PropertyType.IsAssignableFrom(typeof(NSTNetType))) {
                                _p.SetValue(this, NSTNetTypeConvertFromString(_ar.value.ToString()), null);
                            }
                            else if (_p.PropertyType.IsAssignableFrom(typeof(NSTClientCredentialType))) {
                                _p.SetValue(this, NSTClientCredentialTypeConvertFromString(_ar.value.ToString()), null);
                            }
                            else if (_p.PropertyType.IsAssignableFrom(typeof(NSTProtectionLevel))) {
                                _p.SetValue(this, NSTProtectionLevelConvertFromString(_ar.value.ToString()), null);
                            }
                            else if (_p.PropertyType.IsAssignableFrom(typeof(int))) {
                                // int.Parse throws on text such as "MaxValue" or "12.5". Keys
                                // applied before the failure keep their new values, because
                                // loading is not undone.
                                _p.SetValue(this, int.Parse(_ar.value.ToString()), null);
                            }
                            else if (_p.PropertyType.IsAssignableFrom(typeof(bool))) {
                                // bool.Parse ignores case, so the "True" and "False" text written
                                // by Save reads back correctly.
                                _p.SetValue(this, bool.Parse(_ar.value.ToString()), null);
                            }
                            else {
                                // String properties such as the timeout and concurrency settings
                                // land here, so their setters decide whether the text is kept.
                                _p.SetValue(this, _ar.value.ToString(), null);
                            }
                        }
                    }
                }
            } catch (Exception e) {
                // Like save errors, any failure becomes a plain Exception with the file name and
                // message; _changed has already been set to false even when loading fails.
                throw new Exception(string.Format("Could not load CustomConfig file {0} for the following reason {1}", CustomConfigFilename, e.Message));
            }
        }

        /// <summary>
        /// Enum.Parse here is case-sensitive and throws on unknown names, so "sockets" fails where
        /// "Sockets" works.
        /// </summary>
        private NSTNetType NSTNetTypeConvertFromString(string value) {
            return (NSTNetType)Enum.Parse(typeof(NSTNetType), value);
        }

        private NSTClientCredentialType NSTClientCredentialTypeConvertFromString(string value) {
            return (NSTClientCredentialType)Enum.Parse(typeof(NSTClientCredentialType), value);
        }

        private NSTProtectionLevel NSTProtectionLevelConvertFromString(string value) {
            return (NSTProtectionLevel)Enum.Parse(typeof(NSTProtectionLevel), value);
        }

        /// <summary>
        /// Returns true for the exact text "MaxValue" or for any text TimeSpan.TryParse accepts,
        /// for example "1.02:03:04" (one day, two hours, three minutes, four seconds). Returns
        /// false for "abc" or null.
        /// </summary>
        private bool IsValidTimeSpanOrMaxValue(string value) {
            TimeSpan _t;

            if (value != "MaxValue" && !TimeSpan.TryParse(value, out _t)) { return false; }
            return true;
        }

        /// <summary>
        /// Returns true for "MaxValue" or any text int.TryParse accepts, such as "-5". Text too
        /// large for an int, such as "3000000000", returns false.
        /// </summary>
        private bool IsValidIntegerOrMaxValue(string Value) {
            int _i;

            if (Value != "MaxValue" && !int.TryParse(Value, out _i)) { return false; }
            return true;
        }

        /// <summary>
        /// Any exception from the lookup, whether the ID is not found, null or invalid, is turned
        /// into false, so the caller only sees valid or not.
        /// </summary>
        private bool InternalIsValidTimeZone(string TimeZone) {
            try {
                TimeZoneInfo.FindSystemTimeZoneById(TimeZone);
                return true;
            }
            catch {
                return false;
            }
        }

        /// <summary>
        /// The component model calls ShouldSerializeX to ask whether property X differs from its
        /// default. Returning false for every setting means a property grid never shows any value
        /// as modified, however it was set.
        /// </summary>
        public bool ShouldSerializeNetType() { return false; }
        public bool ShouldSerializeDatabaseServer() { return false; }
        public bool ShouldSerializeDatabaseInstance() { return false; }
        public bool ShouldSerializeDatabaseName() { return false; }
        public bool ShouldSerializeServerInstance() { return false; }
        public bool ShouldSerializeServerPort() { return false; }
        public bool ShouldSerializeWebServerPort() { return false; }
        public bool ShouldSerializeWebServiceSSLEnabled() { return false; }
        public bool ShouldSerializeWebServicesUseNTLMAuthentication() { return false; }
        public bool ShouldSerializeWebServicesMaxMsgSize() { return false; }
        public bool ShouldSerializeWebServicesDefaultTimeZone() { return false; }
        public bool ShouldSerializeProtectionLevel() { return false; }
        public bool ShouldSerializeMaxConcurrentCalls() { return false; }
        public bool ShouldSerializeClientReconnectPeriod() { return false; }
        public bool ShouldSerializeMaxNumberOfOrphanedConnections() { return false; }
        public bool ShouldSerializeCompressionThreshold() { return false; }
        public bool ShouldSerializeMaxUploadSize() { return false; }
        public bool ShouldSerializeEnableDebugging() { return false; }
        public bool ShouldSerializeMaxItemsInObjectGraph() { return false; }
        public bool ShouldSerializeChunkSize() { return false; }
        public bool ShouldSerializeClientCredentialType() { return false; }
        public bool ShouldSerializeCertificateThumbprint() { return false; }
        public bool ShouldSerializeOperationTimeout() { return false; }
        public bool ShouldSerializeMetadataProviderCacheSize() { return false; }
        public bool ShouldSerializeMaxConcurrentConnections() { return false; }
    }

    /// <summary>
    /// Lets the grid edit a time-span-or-MaxValue string. There is no ConvertTo override, so
    /// showing the value is left to the base converter.
    /// </summary>
    public class MaxValueTimeSpanConverter : System.ComponentModel.TypeConverter {
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType) {
            if (sourceType == typeof(System.String)) { return true; }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
            // "MaxValue" passes through unchanged and must match exactly; any other spelling must
            // parse as a TimeSpan.
            if (value.ToString() == "MaxValue") { return value; }

            TimeSpan _t;
            if (!TimeSpan.TryParse(value.ToString(), out _t)) {
                throw new FormatException(string.Format("{0} is not a valid timespan.", value.ToString()));
            }

            // The parsed span is turned back into text, which normalizes the input: "1:2:3" is
            // stored as "01:02:03".
            return _t.ToString();
        }
    }

    /// <summary>
    /// Accepts a typed path only if NSTFunctions.IsNSTService returns true for it, and returns the
    /// text as it was entered.
    /// </summary>
    public class NSTExecutablePathConverter : TypeConverter {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            if (sourceType == typeof(System.String)) { return true; }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            if (!NSTFunctions.IsNSTService(value.ToString())) {
                throw new FormatException(string.Format("{0} is not a valid NST Executable path", value));
            }
            return value.ToString();
        }

        public override object ConvertTo(ITypeDescriptorContext context,
         CultureInfo culture, object value, Type destinationType) {
            if (destinationType == null) {
                throw new ArgumentException("destinationType");
            }

            // Convert to a string. This is the only conversion I know how to do
            if (destinationType == typeof(String)) {
                // The value is returned as is, not converted, so the caller gets whatever object
                // was passed in when a string is asked for.
                return value;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// Lets the grid edit the string-backed concurrency limits while making sure they hold
    /// "MaxValue" or an integer.
    /// </summary>
    public class MaxValueIntConverter : TypeConverter {
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType) {
            if (sourceType == typeof(System.String)) { return true; }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
            if (value.ToString() == "MaxValue") { return value; }

            int i;
            // Convert.ToInt32 on a string parses with the given format rules, so " +42 " yields
            // 42. Bad text becomes a FormatException with a clearer message, while too-large
            // numbers raise an OverflowException that is not caught here.
            try { i = Convert.ToInt32(value); } catch (FormatException e) { throw new FormatException("Value should be MaxValue or a valid integer", e); }

            // Returning the integer as text matches the string property type and drops signs and
            // spaces, so " +42 " is stored as "42".
            return i.ToString();
        }

        public override object ConvertTo(ITypeDescriptorContext context,
         CultureInfo culture, object value, Type destinationType) {
            if (destinationType == null) {
                throw new ArgumentException("destinationType");
            }

            // Convert to a string. This is the only conversion I know how to do
            if (destinationType == typeof(String)) {
                return value;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// Turns grid text into an int port and rejects values outside 1 to 65535, so the grid shows an
    /// error instead of the setter quietly swapping in a default.
    /// </summary>
    public class PortConverter : TypeConverter {
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType) {
            if (sourceType == typeof(System.String)) { return true; }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
            int i = 65535;
            // The starting 65535 is always overwritten or the method exits by exception; only
            // format errors are rewrapped, and overflow propagates as it is.
            try { i = Convert.ToInt32(value); } catch (FormatException e) { throw new FormatException("The value should be between 1 to 65535", e); }
            // In-range numbers are returned boxed as int, matching the property type; for example
            // "0" or "65536" is rejected here.
            if (i < 1 || i > 65535) { throw new FormatException("The value should be between 1 to 65535"); }
            return i;
        }

        public override object ConvertTo(ITypeDescriptorContext context,
         CultureInfo culture, object value, Type destinationType) {
            if (destinationType == null) {
                throw new ArgumentException("destinationType");
            }

            // Apart from the null check, all display conversions, including to string, are left to
            // the base TypeConverter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
