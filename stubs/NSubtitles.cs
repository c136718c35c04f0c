// Stand-in for the player's subtitle reader assembly, which can't be had here: only the type that
// NCommon names, with no members.
namespace NSubtitles
{
    public class CSubtitles
    {
    }
}
