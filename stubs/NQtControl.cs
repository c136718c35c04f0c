// Stand-in for the player's QuickTime control assembly, which can't be had here: only the type
// that NCommon names, with no members.
namespace NQtControl
{
    public class CQtControl
    {
    }
}
