using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorviVia.Input;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Xml.Serialization;

namespace NorviVia.Storage
{
    /// <summary>
    /// Manages read/write to various Storage medium
    /// </summary>
    public class StorageManager<T>
    {
        /// <summary>
        /// Gametitle which defines the filename.
        /// </summary>
        private string gameTitle;

        /// <summary>
        /// The DeviceManager that provides the storage device.
        /// </summary>
        private DeviceManager deviceManager;

        /// <summary>
        /// True if currently checking for a storage device.
        /// </summary>
        private bool isCheckingDevice;

        /// <summary>
        /// True if the StorageManager has been loaded.
        /// </summary>
        private bool isLoaded;

        /// <summary>
        /// The data loaded from the storage device provided by the device manager.
        /// </summary>
        private T data;

        /// <summary>
        /// True if currently loading.
        /// </summary>
        private bool isLoading;

        /// <summary>
        /// The list of IStorageEventListeners that need to be notified when load / data have been loaded.
        /// </summary>
        private Dictionary<IStorageEventListener, IStorageEventListener> eventListeners;

        /// <summary>
        /// True if saving the data
        /// </summary>
        private bool isSaving;

        /// <summary>
        /// Reads the device directly; the device manager may only find one after its Update has
        /// run.
        /// </summary>
        public bool HasStorageDevice { get { return deviceManager.StorageDevice != null; } }

        /// <summary>
        /// True if the data has been loaded.
        /// </summary>
        public bool IsLoaded { get { return isLoaded; } }

        /// <summary>
        /// The data of the StorageManager
        /// </summary>
        public T Data { get { return data; } }

        /// <summary>
        /// True while checking for a storage device
        /// </summary>
        public bool IsCheckingDevice
        {
            get { return isCheckingDevice; }
            set { isCheckingDevice = value; }
        }

        /// <summary>
        /// Constructs a new StorageManager
        /// </summary>
        /// <param name="gameTitle">The game's  title</param>
        public StorageManager(
            string gameTitle)
        {
            this.gameTitle = gameTitle;
            this.deviceManager = new DeviceManager();
            this.isCheckingDevice = true;
            this.eventListeners = new Dictionary<IStorageEventListener, IStorageEventListener>();
        }

        /// <summary>
        /// Add an event listener to this storage manager - not required,
        /// but usefel for when we want to know about save and load events
        /// </summary>
        /// <param name="listener">The listener to notify</param>
        public void AddEventListener(IStorageEventListener listener)
        {
            // The dictionary is used as a set, so adding the same listener twice notifies it only
            // once.
            if (eventListeners.ContainsKey(listener) == false) 
            {
                eventListeners.Add(listener, listener);
            }
        }

        /// <summary>
        /// Saves the supplied itme as T.
        /// </summary>
        /// <param name="item">Data to save</param>
        public void SaveData(T item)
        {
            // Forces a device check before saving; without a device the save is dropped silently
            // and DataSaved is never raised.
            isCheckingDevice = true;
            // Update to see if we can get a storage device
            Update();

            if (deviceManager.StorageDevice != null)
            {
                // A save already in progress causes this call to be ignored, not queued, so the
                // newer item is lost.
                if (!isSaving)
                {
                    isSaving = true;
                    try
                    {
                        // if we have a storage device, attempt to save the data.
                        deviceManager.StorageDevice.BeginOpenContainer(
                            gameTitle, delegate(IAsyncResult cAsyncResult)
                            {
                                // Runs on the async callback thread, so the flags and the listener
                                // calls here happen off the game thread.
                                StorageContainer container = null;

                                try
                                {
                                    container = deviceManager.StorageDevice.EndOpenContainer(cAsyncResult);
                                    // FileMode.Create truncates an existing save. Errors while
                                    // writing are swallowed, but DataSaved still fires, so
                                    // listeners cannot tell success from failure.
                                    using Stream file = container.OpenFile(
                                        gameTitle,
                                        FileMode.Create,
                                        FileAccess.Write);

                                    XmlSerializer serializer = new XmlSerializer(typeof(T));
                                    serializer.Serialize(file, item);
                                    file.Close();
                                }
                                catch { }
                                if (container != null) container.Dispose();
                                // Cleared on every path of the callback, even when the container
                                // could not be opened, so later saves still run.
                                isSaving = false;
                                foreach (IStorageEventListener listener in eventListeners.Values)
                                {
                                    listener.DataSaved();
                                }
                            }, null);
                    }
                    catch { isSaving = false; }
                }
            }

        }

        /// <summary>
        /// Update the StorageManager:
        ///     Checks for storage device. If not already loaded (and a device is aquired) loads
        ///     data from storage.
        /// </summary>
        public void Update()
        {
            // if we have a storage device and haven't loaded, begin loading procedure
            if (!isLoaded && HasStorageDevice)
            {
                // Loading begins only once a device exists; isCheckingDevice stays true
                // afterwards, so the device manager keeps polling for swaps.
                isCheckingDevice = true;
                deviceManager.Update();
                LoadData();
            }

            // always update device manager if needed, for swapping devices
            if (isCheckingDevice)
            {
                deviceManager.Update();
            }

        }

        /// <summary>
        /// Attempts to open a handle to the storage device and load data from the device.
        /// If successful, data is loaded asynchronously.
        /// </summary>
        private void LoadData()
        {
            // flag that we're loading the data, so update doesn't spin off additional loads
            // while we're loading.
            isLoaded = false;

            // nullify data
            T output = default(T);

            // The isLoading guard stops repeated Update calls from starting overlapping loads
            // while isLoaded is still false.
            if (!isLoading)
            {
                isLoading = true;
                try
                {
                    // if we have a storage device, attempt to load data if we haven't yet.
                    deviceManager.StorageDevice.BeginOpenContainer(
                        gameTitle, delegate(IAsyncResult cAsyncResult)
                        {
                            try
                            {
                                StorageContainer container =
                                    deviceManager.StorageDevice.EndOpenContainer(cAsyncResult);

                                try
                                {
                                    using Stream file = container.OpenFile(
                                        gameTitle,
                                        FileMode.Open,
                                        FileAccess.Read);

                                    XmlSerializer serializer = new XmlSerializer(typeof(T));

                                    // Any missing file or bad XML leaves output at default(T), and
                                    // the load still counts as complete with that value.
                                    output = (T)serializer.Deserialize(file);
                                    file.Close();
                                }
                                catch { }

                                // since we did the OpenContainer, we need to dispose it.
                                container.Dispose();
                            }
                            catch { }

                            // Set on every path, even after a failure, so Update never retries a
                            // load once this callback has run.
                            isLoaded = true;
                            isLoading = false;
                            data = output;

                            foreach (IStorageEventListener listener in eventListeners.Values)
                            {
                                listener.DataLoaded();
                            }
                    }, null);
                }
                catch { isLoading = false; }
            }
        }
    }
}
