/*
 * Declares an enumerable COM collection of debug engines whose default member is the index-based
 * Item lookup.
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
    [ComImport]
    [Guid("9F998C5E-549E-4C74-9FD8-B3A93D85A248")]
    [TypeIdentifier]
    [DefaultMember("Item")]
    public interface Engines : IEnumerable
    {
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Engine Item([In, MarshalAs(UnmanagedType.Struct)] object index);
    }
}
