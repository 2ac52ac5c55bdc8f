namespace Comet
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // Disposing the game releases its graphics and content resources when Run returns.
            using (CometGame game = new CometGame())
            {
                game.Run();
            }
        }
    }
}
