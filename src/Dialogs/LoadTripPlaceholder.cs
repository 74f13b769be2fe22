// TEMPORARY PLACEHOLDER until LoadTrip.cs compiles
using System.Windows.Forms;

namespace Elsazo.CF.MatrixMobileAdHocConsol.Dialogs
{
    public class LoadTrip : Form
    {
    }
}
