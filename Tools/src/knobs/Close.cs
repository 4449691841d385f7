/*
 * Defines an empty 15 by 15 user control with no behaviour.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Tools.knobs
{
  public partial class Close : UserControl
  {

    public Close()
    {
      InitializeComponent();      
    }
    
  }
}
