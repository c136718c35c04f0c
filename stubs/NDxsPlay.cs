// Stand-in for the player's DirectShow playback assembly, which can't be had here: only the types
// that NCommon names, with no members.
namespace NDxsPlay
{
    public class Audio
    {
    }

    public class Video
    {
    }

    public class TimelineInfo
    {
    }
}
