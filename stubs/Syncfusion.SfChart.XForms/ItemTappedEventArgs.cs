// Stand-in for the tap event arguments of Syncfusion's list view (Syncfusion.ListView.XForms);
// the app names the type in handlers only and reads nothing from it.
using System;

namespace Syncfusion.ListView.XForms
{
    public class ItemTappedEventArgs : EventArgs
    {
    }
}
