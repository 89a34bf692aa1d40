/*
 * Holds a one-way flag: it starts false, GameEnd sets it true, and GetGameEnd reports it.
 */
namespace StarMusic
{
    class ShutDown
    {
        private bool gameend;

        public ShutDown()
        {
            gameend = false;
        }

        public void GameEnd()
        {
            gameend = true;
        }

        public bool GetGameEnd()
        {
            return gameend;
        }
    }
}
