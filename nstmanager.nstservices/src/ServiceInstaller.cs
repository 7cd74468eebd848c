/*
 * Registers a program as a Windows service that runs in its own process, and removes a service by
 * name. Both public methods open a handle to the local service control manager first, then create
 * or open the service under it. Each handle is released in a finally block, so it is closed even
 * when a later call throws. When Start is true, Install starts the service only after both handles
 * are closed, and waits for it to be running. Every P/Invoke whose failure is turned into an
 * exception sets SetLastError, so Marshal.GetLastWin32Error reports that call's error.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Text;

namespace nstmanager.nstservices
{
    /// <summary>
    /// Creates and deletes services through the Windows service control manager (advapi32). A
    /// failing call throws a Win32Exception carrying the Windows error.
    /// </summary>
    public static class ServiceInstaller
    {
        /// <summary>
        /// Service type for CreateService: the service is the only one in its executable and does
        /// not share a process with others.
        /// </summary>
        private const int SERVICE_WIN32_OWN_PROCESS = 0x00000010;

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern IntPtr OpenSCManager(String lpMachineName, String lpDatabaseName, ServiceManagerRights dwDesiredAccess);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern IntPtr CreateService(IntPtr hSCManager, String lpServiceName, String lpDisplayName, ServiceRights dwDesiredAccess,
            int dwServiceType, ServiceBootFlag dwStartType, ServiceError dwErrorControl, String lpBinaryPathName, String lpLoadOrderGroup,
            IntPtr lpdwTagId, byte[] lpDependencies, String lpServiceStartName, String lpPassword);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern IntPtr OpenService(IntPtr hSCManager, String lpServiceName, ServiceRights dwDesiredAccess);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool DeleteService(IntPtr hService);

        /// <summary>
        /// No SetLastError here, because the result of CloseServiceHandle is not checked anywhere
        /// in this class.
        /// </summary>
        [DllImport("advapi32.dll")]
        private static extern bool CloseServiceHandle(IntPtr hSCObject);

        /// <summary>
        /// Installs a service running as LocalSystem; Dependencies is already in the form of names
        /// each ended by a NUL, and goes as bytes so that no marshaler cuts it at the first NUL.
        /// </summary>
        public static void Install(String ServiceName, String DisplayName, String FileName, ServiceBootFlag BootFlag, String Dependencies, bool Start)
        {
            // Connect plus CreateService are the manager rights needed to add a service. If
            // opening fails, the exception comes before the try, so there is no handle to close.
            IntPtr scman = OpenSCManager(ServiceManagerRights.Connect | ServiceManagerRights.CreateService);
            try
            {
                // The imports have no CharSet, so strings marshal as ANSI, and the dependency
                // bytes are encoded with Encoding.Default to match. The appended NUL ends the
                // list: "A\0B\0" becomes "A\0B\0\0", and a null Dependencies becomes "\0", a list
                // with no names. The handle only needs QueryStatus and Start, because it is closed
                // at once.
                IntPtr service = CreateService(scman, ServiceName, DisplayName, ServiceRights.QueryStatus | ServiceRights.Start,
                    SERVICE_WIN32_OWN_PROCESS, BootFlag, ServiceError.Normal, FileName, null, IntPtr.Zero, Encoding.Default.GetBytes(Dependencies + "\0"), null, null);
                if (service == IntPtr.Zero)
                {
                    // The exception is built before the finally runs, so the code it carries is
                    // CreateService's error.
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
                CloseServiceHandle(service);
            }
            finally
            {
                CloseServiceHandle(scman);
            }

            // The wait allows one minute (TimeSpan 0 h, 1 min, 0 s). WaitForStatus throws a
            // timeout exception if the service is not running by then, after the install has
            // already succeeded.
            if (Start)
            {
                ServiceController controller = NSTServiceController.GetAssociatedServiceControler(ServiceName);
                controller.Start();
                controller.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 1, 0));
            }
        }

        /// <summary>
        /// Only Connect is needed on the manager, because the Delete right is asked of the service
        /// handle itself. A name that is not installed makes OpenService fail and throws.
        /// </summary>
        public static void Uninstall(String ServiceName)
        {
            IntPtr scman = OpenSCManager(ServiceManagerRights.Connect);
            try
            {
                IntPtr service = OpenService(scman, ServiceName, ServiceRights.QueryStatus | ServiceRights.Delete);
                if (service == IntPtr.Zero)
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
                try
                {
                    // DeleteService only marks the service for deletion. Windows removes it once
                    // all handles to it are closed, including the one closed in the finally below.
                    if (!DeleteService(service))
                    {
                        throw new Win32Exception(Marshal.GetLastWin32Error());
                    }
                }
                finally
                {
                    CloseServiceHandle(service);
                }
            }
            finally
            {
                CloseServiceHandle(scman);
            }
        }

        /// <summary>
        /// Null machine and database names open the manager of the local computer and its default
        /// database. The method never returns a zero handle: it throws instead.
        /// </summary>
        private static IntPtr OpenSCManager(ServiceManagerRights Rights)
        {
            IntPtr scman = OpenSCManager(null, null, Rights);
            if (scman == IntPtr.Zero)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            return scman;
        }
    }
}
