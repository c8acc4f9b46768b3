namespace VELTELIO
{
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using Microsoft.VisualBasic.CompilerServices;

    [DesignerGenerated()]
    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {
    }
}
