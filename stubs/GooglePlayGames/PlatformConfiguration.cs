// Stand-in for GooglePlayGames.Native.PInvoke.PlatformConfiguration (Google Play Games plugin):
// named by the game's IClientImpl interface, never made here.
namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration
    {
    }
}
