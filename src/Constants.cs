public static class Constants
{
    public const int SECONDS_IN_DAY = 24 * 60 * 60;
}
