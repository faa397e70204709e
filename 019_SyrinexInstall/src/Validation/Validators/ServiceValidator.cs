/*
 * Compares a Windows service's current status with an expected ServiceControllerStatus; returns
 * false on a mismatch and true on a match.
 */
using System.ServiceProcess;

namespace Syrinex.Install.Validation.Validators
{
    internal class ServiceValidator
    {
        #region Internal Methods

        internal static bool ValidateServiceStatus(string serviceName, ServiceControllerStatus status)
        {
            try
            {
                //Initialize Service Controller Object and Check if service exists
                ServiceController serviceController = new ServiceController(serviceName);

                //Validate Service Status
                if (serviceController.Status != status)
                {
                    return false;
                }
            }
            catch (System.Exception e)
            {
                // A missing service surfaces when Status is read, as an InvalidOperationException.
                // It is rethrown here as a formatted Exception rather than returning false.
                throw new System.Exception(string.Format("\tError Type: {0}\r\n\tError Description: {1}", e.GetType(), e.Message));
            }
            return true;
        }

        #endregion
    }
}
