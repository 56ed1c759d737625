/// <summary>
/// String ids for online achievements, events and one leaderboard, grouped by the prefixes
/// achievement_, event_ and leaderboard_. Each is a const, so its value is copied at compile time
/// into every assembly that reads it, and changing one needs those assemblies rebuilt. The
/// declarations are unsorted, which has no effect because each is read by name. The event_ names
/// follow the counted AchievementNames members, such as event_win_25_races beside Win25Races.
/// </summary>
public static class GPGSIds
{
  /// <summary>
  /// The born_to_win, mystery_box and net_worth sets each come in five tiers, i to v, declared on
  /// scattered lines.
  /// </summary>
  public const string achievement_born_to_win_iii = "CggI0LOp0XQQAhA5";
  public const string achievement_your_excellence = "CggI0LOp0XQQAhAl";
  /// <summary>
  /// Win-race events exist for 5, 10, 25, 50 and 200, the same steps as Win5Races to Win200Races in
  /// AchievementNames.
  /// </summary>
  public const string event_win_25_races = "CggI0LOp0XQQAhAX";
  public const string achievement_quick_learner = "CggI0LOp0XQQAhAu";
  public const string event_win_200_races = "CggI0LOp0XQQAhAZ";
  public const string achievement_colors_of_rainbow = "CggI0LOp0XQQAhAq";
  public const string achievement_net_worth_ii = "CggI0LOp0XQQAhBC";
  public const string event_full_crash_car = "CggI0LOp0XQQAhAO";
  /// <summary>
  /// Lootbox events step 10, 25, 50, 100 and 250, as the Open…Lootboxes achievement names do.
  /// </summary>
  public const string event_open_250_lootboxes = "CggI0LOp0XQQAhAU";
  public const string achievement_jack_of_all_trades = "CggI0LOp0XQQAhAo";
  public const string achievement_heavy_lifter = "CggI0LOp0XQQAhAt";
  public const string achievement_mystery_box_iii = "CggI0LOp0XQQAhA-";
  public const string event_first_car_upgrade = "CggI0LOp0XQQAhAN";
  public const string achievement_selfimprovement = "CggI0LOp0XQQAhAc";
  public const string achievement_net_worth_iv = "CggI0LOp0XQQAhBE";
  public const string event_open_100_lootboxes = "CggI0LOp0XQQAhAT";
  public const string event_all_upgrades_in_car = "CggI0LOp0XQQAhAC";
  public const string achievement_force_of_nature = "CggI0LOp0XQQAhAf";
  public const string event_open_50_lootboxes = "CggI0LOp0XQQAhAS";
  /// <summary>
  /// Gold events step 5000, 10000, 25000, 50000 and 100000, matching the Earn…Gold members.
  /// </summary>
  public const string event_earn_5000_gold = "CggI0LOp0XQQAhAI";
  public const string achievement_daily_routine = "CggI0LOp0XQQAhAm";
  public const string achievement_born_to_win_v = "CggI0LOp0XQQAhA7";
  public const string event_complete_10_daily_missions = "CggI0LOp0XQQAhAG";
  public const string event_open_10_lootboxes = "CggI0LOp0XQQAhAQ";
  public const string achievement_net_worth_iii = "CggI0LOp0XQQAhBD";
  public const string event_earn_10000_gold = "CggI0LOp0XQQAhAJ";
  public const string achievement_in_own_image = "CggI0LOp0XQQAhAr";
  public const string achievement_perfect_run = "CggI0LOp0XQQAhAk";
  public const string event_open_25_lootboxes = "CggI0LOp0XQQAhAR";
  public const string achievement_pull_it_off = "CggI0LOp0XQQAhAy";
  /// <summary>
  /// The double underscore is part of each pathfinder identifier and must be kept when referring to
  /// it.
  /// </summary>
  public const string achievement_pathfinder__truck = "CggI0LOp0XQQAhAi";
  public const string achievement_demonio_blanco = "CggI0LOp0XQQAhAs";
  public const string event_lose_5_missions_in_line = "CggI0LOp0XQQAhAP";
  public const string achievement_pathfinder__suv = "CggI0LOp0XQQAhAg";
  public const string event_all_upgrades_in_all_cars = "CggI0LOp0XQQAhAB";
  public const string achievement_i_want_it_all = "CggI0LOp0XQQAhAn";
  public const string achievement_net_worth_i = "CggI0LOp0XQQAhBB";
  public const string event_buy_first_car = "CggI0LOp0XQQAhAE";
  public const string event_buy_first_monster_truck_car = "CggI0LOp0XQQAhAF";
  public const string achievement_autophilia = "CggI0LOp0XQQAhAb";
  public const string event_earn_50000_gold = "CggI0LOp0XQQAhAL";
  public const string achievement_hardworker = "CggI0LOp0XQQAhAp";
  public const string achievement_mystery_box_i = "CggI0LOp0XQQAhA8";
  public const string achievement_net_worth_v = "CggI0LOp0XQQAhBF";
  public const string event_buy_all_cars = "CggI0LOp0XQQAhAD";
  public const string event_win_5_races = "CggI0LOp0XQQAhAV";
  public const string achievement_it_happens = "CggI0LOp0XQQAhA2";
  public const string achievement_born_to_win_ii = "CggI0LOp0XQQAhA4";
  public const string achievement_slow_and_steady = "CggI0LOp0XQQAhAz";
  public const string achievement_lockdown = "CggI0LOp0XQQAhA0";
  public const string achievement_mystery_box_v = "CggI0LOp0XQQAhBA";
  public const string achievement_nothing_but_the_best = "CggI0LOp0XQQAhAe";
  public const string event_win_10_races = "CggI0LOp0XQQAhAW";
  public const string achievement_mystery_box_ii = "CggI0LOp0XQQAhA9";
  public const string achievement_not_a_scratch = "CggI0LOp0XQQAhAv";
  public const string achievement_ticket_to_ride = "CggI0LOp0XQQAhA1";
  public const string achievement_born_to_win_iv = "CggI0LOp0XQQAhA6";
  public const string achievement_born_to_win_i = "CggI0LOp0XQQAhA3";
  public const string event_earn_100000_gold = "CggI0LOp0XQQAhAM";
  /// <summary>
  /// The one leaderboard (leaderboard_global_leaderboard is the same id). A string like this fits the leaderboardGameId parameter of
  /// ILeaderboardController and IGameService.
  /// </summary>
  public const string leaderboard_main_leaderboard = "CggI0LOp0XQQAhAa";
  public const string leaderboard_global_leaderboard = leaderboard_main_leaderboard;
  public const string achievement_selfperfection = "CggI0LOp0XQQAhAd";
  public const string event_complete_mission_without_damage = "CggI0LOp0XQQAhAH";
  public const string achievement_mystery_box_iv = "CggI0LOp0XQQAhA_";
  public const string event_earn_25000_gold = "CggI0LOp0XQQAhAK";
  public const string achievement_truckers_choice = "CggI0LOp0XQQAhAj";
  public const string achievement_pathfinder__monster_truck = "CggI0LOp0XQQAhAh";
  public const string achievement_last_of_winners = "CggI0LOp0XQQAhAw";
  public const string achievement_inhale_exhale = "CggI0LOp0XQQAhAx";
  public const string event_win_50_races = "CggI0LOp0XQQAhAY";
}
