/*
 * Defines the command-and-notification protocol between a player and the code driving it. Commands
 * travel as TEventCall values through IPlayerApi.EventCall, optionally with a property container
 * id of the kind GetPropertyContainer returns. Notifications are passed as TEventCallback values
 * to AsyncEventCallback, while values such as positions and filenames are read and written by
 * TProperty key through the inherited property methods. The DX, Dim and Xml variants each add one
 * readiness method that pairs a TError with a TEventCall, and the timeline variant adds recording
 * control and annotation dispatch.
 */
using System;
using System.Collections.Generic;
using NDxsPlay;
using NSubtitles;

namespace NCommon
{
    /// <summary>
    /// EPlayerModeNone and EPlayerModeStop share the value 0, so no comparison can tell them apart,
    /// and converting 0 back to a name may give either one.
    /// </summary>
    public enum TPlayerMode : int
    {
        EPlayerModeNone = 0,
        EPlayerModeStop	= 0,
        EPlayerModePlay	= 1,
        EPlayerModePlayPause = 2,
        EPlayerModeSpeak	= 3,
        EPlayerModeSpeakPlain = 4,
        EPlayerModeSpeakPause = 5,
        EPlayerModeSeek	= 6,
    }

    /// <summary>
    /// There are no explicit values, so the program track is 0 and the student track is 1.
    /// </summary>
    public enum TRecordingTarget
    {
        ERecordingTargetProgramTrack,
        ERecordingTargetStudentTrack,
    }

    /// <summary>
    /// The first nine members form three groups of wav, mp3 and wma (BothAs, StudentAs, then plain
    /// As), so the value is group times 3 plus encoding: ESaveTypeStudentAsMp3 is 1*3 + 1 = 4.
    /// </summary>
    public enum TSaveType : int
    {
        ESaveTypeBothAsWav = 0,
        ESaveTypeBothAsMp3 = 1,
        ESaveTypeBothAsWma = 2,
        ESaveTypeStudentAsWav = 3,
        ESaveTypeStudentAsMp3 = 4,
        ESaveTypeStudentAsWma = 5,
        ESaveTypeAsWav = 6,
        ESaveTypeAsMp3 = 7,
        ESaveTypeAsWma = 8,
        ESaveTypeMff = 9,
        ESaveTypeMffBothAsProgram = 10,
        ESaveTypeSpro = 11,
    }

    /// <summary>
    /// Both (3) equals Student (1) ORed with Program (2), so each bit can be tested on its own,
    /// although the enum carries no Flags attribute.
    /// </summary>
    public enum TTrackConvert : int
    {
        ETrackConvertNone			= 0,
        ETrackConvertStudent		= 1,
        ETrackConvertProgram		= 2,
        ETrackConvertBoth			= 3,
    }

    /// <summary>
    /// Only EPropertyNone has an explicit value, and each later member counts up by one from it, so
    /// inserting a member shifts the number of every member after it. EPropertyMax is last, and its
    /// value equals the number of members declared before it.
    /// </summary>
    public enum TProperty : Int32
    {
        EPropertyNone = 0,
        EPropertyDebugString,
        EPropertyDebugParam,
        EPropertyErrorCode,
        EPropertyErrorString,

        /// <summary>
        /// The blank lines group members for reading only and do not affect the values:
        /// EPropertyAutoPlay is 5 because four members come between it and EPropertyNone.
        /// </summary>
        EPropertyAutoPlay,
        EPropertyGraphMode,
        EPropertyRepeatMode,
        EPropertyPlayerMode,
        EPropertyStartPosition,
        EPropertyEndPosition,
        EPropertyRealStartPosition,
        EPropertyRealEndPosition,
        EPropertyPlayerPosition,
        EPropertyRealPlayerLength,
        EPropertyPlayerLength,
        EPropertySeekPosition,
        EPropertySpeakPosition,
        EPropertyVoipPosition,

        EPropertyUpdatePositionEnabled,
        EPropertyUpdatePositionInterval,

        EPropertyRecapPeriod,
        EPropertyRecapEnabled,
        EPropertyRecapTimeout,
        EPropertyBalance,
        EPropertyTimelinePause,
        EPropertyTimelinePausePosition,

