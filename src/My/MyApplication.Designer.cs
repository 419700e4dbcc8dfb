using System.CodeDom.Compiler;
using System.ComponentModel;
using Microsoft.VisualBasic.ApplicationServices;
using Microsoft.VisualBasic.CompilerServices;

namespace BelteTia.My
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [GeneratedCode("MyTemplate", "10.0.0.0")]
    internal class MyApplication : ApplicationBase
    {
        public MyApplication()
        {
        }
    }
}
