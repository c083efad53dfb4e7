/*
 * Keeps a storage device selected: Update asks for one through the selector while none is held and
 * drops it once it disconnects, so the next Update prompts again. The choice arrives
 * asynchronously in the callback, and errors are swallowed, leaving device null.
 */
using System;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;

namespace NorviVia.Storage
{
    public class DeviceManager
    {
        private StorageDevice device;

        public StorageDevice StorageDevice { get { return device; } }

        public void GetStorageDevice()
        {
            try
            {
                // The selector opens only when the Guide is not already showing; otherwise a later
                // Update tries again.
                if (!Guide.IsVisible)
                {
                    AsyncCallback result = delegate(IAsyncResult cAsyncResult)
                    {
                        try
                        {
                            device = StorageDevice.EndShowSelector(cAsyncResult);
                        }
                        catch
                        {
                            //Ignore Errors
                        }
                    };


                    StorageDevice.BeginShowSelector(result, null);
                }
            }
            catch
            {
                //Ignore Errors
            }
        }

        public void Update()
        {
            if (device == null)
            {
                GetStorageDevice();
            }
            else if(!device.IsConnected)
            {
                device = null;
            }
        }
    }
}
