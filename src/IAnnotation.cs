/*
 * Declares the shared vocabulary for timeline annotations: integer enums for annotation kind,
 * mode, speak mode, media track kind and lifecycle state, plus the read-only contracts an
 * annotation exposes. IAnnotation extends IAnnotationWithId, so code that accepts only the short
 * identifier contract can also take a full annotation.
 */
namespace NCommon
{
    /// <summary>
    /// Every member has an explicit value, so inserting a new kind anywhere in the list does not
    /// renumber the existing ones.
    /// </summary>
    public enum TAnnotationType : int
    {
        EAnnotationTypeNone = 0,
        EAnnotationTypeProgramTrack = 1,
        EAnnotationTypeStudentTrack = 2,
        EAnnotationTypeBookmark = 3,
        EAnnotationTypeSubtitle = 4,
        EAnnotationTypeImage = 5,
        EAnnotationTypeStream = 6,
        EAnnotationTypeText = 7,
        EAnnotationTypeNote = 8,
        EAnnotationTypeWebLink = 9,
        EAnnotationTypeMultipleChoiceQuery = 10,
        EAnnotationTypeSubtitleSet = 11,
        EAnnotationTypeHtml = 12
    }

    public enum TAnnotationMode
    {
        EAnnotationModeNone,
        EAnnotationModeNormal,
        EAnnotationModeVoiceInsert
    }

    public enum TSpeakMode
    {
        ESpeakModeNormal,
        ESpeakModeVoiceInsert
    }

    public enum TAVQTrackType
    {
        EAVQTrackTypeOther,
        EAVQTrackTypeUnknown,
        EAVQTrackTypeVideo,
        EAVQTrackTypeAudio,
        EAVQTrackTypeQuicktime,
        EAVQTrackTypeQuicktimeStream,
        EAVGTrackTypeVLCStream
    }

    /// <summary>
    /// The values are fixed explicitly from 0 to 4, so reordering the members would not change
    /// their numbers.
    /// </summary>
    public enum TAnnotationState : int
    {
        EAnnotationStateNone = 0,
        EAnnotationStateInactive = 1,
        EAnnotationStateActive = 2,
        EAnnotationStateShowing = 3,
        EAnnotationStateHidden = 4,
    }

    public interface IAnnotationWithId
    {
        short iId { get; }
    }

    /// <summary>
    /// Every member is a getter only, so code holding this contract cannot change an annotation
    /// through it.
    /// </summary>
    public interface IAnnotation : IAnnotationWithId
    {
        TAnnotationType iType { get; }
        TAVQTrackType iAVQTrackType { get; }
        string iLabel { get; }
        string iFilename { get; }
        string iData { get; }
        long iStartPos { get; }
        long iSeekPosition { get; }
        long iPeriod { get; }
        short iGuiSlot { get; }
        TAnnotationState iState { get; }
        NSubtitles.CSubtitles iSubtitles { get; }
    }
}
