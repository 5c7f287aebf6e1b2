/*
 * Stops services and configures them through WMI, or brings a service to Running through the
 * ServiceController API. StopService asks a running service to stop without waiting for it. It
 * then runs a WMI query made from a string-table prefix plus the service name. On every object the
 * query returns, it invokes one WMI method with one named input set. Its failures are logged,
 * never thrown. StartService looks up the service first. It then starts, resumes or just waits,
 * depending on the current status, and wraps any failure in an Exception whose message comes from
 * LocalizedStrings.
 */
using System;
using System.Configuration;
using System.Management;
using System.ServiceProcess;
using System.Threading;
using Utility.Helpers;
using VPModel;

namespace Holders
{
    internal sealed class ServiceHelper
    {
        public ServiceHelper()
        {
        }

        // Methods
        public static void StopService(string svc)
        {
            // Every exception from the stop and the WMI steps is caught at the bottom and logged,
            // so callers of StopService never see a failure.
            try
            {
                using (ServiceController target = new ServiceController(svc))
                {
                    // Stop is only requested when the status is Running, and the method goes on to the
                    // WMI step without waiting for Stopped.
                    if (target.Status == ServiceControllerStatus.Running)
                    {
                        target.Stop();
                    }
                }
                // The service name is appended directly to the string-table prefix, so svc must
                // match the name as WMI reports it.
                using (ManagementObjectSearcher cb = new ManagementObjectSearcher(string.Concat(StringTable.ReadString(8564), svc)))
                {
                    if (cb == null)
                    {
                        throw new ServiceOperationFailed(string.Format(StringTable.ReadString(8657), new object[] { svc }));
                    }
                    // The same method is invoked on each returned object; an empty result invokes
                    // nothing and raises nothing.
                    using (ManagementObjectCollection results = cb.Get())
                    using (ManagementObjectCollection.ManagementObjectEnumerator enumerator = results.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            using (ManagementObject current = (ManagementObject)enumerator.Current)
                            {
                                // The parameter object is taken from the object's own method definition so
                                // that the named input set next exists in its signature.
                                using (ManagementBaseObject baseObject = current.GetMethodParameters(StringTable.ReadString(8700)))
                                {
                                    baseObject[StringTable.ReadString(8731)] = StringTable.ReadString(8750);
                                    using (ManagementBaseObject managementBaseObject = current.InvokeMethod(StringTable.ReadString(8700), baseObject, null))
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception innerException)
            {
                Utility.Logging.Log.Error(innerException, StringTable.ReadString(8763), new object[] { svc });
            }
        }

        public static void StartService(string svc)
        {
            // The match is an exact, case-sensitive ServiceName comparison, so "Spooler" does not
            // match "spooler". If nothing matches, the method returns without doing anything.
            ServiceController[] services = ServiceController.GetServices();
            bool found = false;
            for (int index = 0; index < services.Length; index++)
            {
                found = string.Equals(services[index].ServiceName, svc);
                if (found)
                {
                    break;
                }
            }
            if (found)
            using (ServiceController controller = new ServiceController(svc))
            {
                // The three status checks are separate ifs rather than else-ifs, so a service
                // started here reads Running in the later checks and skips them.
                if (controller.Status == ServiceControllerStatus.Stopped || controller.Status == ServiceControllerStatus.StopPending)
                {
                    try
                    {
                        controller.Start();
                        // WaitForStatus throws once its timeout passes without reaching Running.
                        // That exception lands in the catch below, so the loop ends either at
                        // Running or in a wrapped error.
                        while (controller.Status != ServiceControllerStatus.Running)
                        {
                            // TimeSpan(0,0,0,10,0) is 0 days, 0 hours, 0 minutes, 10 seconds and 0
                            // milliseconds.
                            controller.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 0, 10, 0));
                            controller.Refresh();
                        }
                        // After Running is reached, the thread sleeps for the number of
                        // milliseconds in an appSettings entry; "2000" gives two seconds. A
                        // missing or non-numeric entry throws inside the try and is reported as a
                        // start failure.
                        Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings[StringTable.ReadString(8816)].Trim()));
                    }
                    catch (Exception ex)
                    {
                        // The original exception is kept as the InnerException.
                        throw new Exception(string.Concat(LocalizedStrings.StartServiceUnableToStart, StringTable.ReadString(8847)), ex);
                    }
                }
                // The resume path waits for Running but does not apply the configured extra sleep.
                if (controller.Status == ServiceControllerStatus.Paused || controller.Status == ServiceControllerStatus.PausePending)
                {
                    try
                    {
                        controller.Continue();
                        while (controller.Status != ServiceControllerStatus.Running)
                        {
                            controller.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 0, 10, 0));
                            controller.Refresh();
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(string.Concat(LocalizedStrings.StartServiceUnableToStart, StringTable.ReadString(8858)), ex);
                    }
                }
                // Here the service is already moving toward Running, so the code only waits.
                if (controller.Status == ServiceControllerStatus.StartPending || controller.Status == ServiceControllerStatus.ContinuePending)
                {
                    try
                    {
                        while (controller.Status != ServiceControllerStatus.Running)
                        {
                            controller.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 0, 10, 0));
                            controller.Refresh();
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(string.Concat(LocalizedStrings.StartServiceUnableToStart, StringTable.ReadString(8847)), ex);
                    }
                }
            }
        }
    }
}
