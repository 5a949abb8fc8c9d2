/*
 * Extends the EnvDTE process interface with a numeric process ID, a flag for whether the process
 * is being debugged, and attaching with chosen engines.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Markup;
using System.Windows;

namespace EnvDTE80
{
    [Guid("95AC1923-6EAA-427C-B43E-6274A8CA6C95"), ComImport, TypeIdentifier, DefaultMember("Name")]
    public interface Process2 : EnvDTE.Process
    {
        int ProcessID
        {
            [DispId(100)]
            get;
        }
        [DispId(0x3e9)]
        void Attach2([Optional, In, MarshalAs(UnmanagedType.Struct), DefaultParameterValue("")] object Engines);
        bool IsBeingDebugged
        {
            [DispId(0x458)]
            get;
        }
    }
}
