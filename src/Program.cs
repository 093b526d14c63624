namespace tankTest
{
    /// <summary>
    /// Start: the real GameMain, with the phone stand-in (stubs/) feeding touch and the Back key.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            using (GameMain game = new GameMain())
            {
                game.Components.Add(new PhoneStandIn(game));
                game.Run();
            }
        }
    }
}
