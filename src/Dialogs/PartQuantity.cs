// PLACEHOLDER
using System.Windows.Forms;

namespace Elsazo.CF.MatrixMobileAdHocConsol.Dialogs
{
    public partial class PartQuantity : Form
    {
    }
}
