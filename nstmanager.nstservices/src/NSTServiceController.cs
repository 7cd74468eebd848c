/*
 * Static entry points that tie NSTService objects to the system's list of services. GetNSTServices
 * scans every installed service, keeps those whose executable path contains the service executable
 * name, and wraps each in an NSTService. InstallNSTService validates a definition, installs it,
 * saves its configuration and associates a controller; UninstallNSTService removes an installed
 * one. Both can keep a caller's NSTServiceCollection in step, and listing, install and uninstall
 * report failures as messages.
 */
using System;
using System.Collections;
using System.IO;
using System.ServiceProcess;

namespace nstmanager.nstservices
{
    public static class NSTServiceController
    {
        /// <summary>
        /// Returns a collection of all existing NST services
        /// </summary>
        /// <param name="ErrorMessages">Potential error messages</param>
        /// <returns>Null in case of error</returns>
        public static NSTServiceCollection GetNSTServices(out String[] ErrorMessages)
        {
            ErrorMessages = null;
            var Errors = new ArrayList();
            // A service that fails to load adds its message and is skipped while the scan
            // continues. On success ErrorMessages is an array, possibly empty; a failure outside
            // the loop returns null.
            try
            {
                var serviceCollection = new NSTServiceCollection();
                var Services = ServiceController.GetServices();
                NSTService serviceSetup = null;
                foreach (var serviceController in Services)
                {
                    // Services are selected by their executable path, not by their service name.
                    if (NSTFunctions.GetExecutablePathService(serviceController.ServiceName).Contains(NSTTextConst.NSTServiceExecutableName))
                    {
                        try
                        {
                            serviceSetup = new NSTService(serviceController);
                        }
                        catch (Exception ex)
                        {
                            Errors.Add(ex.Message);
                            serviceSetup = null;
                        }

                        if (serviceSetup != null)
                        {
                            serviceCollection.Add(serviceSetup);
                        }
                    }
                }
                ErrorMessages = (String[])(Errors.ToArray(typeof(String)));
                return serviceCollection;
            }
            catch (Exception ex)
            {
                Errors.Add(ex.Message);
                ErrorMessages = (String[])(Errors.ToArray(typeof(String)));
                return null;
            }
        } // GetNSTServices

        /// <summary>
        /// Matches the service name exactly, including case, unlike GetAssociatedServiceControler
        /// below; returns null when nothing matches.
        /// </summary>
        public static ServiceController GetNSTServiceControlerByName(String ServiceName)
        {
            ServiceController[] Services = ServiceController.GetServices();
            foreach (ServiceController Service in Services)
            {
                if (Service.ServiceName == ServiceName)
                {
                    return Service;
                }
            }
            return null;
        } // GetNSTServiceControlerByName

        public static bool InstallNSTService(NSTService nstService, bool Start, NSTServiceCollection Services, bool Webservice, out String[] ErrorMessages)
        {
            var Errors = new ArrayList();
            ErrorMessages = null;

            try
            {
                // When validation fails, its messages are passed through unchanged in
                // ErrorMessages.
                if (!nstService.ValidateForInstall(out ErrorMessages))
                {
                    return false;
                }

                ServiceInstaller.Install(
                    nstService.Name,
                    nstService.DisplayName,
                    nstService.ExecutablePath,
                    nstService.BootFlag,
                    nstService.GetDependecies(),
                    Start);

                // A non-web-service install always writes the configuration. A web service writes
                // it only when the default custom config file does not yet exist at that path, so
                // an existing file is kept.
                if (!Webservice)
                {
                    nstService.Properties.Save();
                }
                else if (!File.Exists(nstService.ExecutablePathFolder + NSTTextConst.CustomConfigDefaultFilename))
                {
                    nstService.Properties.Save();
                }

                // Associating after installation gives the definition a controller, so Start and
                // Status work on it.
                nstService.AssociatedService();

                if (Services != null)
                {
                    Services.Add(nstService);
                }

            }
            catch (Exception ex)
            {
                Errors.Add(ex.Message);
                ErrorMessages = (String[])(Errors.ToArray(typeof(String)));
                return false;
            }
            return true;
        }

        public static bool UninstallNSTService(NSTService nstService, out String ErrorMessage, NSTServiceCollection Services)
        {
            ErrorMessage = String.Empty;
            try
            {
                // Only definitions flagged as existing can be uninstalled; a null definition gets
                // the same message.
                if (nstService == null || !nstService.ExistingService)
                {
                    ErrorMessage = NSTErrors.NSTNotInstalled;
                    return false;
                }

                ServiceInstaller.Uninstall(nstService.Name);

                if (Services != null)
                {
                    Services.Remove(nstService);
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }

            return true;
        }

        public static ServiceController GetAssociatedServiceControler(String ServiceName)
        {
            // Names are compared in upper case, so case differences are ignored; a null
            // ServiceName throws at ToUpper.
            foreach (var next in ServiceController.GetServices())
                if (next.ServiceName.ToUpper() == ServiceName.ToUpper())
                    return next;

            return null;
        }
    } // CLASS NSTServiceController
} // NAMESPACE nstmanager.nstservices