        EPropertyFilename,
        EPropertySpeakFilename,
        EPropertyVoipFilename,

        EPropertyAnnotation,
        EPropertyAnnotationID,
        EPropertyAnnotationEffect,

        EPropertyMasterMute,

        EPropertySamplingRate,
        EPropertySamplingBits,
        EPropertySamplingChannels,

        EPropertyGraphStartPosition,
        EPropertyGraphSeekPosition,
        EPropertyGraphPeriod,

        EPropertyVmaProfileInt,
        EPropertyVmaProfileArray,

        EPropertyDvdCurrentDrive,

        EPropertyCDdriveArray,
        EPropertyCDCurrentTrack,
        EPropertyCDTotalTracks,
        EPropertyCDTrackDuration,
        EPropertyCDTrackPosition,
        EPropertyCDTrackDurSec,
        EPropertyCDTrackPosSec,
        EPropertyCDCurrentDrive,
        EPropertyCDPositionInMs,
        EPropertyCDStatus,
        EPropertyCDAvail,

        EPropertyTempDir,

        EPropertyDSCopyDllExist,
        EPropertyMDQTimeDllExist,
        EPropertyDspFilterExist,
        EPropertyMp3FilterExist,
        EPropertyGraphFilterExist,
        EPropertyAsfFilterExist,
        EPropertyWavDestFilterExist,
        EPropertyFileWriterFilterExist,
        EPropertyAcmWrapperFilterExist,
        EPropertySaveType,
        EPropertySaveTypeSeparateTracksStereo,
        EPropertySpeakEffect,

        EPropertyXmlFileDescription,
        EPropertyXmlAuthor,
        EPropertyXmlCopyright,
        EPropertyXmlDatecreated,
        EPropertyXmlDatemodified,
        EPropertyXmlDuration,

        EPropertyCdPlayerPosition,

        EPropertyFeatureChanged,
        EPropertyFeaturePlay,
        EPropertyFeatureStop,
        EPropertyFeaturePause,
        EPropertyFeatureRecap,
        EPropertyFeatureSpeak,
        EPropertyFeatureOpen,
        EPropertyFeatureSave,
        EPropertyFeatureNew,
        EPropertyFeatureExit,
        EPropertyFeatureAddRemoveAnnotation,

        EPropertyOpenedFile,

        EPropertySpeakTicks,
        EPropertyRtspStreamPath,
        EPropertyCdRipVolume,
        EPropertyUiSamples,

        EPropertyRippingVolume,

        EPropertyStreamWidth,
        EPropertyStreamHeight,
        EPropertyAudioOutputDevice,
        EPropertyAudioInputDevice,
        EPropertyContentKeyList,
        EPropertyContentKey,

        EPropertyAnnotationStartingPos,
        EPropertyAnnotationDuration,
        EPropertyAnnotationSeekPos,
        EPropertyAnnotationAVQType,

        /// <summary>
        /// Because it is last, its value is one past the highest real key, which lets it bound a
        /// loop or size an array indexed by TProperty.
        /// </summary>
        EPropertyMax
    }

    /// <summary>
    /// This is a mutable value type, so assignment copies iId and both positions, and changing a
    /// copy leaves the original untouched.
    /// </summary>
    public struct TGraphGen
    {
        public short iId;
        public long iStartPos;
        public long iEndPos;
    }

    /// <summary>
    /// Copying this struct copies the iData array reference and not its elements, so two copies
    /// share the same array and a change through one shows up in the other.
    /// </summary>
    public struct TGraphData
    {
        public long iStartPos;
        public long iPeriod;
        public short[] iData;
    }

