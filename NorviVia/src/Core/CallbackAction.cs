#region Using Statements
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

#endregion

namespace NorviVia.Core {
    /// <summary>
    /// A callback action for calls from screens, which pass along a result and info about where they are coming from.
    /// </summary>
    /// <param name="args">The arguments passed along from the screen.</param>
    public delegate void CallbackAction(params string[] args);
}
