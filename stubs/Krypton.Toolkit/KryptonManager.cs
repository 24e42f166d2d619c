// Stand-in for Krypton.Toolkit (not served here): KryptonManager is named only by the using alias at
// frmCariYonetimi.SummaryPanel.cs:15, which nothing uses; an alias to a missing type does not compile, so the type
// exists, without members.
namespace Krypton.Toolkit
{
    public class KryptonManager
    {
    }
}
