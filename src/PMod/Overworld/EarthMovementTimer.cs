namespace PMod.Overworld
{
    /// <summary>
    /// Timer for the earth movement; the overworld panels stay hidden while it runs.
    /// </summary>
    class EarthMovementTimer : SingletonMonoBehaviour<EarthMovementTimer>
    {
        private EARTH_MVT_MODE mode = EARTH_MVT_MODE.INACTIVE;

        public bool IsRunning()
        {
            return mode == EARTH_MVT_MODE.FLYING_BEFORE_TIMER || mode == EARTH_MVT_MODE.TIMER_ON;
        }
    }
}
