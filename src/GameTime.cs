public static class GameTime
{
    /// <summary>
    /// Splits seconds into whole minutes and the seconds left over; newTime is the total again.
    /// </summary>
    public static void TransSecondsToTime(int time, out int min, out int sec, out int newTime)
    {
        min = time / 60;
        sec = time % 60;
        newTime = time;
    }
}
