/*
 * Hosts one plugin_TRIDRTM control, placed by the designer partial.
 */
using System.Windows.Forms;

namespace ObriVo {
    public partial class Test : UserControl {
        public Test() {
            InitializeComponent();
        }
    }
}
