/*
 * Shared helpers for annotations, media file names, locking and per-context properties.
 * CAnnotationGraphInfo is a light copy of an annotation's timing. Like FindAnnotationBy, it
 * identifies annotations by iId alone. CCommon classifies a file name mostly by the text after its
 * last dot: IsFileSupported chains the specific checks, and only SupportedFile.dat and IsStream
 * read files. SingleLock wraps Monitor so a using block can hold a lock. PropertyContainer uses it
 * to guard a map of numbered property dictionaries, where container 0 is the fallback for reads
 * and gets a copy of every write.
 */
#define TRACE
#define DEBUG
#define WINFORMS

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;

namespace NCommon
{
    // Graph information about annotation.
    // Used to pass cheap information about annotations.
    public class CAnnotationGraphInfo : IAnnotationWithId
    {
        /// <summary>
        /// Start, seek position and period are copied from the source annotation. They are public
        /// fields, so callers can change them directly.
        /// </summary>
        public long iStartPos;
        public long iSeekPos;
        public long iPeriod;
        /// <summary>
        /// Both constructors set this to 0; neither carries it over from the source.
        /// </summary>
        public long iOrigSeekPos;
        public TAnnotationType iType;
        /// <summary>
        /// Both constructors leave this null, so callers must fill it themselves.
        /// </summary>
        public short[] iData;

        private short _iId;

        /// <summary>
        /// iSeekPosition on the player annotation maps to iSeekPos here.
        /// </summary>
        public CAnnotationGraphInfo(CPlayerAnnotation a)
        {
            iId = a.iId;
            iStartPos = a.iStartPos;
            iSeekPos = a.iSeekPosition;
            iPeriod = a.iPeriod;
            iOrigSeekPos = 0;
            iType = a.iType;
            iData = null;
        }

        /// <summary>
        /// Copies id, timing and type only: iOrigSeekPos and iData are not copied, so the copy
        /// starts with 0 and null.
        /// </summary>
        public CAnnotationGraphInfo(CAnnotationGraphInfo a)
        {
            iId = a.iId;
            iStartPos = a.iStartPos;
            iSeekPos = a.iSeekPos;
            iPeriod = a.iPeriod;
            iOrigSeekPos = 0;
            iType = a.iType;
            iData = null;
        }

