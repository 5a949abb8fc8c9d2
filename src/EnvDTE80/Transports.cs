/*
 * Declares an enumerable COM collection of transports; Item is its default member, so late-bound
 * indexing resolves to it.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Markup;
using System.Windows;

namespace EnvDTE80
{
    [DefaultMember("Item"), TypeIdentifier, ComImport, Guid("EA47C3D9-FD41-4402-BDC6-7F07D0C8E3FC")]
    public interface Transports : IEnumerable
    {
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Transport Item([In, MarshalAs(UnmanagedType.Struct)] object index);
    }
}
