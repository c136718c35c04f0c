using System;
using System.Linq;

namespace NCommon
{
    public partial class PropertyContainer<P>
    {
        /// <summary>
        /// At most once every tGarbageCollectMinInterval, removes each container other than 0 whose
        /// last read or write is older than tGarbageCollectTime. The caller holds the lock.
        /// </summary>
        private void GarbageCollect()
        {
            DateTime vNow = DateTime.Now;
            if (vNow - this.tLastGarbageCollect < this.tGarbageCollectMinInterval)
            {
                return;
            }
            this.tLastGarbageCollect = vNow;

            foreach (uint vKey in this.properties.Keys.ToList())
            {
                if (vKey != 0 && vNow - this.properties[vKey].LastUsedTime > this.tGarbageCollectTime)
                {
                    this.properties.Remove(vKey);
                }
            }
        }
    }
}
