/*
 * Defines a Label subtype with no members of its own, so it behaves exactly like a Xamarin.Forms
 * Label.
 */
using Xamarin.Forms;

namespace QuadaRo.viewModel
{
    public class HtmlFormattedLabel : Label
    { }
}
