// Stand-in for the TV server's configuration program: the base of its setup pages.
using System.Windows.Forms;

namespace SetupTv
{
  public class SectionSettings : UserControl
  {
    public virtual void OnSectionActivated()
    {
    }

    public virtual void OnSectionDeActivated()
    {
    }
  }
}
