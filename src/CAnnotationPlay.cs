using System;
using System.Windows.Forms;

namespace NCommon
{
    /// <summary>
    /// Play annotation that carries only an owner control and a form; no video size is handed in,
    /// so VideoHeight and VideoWidth read 0.
    /// </summary>
    public class CAnnotationPlay : IAnnotationWithForms
    {
        public Control iOwner { get; set; }

        public Form iForm { get; set; }

        public Int16 VideoHeight => 0;

        public Int16 VideoWidth => 0;
    }
}
