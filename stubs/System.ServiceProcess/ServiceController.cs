// Stand-in for the Windows service control manager, as seen through System.ServiceProcess. It keeps
// no processes: a service is a key under HKLM\SYSTEM\CurrentControlSet\Services in Mono's registry
// (written by the advapi32 stand-in beside it), and its state is a value of that key, so the state
// outlives the program as the real manager's does. No service executable is run.
using System.Threading;
using Microsoft.Win32;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7,
    }

    public class TimeoutException : SystemException
    {
        public TimeoutException(string message) : base(message) { }
    }

    public class ServiceController
    {
        private const string ServicesKey = @"SYSTEM\CurrentControlSet\Services";
        private const string StatusValue = "Status";

        private readonly string _name;
        private ServiceControllerStatus _status;

        private ServiceController(string name)
        {
            _name = name;
            Refresh();
        }

        public string ServiceName { get { return _name; } }

        public string DisplayName { get { return (Read("DisplayName") as string) ?? _name; } }

        public ServiceControllerStatus Status { get { return _status; } }

        public ServiceController[] ServicesDependedOn
        {
            get { return Array.ConvertAll((Read("DependOnService") as string[]) ?? new string[0], name => new ServiceController(name)); }
        }

        public static ServiceController[] GetServices()
        {
            using (RegistryKey services = Registry.LocalMachine.OpenSubKey(ServicesKey))
            {
                return services == null
                    ? new ServiceController[0]
                    : Array.ConvertAll(services.GetSubKeyNames(), name => new ServiceController(name));
            }
        }

        public void Refresh()
        {
            object status = Read(StatusValue);
            // A missing key or value reads as Stopped here; the real class throws
            // InvalidOperationException for a service that does not exist.
            _status = status is int ? (ServiceControllerStatus)(int)status : ServiceControllerStatus.Stopped;
        }

        public void Start()
        {
            // Goes straight to Running and accepts an already running service, where the real
            // Start throws InvalidOperationException.
            Write(ServiceControllerStatus.Running);
        }

        public void Stop()
        {
            // Likewise Stop skips StopPending and does not throw for a service that is already
            // stopped.
            Write(ServiceControllerStatus.Stopped);
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            DateTime end = DateTime.UtcNow + timeout;
            for (Refresh(); _status != desiredStatus; Refresh())
            {
                if (DateTime.UtcNow >= end)
                {
                    throw new TimeoutException(string.Format("Service {0} did not reach {1} in time.", _name, desiredStatus));
                }
                Thread.Sleep(100);
            }
        }

        private object Read(string value)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ServicesKey + "\\" + _name))
            {
                return key == null ? null : key.GetValue(value);
            }
        }

        private void Write(ServiceControllerStatus status)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ServicesKey + "\\" + _name, true))
            {
                if (key == null)
                {
                    throw new InvalidOperationException(string.Format("Service {0} was not found on this computer.", _name));
                }
                key.SetValue(StatusValue, (int)status);
                key.Flush();
            }
        }
    }
}
