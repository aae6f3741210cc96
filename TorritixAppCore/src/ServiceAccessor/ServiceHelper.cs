/*
 * Reports whether a named Windows service is installed and whether it is running, using
 * ServiceController.GetServices. GetServiceRunningStatus first calls ServiceAvailability, then
 * FindService, so the service list is enumerated twice per status check. Each method catches every
 * exception, logs it at debug level and answers false or null instead of throwing.
 * ServiceAvailability disposes every controller it gets, while FindService keeps the matched
 * controller alive and hands its disposal to the caller.
 */
using System;
using System.Linq;
using System.ServiceProcess;

using Torritix.Obviria.Logger;

namespace Torritix.App.Core.ServiceAccessor
{
    public static class ServiceHelper
    {
        private static readonly ILog _Logger = LogManager.GetLogger(typeof(ServiceHelper));

        public static bool ServiceAvailability(string serviceName)
        {
            try
            {
                _Logger.Debug($"Checking for service availability: {serviceName}");
                var serviceControllers = ServiceController.GetServices();
                // The == comparison on strings is ordinal and case-sensitive, so "Spooler" does
                // not match a request for "spooler".
                var foundServiceController = serviceControllers.FirstOrDefault(s => s.ServiceName == serviceName);
                // Every controller is disposed, the match included; only the null test on the
                // match follows, so disposing it first does not change the answer.
                foreach (var serviceController in serviceControllers)
                {
                    serviceController.Dispose();
                }
                if (foundServiceController is null) return false;
                return true;
            }
            catch (Exception ex)
            {
                // A failure while enumerating services is reported as "not available" rather than
                // thrown.
                _Logger.Debug($"Exception Occurred. Details: {ex?.ToString()}");
                return false;
            }
        }
        private static ServiceController FindService(string serviceName)
        {
            try
            {
                _Logger.Debug($"Entering FindService() method with ServiceName: {serviceName}");
                var serviceControllers = ServiceController.GetServices();
                var foundServiceController = serviceControllers.FirstOrDefault(s => s.ServiceName == serviceName);
                // The match is returned for the caller to dispose; the others are disposed here.
                foreach (var serviceController in serviceControllers.Where(s => s != foundServiceController))
                {
                    serviceController.Dispose();
                }
                return foundServiceController;
            }
            catch (Exception ex)
            {
                _Logger.Debug($"Exception Occurred. Details: {ex?.ToString()}");
                return null;
            }
        }
        public static bool GetServiceRunningStatus(string serviceName)
        {
            _Logger.Debug($"Checking service status : {serviceName}");
            // A missing service returns false here without a second enumeration; a service removed
            // between this check and FindService reaches the null branch below.
            if (!ServiceAvailability(serviceName))
            {
                return false;
            }
            ServiceController service = null;
            try
            {
                service = FindService(serviceName);
                if (service == null)
                {
                    _Logger.Debug("Service controller not found.");
                    return false;
                }
                else
                {
                    _Logger.Debug("Service controller found.");
                    var serviceState = service.Status;
                    _Logger.Debug($"Service controller status: {serviceState.ToString()}");
                    // Only Running yields true; Stopped, every pending state, Paused and any value
                    // not listed all yield false.
                    switch (serviceState)
                    {
                        // To determine whether the service is being used,
                        // the service may be started, starting, stopping, or resuming.
                        case ServiceControllerStatus.Stopped:
                        case ServiceControllerStatus.StartPending:
                        case ServiceControllerStatus.StopPending:
                        case ServiceControllerStatus.ContinuePending:
                        case ServiceControllerStatus.PausePending:
                        case ServiceControllerStatus.Paused:
                            return false;
                        case ServiceControllerStatus.Running:
                            return true;
                        default:
                            return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception while reading Status, such as a service removed after it was found,
                // also yields false.
                _Logger.Debug($"Exception Occurred. Details: {ex?.ToString()}");
                return false;
            }
            finally
            {
                // FindService has disposed the other controllers returned by GetServices.
                service?.Dispose();
            }
        }
    }
}
