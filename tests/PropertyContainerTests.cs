/*
 * Checks PropertyContainer<TProperty>: a value set in a numbered container is readable there and
 * in container 0, lookups fall back or fail by method, container numbers count up from 1, and an
 * idle container is removed while container 0 keeps its value.
 */
using System.Threading;
using NCommon;
using Xunit;

namespace NCommon.Tests
{
    public class PropertyContainerTests
    {
        [Fact]
        public void ValueSetInContainerIsReadThereAndInContainerZero()
        {
            PropertyContainer<TProperty> vProperties = new PropertyContainer<TProperty>();
            uint vContainer = vProperties.GetPropertyContainer();
            vProperties.SetProperty(TProperty.EPropertyFilename, "a.mp3", vContainer);

            Assert.Equal("a.mp3", vProperties.GetProperty<string>(TProperty.EPropertyFilename, vContainer));
            Assert.Equal("a.mp3", vProperties.GetProperty<string>(TProperty.EPropertyFilename));
        }

        [Fact]
        public void LookupsFallBackOrFailAsDocumented()
        {
            PropertyContainer<TProperty> vProperties = new PropertyContainer<TProperty>();
            vProperties.SetProperty(TProperty.EPropertyBalance, 7);
            int vValue = 0;

            // Container 99 was never handed out, yet GetProperty falls back to container 0 and
            // returns 7, while TryGetProperty on 99 reports false.
            Assert.Equal(7, vProperties.GetProperty<int>(TProperty.EPropertyBalance, 99));
            // A property never set reads as 0, the default for int.
            Assert.Equal(0, vProperties.GetProperty<int>(TProperty.EPropertyAutoPlay));
            Assert.False(vProperties.TryGetProperty(TProperty.EPropertyBalance, 99, ref vValue));
            Assert.Equal(1u, vProperties.GetPropertyContainer());
            Assert.Equal(2u, vProperties.GetPropertyContainer());
        }

        [Fact]
        public void IdleContainerIsCollectedButContainerZeroStays()
        {
            // The 2.1 s sleep outlasts the idle time this container is built with, and the next
            // GetPropertyContainer call lets collection run.
            PropertyContainer<TProperty> vProperties = new PropertyContainer<TProperty>(1u);
            uint vContainer = vProperties.GetPropertyContainer();
            vProperties.SetProperty(TProperty.EPropertyBalance, 7, vContainer);
            int vValue = 0;

            Thread.Sleep(2100);
            vProperties.GetPropertyContainer();

            // The numbered container is gone, yet 7 is still read from container 0.
            Assert.False(vProperties.TryGetProperty(TProperty.EPropertyBalance, vContainer, ref vValue));
            Assert.True(vProperties.TryGetProperty(TProperty.EPropertyBalance, 0, ref vValue));
            Assert.Equal(7, vValue);
        }
    }
}
