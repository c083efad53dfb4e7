#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace NorviVia.Storage {
    /// <summary>
    /// An interface that details the minimum events an object must listen for to recognize the storage actions.
    /// </summary>
    public interface IStorageEventListener {
        /// <summary>
        /// Implementers must provide all four handlers. None take arguments, so any details must
        /// come from elsewhere.
        /// </summary>
        void DeviceLost();
        void DeviceFound();
        void DataLoaded();
        void DataSaved();
    }
}
