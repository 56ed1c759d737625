using System.Collections.Generic;

/// <summary>
/// Receives a list of earned AchievementNames values in a single call.
/// </summary>
public interface IAchievementEarnedListener
{
  void AchievementsEarned(List<AchievementNames> achEarned);
}
