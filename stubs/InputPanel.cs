// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the Windows CE soft keyboard. A desktop has a
// real keyboard, so nothing happens here.
using System.ComponentModel;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel : Component
    {
        public InputPanel(IContainer container)
        {
            container.Add(this);
        }

        public bool Enabled { get; set; }
    }
}
