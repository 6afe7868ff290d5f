/*
 * Abstract base that only holds the device-manager web API path prefix for subclasses to use.
 */
using GalteNo.Shared.Services;
using GalteNo.Shared.Services.Contracts;

namespace GalteNo.Helpers.Printing
{
    public abstract class DeviceManagerPrintingBase
    {
        protected const string DeviceManagerAPIPath =  "/devicesmanager/web/api";

        protected DeviceManagerPrintingBase()
        {
        }
    }
}
