namespace dns
{
    public static class SoundStart
    {
        /// <summary>
        /// Set when the game is saved after the tutorial.
        /// </summary>
        static public bool isStopSlotSkip;
    }
}
