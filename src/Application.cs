/*
 * Adds an Info property that wraps the running assembly in the Visual Basic AssemblyInfo helper.
 */
namespace VELTELIO
{
    using System.Diagnostics;
    using System.Windows;
    using Microsoft.VisualBasic.ApplicationServices;

    public partial class Application : System.Windows.Application
    {
        public Application()
        {
        }

        internal AssemblyInfo Info
        {
            [DebuggerHidden]
            get
            {
                // Each read builds a new wrapper.
                return new AssemblyInfo(System.Reflection.Assembly.GetExecutingAssembly());
            }
        }
    }
}
