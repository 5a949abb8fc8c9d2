/*
 * Declares a COM debugging transport whose only member exposes the collection of engines available
 * through it.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Markup;
using System.Windows;

namespace EnvDTE80
{
    [Guid("C977EAED-9E6C-4122-9D28-9D5EAE2BDC33"), ComImport, TypeIdentifier]
    public interface Transport
    {
        Engines Engines
        {
            // Returned as a COM interface pointer.
            [DispId(0x66)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
