/*
 * Attribute that sets a property's column width when ListViewEx builds columns from a type.
 */
using System;
using System.Windows.Forms;

namespace FenneVan.Controls
{
    public class WidthAttribute : Attribute
    {
        public int Width = 100;
        public WidthAttribute(int Width)
        {
            this.Width = Width;
        }
    }

}
