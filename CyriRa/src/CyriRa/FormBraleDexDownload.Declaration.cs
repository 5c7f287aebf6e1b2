using System.Windows.Forms;

namespace CyriRa
{
public partial class FormBraleDexDownload : System.Windows.Forms.Form
{
}
}
