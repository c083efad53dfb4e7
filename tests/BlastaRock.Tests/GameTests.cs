using BlastaRock.Screens;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BlastaRock.Tests
{
    public class GameTests
    {
        [Fact]
        public void StartsAndJoinsTheMainMenu()
        {
            using (var h = new Harness())
            {
                h.Frames(10);
                h.ToMainMenu();
                Assert.IsType<Menu>(h.Top);
            }
        }
    }
}
