// PLACEHOLDER
using System.Windows.Forms;

namespace Elsazo.CF.MatrixMobileAdHocConsol.Pack
{
    public class PackTrip : Form
    {
    }
}
