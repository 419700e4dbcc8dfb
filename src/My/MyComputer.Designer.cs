using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic.Devices;
using Microsoft.VisualBasic.FileIO;
using Microsoft.VisualBasic;

namespace BelteTia.My
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [GeneratedCode("MyTemplate", "10.0.0.0")]
    internal class MyComputer : Computer
    {
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerHidden()]
        public MyComputer()
        {
        }
    }
}
