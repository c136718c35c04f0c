/*
 * Exposes an annotation's owning control, its form, and its video height and width as 16-bit
 * integers.
 */
using System;
using System.Windows.Forms;

namespace NCommon
{
    public interface IAnnotationWithForms
    {
        Control iOwner { get; }
        Form iForm { get; }
        Int16 VideoHeight { get; }
        Int16 VideoWidth { get; }
    }
}