        /// <summary>
        /// Equality is by iId only, so two graph infos with different timing but the same id
        /// compare equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object o)
        {
            bool vReturn;
            CAnnotationGraphInfo vOther;
            if (o == null)
            {
                vReturn = false;
            }
            else
            {
                vOther = o as CAnnotationGraphInfo;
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

        public override int GetHashCode()
        {
            return this.iId;
        }

        public virtual short iId
        {
            get => _iId;
            set => _iId = value;
        }
    }

    /// <summary>
    /// Holds an id so MatchId can serve as a predicate. For example, new
    /// FindAnnotationBy(5).MatchId passed to List.Find returns the first item whose iId is 5.
    /// </summary>
    public struct FindAnnotationBy
    {
        public FindAnnotationBy(int id)
        {
            this._id = id;
        }

        /// <summary>
        /// iId is a short and is widened to int for the comparison, so an id outside the short
        /// range never matches.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool MatchId<T>(T a) where T : IAnnotationWithId
        {
            return a.iId == this._id;
        }

        private int _id;
    }

    public class CCommon
    {
        // Return true if this is a supported media.
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsFileSupported(string aFilename)
        {
            bool vReturn = false;

            // The callee IsStream reads aFilename without its own null check, so this guard is
            // what keeps a null name from reaching it through this path.
            if (string.IsNullOrEmpty(aFilename))
            {
                return vReturn;
            }

            // IsStream runs after the extension checks and opens the file only when they all fail.
            vReturn = IsSupportedFile(aFilename) || IsAudio(aFilename) || IsVideo(aFilename) || IsQuickTime(aFilename)
                || IsMaa(aFilename) || IsDim(aFilename) || IsDis(aFilename) || IsMacromedia(aFilename) || IsStream(aFilename);

            return vReturn;
        }

        // Check if this is a supported media file among those listed in SupportedFile.dat.
        [return: MarshalAs(UnmanagedType.U1)]
        private static bool IsSupportedFile(string aFilename)
        {
            // Looks for the file name's extension in SupportedFile.dat, a text file next to the
            // executable with one entry per line.
            string vSupportedFileListFilename;
            string vFilenameExtension;
            string vSupportedExtension;
            bool vReturn;
            StreamReader vFile;

            vSupportedFileListFilename = Path.GetDirectoryName(Application.ExecutablePath) + "\\SupportedFile.dat";

            vFilenameExtension = null;
            vReturn = false;
            if (string.IsNullOrEmpty(aFilename))
            {
                return vReturn;
            }
            else if (aFilename.ToLowerInvariant().StartsWith("mms://") || aFilename.ToLowerInvariant().StartsWith("http://"))
            {
                return vReturn;
            }

            // Retrieve the media type.
            for (short j = 0; j < aFilename.Length; j++)
            {
                // Each dot restarts the accumulator, so the result is the text from the last dot
                // on, in lower case. For example, "Clip.Final.AVI" gives ".avi". A name with no
                // dot gives the whole lower-cased name, because null plus a string is that string.
                // A dot in a folder gives a path tail, so "c:\a.b\file" gives ".b\file".
                if (aFilename.Substring(j, 1).CompareTo(".") == 0)
                {
                    vFilenameExtension = "";
                }
                vFilenameExtension += aFilename.Substring(j, 1).ToLowerInvariant();
            }

            // Open the file.
            if (File.Exists(vSupportedFileListFilename))
            {
                vFile = new StreamReader(vSupportedFileListFilename);

                // Loop through all record.
                while ((vSupportedExtension = vFile.ReadLine()) != null && !vReturn)
                {
                    if (vSupportedExtension.ToLowerInvariant().Trim().CompareTo(vFilenameExtension) == 0)
                    {
                        vReturn = true;
                    }
                }
                vFile.Close();
            }
            // If SupportedFile.dat is missing, the result is false without error.
            return vReturn;
        }

        // Check if this is VIDEO or my embedded
        //  code says this is a VIDEO.
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsVideo(string aFilename)
        {
            // Uses the same last-dot extension as IsSupportedFile and compares it against a fixed
            // list that is rebuilt on each call.
            ArrayList vListVideoExtensions;
            short i;
            string vFilenameExtension = null;

            vListVideoExtensions = null;

            if (string.IsNullOrEmpty(aFilename))
            {
                return false;
            }

            // Retrieve the video's extension.
            for (i = 0; i < aFilename.Length; i++)
            {
                if (aFilename.Substring(i, 1).CompareTo(".") == 0)
                {
                    vFilenameExtension = "";
                }
                vFilenameExtension += aFilename.Substring(i, 1).ToLowerInvariant();
            }

            // Fill in the list (could be performed once at application start-time)
            vListVideoExtensions = new ArrayList();
            vListVideoExtensions.Add(".avi");
            vListVideoExtensions.Add(".mpg");
            vListVideoExtensions.Add(".mpeg");
            vListVideoExtensions.Add(".asf");
            vListVideoExtensions.Add(".wmv");
            vListVideoExtensions.Add(".wvx");
            vListVideoExtensions.Add(".wax");
            vListVideoExtensions.Add(".wmx");
            vListVideoExtensions.Add(".rm");
            vListVideoExtensions.Add(".mp4");
            vListVideoExtensions.Add(".m4v");
            vListVideoExtensions.Add(".qt");
            vListVideoExtensions.Add(".mov");
            vListVideoExtensions.Add(".asx");
            vListVideoExtensions.Add(".m2v");
            vListVideoExtensions.Add(".mp4");
            vListVideoExtensions.Add(".m1a");
            vListVideoExtensions.Add(".mpa");
            vListVideoExtensions.Add(".mpm");
            vListVideoExtensions.Add(".m2a");
            vListVideoExtensions.Add(".qcp");
            vListVideoExtensions.Add(".au");
            vListVideoExtensions.Add(".ulw");
            vListVideoExtensions.Add(".qt");
            vListVideoExtensions.Add(".mov");
            vListVideoExtensions.Add(".gsd");
            vListVideoExtensions.Add(".swf");
            vListVideoExtensions.Add(".3gp");
            vListVideoExtensions.Add(".3g2");
            vListVideoExtensions.Add(".flc");
            vListVideoExtensions.Add(".dv");
            vListVideoExtensions.Add(".dif");
            vListVideoExtensions.Add(".m1s");
            vListVideoExtensions.Add(".rtf");
            vListVideoExtensions.Add(".m2s");
            vListVideoExtensions.Add(".mpg4");
            vListVideoExtensions.Add(".m4s");
            vListVideoExtensions.Add(".m4a");
            vListVideoExtensions.Add(".m4v");
            vListVideoExtensions.Add(".flv");
            // not supported on all players: .m15

            // Check video type.
            if (vListVideoExtensions.Count > 0)
            {
                for (short k = 0; k < vListVideoExtensions.Count; k++)
                {
                    if (vListVideoExtensions[k].ToString().CompareTo(vFilenameExtension) == 0)
                    {
                        return true;
                    }
                }
            }
            // A name with no dot reaches here unless the whole lower-cased name equals a list
            // entry.
            return false;
        }

        // Live broadcasting is a kind of video that check for "stream" files.
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsStream(string aFilename)
        {
            // Unlike the other checks, this one has no empty-name guard, so aFilename must not be
            // null.
            StreamReader vFile = null;

            string line = null;


            if (aFilename.StartsWith("rtsp://") || aFilename.StartsWith("http://") || aFilename.EndsWith(".sdp"))
            {
                return true;
            }

            // Read the "stream" file, if there is one.
            if (!File.Exists(aFilename))
            {
                return false;
            }
            vFile = new StreamReader(aFilename);
            while (vFile.Peek() > -1)
            {
                // ReadLine cannot return null here, because Peek has just reported another
                // character.
                line = vFile.ReadLine();
                if (line.StartsWith("rtsp://") || line.StartsWith("http://"))
                {
                    if (line.EndsWith(".sdp"))
                    {
                        vFile.Close();
                        return true;
                    }
                }
            }
            vFile.Close();
            return false;
        }

        // Avoid: not distinct from video because also maa, annotation, and audio are also "golden files".
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsQuickTime(string aFilename)
        {
            // Matches only .sd2 and .sdp by extension. .sdp is also accepted by IsStream through a
            // case-sensitive suffix test.
            ArrayList vListQuickTimeExtensions;
            short i;

            string vFilenameExtension = null;

            vListQuickTimeExtensions = null;

            if (string.IsNullOrEmpty(aFilename))
            {
                return false;
            }

            // Get the extension.
            for (i = 0; i < aFilename.Length; i++)
            {
                if (aFilename.Substring(i, 1).CompareTo(".") == 0)
                {
                    vFilenameExtension = "";
                }
                vFilenameExtension += aFilename.Substring(i, 1).ToLowerInvariant();
            }

            vListQuickTimeExtensions = new ArrayList();
            vListQuickTimeExtensions.Add(".sd2");
            vListQuickTimeExtensions.Add(".sdp");

            if (vListQuickTimeExtensions.Count > 0)
            {
                for (short k = 0; k < vListQuickTimeExtensions.Count; k++)
                {
                    if (vListQuickTimeExtensions[k].ToString().CompareTo(vFilenameExtension) == 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        // Avoid: not distinct from video because also maa, annotation, and audio are also "golden files".
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsMacromedia(string aFilename)
        {
            // The list holds one entry, so this returns true only for an extension of exactly
            // ".swf".
            short i;
            ArrayList vListMacromediaExtensions;
            string vFilenameExtension = null;

            vListMacromediaExtensions = null;

            if (string.IsNullOrEmpty(aFilename))
            {
                return false;
            }

            // Get the extension.
            for (i = 0; i < aFilename.Length; i++)
            {
                if (aFilename.Substring(i, 1).CompareTo(".") == 0)
                {
                    vFilenameExtension = "";
                }
                vFilenameExtension += aFilename.Substring(i, 1).ToLowerInvariant();
            }

            vListMacromediaExtensions = new ArrayList();
            vListMacromediaExtensions.Add(".swf");

            if (vListMacromediaExtensions.Count > 0)
            {
                for (short k = 0; k < vListMacromediaExtensions.Count; k++)
                {
                    if (vListMacromediaExtensions[k].ToString().CompareTo(vFilenameExtension) == 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        // Check for audio file according to an extensions list.
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsAudio(string aFilename)
        {
            // Same extension lookup as IsVideo, against the audio list.
            ArrayList vListAudioExtensions;
            short i;

            string vFilenameExtension = null;

            vListAudioExtensions = null;

            if (string.IsNullOrEmpty(aFilename))
            {
                return false;
            }

            // Get the extension.
            for (i = 0; i < aFilename.Length; i++)
            {
                if (aFilename.Substring(i, 1).CompareTo(".") == 0)
                {
                    vFilenameExtension = "";
                }
                vFilenameExtension += aFilename.Substring(i, 1).ToLowerInvariant();
            }

            // Check for audio extension.
            vListAudioExtensions = new ArrayList();
            vListAudioExtensions.Add(".mp3");
            vListAudioExtensions.Add(".mp2");
            vListAudioExtensions.Add(".snd");
            vListAudioExtensions.Add(".wav");
            vListAudioExtensions.Add(".mid");
            vListAudioExtensions.Add(".midi");
            vListAudioExtensions.Add(".rmi");
            vListAudioExtensions.Add(".rmid");
            vListAudioExtensions.Add(".aif");
            vListAudioExtensions.Add(".aiff");
            vListAudioExtensions.Add(".au");
            vListAudioExtensions.Add(".ra");
            vListAudioExtensions.Add(".rmj");
            vListAudioExtensions.Add(".ram");
            vListAudioExtensions.Add(".wma");
            vListAudioExtensions.Add(".ogg");
            // not supported on all players: .m15

            // Compare filename's extension with audio extensions list.
            if (vListAudioExtensions.Count > 0)
            {
                for (short k = 0; k < vListAudioExtensions.Count; k++)
                {
                    if (vListAudioExtensions[k].ToString().CompareTo(vFilenameExtension) == 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        // Check for disk image format.
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsDim(string aFilename)
        {
            // Get the extension.
            short i;
            // Extension lookup against the single value ".dim".
            string vFilenameExtension = null;

            if (string.IsNullOrEmpty(aFilename))
            {
                return false;
            }

            for (i = 0; i < aFilename.Length; i++)
            {
                if (aFilename.Substring(i, 1).CompareTo(".") == 0)
                {
                    vFilenameExtension = "";
                }
                vFilenameExtension += aFilename.Substring(i, 1).ToLowerInvariant();
            }

            // Compare filename's extension with extension for dim files.
            if (vFilenameExtension.CompareTo(".dim") == 0)
            {
                return true;
            }

            return false;
        }

        // Check for layout format.
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsDis(string aFilename)
        {
            // Get the extension.
            short i;
            // Same as IsDim, but for ".dis".
            string vFilenameExtension = null;

            if (string.IsNullOrEmpty(aFilename))
            {
                return false;
            }

            for (i = 0; i < aFilename.Length; i++)
            {
                if (aFilename.Substring(i, 1).CompareTo(".") == 0)
                {
                    vFilenameExtension = "";
                }
                vFilenameExtension += aFilename.Substring(i, 1).ToLowerInvariant();
            }

            // Compare filename's extension with extension for layout files.
            if (vFilenameExtension.CompareTo(".dis") == 0)
            {
                return true;
            }

            return false;
        }

        // Check for multi-file format.
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsMff(string aFilename)
        {
            // Accepts .mff and .mfx. IsFileSupported does not call this check.
            ArrayList vListMffExtensions;
            short i;

            string vFilenameExtension = null;

            vListMffExtensions = null;

            if (string.IsNullOrEmpty(aFilename))
            {
                return false;
            }

            // Get the filename's extension.
            for (i = 0; i < aFilename.Length; i++)
            {
                if (aFilename.Substring(i, 1).CompareTo(".") == 0)
                {
                    vFilenameExtension = "";
                }
                vFilenameExtension += aFilename.Substring(i, 1).ToLowerInvariant();
            }

            // Prepare the list of extension for multi-file format.
            vListMffExtensions = new ArrayList();
            vListMffExtensions.Add(".mff");
            vListMffExtensions.Add(".mfx");
            // not supported on all players: .m15

            // Compare filename's extension with extension for multi-file format.
            if (vListMffExtensions.Count > 0)
            {
                for (short k = 0; k < vListMffExtensions.Count; k++)
                {
                    if (vListMffExtensions[k].ToString().CompareTo(vFilenameExtension) == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        // Maa form my media player.
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsMaa(string aFilename)
        {
            // Accepts .maa only. Unlike the other checks, the comparison is done in upper case.
            ArrayList vListMaaExtensions;
            short i;
            string vFilenameExtension = null;

            vListMaaExtensions = null;

            if (string.IsNullOrEmpty(aFilename))
            {
                return false;
            }

            for (i = 0; i < aFilename.Length; i++)
            {
                if (aFilename.Substring(i, 1).CompareTo(".") == 0)
                {
                    vFilenameExtension = "";
                }
                vFilenameExtension += aFilename.Substring(i, 1).ToLowerInvariant();
            }

            vListMaaExtensions = new ArrayList();
            vListMaaExtensions.Add(".maa");

            // Compare filename's extension with extension for Maa's files.
            if (vListMaaExtensions.Count > 0)
            {
                for (short k = 0; k < vListMaaExtensions.Count; k++)
                {
                    // Compared in upper case here; a name with no dot compares whole.
                    if (vListMaaExtensions[k].ToString().ToUpperInvariant().CompareTo(vFilenameExtension.ToUpperInvariant()) == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        // Get the system's temp directory.
        public static string GetTempDir()
        {
            // Check for an existing temp directory using famous env. var.
            string vEnvTemp = null;
            string vEnvTmp = null;
            string vTemp = null;
            string vRoot = null;
            // Tries in order: TEMP, then TMP, then c:\temp, creating each one if it is missing. An
            // exception from Directory.CreateDirectory, such as one for access denied, leaves the
            // method rather than moving on to the next choice.
            vEnvTemp = Environment.GetEnvironmentVariable("TEMP");

            // If TEMP is defined.
            if (!string.IsNullOrEmpty(vEnvTemp))
            {
                // TEMP directory exists.
                if (Directory.Exists(vEnvTemp))
                {
                    return vEnvTemp;
                }

                // Create "TEMP" directory.
                Directory.CreateDirectory(vEnvTemp);

                // Verify whether TEMP is created.
                if (Directory.Exists(vEnvTemp))
                {
                    return vEnvTemp;
                }
            }

            // Retrieve the "TMP" env. variable.
            vEnvTmp = Environment.GetEnvironmentVariable("TMP");

            // If TMP is defined.
            if (!string.IsNullOrEmpty(vEnvTmp))
            {
                // TMP directory exists.
                if (Directory.Exists(vEnvTmp))
                {
                    return vEnvTmp;
                }

                // Create "TMP" directory.
                Directory.CreateDirectory(vEnvTmp);

                // Verify whether TMP is created.
                if (Directory.Exists(vEnvTmp))
                {
                    // Created.
                    return vEnvTmp;
                }
            }

            // Check for "temp" directory in "C:\" dir.
            vTemp = @"c:\temp";

            if (Directory.Exists(vTemp))
            {
                return vTemp;
            }

            Directory.CreateDirectory(vTemp);
            if (Directory.Exists(vTemp))
            {
                return vTemp;
            }

            // Last resource "C:\" dir.
            vRoot = @"c:\";
            // Returned without checking that it exists.
            return vRoot;

        }
    }

    /// <summary>
    /// Holds a Monitor lock on lockObject for the span of a using block. The locked field records
    /// whether this instance has entered, so Dispose exits only if it has.
    /// </summary>
    public class SingleLock : IDisposable
    {
        /// <summary>
        /// With aInitialLock false, nothing is held until the caller calls Lock or Lock(timeout).
        /// </summary>
        public SingleLock(object aLockObject, [MarshalAs(UnmanagedType.U1)] bool aInitialLock)
        {
            this.locked = 0L;
            this.lockObject = aLockObject;
            if (aInitialLock)
            {
                this.Lock();
            }
        }

        /// <summary>
        /// Blocks until the monitor is acquired.
        /// </summary>
        public SingleLock(object aLockObject)
        {
            this.locked = 0L;
            this.lockObject = aLockObject;
            this.Lock();
        }

        /// <summary>
        /// locked is a flag, not a count. After two Lock calls, this exits the monitor only once,
        /// so each Lock must be paired with its own Unlock.
        /// </summary>
        private void ReleaseLock()
        {
            if (this.locked != 0L)
            {
                this.Unlock();
            }
        }

        /// <summary>
        /// aTimeout is in milliseconds, as Monitor.TryEnter takes it, and -1 waits without limit.
        /// On timeout, locked stays as it was and the method returns false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Lock(int aTimeout)
        {
            bool vReturn;
            if (Monitor.TryEnter(this.lockObject, aTimeout))
            {
                this.locked = 1L;
                vReturn = true;
            }
            else
            {
                vReturn = false;
            }
            return vReturn;
        }

        public void Lock()
        {
            Monitor.Enter(this.lockObject);
            this.locked = 1L;
        }

        /// <summary>
        /// Only ObjectDisposedException is caught. If the calling thread does not hold the monitor,
        /// Monitor.Exit throws SynchronizationLockException, and that exception passes to the
        /// caller.
        /// </summary>
        public void Unlock()
        {
            try
            {
                Monitor.Exit(this.lockObject);
            }
            catch (ObjectDisposedException)
            {
            }
            this.locked = 0L;
        }

        /// <summary>
        /// Releases only when called with true, which the public Dispose does.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool aDisposing)
        {
            if (aDisposing)
            {
                this.ReleaseLock();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        private long locked;
        private object lockObject;
    }

    public partial class PropertyContainer<P> : IPropertyContainer<P>
    {
        /// <summary>
        /// Last container number handed out by GetPropertyContainer. Number 0 is kept for the
        /// default container created in Initialize.
        /// </summary>
        private uint iPropertyContainerNum;
        /// <summary>
        /// Maps a container number to its dictionary. The map object also serves as the lock for
        /// every access.
        /// </summary>
        private Dictionary<uint, PropertyDictionary<P, object>> properties;
        /// <summary>
        /// Age setting passed to Initialize, read by GarbageCollect.
        /// </summary>
        private TimeSpan tGarbageCollectTime;
        private TimeSpan tGarbageCollectMinInterval;
        /// <summary>
        /// Time of the last collection pass, first set in Initialize.
        /// </summary>
        private DateTime tLastGarbageCollect;

        public PropertyContainer()
        {
            Initialize(TimeSpan.FromSeconds(60));
            GC.KeepAlive(this);
        }

        public PropertyContainer(TimeSpan aGarbageCollectTime)
        {
            Initialize(aGarbageCollectTime);
        }

        public PropertyContainer(uint aGarbageCollectTimeSeconds)
        {
            Initialize(TimeSpan.FromSeconds(aGarbageCollectTimeSeconds));
            GC.KeepAlive(this);
        }

        private void Initialize(TimeSpan aGarbageCollectTime)
        {
            PropertyDictionary<P, object> vDictionary = null;
            this.tGarbageCollectTime = aGarbageCollectTime;
            double vMinInterval = 10.0;
            // The minimum interval is the smaller of 10 seconds and the collect time. For example,
            // 60 s gives 10 s, and 5 s gives 5 s.
            this.tGarbageCollectMinInterval = TimeSpan.FromSeconds(Math.Min(vMinInterval, this.tGarbageCollectTime.TotalSeconds));
            this.iPropertyContainerNum = 0;
            this.properties = new Dictionary<uint, PropertyDictionary<P, object>>();
            vDictionary = new PropertyDictionary<P, object>();

            vDictionary.LastUsedTime = DateTime.Now;
            // Container 0 is created here, so the fallback reads in GetProperty find a dictionary
            // from the start.
            properties.Add(0, vDictionary);

            this.tLastGarbageCollect = DateTime.Now;

            GC.KeepAlive(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool TryGetProperty<T>(P aPropertyType, uint aPropContainer, ref T aOutValue)
        {
            // Unlike GetProperty, this does not fall back to container 0. If the container or key
            // is missing, it returns false and leaves aOutValue as it was.
            PropertyDictionary<P, object> vDictionary = null;
            bool vReturn;

            using (new SingleLock(this.properties))
            {
                if (this.properties.ContainsKey(aPropContainer))
                {
                    vDictionary = this.properties[aPropContainer];
                }
                else
                {
                    // not found in container "aPropContainer".
                    GC.KeepAlive(this);
                    return false;
                }

                // A read refreshes LastUsedTime, so the container counts as recently used.
                if (!ReferenceEquals(vDictionary, null) && vDictionary.ContainsKey(aPropertyType))
                {
                    // Update garbage-collection time.
                    aOutValue = (T)vDictionary[aPropertyType];
                    vDictionary.LastUsedTime = DateTime.Now;

                    GC.KeepAlive(this);
                    vReturn = true;
                }
                else
                {
                    // not found in container "aPropContainer", key "aPropertyType".
                    GC.KeepAlive(this);
                    vReturn = false;
                }
            }
            return vReturn;
        }

        public virtual T GetProperty<T>(P aPropertyType, uint aPropContainer)
        {
            // If the container is unknown, the read goes to container 0 instead. If the container
            // exists but lacks the key, the result is default(T) with no fallback. For example,
            // reading from container 7 when it does not exist returns container 0's value, but
            // reading from an existing container 7 without the key returns default(T).
            PropertyDictionary<P, object> vDictionary = null;
            T vReturn;

            using (new SingleLock(this.properties))
            {
                if (this.properties.ContainsKey(aPropContainer))
                {
                    vDictionary = this.properties[aPropContainer];
                }
                else
                {
                    // not found in container "aPropContainer".
                    GC.KeepAlive(this);
                    // The nested call takes the same lock again. Monitor allows re-entry on the
                    // same thread, so this does not block.
                    vReturn = GetProperty<T>(aPropertyType, 0);
                    return vReturn;
                }

                if (!ReferenceEquals(vDictionary, null) && vDictionary.ContainsKey(aPropertyType))
                {
                    // Update garbage-collection time.
                    vDictionary.LastUsedTime = DateTime.Now;

                    // Same exact-type cast rule as in TryGetProperty.
                    vReturn = (T)vDictionary[aPropertyType];
                }
                else
                {
                    vReturn = default(T);
                    // not found in container "aPropContainer", key "aPropertyType".
                    GC.KeepAlive(this);
                    return vReturn;
                }
            }
            GC.KeepAlive(this);

            return vReturn;
        }

        public virtual T GetProperty<T>(P aPropertyType)
        {
            return this.GetProperty<T>(aPropertyType, 0);
        }

        public virtual void SetProperty<T>(P aPropertyType, T aValue, uint aPropContainer)
        {
            // Creates the container on its first write, even for a number not handed out by
            // GetPropertyContainer. Every write is also copied into container 0, so container 0
            // holds the latest value written under each key anywhere. For example, setting key k
            // to 5 in container 3 and then to 9 in container 4 leaves 9 in container 0.
            PropertyDictionary<P, object> vDictionary;

            using (new SingleLock(this.properties))
            {
                vDictionary = null;
                if (!this.properties.ContainsKey(aPropContainer))
                {
                    this.properties.Add(aPropContainer, new PropertyDictionary<P, object>());
                }
                vDictionary = this.properties[aPropContainer];

                vDictionary.LastUsedTime = DateTime.Now;
                vDictionary[aPropertyType] = aValue;

                if (aPropContainer != 0)
                {
                    // Goes only one level deep, because the nested call passes 0 and skips this
                    // branch.
                    this.SetProperty(aPropertyType, aValue, 0);
                }
            }
        }

        public virtual void SetProperty<T>(P aPropertyType, T aValue)
        {
            this.SetProperty(aPropertyType, aValue, 0);
        }

        public virtual uint GetPropertyContainer()
        {
            uint vReturn;

            // Numbers start at 1 and rise by one on each call. No dictionary is created here; it
            // appears on the first SetProperty for that number. After 4294967295, the unchecked
            // increment wraps to 0, which is the shared default container.
            using (new SingleLock(this.properties))
            {
                // Collect periodically.
                this.GarbageCollect();

                vReturn = ++iPropertyContainerNum;
            }
            return vReturn;
        }

        // Internally used to simplify the expression of property-dictionary between property type and object.
        private class PropertyDictionary<T1, V> : Dictionary<T1, V>
        {
            /// <summary>
            /// Holds the time of the last read or write.
            /// </summary>
            public DateTime LastUsedTime;
        }

    }
}