    /// <summary>
    /// Values start at EErrorNone = 0 and count up without gaps, so default(TError) is EErrorNone,
    /// and EErrorUnknown is the highest value.
    /// </summary>
    public enum TError
    {
        EErrorNone = 0,
        EErrorNoneAsync,
        EErrorOpenFailed,
        EErrorWriteFailed,
        EErrorDiskFull,
        EErrorMixer,
        EErrorMixerNotSet,
        EErrorNoDvd,
        EErrorMixerLineId,
        EErrorMixerXmlCorrupt,
        EErrorMixerXmlMissing,
        EErrorAddFailed,
        EErrorDeleteFailed,
        EErrorUpdateFailed,
        EErrorDirectoryNotExist,
        EErrorReadAnnotation,
        EErrorWriteAnnotation,
        EErrorFileNotFound,
        EErrorAccessRight,
        EErrorInvalidFormat,
        EErrorCompression,
        EErrorSaveFailed,
        EErrorNotInstalled,
        EErrorDirectXNotInstalled,
        EErrorDvdDecoderNotInstalled,
        EErrorInvalidMaaPassword,
        EErrorNoMaaFile,
        EErrorUnSupportedFileFormat,
        EErrorMp3LameEncoderNotInstalled,
        EErrorMp3EncoderNotInstalled,
        EErrorWindowsWmaEncoderNotInstalled,
        EErrorWavDestFilterNotInstalled,
        EErrorFileWriterFilterNotInstalled,
        EErrorNoChannelsSpecified,
        EErrorCannotCreateCaptureBuffer,
        EErrorFilterNotInstalled,
        EErrorGraphData,
        EErrorReadMFXFile,
        EErrorDspFilter,
        EErrorAsfWriterNotInstalled,
        EErrorAcmWrapperNotInstalled,
        EErrorNoStudentTracks,
        EErrorNoProgramTracks,
        EErrorWriteMFXFile,
        EErrorOutOfMemory,
        EErrorIvalidArgument,
        EErrorMissingSoundDriver,
        EErrorDirectXError,
        EErrorRecStartFailed,
        EErrorRecStopFailed,
        EErrorMonitorEnterFailed,
        EErrorNotInSupporteddat,
        EErrorFileTooBig,
        EErrorResetting,
        EErrorTrackNotRipped,
        EErrorNotRecording,
        EErrorEmptyRecording,
        EErrorNoAnnotations,
        EErrorNoLicenseForContent,

        EErrorUnknown
    }

    /// <summary>
    /// EEventCallNone is 0 and every later member adds one, so appending a new command after
    /// EEventCallReinitDevices keeps the values of all existing commands.
    /// </summary>
    public enum TEventCall
    {
        EEventCallNone = 0,
        EEventCallDebug,
        EEventCallStop,
        EEventCallPlay,
        EEventCallPause,
        EEventCallSpeak,
        EEventCallSpeakStart,
        EEventCallSpeakStop,
        EEventCallSpeakOnlyStop,
        EEventCallRecap,
        EEventCallSeek,
        EEventCallOpen,
        EEventCallOpened,
        EEventCallSave,
        EEventCallSaved,
        EEventCallClose,
        EEventCallMasterMute,
        EEventCallBalance,
        EEventCallStartPosition,
        EEventCallEndPosition,
        EEventCallAddAnnotation,
        EEventCallRemoveAnnotation,
        EEventCallSaveAsWav,
        EEventCallGetProfiles,
        EEventCallStartDvd,
        EEventCallPlayDvd,
        EEventCallPauseDvd,
        EEventCallStopDvd,
        EEventCallNextDvd,
        EEventCallPrevDvd,
        EEventCallUpKeyDvd,
        EEventCallDownKeyDvd,
        EEventCallLeftKeyDvd,
        EEventCallRightKeyDvd,
        EEventCallActionKeyDvd,
        EEventCallNextTrackDvd,
        EEventCallPrevTrackDvd,
        EEventCallFastForwardDvd,
        EEventCallRewindDvd,
        EEventCallCloseDvd,
        EEventCallRootMenuDvd,
        EEventCallTitleMenuDvd,
        EEventCallFullScreenDvd,
        EEventCallCDInit,
        EEventCallCDPlay,
        EEventCallCDPrevious,
        EEventCallCDNext,
        EEventCallCDStop,
        EEventCallCDStopPause,
        EEventCallCDSeek,
        EEventCallCDPause,
        EEventCallCDEject,
        EEventCallCDGetCurrentTrack,
        EEventCallCDGetTotalTracks,
        EEventCallCDGetTrackDuration,
        EEventCallCDGetTrackPosition,
        EEventCallCDGetTrackDurSec,
        EEventCallCDGetTrackPosSec,
        EEventCallCDGetCurrentDrive,
        EEventCallCDGetDriveArray,
        EEventCallCDGetStatus,
        EEventCallCDSetCurrentTrack,
        EEventCallCDSetTrackPos,
        EEventCallCDSetCurrentDrive,
        EEventCallOpenedInternal,
        EEventCallTestHang,
        EEventCallOpenInternal,
        EEventCallOpenCancel,
        EEventCallSaveCancel,
        EEventCallOpenRtspStream,
        EEventCallPrepareCdTrack,
        EEventCallCloseRtspStream,
        EEventCallPlayAndSpeak,
        EEventCallVoipRecordStart,
        EEventCallVoipRecordStop,
        EEventCallGetAnnotationTimingInfo,
        EEventCallAnnotationCreated,
        EEventCallReinitDevices,
    };

