// Stand-in for the Com.Google.Android.Gms types (Google Play Games plugin's Android bindings) that
// src/Com names but does not hold: named by its interfaces, never made here.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }

    public class PendingResult<R>
    {
    }

    public class GoogleApiClient
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
