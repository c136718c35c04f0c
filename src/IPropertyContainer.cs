/*
 * Declares generic keyed property access, where P is the key type and an optional uint names the
 * container that holds the value. GetPropertyContainer returns an id of that uint type.
 */
using System;
using System.Runtime.InteropServices;

namespace NCommon
{
    public interface IPropertyContainer<P>
    {
        /// <summary>
        /// The Boolean result is marshalled as a single unsigned byte when the method is called
        /// through interop. aOutValue is ref, so the caller must assign it before the call.
        /// </summary>
        [return:MarshalAs(UnmanagedType.U1)]
        Boolean TryGetProperty<T>(P aPropertyType, uint aPropContainer, ref T aOutValue);

        T GetProperty<T>(P aPropertyType, uint aPropContainer);

        T GetProperty<T>(P aPropertyType);

        void SetProperty<T>(P aPropertyType, T aValue, uint aPropContainer);

        void SetProperty<T>(P aPropertyType, T aValue);

        UInt32 GetPropertyContainer();
    }
}
