/// <summary>
/// Weather conditions Rain, Blizzard and Storm, with None at 0.
/// </summary>
public enum WeatherConditionsTypeEnum
{
  None = 0,
  Rain = 1,
  Blizzard = 2,
  Storm = 3,
}
