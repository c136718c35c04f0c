/*
 * Exercises the static helpers of CCommon: file support by extension and by a small text file's
 * contents, the single-format extension checks, the temp directory lookup through the TEMP and TMP
 * environment variables, and SingleLock holding an object until it is disposed.
 */
using System;
using System.IO;
using System.Threading;
using NCommon;
using Xunit;

namespace NCommon.Tests
{
    public class CCommonTests
    {
        [Fact]
        public void IsFileSupportedReadsListBuiltInListsAndStreamFiles()
        {
            // A new Guid-named directory keeps the written files apart from any others, and it is
            // removed recursively at the end.
            string vDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(vDir);
            string vStream = Path.Combine(vDir, "live.txt");
            string vText = Path.Combine(vDir, "notes.xyz");
            File.WriteAllText(vStream, "rtsp://host/live.sdp\n");
            File.WriteAllText(vText, "hello\n");

            // Extensions match in any case, as .MFF and .AVI show.
            Assert.True(CCommon.IsFileSupported("clip.MFF"));
            Assert.True(CCommon.IsFileSupported("a.mp3"));
            Assert.True(CCommon.IsFileSupported("b.AVI"));
            // A .txt file whose content is an rtsp address counts as supported; the same check
            // with plain text does not.
            Assert.True(CCommon.IsFileSupported(vStream));
            Assert.False(CCommon.IsFileSupported(vText));
            Assert.False(CCommon.IsFileSupported(""));
            Assert.False(CCommon.IsFileSupported("mms://host/live.xyz"));
            // The .dim file is never written, so support here is decided by the name alone.
            Assert.True(CCommon.IsFileSupported(Path.Combine(vDir, "new.dim")));
            Directory.Delete(vDir, true);
        }

        [Fact]
        public void OtherChecksAcceptTheirExtensionOnly()
        {
            // Each check accepts only its own extension, in any case, and rejects a neighbouring
            // format such as .mp3 for IsMff or .flv for IsMacromedia.
            Assert.True(CCommon.IsDim("a.DIM"));
            Assert.False(CCommon.IsDim("a.dis"));
            Assert.True(CCommon.IsDis("a.dis"));
            Assert.False(CCommon.IsDis("a.dim"));
            Assert.True(CCommon.IsMff("a.mfx"));
            Assert.False(CCommon.IsMff("a.mp3"));
            Assert.True(CCommon.IsMaa("a.Maa"));
            Assert.False(CCommon.IsMaa("a.mff"));
            Assert.True(CCommon.IsQuickTime("a.sdp"));
            Assert.False(CCommon.IsQuickTime("a.mov"));
            Assert.True(CCommon.IsMacromedia("a.swf"));
            Assert.False(CCommon.IsMacromedia("a.flv"));
        }

        [Fact]
        public void GetTempDirUsesTempThenTmp()
        {
            // Both variables are process-wide, so they are saved first and restored in the finally
            // block whatever the assertions do.
            string vOldTemp = Environment.GetEnvironmentVariable("TEMP");
            string vOldTmp = Environment.GetEnvironmentVariable("TMP");
            string vExisting = Path.GetTempPath();
            string vMissing = Path.Combine(vExisting, Guid.NewGuid().ToString());
            try
            {
                Environment.SetEnvironmentVariable("TEMP", vExisting);
                Assert.Equal(vExisting, CCommon.GetTempDir());

                Environment.SetEnvironmentVariable("TEMP", vMissing);
                // A TEMP directory that does not exist is returned as given and also created,
                // hence the Exists check and the cleanup.
                Assert.Equal(vMissing, CCommon.GetTempDir());
                Assert.True(Directory.Exists(vMissing));
                Directory.Delete(vMissing);

                Environment.SetEnvironmentVariable("TEMP", null);
                // With TEMP cleared, the lookup falls back to TMP.
                Environment.SetEnvironmentVariable("TMP", vExisting);
                Assert.Equal(vExisting, CCommon.GetTempDir());
            }
            finally
            {
                Environment.SetEnvironmentVariable("TEMP", vOldTemp);
                Environment.SetEnvironmentVariable("TMP", vOldTmp);
            }
        }

        [Fact]
        public void SingleLockHoldsObjectUntilDisposed()
        {
            object vObject = new object();
            // Runs one attempt on its own thread, waiting at most 100 ms, and Join makes the flag
            // ready before it is returned.
            Func<bool> vTryFromOtherThread = () =>
            {
                bool vLocked = false;
                Thread vThread = new Thread(() =>
                {
                    // Built with false, this lock is not taken at construction, so Lock(100) is
                    // the only attempt.
                    SingleLock vLock = new SingleLock(vObject, false);
                    vLocked = vLock.Lock(100);
                    vLock.Dispose();
                });
                vThread.Start();
                vThread.Join();
                return vLocked;
            };

            // The one-argument constructor takes the lock at once, so the other thread times out
            // until the using block disposes it.
            using (new SingleLock(vObject))
            {
                Assert.False(vTryFromOtherThread());
            }
            Assert.True(vTryFromOtherThread());
        }
    }
}
