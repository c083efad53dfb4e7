namespace BlastaRock
{
#if WINDOWS || XBOX
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (Game1 game = new Game1())
            {
                // The controllers' stand-in: two virtual pads played from the keyboard.
                game.Components.Add(new Stubs.VirtualPads(game));
                game.Run();
            }
        }
    }
#endif
}
