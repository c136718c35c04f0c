// 10.0.712.009832

#define TRACE
#define DEBUG

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using NCommon;


namespace NCommon
{
    /// <summary>
    /// Annotation record filled from other annotation objects at construction. iId, iOwner, iForm,
    /// VideoHeight and VideoWidth have no setters, so they keep the values they got at
    /// construction; the other properties can be changed later.
    /// </summary>
    public class CPlayerAnnotation : IPlayerAnnotation
    {
        /// <summary>
        /// aPlayerAnno is passed as both the timeline source and the play source, so owner, form
        /// and video size are copied from it as well. A null argument throws when
        /// InitializeDefaults reads aTimelineAnno.iId.
        /// </summary>
        public CPlayerAnnotation(IPlayerAnnotation aPlayerAnno)
        {
            InitializeDefaults(aPlayerAnno, aPlayerAnno);
        }

        public CPlayerAnnotation(IAnnotation aTimelineAnno, IAnnotationWithForms aPlayAnno)
        {
            InitializeDefaults(aTimelineAnno, aPlayAnno);
        }

        /// <summary>
        /// Wraps aOwner and aForm in a new CAnnotationPlay so they go through the same copy path as
        /// the other constructors. Video height and width are then whatever that new object
        /// reports.
        /// </summary>
        public CPlayerAnnotation(IAnnotation aTimelineAnno, Control aOwner, Form aForm)
        {
            CAnnotationPlay vAnno;

            vAnno = new CAnnotationPlay();
            vAnno.iOwner = aOwner;
            vAnno.iForm = aForm;

            InitializeDefaults(aTimelineAnno, vAnno);
        }

        /// <summary>
        /// Every other field keeps its default. The id is narrowed to short, so only values from
        /// -32768 to 32767 keep their number; in the default unchecked context, 40000 becomes
        /// -25536.
        /// </summary>
        public CPlayerAnnotation(int id)
        {
            InitializeDefaults();
            _iId = (short)id;
        }

        /// <summary>
        /// Gives id -1, period -1 and empty strings, as set in InitializeDefaults.
        /// </summary>
        public CPlayerAnnotation()
        {
            InitializeDefaults();
        }

        /// <summary>
        /// Two annotations are equal when their iId matches, whatever their other fields hold. For
        /// example, two instances built with the parameterless constructor both have id -1 and so
        /// compare equal. The as cast also accepts derived types.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object o)
        {
            bool vReturn;
            CPlayerAnnotation vOther;
            if (o == null)
            {
                vReturn = false;
            }
            else
            {
                vOther = o as CPlayerAnnotation;
                if (vOther == null)
                {
                    vReturn = false;
                }
                else
                {
                    vReturn = (vOther.iId == iId);
                }
            }
            return vReturn;
        }

        /// <summary>
        /// Returns iId widened to int, so equal objects give equal hashes, as Equals requires for
        /// use as dictionary keys.
        /// </summary>
        public override int GetHashCode()
        {
            return this.iId;
        }

        // Helper to unpack IAnnotation and IAnnotationWithForms pointer.
        private void InitializeDefaults(IAnnotation aTimelineAnno, IAnnotationWithForms aPlayAnno)
        {
            // Resets all fields first, so any value not copied below keeps its default rather than
            // being left unset.
            InitializeDefaults();
            // aTimelineAnno is read without a null check, so it must not be null.
            _iId = aTimelineAnno.iId;
            _iType = aTimelineAnno.iType;
            _iAVQTrackType = aTimelineAnno.iAVQTrackType;
            _iLabel = aTimelineAnno.iLabel;
            _iFilename = aTimelineAnno.iFilename;
            _iData = aTimelineAnno.iData;
            _iGuiSlot = aTimelineAnno.iGuiSlot;
            _iStartPos = aTimelineAnno.iStartPos;
            _iSeekPosition = aTimelineAnno.iSeekPosition;
            _iPeriod = aTimelineAnno.iPeriod;
            _iState = aTimelineAnno.iState;
            _iSubtitles = aTimelineAnno.iSubtitles;
            // A null aPlayAnno is allowed: owner and form then stay null and the video size stays
            // 0 x 0 from the reset above.
            if (aPlayAnno != null)
            {
                _iOwner = aPlayAnno.iOwner;
                _iForm = aPlayAnno.iForm;
                _VideoHeight = aPlayAnno.VideoHeight;
                _VideoWidth = aPlayAnno.VideoWidth;
            }
            GC.KeepAlive(this);
        }

        // Default values.
        private void InitializeDefaults()
        {
            // -1 is the id used when no id has been given, which is also the value two default
            // annotations share for Equals.
            _iId = -1;
            _iType = TAnnotationType.EAnnotationTypeNone;
            _iAVQTrackType = TAVQTrackType.EAVQTrackTypeUnknown;
            _iLabel = "";
            _iFilename = "";
            _iData = "";
            _iGuiSlot = 0;
            _iStartPos = 0;
            _iSeekPosition = 0;
            // A period of -1 is the default here, unlike the start and seek positions, which
            // default to 0.
            _iPeriod = -1;
            _iState = TAnnotationState.EAnnotationStateInactive;
            _iOwner = null;
            _iForm = null;
            _iSubtitles = null;

            _VideoHeight = 0;
            _VideoWidth = 0;
        }

        private short _iId;
        private TAnnotationType _iType;
        private TAVQTrackType _iAVQTrackType;
        private string _iLabel;
        private string _iFilename;
        private string _iData;
        private long _iStartPos;
        private long _iSeekPosition;
        private long _iPeriod;
        private short _iGuiSlot;
        private TAnnotationState _iState;
        private Control _iOwner;
        private Form _iForm;
        private short _VideoHeight;
        private short _VideoWidth;
        private NSubtitles.CSubtitles _iSubtitles;


        /// <summary>
        /// Read-only: the id can only be set through the constructors.
        /// </summary>
        public virtual short iId => _iId;


        public virtual TAnnotationType iType
        {
            get => _iType;

            set => _iType = value;
        }

        public virtual TAVQTrackType iAVQTrackType
        {
            get => _iAVQTrackType;
            set => _iAVQTrackType = value;
        }

        public virtual string iLabel
        {
            get => _iLabel;
            set => _iLabel = value;
        }

        public virtual string iFilename
        {
            get => _iFilename;
            set => _iFilename = value;
        }

        public virtual string iData
        {
            get => _iData;
            set => _iData = value;
        }

        public virtual long iStartPos
        {
            get => _iStartPos;
            set => _iStartPos = value;
        }

        public virtual long iSeekPosition
        {
            get => _iSeekPosition;
            set => _iSeekPosition = value;
        }

        public virtual long iPeriod
        {
            get => _iPeriod;
            set => _iPeriod = value;
        }

        public virtual short iGuiSlot
        {
            get => _iGuiSlot;
            set => _iGuiSlot = value;
        }

        public virtual TAnnotationState iState
        {
            get => _iState;
            set => _iState = value;
        }

        /// <summary>
        /// Owner and form have no setters, so they keep the values copied at construction.
        /// </summary>
        public virtual Control iOwner => _iOwner;

        public virtual Form iForm => _iForm;

        public virtual NSubtitles.CSubtitles iSubtitles
        {
            get => _iSubtitles;
            set => _iSubtitles = value;
        }

        public virtual short VideoHeight => _VideoHeight;

        public virtual short VideoWidth => _VideoWidth;

    }
}