    /// <summary>
    /// This is the argument type of IPlayerApi.AsyncEventCallback and of eventcallbackdelegate, and
    /// its values count up from EEventCallbackNone = 0 with no gaps.
    /// </summary>
    public enum TEventCallback
    {
        EEventCallbackNone = 0,
        EEventCallbackDebug,
        EEventCallbackStop,
        EEventCallbackPlay,
        EEventCallbackPlayPause,
        EEventCallbackSpeakPause,
        EEventCallbackErrorRec,
        EEventCallbackSpeak,
        EEventCallbackUpdatePosition,
        EEventCallbackUpdateLength,
        EEventCallbackCdUpdatePosition,
        EEventCallbackUpdateStartPosition,
        EEventCallbackUpdateEndPosition,
        EEventCallbackDisableSpeak,
        EEventCallbackEnableSpeak,
        EEventCallbackClosed,
        EEventCallbackFeatureChanged,
        EEventCallbackCdStopped,
        EEventCallbackCdPaused,
        EEventCallbackCdEjected,
        EEventCallbackCdPlaying,
        EEventCallbackDvdStopped,
        EEventCallbackDvdPaused,
        EEventCallbackDvdPlaying,
        EEventCallbackDisableCdPlayer,
        EEventCallbackEnableCdPlayer,
        EEventCallbackCdTrackChanged,
        EEventCallbackEnableDvdPlayer,
        EEventCallbackDisableDvdPlayer,
        EEventCallbackContentChanged,
        EEventCallbackRefreshGraph,
        EEventCallbackStudentRecStop,
        EEventCallbackStudentRecPause,
        EEventCallbackStudentRecStart,
        EEventCallbackProgramRecStop,
        EEventCallbackProgramRecPause,
        EEventCallbackProgramRecStart,
        EEventCallbackError,
        EEventCallbackOpened,
        EEventCallbackSaved,
        EEventCallbackOpen,
        EEventCallbackAnnotationsCreated,
        EEventCallbackStreamDimensionsChanged,
        EEventCallbackBalance
    }

    /// <summary>
    /// Each member is a distinct power of two, so features combine with bitwise OR: EPlay | EStop
    /// is 2 | 4 = 6, and ESpeakPause is 1 &lt;&lt; 12 = 4096. ENone takes bit 0 (value 1) rather
    /// than 0, so an empty mask is 0 and is not equal to ENone.
    /// </summary>
    public enum TFeatureChanged
    {
        ENone = 1 << 0,
        EPlay = 1 << 1,
        EStop = 1 << 2,
        EPause = 1 << 3,
        ERecap = 1 << 4,
        ESpeak = 1 << 5,
        EOpen = 1 << 6,
        ESave = 1 << 7,
        ENew = 1 << 8,
        EExit = 1 << 9,
        EAddRemoveAnnotation = 1 << 10,
        EPlayPause = 1 << 11,
        ESpeakPause = 1 << 12,
    };

    /// <summary>
    /// aCancelGraphGeneration is passed by reference, so a value the handler assigns is visible to
    /// the invoking code once the handler returns. The data arrives as short values in aData,
    /// together with two CAnnotationGraphInfo arguments.
    /// </summary>
    public delegate void GraphCallBack(TError aError, short aId, short[] aData, CAnnotationGraphInfo aGraphInfo, CAnnotationGraphInfo aGraphPart, ref bool aCancelGraphGeneration);

