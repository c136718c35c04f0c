/*
 * Describes an annotation as the playback side sees it: identity, type, timing and the audio,
 * video and QuickTime objects that play it, plus the owner control and form inherited from
 * IAnnotationWithForms.
 */
using System;
using System.Windows.Forms;
using NDxsPlay;
using NQtControl;

namespace NCommon
{
    public interface IAnnotationPlay : IAnnotationWithId, IAnnotationWithForms
    {
        TAnnotationType iType { get; }
        TAVQTrackType iAVQTrackType { get; }
        string iFilename { get; }
        long iSeekPosition { get; }
        long iPeriod { get; }
        Audio iAudio { get; }
        Video iVideo { get; }
        CQtControl iQtMedia { get; }
        /// <summary>
        /// The new modifier hides the inherited VideoHeight and VideoWidth, and a single public
        /// property with this signature implements both interface members.
        /// </summary>
        new Int16 VideoHeight { get; }
        new Int16 VideoWidth { get; }
    }
}
