using System.IO;
using System.Data.SqlClient;
using System.Collections;

namespace nstmanager.nstservices
{
    /// <summary>
    /// Numeric values are part of the contract, so callers that store or compare the number depend
    /// on them staying as they are.
    /// </summary>
    public enum NSTRTCCLIENTSTATUS
    {
        ServiceNotRunningError = 0,
        ExecutableNotFoundError = 1,
        NonExistingServiceError = 2,
        UnknownError = 3,
        Success = 4,
    };

    /// <summary>
    /// Holds connection and launch settings for one server instance and builds client launch
    /// strings from them; every field can be changed after construction through the properties.
    /// </summary>
    public class NSTClientURLFormatter
    {
        #region "Member variables"
        private string _folder;
        private string _databaseserver;
        private string _databasename;
        private bool _useWindowAuthentication;
        private string _username;
        private string _password;
        private string _companyName;
        private string _serverInstance;
        #endregion

        #region "Construction"
        /// <summary>
        /// Initializes a new instance of a NSTClientURLFormatter object
        /// </summary>
        public NSTClientURLFormatter()
            : this(string.Empty, string.Empty, string.Empty, false, string.Empty, string.Empty, string.Empty, string.Empty)
        {}
        /// <summary>
        /// Initializes a new instance of a NSTClientURLFormatter object base
        /// </summary>
        /// <param name="NAVService">A NSTService object</param>
        /// <param name="Folder">Folder where the executable is located</param>
        /// <param name="Company">Company</param>
        public NSTClientURLFormatter(NSTService NAVService, string Folder, string Company)
            : this(NAVService, Folder, true, string.Empty, string.Empty, Company)
        { }

        /// <summary>
        /// Initializes a new instance of a NSTClientURLFormatter object base
        /// </summary>
        /// <param name="NAVService">A NSTService object</param>
        /// <param name="Folder">Folder where the executable is located</param>
        /// <param name="UseWindowsAuthentication">Use Windows Authentication otherwise SQL Server Authentication is used</param>
        /// <param name="Username">Name of user used for SQL Server Authentication</param>
        /// <param name="Password">Password of user used for SQL Server Authentication</param>
        /// <param name="CompanyName">Name of company to log in to</param>
        public NSTClientURLFormatter(NSTService NAVService, string Folder, bool UseWindowsAuthentication, string Username, string Password, string CompanyName)
            : this(Folder, NAVService.Properties.DatabaseServer, NAVService.Properties.DatabaseName, UseWindowsAuthentication, Username, Password, CompanyName, NAVService.Properties.ServerInstance)
        { }

        /// <summary>
        /// Initializes a new instance of a NSTClientURLFormatter object base
        /// </summary>
        /// <param name="Folder">Folder where the executable is located</param>
        /// <param name="DatabaseServer">Name of Microsoft SQL Server used by nst server instance</param>
        /// <param name="DatabaseName">Name of database used by nst server instance</param>
        /// <param name="UseWindowsAuthentication">Use Windows Authentication otherwise SQL Server Authentication is used</param>
        /// <param name="Username">Name of user used for SQL Server Authentication</param>
        /// <param name="Password">Password of user used for SQL Server Authentication</param>
        /// <param name="CompanyName">Name of company to log in to</param>
        /// <param name="ServiceInstance">Name of nst server instance used</param>
        public NSTClientURLFormatter(string Folder, string DatabaseServer, string DatabaseName, bool UseWindowsAuthentication, string Username, string Password, string CompanyName, string ServiceInstance)
        {
            // Values are stored as given with no null or empty checks, so later methods that index
            // into Folder or compare with string.Empty see exactly what the caller passed.
            _databaseserver = DatabaseServer;
            _databasename = DatabaseName;
            _folder = Folder;
            _useWindowAuthentication = UseWindowsAuthentication;
            _username = Username;
            _password = Password;
            _companyName = CompanyName;
            _serverInstance = ServiceInstance;
        }
        #endregion

