/*
 * Checks that CPlayerAnnotation copies an IPlayerAnnotation through each of its three
 * constructors, that annotations and CAnnotationGraphInfo compare equal by id, and that
 * FindAnnotationBy works as a List.Find predicate. Every test builds its input from
 * NewTestAnnotation, whose values are all distinct so a field copied into the wrong place shows
 * up.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using NCommon;
using NSubtitles;
using Xunit;

namespace NCommon.Tests
{
    public class AnnotationTests
    {
        // An annotation as the player hands it in, with every field set.
        private class CTestAnnotation : IPlayerAnnotation
        {
            public short iId { get; set; }
            public TAnnotationType iType { get; set; }
            public TAVQTrackType iAVQTrackType { get; set; }
            public string iLabel { get; set; }
            public string iFilename { get; set; }
            public string iData { get; set; }
            public long iStartPos { get; set; }
            public long iSeekPosition { get; set; }
            public long iPeriod { get; set; }
            public short iGuiSlot { get; set; }
            public TAnnotationState iState { get; set; }
            public CSubtitles iSubtitles { get; set; }
            public Control iOwner { get; set; }
            public Form iForm { get; set; }
            public short VideoHeight { get; set; }
            public short VideoWidth { get; set; }
        }

        private static CTestAnnotation NewTestAnnotation()
        {
            // Start 10, seek 20 and period 30 differ, so a swapped timing field fails; height 240
            // and width 320 differ from the 0 reported when no size is handed in.
            return new CTestAnnotation { iId = 5, iType = TAnnotationType.EAnnotationTypeNote, iFilename = "a.avi", iStartPos = 10, iSeekPosition = 20, iPeriod = 30, iState = TAnnotationState.EAnnotationStateActive, iOwner = new Control(), iForm = new Form(), VideoHeight = 240, VideoWidth = 320 };
        }

        [Fact]
        public void PlayerAnnotationCopiesFromEachSource()
        {
            CTestAnnotation vSource = NewTestAnnotation();

            CPlayerAnnotation vCopy = new CPlayerAnnotation(vSource);
            // Boxed values are compared, so the (short) cast and the L suffixes are needed: a
            // boxed int never equals a boxed short or long.
            Assert.Equal(new object[] { (short)5, TAnnotationType.EAnnotationTypeNote, "a.avi", 10L, 20L, 30L, TAnnotationState.EAnnotationStateActive },
                new object[] { vCopy.iId, vCopy.iType, vCopy.iFilename, vCopy.iStartPos, vCopy.iSeekPosition, vCopy.iPeriod, vCopy.iState });
            // Same rather than Equal: the copy must hold the very control and form of the source.
            Assert.Same(vSource.iOwner, vCopy.iOwner);
            Assert.Same(vSource.iForm, vCopy.iForm);
            Assert.Equal(240, vCopy.VideoHeight);
            Assert.Equal(320, vCopy.VideoWidth);

            // The cast selects the IAnnotationWithForms overload; with null, timeline fields still
            // come from the source while owner and form read null and height reads 0.
            CPlayerAnnotation vTimelineOnly = new CPlayerAnnotation(vSource, (IAnnotationWithForms)null);
            Assert.Equal(10L, vTimelineOnly.iStartPos);
            Assert.Null(vTimelineOnly.iOwner);
            Assert.Null(vTimelineOnly.iForm);
            Assert.Equal(0, vTimelineOnly.VideoHeight);

            Control vOwner = new Control();
            Form vForm = new Form();
            // An explicit owner and form replace the source's, and the width reads 0 instead of
            // the source's 320.
            CPlayerAnnotation vWithForms = new CPlayerAnnotation(vSource, vOwner, vForm);
            Assert.Same(vOwner, vWithForms.iOwner);
            Assert.Same(vForm, vWithForms.iForm);
            Assert.Equal(0, vWithForms.VideoWidth);
        }

        [Fact]
        public void AnnotationsAreEqualById()
        {
            // Only the id 5 is shared, yet a bare annotation equals the fully set copy.
            Assert.Equal(new CPlayerAnnotation(5), new CPlayerAnnotation(NewTestAnnotation()));
            Assert.NotEqual(new CPlayerAnnotation(5), new CPlayerAnnotation(6));
        }

        [Fact]
        public void GraphInfoCarriesTimingAndTypeAndIsEqualById()
        {
            // The graph info takes id, start, seek, period and type from the annotation, with seek
            // exposed as iSeekPos.
            CAnnotationGraphInfo vInfo = new CAnnotationGraphInfo(new CPlayerAnnotation(NewTestAnnotation()));

            Assert.Equal(new object[] { (short)5, 10L, 20L, 30L, TAnnotationType.EAnnotationTypeNote },
                new object[] { vInfo.iId, vInfo.iStartPos, vInfo.iSeekPos, vInfo.iPeriod, vInfo.iType });
            Assert.Equal(vInfo, new CAnnotationGraphInfo(vInfo));
            Assert.NotEqual(vInfo, new CAnnotationGraphInfo(new CPlayerAnnotation(6)));
        }

        [Fact]
        public void FindAnnotationByMatchesId()
        {
            List<CPlayerAnnotation> vList = new List<CPlayerAnnotation> { new CPlayerAnnotation(4), new CPlayerAnnotation(5) };

            // Find returns the second element by reference for id 5, and null for id 7, which no
            // element has.
            Assert.Same(vList[1], vList.Find(new FindAnnotationBy(5).MatchId));
            Assert.Null(vList.Find(new FindAnnotationBy(7).MatchId));
        }
    }
}