    /// <summary>
    /// This delegate reports only a TError, while ZipCallBackWithFile below also passes a file
    /// name.
    /// </summary>
    public delegate void ZipCallBack(TError aError);

    public delegate void ZipCallBackWithFile(TError aError, string Filename);

    /// <summary>
    /// The annotation arrives as an IPlayerAnnotation, whereas
    /// IPlayerApiTimeline.AsyncAnnotationCall takes an IAnnotation, but both use
    /// TAnnotationCallType for the kind of call.
    /// </summary>
    public delegate void annotationcallbackdelegate(TAnnotationCallType aAnnotationCallType, IPlayerAnnotation aAnnotation);

    /// <summary>
    /// Values start at 1 and run to EAnnotationCallTypeReinitOutput = 12, so
    /// default(TAnnotationCallType), which is 0, matches no named member.
    /// </summary>
    public enum TAnnotationCallType
    {
        EAnnotationCallTypeCreate = 1,
        EAnnotationCallTypeShow,
        EAnnotationCallTypeStart,
        EAnnotationCallTypePause,
        EAnnotationCallTypeSeek,
        EAnnotationCallTypeStop,
        EAnnotationCallTypeHide,
        EAnnotationCallTypeBalance,
        EAnnotationCallTypeClose,
        EAnnotationCallTypeCreated,
        EAnnotationCallTypeMasterMute,
        EAnnotationCallTypeReinitOutput,
    }

    /// <summary>
    /// Its signature matches IPlayerApi.AsyncEventCallback, so that method can be assigned to a
    /// variable of this delegate type.
    /// </summary>
    public delegate void eventcallbackdelegate(TEventCallback aEventcallback);

    /// <summary>
    /// This interface inherits keyed property access with TProperty as the key type, so every
    /// implementation exposes values through GetProperty and SetProperty as well as the command
    /// methods below.
    /// </summary>
    public interface IPlayerApi : IPropertyContainer<TProperty>
    {
        void EventCall(TEventCall aEventCall);
        /// <summary>
        /// The UInt32 argument has the same type that GetPropertyContainer returns, so an id
        /// obtained there can accompany a command, while the one-argument overload carries no
        /// container.
        /// </summary>
        void EventCall(TEventCall aEventCall, UInt32 aPropertyContainer);
        void AsyncEventCallback(TEventCallback aEventCallback);
    }

    /// <summary>
    /// This variant adds DirectXReady, which reports a TError together with the TEventCall it
    /// concerns.
    /// </summary>
    public interface IPlayerApiDX : IPlayerApi
    {
        void DirectXReady(TError aError, TEventCall aEventCall);
    }

    /// <summary>
    /// It has the same shape as IPlayerApiDX: one readiness method that takes a TError and the
    /// TEventCall it concerns.
    /// </summary>
    public interface IPlayerApiDim : IPlayerApi
    {
        void DimReady(TError aError, TEventCall aEventCall);
    }

    public interface IPlayerApiXml : IPlayerApi
    {
        void XmlParserReady(TError aError, TEventCall aEventCall);

        /// <summary>
        /// The annotations come back as IAnnotation, the read-only contract, inside a List that the
        /// caller receives directly.
        /// </summary>
        List<IAnnotation> GetTimelineAnnotations();
    }

    /// <summary>
    /// This variant groups start and stop pairs for microphone and VoIP recording with annotation
    /// dispatch and timeline updates.
    /// </summary>
    public interface IPlayerApiTimeline : IPlayerApi
    {
        void StartMicRecord();

        void StopMicRecord();

        void StartVoipRecord();

        void StopVoipRecord();

        /// <summary>
        /// It accepts a property container id of the same type that GetPropertyContainer returns,
        /// alongside the call kind and the annotation.
        /// </summary>
        void AsyncAnnotationCall(TAnnotationCallType aAnnotationCallType, IAnnotation aAnnotation, UInt32 aPropertyContainer);

        /// <summary>
        /// Its signature matches timelineinfoeventdelegate, so this method can be subscribed
        /// wherever that delegate type is used.
        /// </summary>
        void TimelineInfoHandler(TimelineInfo aInfo);
    }

    public delegate void timelineinfoeventdelegate(TimelineInfo aInfo);
}
