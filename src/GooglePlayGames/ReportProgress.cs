/*
 * Delegate reporting an id's progress as a double, with a success callback.
 */
using System;

namespace GooglePlayGames
{
  internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
