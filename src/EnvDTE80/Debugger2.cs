/*
 * Extends the EnvDTE debugger so that a transport taken from the Transports collection can be
 * passed to GetProcesses to list the processes reachable through it.
 */
using System;
using System.Runtime.InteropServices;
using EnvDTE;


namespace EnvDTE80
{
    [ComImport()]
    [Guid("8B5E2BFD-4642-4EFE-8AF4-0B2DA9AAA23C")]
    [TypeIdentifier]
    public interface Debugger2 : EnvDTE.Debugger
    {
        [DispId(0x3eb)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Processes GetProcesses([In, MarshalAs(UnmanagedType.Interface)] Transport pTransport, [MarshalAs(UnmanagedType.BStr), In] string TransportQualifier);

        Transports Transports
        {
            [DispId(0x44d)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
