// Stand-in for Syncfusion's Syncfusion.SfTabView.XForms namespace, which two app files import
// without using anything from it; a namespace exists for C# only with a public type in it.
namespace Syncfusion.SfTabView.XForms
{
    public static class TabViewAssembly
    {
    }
}
