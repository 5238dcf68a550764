/*
 * Describes one menu entry: an id, a title, an image, and count and visibility values held as
 * text, plus the page type to open, which is set to UsersDetail on construction.
 */
using System;
using System.Runtime.CompilerServices;

namespace QuadaRo
{
    public class UsersMenuItem
    {
        public UsersMenuItem()
        {
            this.TargetType = typeof(UsersDetail);
        }
        public int Id
        {
            get;
            set;
        }

        public string Title
        {
            get;
            set;
        }

        public Type TargetType
        {
            get;
            set;
        }

        public string Image
        {
            get; set;
        }
        public string Counts { get; set; }
        public string IsVisible { get; set; }
    }

}
