/*
 * Declares an empty internal class named ControlStyles in the Properties namespace.
 */
using System.Runtime;

using System.Windows.Forms;

namespace LORBETOR._4.Properties
{
    internal class ControlStyles
    {
    }
}
