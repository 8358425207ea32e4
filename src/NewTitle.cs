namespace dns
{
    public static class NewTitle
    {
        /// <summary>
        /// The title starts the game by itself; set after a tutorial load.
        /// </summary>
        static public bool autoStartFlag;
    }
}