        #region "Public Properties"
        public string DatabaseServer
        {
            get {return _databaseserver;}
            set {_databaseserver = value;}
        }
        public string DatabaseName
        {
            get {return _databasename;}
            set {_databasename = value;}
        }
        public string Folder
        {
            get {return _folder;}
            set {_folder = value;}
        }
        public string Username
        {
            get {return _username;}
            set {_username = value;}
        }
        public string Password
        {
            get {return _password;}
            set {_password = value;}
        }
        public bool UseWindowsAuthentication
        {
            get {return _useWindowAuthentication;}
            set {_useWindowAuthentication = value;}
        }
        public string ServerInstance
        {
            get { return _serverInstance; }
            set { _serverInstance = value; }
        }
        public string Company
        {
            get { return _companyName; }
            set { _companyName = value; }
        }
        #endregion

        #region "Public Methods"
        /// <summary>
        /// Gets the companies as stored in the NAV database
        /// </summary>
        public string[] GetCompanies()
        {
            // The catch only rethrows, so connection and SQL exceptions from the query reach the
            // caller with their original stack trace.
            try
            {
                return InternalGetCompanies();
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Validates whether or not the used folder is valid RTC folder
        /// </summary>
        /// <returns>true when folder is a valid RTC folder or false when not</returns>
        public bool IsValidRtcFolder(string Folder)
        {
            return InternalIsValidRtcFolder(Folder);
        }
        /// <summary>
        /// Validates whether or not the used folder is valid Classic folder
        /// </summary>
        /// <returns>true when folder is a valid Classic client folder or false when not</returns>
        public bool IsValidClassicClientFolder(string Folder)
        {
            return InternalIsValidClassicClientFolder(Folder);
        }
        /// <summary>
        /// Gets the URL to use for the classic client
        /// </summary>
        public string GetClassicClientUrl()
        {
            return InternalGetClassicUrl();
        }
        /// <summary>
        /// Gets the filename of the executable to use for the RTC client
        /// </summary>
        public string GetRtcFilename()
        {
            return InternalGetRtcFilename();
        }
        /// <summary>
        /// Gets the arguments to use for the rtc client
        /// </summary>
        public string GetRtcArguments()
        {
            return InteralGetRtcArguments();
        }
        #endregion

        #region "Private Methods"

        /// <summary>
        /// Gets the arguments to use for the rtc client
        /// </summary>
        private string InteralGetRtcArguments()
        {
            // Neither part is escaped, so a server instance or company name holding a slash or a
            // quote changes the shape of the address; an empty company gives two adjacent slashes.
            return string.Format("\"DynamicsNAV://localhost/{0}/{1}/\"", _serverInstance, _companyName);

        }
        private string InternalGetRtcFilename()
        {
            // Indexing the last character throws when Folder is empty and a null Folder throws
            // too, unlike the validation methods, which return false first.
            if (Folder[Folder.Length - 1] == '\\')
            {
                // A trailing backslash is kept as the separator so the path never gets a doubled
                // backslash, e.g. C:\Client\ and C:\Client both lead to the same file path.
                return string.Format("{0}{1}", Folder, NSTTextConst.RTCClientExe);
            }
            else
            {
                return string.Format("{0}\\{1}", Folder, NSTTextConst.RTCClientExe);
            }
        }
        /// <summary>
        /// Validates whether or not the used folder is valid RTC folder
        /// </summary>
        /// <param name="Folder">Folder to validate</param>
        /// <returns>true when folder is a valid RTC folder otherwise false</returns>
        private bool InternalIsValidRtcFolder(string Folder)
        {
            string _url = string.Empty;

            // Null and empty both count as invalid before the last character is read, because
            // indexing an empty string would throw.
            if ((Folder != string.Empty) && (Folder != null))
            {
                if (Folder[Folder.Length - 1] == '\\')
                {
                    _url = string.Format("{0}{1}", Folder, NSTTextConst.RTCClientExe);
                }
                else
                {
                    _url = string.Format("{0}\\{1}", Folder, NSTTextConst.RTCClientExe);
                }

                // Only the presence of the client executable is checked; the folder is otherwise
                // not inspected.
                return (File.Exists(_url));
            }
            else
                return false;
        }
        /// <summary>
        /// Validates whether or not the used folder is valid Classic client folder
        /// </summary>
        /// <param name="Folder">Folder to validate</param>
        /// <returns>true when folder is a valid Classic client folder otherwise false</returns>
        private bool InternalIsValidClassicClientFolder(string Folder)
        {
            string _url = string.Empty;

            if (string.IsNullOrEmpty(Folder))
                return false;

            if (Folder[Folder.Length - 1] == '\\')
            {
                _url = string.Format("{0}{1}", Folder, NSTTextConst.ClassicClientExe);
            }
            else
            {
                _url = string.Format("{0}\\{1}", Folder, NSTTextConst.ClassicClientExe);
            }

            return (File.Exists(_url));
        }
        /// <summary>
        /// Gets the URL that can be used to start the Classic client
        /// </summary>
        private string InternalGetClassicUrl()
        {
            string[] _companies;
            string _url;

            try
            {
                // An empty company is replaced by the first row returned from the database, and
                // that choice is written back to the field, so later calls and the Company
                // property return it.
                if (_companyName == string.Empty)
                {
                    _companies = InternalGetCompanies();
                    // Throws when the database has no companies, because the returned array is
                    // then empty; a null company is not matched by this test and goes into the
                    // string unchanged.
                    _companyName = _companies[0];
                }
                // Both branches pass the same folder when it is empty; the format string takes the
                // folder, server, database and company as placeholders 0 to 3.
                if (_folder != string.Empty)
                {
                    _url = string.Format(NSTTextConst.ClassicClientUrl, _folder, _databaseserver, _databasename, _companyName);
                }
                else
                {
                    _url = string.Format(NSTTextConst.ClassicClientUrl, string.Empty, _databaseserver, _databasename, _companyName);
                }
            }
            catch
            {
                throw;
            }

            return _url;
            
        }
        /// <summary>
        /// Gets the company names as stored in the database
        /// </summary>
        /// <returns>string array of company names</returns>
        private string[] InternalGetCompanies()
        {
            ArrayList _tempcompanies = new ArrayList();

            try
            {
                SqlConnectionStringBuilder _sqlconnectionstring = new SqlConnectionStringBuilder();
                _sqlconnectionstring.DataSource = _databaseserver;
                _sqlconnectionstring.InitialCatalog = _databasename;
                // With integrated security on, any stored user name and password are left out of
                // the connection string.
                _sqlconnectionstring.IntegratedSecurity = _useWindowAuthentication;

                if (_sqlconnectionstring.IntegratedSecurity == false)
                {
                    _sqlconnectionstring.UserID = _username;
                    _sqlconnectionstring.Password = _password;
                }

                using (SqlConnection _connection = new SqlConnection(_sqlconnectionstring.ConnectionString))
                {
                    _connection.Open();

                    SqlCommand _command = new SqlCommand();

                    _command.CommandType = System.Data.CommandType.Text;
                    // The query has no ORDER BY, so the order of names, and with it the company
                    // picked by default for the classic address, is whatever the server returns.
                    _command.CommandText = "SELECT Name FROM Company";
                    _command.Connection = _connection;

                    SqlDataReader _datareader = _command.ExecuteReader();

                    if (_datareader.HasRows)
                    {
                        while (_datareader.Read())
                        {
                            // Each value is added as an object; the cast to string when the array
                            // is built throws if a Name is NULL, since that comes back as DBNull.
                            _tempcompanies.Add(_datareader[0]);
                        }
                    }

                    // The using block closes the connection as well, so this explicit close only
                    // matters on the normal path.
                    _connection.Close();
                }

                // Returns an empty array, not null, when the table has no rows.
                return (string[]) _tempcompanies.ToArray(typeof(string));
            }
            catch
            {
                throw;
            }
        }
        #endregion
    }
}
