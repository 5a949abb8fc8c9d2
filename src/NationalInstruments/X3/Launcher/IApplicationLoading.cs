/*
 * Defines a one-method contract whose implementers expose a parameterless, void LoadComplete call.
 */
using System.Windows;

namespace NationalInstruments.X3.Launcher
{
    public interface IApplicationLoading
    {
        void LoadComplete();
    }
}
